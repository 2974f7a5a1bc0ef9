/*
 * Holds a branch's code, name and audit fields with a user id reference; with no row constructor,
 * callers set each property themselves.
 */
using System;

namespace EAL
{
    public class clsBranchEAL
    {
        public clsBranchEAL()
        {
        }

        /// <summary>
        /// Sets only BranchId.
        /// </summary>
        public clsBranchEAL(decimal id)
        {
            BranchId = id;
        }

        public decimal BranchId { get; set; }
        public string BranchCode { get; set; }
        public string BranchName { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public decimal UserIdRef { get; set; }
    }
}
