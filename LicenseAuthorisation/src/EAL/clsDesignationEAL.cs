/*
 * Holds a designation with one DepartmentIdRef, a DepartmentIdList string and audit fields.
 * Dispose is empty, so a using block around it releases nothing.
 */
using System;

namespace EAL
{
    public class clsDesignationEAL : IDisposable
    {
        public clsDesignationEAL()
        {
        }

        /// <summary>
        /// Sets only DesignationId; the rest keep their defaults.
        /// </summary>
        public clsDesignationEAL(decimal id)
        {
            DesignationId = id;
        }

        public decimal DesignationId { get; set; }
        public string DesignationCode { get; set; }
        public string DesignationName { get; set; }
        public decimal DepartmentIdRef { get; set; }
        public string DepartmentIdList { get; set; }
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
