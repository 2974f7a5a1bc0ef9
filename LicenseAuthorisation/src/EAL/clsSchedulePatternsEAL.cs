/*
 * Holds a named schedule pattern for one employee from PatternStartDate to PatternEndDate. It
 * links a working rule and a shift schedule, and records the employee and date span it was copied
 * from. A table of per-day overtime targets goes with it.
 */
using System;
using System.Data;

namespace EAL
{
    public class clsSchedulePatternsEAL
    {
        public decimal SchedulePatternID { get; set; }
        public string PatternName { get; set; }
        public decimal EmployeeIDref { get; set; }
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; }
        public decimal WorkingRuleIDref { get; set; }
        public decimal ShiftScheduleIDref { get; set; }
        public decimal CopiedFromEmployeeIdRef { get; set; }
        public DateTime CopiedStartDate { get; set; }
        public DateTime CopiedEndDate { get; set; }
        public bool IsActive { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public DataTable dtShiftDayWiseOvertimeTargets { get; set; }
    }
}
