/*
 * Reads and writes the system-settings row, whose columns fall into two groups saved separately.
 * Select reads only the lowest-id row. Both save methods go through Save, which creates an empty
 * row when the id passed is 0 or less and then updates only that method's own group, so saving one
 * group leaves the other's columns unchanged. Both return the id of the row written; passing 0
 * again would add a second row, and Select would go on reading the first.
 */
using System.Data;
using EAL;

namespace DAL
{
    public class clsSystemSettingsDAL : clsDALBase
    {
        public DataTable Select()
        {
            // The alias repeats the key under the spelling of the EAL property SystemsettingID,
            // which the save methods pass back to Save.
            return GetTable("SELECT *, SystemSettingsID AS SystemsettingID FROM SystemSettings ORDER BY SystemSettingsID LIMIT 1");
        }

        /// <summary>Saves the settings of the row given (adds it when there is none); the row's id.</summary>
        private decimal Save(decimal id, string columns, params object[] parameters)
        {
            // Inserting an empty row and then updating it lets one UPDATE statement serve both the
            // first save and later ones.
            if (id <= 0)
            {
                id = InsertRow("INSERT INTO SystemSettings () VALUES ()");
            }
            // The id is appended as the last name/value pair: the 28 entries the general save
            // passes become 30, with "@Id" at index 28 and the id at index 29.
            object[] all = new object[parameters.Length + 2];
            parameters.CopyTo(all, 0);
            all[parameters.Length] = "@Id";
            all[parameters.Length + 1] = id;
            Execute("UPDATE SystemSettings SET " + columns + " WHERE SystemSettingsID = @Id", all);
            return id;
        }

        /// <summary>Saves the general settings; the settings row's id.</summary>
        public decimal InsertUpdateGeneral(clsSystemSettingsEAL objEAL)
        {
            // CreatedBy and CreatedDate are part of this group's SET list, so each general save
            // writes them from the EAL.
            return Save(objEAL.SystemsettingID, "H_S_Day_DisplayUnit = @HSUnit, DurationDisplayUnit = @DurationUnit, DateCulture = @DateCulture, TimeFormat = @TimeFormat,"
                + " IsCurrentLockDateEnable = @LockDate, IsEnableLeaveRequests = @LeaveRequests, IsEnableWhoseInScreenForManualClocking = @WhoseInManual,"
                + " IsEnableWhoseInScreenForMobileClocking = @WhoseInMobile, IsEnableSplitScheduleShifts = @SplitShifts, IsEnableEmployeeExport = @EmployeeExport,"
                + " EmployeeExportFilePath = @ExportPath, PageSize = @PageSize, CreatedBy = @CreatedBy, CreatedDate = @CreatedDate",
                "@HSUnit", objEAL.H_S_Day_DisplayUnit, "@DurationUnit", objEAL.DurationDisplayUnit, "@DateCulture", objEAL.DateCulture, "@TimeFormat", objEAL.TimeFormat,
                "@LockDate", objEAL.IsCurrentLockDateEnable, "@LeaveRequests", objEAL.IsEnableLeaveRequests, "@WhoseInManual", objEAL.IsEnableWhoseInScreenForManualClocking,
                "@WhoseInMobile", objEAL.IsEnableWhoseInScreenForMobileClocking, "@SplitShifts", objEAL.IsEnableSplitScheduleShifts, "@EmployeeExport", objEAL.IsEnableEmployeeExport,
                "@ExportPath", objEAL.EmployeeExportFilePath, "@PageSize", objEAL.PageSize, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
        }

        /// <summary>Saves the absence codes the warnings are booked with (none for 0); the settings row's id.</summary>
        public decimal InsertUpdateWarnings(clsSystemSettingsEAL objEAL)
        {
            // NULLIF stores a code of 0 as NULL; any other value is stored as given.
            return Save(objEAL.SystemsettingID, "WarningAbsentCode = NULLIF(@Absent, 0), WarningLateCode = NULLIF(@Late, 0), WarningForgottenCode = NULLIF(@Forgotten, 0),"
                + " WarningEarlyOutCode = NULLIF(@EarlyOut, 0), WarningBreakExceededCode = NULLIF(@BreakExceeded, 0)",
                "@Absent", objEAL.WarningAbsentCode, "@Late", objEAL.WarningLateCode, "@Forgotten", objEAL.WarningForgottenCode, "@EarlyOut", objEAL.WarningEarlyOutCode,
                "@BreakExceeded", objEAL.WarningBreakExceededCode);
        }
    }
}
