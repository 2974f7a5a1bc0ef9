/*
 * Carries one absence booking between the screens and the data layer, along with the paging,
 * sorting and filter values of the booked-absences search. When built from a table, it reads only
 * the first row. Each column whose name matches a property and whose value is not null is
 * converted into that property; a missing or null CreatedDate, for example, stays
 * DateTime.MinValue.
 */
using System;
using System.Data;

namespace EAL
{
    /// <summary>A booking of absence (its header) as the absence wizard makes it, and the booked absences' search.</summary>
    public class clsAbsenceBookingsEAL : clsEALBase
    {
        public clsAbsenceBookingsEAL()
        {
        }

        /// <summary>
        /// A null or empty table returns from the base constructor at once, so every property keeps
        /// its default.
        /// </summary>
        public clsAbsenceBookingsEAL(DataTable dtBooking) : base(dtBooking)
        {
        }

        public decimal AbsenceBookingHeaderID { get; set; }
        public decimal AbsenceBookingHeaderRequestID { get; set; }
        // A leave request's status (clsEnum.Status); 0 for all in a search.
        public int Status { get; set; }
        public decimal EmployeeIdref { get; set; }
        public decimal AbsenceCodeIDref { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public DateTime AbsenceStartDate { get; set; }
        public DateTime AbsenceEndDate { get; set; }
        public int BookingOption { get; set; }
        /// <summary>
        /// Nullable, so a null column leaves it null rather than false; a non-null value is
        /// converted to bool.
        /// </summary>
        public bool? IsFullDay { get; set; }
        public bool? IsHalfDay { get; set; }
        public string BookingInTime { get; set; }
        public string Note { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }

        public int PageIndex { get; set; }
        public int PageRecord { get; set; }
        public string SortExpression { get; set; }
        public string SortDirection { get; set; }
        public decimal CompanyIdRef { get; set; }
        public decimal DepartmentIdRef { get; set; }
        public string EmployeeSearchString { get; set; }
        public string AbsenceCodeList { get; set; }
    }
}
