/*
 * Holds the system-wide settings: the display units, date culture and time format, the feature
 * switches, the employee export path, the page size, and the code ids set for each warning kind
 * (absent, late, forgotten, early out, break exceeded). It has no row constructor, so the caller
 * sets each value.
 */
using System;

namespace EAL
{
    public class clsSystemSettingsEAL
    {
        public decimal SystemsettingID { get; set; }
        public short H_S_Day_DisplayUnit { get; set; }
        public short DurationDisplayUnit { get; set; }
        public string DateCulture { get; set; }
        public string TimeFormat { get; set; }
        public bool IsCurrentLockDateEnable { get; set; }
        public bool IsEnableLeaveRequests { get; set; }
        public bool IsEnableWhoseInScreenForManualClocking { get; set; }
        public bool IsEnableWhoseInScreenForMobileClocking { get; set; }
        public bool IsEnableSplitScheduleShifts { get; set; }
        public bool IsEnableEmployeeExport { get; set; }
        public string EmployeeExportFilePath { get; set; }
        public int PageSize { get; set; }
        public decimal WarningAbsentCode { get; set; }
        public decimal WarningLateCode { get; set; }
        public decimal WarningForgottenCode { get; set; }
        public decimal WarningEarlyOutCode { get; set; }
        public decimal WarningBreakExceededCode { get; set; }
        public decimal CreatedBy { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
