/*
 * Carries a working rule between the working rule wizard and the data layer. It holds rounding and
 * grace values for IN and OUT clockings before, during and after the shift, the late and early-out
 * thresholds, and the normal-rate time category. Six break and overtime tables are saved with it.
 * The row constructor fills the properties from the first row's matching, non-null columns.
 */
using System;
using System.Data;

namespace EAL
{
    /// <summary>A working rule with the break and overtime tables that the working rule wizard saves with it.</summary>
    public class clsWorkingRuleEAL : clsEALBase
    {
        public clsWorkingRuleEAL()
        {
        }

        /// <summary>
        /// A null or empty table leaves every setting at zero or its default; an int column such as
        /// 15 converts straight into the int property.
        /// </summary>
        public clsWorkingRuleEAL(DataTable dtWorkingRule) : base(dtWorkingRule)
        {
        }

        public decimal WorkingRuleID { get; set; }
        public decimal EmployeeId { get; set; }
        public string WorkingRuleName { get; set; }
        public decimal PayrollPeriodTypeID { get; set; }
        public DateTime StartDate { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Each zone has its own IN and OUT rounding and grace ints; nothing here checks their
        /// range, so any value, including a negative one, passes through.
        /// </summary>
        public int BeforeShiftINClockingRounding { get; set; }
        public int BeforeShiftINClockingGrace { get; set; }
        public int BeforeShiftOUTClockingRounding { get; set; }
        public int BeforeShiftOUTClockingGrace { get; set; }
        public int RoundForwardZone { get; set; }
        public int DuringShiftINClockingRounding { get; set; }
        public int DuringShiftINClockingGrace { get; set; }
        public int DuringShiftOUTClockingRounding { get; set; }
        public int DuringShiftOUTClockingGrace { get; set; }
        public int RoundBackZone { get; set; }
        public int AfterShiftINClockingRounding { get; set; }
        public int AfterShiftINClockingGrace { get; set; }
        public int AfterShiftOUTClockingRounding { get; set; }
        public int AfterShiftOUTClockingGrace { get; set; }
        public bool IsAfterShiftZoneUse { get; set; }
        /// <summary>
        /// PhaseHours is text, so a numeric column becomes its string form through
        /// Convert.ChangeType.
        /// </summary>
        public string PhaseHours { get; set; }
        public int LateAfterMinutes { get; set; }
        public bool IsFirstClockingisLateMarked { get; set; }
        public int EarlyOutBeforeMinutes { get; set; }
        public bool IsLastClockingisEarlyOutMarked { get; set; }
        public decimal NormalRateTimeCategoryIDref { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
        public decimal ModifiedBy { get; set; }
        public DateTime ModifiedDate { get; set; }

        /// <summary>
        /// These tables are references to the caller's tables, not copies.
        /// </summary>
        public DataTable dtWorkingRuleBreaks { get; set; }
        public DataTable dtWorkingRuleBreakDetails { get; set; }
        public DataTable dtWorkingRuleOverTimeOptions { get; set; }
        public DataTable dtWorkingRuleOverTimeTargets { get; set; }
        public DataTable dtWorkingRuleOverTimeTargetsWeekday { get; set; }
        public DataTable dtWorkingRuleOverTimeTargetTimebands { get; set; }
    }
}
