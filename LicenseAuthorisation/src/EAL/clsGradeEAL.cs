/*
 * Holds a grade's code, name and audit fields with a user id reference; with no row constructor,
 * callers fill it property by property.
 */
using System;

namespace EAL
{
    public class clsGradeEAL
    {
        public clsGradeEAL()
        {
        }

        /// <summary>
        /// Sets only GradeId.
        /// </summary>
        public clsGradeEAL(decimal id)
        {
            GradeId = id;
        }

        public decimal GradeId { get; set; }
        public string GradeCode { get; set; }
        public string GradeName { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public decimal UserIdRef { get; set; }
    }
}
