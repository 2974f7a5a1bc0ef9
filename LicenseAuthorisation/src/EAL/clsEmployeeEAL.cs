/*
 * Carries an employee record between the pages and the data layer, together with the detail tables
 * saved with it. It also holds the filters of several screens that reuse the same object: the
 * holiday planner, shift wizard, clocking data, timesheet and reports. When built from a table, it
 * reads only the first row and copies each column whose name matches a property, skipping nulls.
 * Which groups of properties matter depends on the caller; the others stay at their defaults.
 */
using System;
using System.Data;

namespace EAL
{
    /// <summary>An employee with the detail tables that the employee screen saves with it.</summary>
    public class clsEmployeeEAL : clsEALBase
    {
        public clsEmployeeEAL()
        {
        }

        /// <summary>
        /// A null or empty table leaves every property at its default; a column whose value cannot
        /// convert to its property's type makes this throw.
        /// </summary>
        public clsEmployeeEAL(DataTable dtEmployee) : base(dtEmployee)
        {
        }

        public decimal EmployeeId { get; set; }
        public string EmployeeCode { get; set; }
        public string Title { get; set; }
        public string FirstName { get; set; }
        public string MiddleNameInitial { get; set; }
        public string LastName { get; set; }
        public string ClockingNumber { get; set; }
        public decimal CompanyIdRef { get; set; }
        public decimal PayrollCalendarIdref { get; set; }
        public decimal BranchIdRef { get; set; }
        public decimal DepartmentIdRef { get; set; }
        public decimal DesignationIdRef { get; set; }
        public decimal GradeIdRef { get; set; }
        public DateTime BirthDate { get; set; }
        public DateTime StartDate { get; set; }
        public string Gender { get; set; }
        public int MaritalStatus { get; set; }
        public int Children { get; set; }
        public string Religion { get; set; }
        public string PayrollNumber { get; set; }
        public string Nationality { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public bool IsAllowEmployeeClocking { get; set; }
        public bool IsAllowEmployeeInformation { get; set; }
        public string Address { get; set; }
        public string PostalCode { get; set; }
        public string Telephone1 { get; set; }
        public string Telephone2 { get; set; }
        public string EmploymentType { get; set; }
        public string NextOfKin_FirstName { get; set; }
        public string NextOfKin_LastName { get; set; }
        public string NextOfKin_Telephone { get; set; }
        public string NextOfKin_Address { get; set; }
        public string NextOfKin_Mobile { get; set; }
        public string NextOfKin_PostCode { get; set; }
        public string NextOfKin_FirstName2 { get; set; }
        public string NextOfKin_LastName2 { get; set; }
        public string NextOfKin_Telephone2 { get; set; }
        public string NextOfKin_Address2 { get; set; }
        public string NextOfKin_Mobile2 { get; set; }
        public string NextOfKin_PostCode2 { get; set; }
        /// <summary>
        /// Not nullable: a null ResignedDate column leaves DateTime.MinValue, which is then the
        /// value to test for "no date".
        /// </summary>
        public DateTime ResignedDate { get; set; }
        public string ReasonForResignation { get; set; }
        public string SignedContract { get; set; }
        public bool WorkingTimeDirectiveWaiver { get; set; }
        public string EmployeeStatus { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }
        public long NoOfEmployeeLimit { get; set; }
        public decimal NoOfTerminals { get; set; }
        /// <summary>
        /// Each detail table is a reference, so the object shares the assigned table rather than
        /// holding a copy; later changes to the table show through it.
        /// </summary>
        public DataTable dtLeaveEntitlementDetails { get; set; }
        public DataTable dtWorkingRuleDetails { get; set; }
        public DataTable dtAppliedPatternDetails { get; set; }
        public DataTable dtEmployeeDeviceConfig { get; set; }

        // The holiday planner's page of employees and its booking filter.
        public int PageIndex { get; set; }
        public int PageRecord { get; set; }
        public string SortExpression { get; set; }
        public string SortDirection { get; set; }
        /// <summary>
        /// FromDate and ToDate bound the bookings the planner shows, and AbsenceCodeList narrows
        /// them as one string.
        /// </summary>
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
        public string AbsenceCodeList { get; set; }

        // The shift wizard's employees on a working rule on a day.
        public decimal WorkingRuleIDref { get; set; }
        public DateTime ShiftDate { get; set; }

        // Clocking data: a day's clockings of a version (clsEnum.ClockingVersion), the timesheet's
        // search and period, and the calculation's start.
        public DateTime ClockingDate { get; set; }
        public int ClockingVersion { get; set; }
        public DataTable dtClockingData { get; set; }
        public DateTime WorkingRulePeriodDate { get; set; }
        public string EmployeeSearchString { get; set; }
        /// <summary>
        /// A string, not a DateTime, so a DateTime column in the row is turned into text by
        /// Convert.ChangeType in the current culture.
        /// </summary>
        public string CalculationStartDate { get; set; }
        public bool IsSingleWorkingRule { get; set; }

        // Reports: the leave entitlement period, the classification grouped by (1 branch,
        // 2 department, 3 designation, 4 grade) and its value, and a scheduled report e-mail sent.
        public decimal EmployeeLeaveID { get; set; }
        /// <summary>
        /// Kept as decimal, so a row value of 3 (designation) arrives as 3m; nothing here rejects
        /// values outside 1 to 4.
        /// </summary>
        public decimal GroupBy { get; set; }
        public string ClassificationTypeName { get; set; }
        public bool IsScheduleReportSend { get; set; }
        public decimal ScheduleReportID { get; set; }
        /// <summary>
        /// EmailSendTime is text, like CalculationStartDate, and is stored without parsing.
        /// </summary>
        public int EmailSendDuration { get; set; }
        public string EmailSendTime { get; set; }
    }
}
