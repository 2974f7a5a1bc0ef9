/*
 * Holds a department's code, name and audit fields. It implements IDisposable with an empty
 * Dispose, so it can sit in a using block, but disposing it frees nothing.
 */
using System;

namespace EAL
{
    public class clsDepartmentEAL : IDisposable
    {
        public clsDepartmentEAL()
        {
        }

        /// <summary>
        /// Sets only DepartmentId.
        /// </summary>
        public clsDepartmentEAL(decimal id)
        {
            DepartmentId = id;
        }

        public decimal DepartmentId { get; set; }
        public string DepartmentCode { get; set; }
        public string DepartmentName { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public decimal UserIdRef { get; set; }

        public void Dispose()
        {
        }
    }
}
