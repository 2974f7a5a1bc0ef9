/*
 * Carries one shift between the shift wizard and the data layer, with its employee list, daily
 * overtime targets and breaks as tables. It also holds the paging and filter values of the rota
 * and shift schedule searches. The row constructor copies the first row's matching, non-null
 * columns into the same-named properties.
 */
using System;
using System.Data;

namespace EAL
{
    /// <summary>A shift as the shift wizard saves it, and the rota's and shift schedule's search.</summary>
    public class clsShiftSchedulesEAL : clsEALBase
    {
        public clsShiftSchedulesEAL()
        {
        }

        public clsShiftSchedulesEAL(DataTable dtShift) : base(dtShift)
        {
        }

        public decimal ShiftScheduleID { get; set; }
        public decimal EmployeeIDref { get; set; }
        public string EmployeeCode { get; set; }
        public decimal WorkingRuleIDref { get; set; }
        public string WorkingRuleName { get; set; }
        public int OvertimeOptions { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// StartTime2, EndTime2 and Role2 mirror the first set; a null column leaves them at
        /// DateTime.MinValue and 0.
        /// </summary>
        public DateTime StartTime2 { get; set; }
        public DateTime EndTime2 { get; set; }
        public decimal Role { get; set; }
        public decimal Role2 { get; set; }
        public bool IsMainShift { get; set; }
        public bool IsSplitShift { get; set; }
        public bool IsIgnoreBreakRule { get; set; }
        public int NoOfBreaks { get; set; }
        public string DisplayColor { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        /// <summary>
        /// Table properties are references, so the wizard's tables are shared with this object, not
        /// copied.
        /// </summary>
        public DataTable EmployeeList { get; set; }
        public DataTable DailyOverTimeTargetsTable { get; set; }
        public DataTable dtShiftScheduleBreaks { get; set; }

        public int PageIndex { get; set; }
        public int PageRecord { get; set; }
        public string SortExpression { get; set; }
        public string SortDirection { get; set; }
        public decimal CompanyIdRef { get; set; }
        public decimal DepartmentIdRef { get; set; }
        public decimal PayrollCalendarIdref { get; set; }
        public string EmployeeSearchString { get; set; }
        public string EmployeeStatus { get; set; }
        public string WorkingRulesList { get; set; }
    }
}
