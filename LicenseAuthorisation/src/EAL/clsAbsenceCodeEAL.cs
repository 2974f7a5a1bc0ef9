/*
 * Holds one absence code's settings and audit fields. The table constructor copies the first row's
 * matching, non-null columns into the same-named properties, converting each value to the
 * property's type; a value that cannot convert makes the constructor throw.
 */
using System;
using System.Data;

namespace EAL
{
    public class clsAbsenceCodeEAL : clsEALBase
    {
        public clsAbsenceCodeEAL()
        {
        }

        /// <summary>
        /// A null or empty table gives a code with every property at its default.
        /// </summary>
        public clsAbsenceCodeEAL(DataTable dtAbsenceCode) : base(dtAbsenceCode)
        {
        }

        public decimal AbsenceCodeId { get; set; }
        public string AbsenceCode { get; set; }
        public string Description { get; set; }
        public decimal TimeCategoryIDref { get; set; }
        public short AbsenceBookingOption { get; set; }
        public string BookingHours { get; set; }
        public short Reduce_E_H_S_DayUnit { get; set; }
        public string DisplayColor { get; set; }
        public bool IsAllowleaveType { get; set; }
        public bool IsFixed { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
    }
}
