using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsShiftSchedulesDAL : clsDALBase
    {
        /// <summary>The working rules (with their overtime option) that an employee works under between two dates.</summary>
        public DataTable SelectWorkingRuleListByDateRangeAndEmployeeId(decimal employeeId, DateTime startDate, DateTime endDate)
        {
            return GetTable("SELECT e.WorkingRuleIDref AS WorkingRuleID, IFNULL(o.OvertimeOptions, 0) AS OvertimeOptions, e.EffectiveStartDate, e.EffectiveEndDate FROM EmployeeWorkingRule e"
                + " LEFT JOIN WorkingRuleOverTimeOption o ON o.WorkingRuleIDref = e.WorkingRuleIDref WHERE e.EmployeeIdRef = @EmployeeId"
                + " AND e.EffectiveStartDate <= @EndDate AND IFNULL(e.EffectiveEndDate, '9999-12-31') >= @StartDate ORDER BY e.EffectiveStartDate",
                "@EmployeeId", employeeId, "@StartDate", startDate.Date, "@EndDate", endDate.Date);
        }

        /// <summary>False when the pattern was saved from this employee's shifts over dates that the range overlaps.</summary>
        public bool ValidateAppliedPattern(decimal employeeId, DateTime startDate, DateTime endDate, decimal schedulePatternId)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SchedulePattern WHERE SchedulePatternID = @PatternId AND EmployeeIDref = @EmployeeId"
                + " AND StartDate <= @EndDate AND EndDate >= @StartDate", "@PatternId", schedulePatternId, "@EmployeeId", employeeId,
                "@StartDate", startDate.Date, "@EndDate", (endDate == DateTime.MinValue ? startDate : endDate).Date)) == 0;
        }

        /// <summary>False when the employee has an approved shift between the two dates (an open end runs on).</summary>
        public bool IsTimesheetApproved(decimal employeeId, DateTime startDate, DateTime endDate)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeId AND IsApproved = 1 AND ScheduleDate >= @StartDate"
                + " AND (@EndDate IS NULL OR ScheduleDate <= @EndDate)", "@EmployeeId", employeeId, "@StartDate", startDate.Date,
                "@EndDate", endDate == DateTime.MinValue ? (object)null : endDate.Date)) == 0;
        }

        /// <summary>
        /// Applies a pattern to an employee over a date range and returns the applied pattern's id;
        /// -1 when an approved shift lies in the range, -2 when the range overlaps the dates the
        /// pattern was saved from, -3 when it overlaps another pattern applied to or saved from the
        /// employee.
        /// </summary>
        public decimal ApplyPattern(clsSchedulePatternsEAL objEAL)
        {
            object end = objEAL.PatternEndDate == DateTime.MinValue ? (object)null : objEAL.PatternEndDate.Date;
            object[] parameters = { "@EmployeeId", objEAL.EmployeeIDref, "@PatternId", objEAL.SchedulePatternID, "@StartDate", objEAL.PatternStartDate.Date, "@EndDate", end };
            const string overlaps = " <= IFNULL(@EndDate, '9999-12-31') AND IFNULL({0}, '9999-12-31') >= @StartDate";
            if (!IsTimesheetApproved(objEAL.EmployeeIDref, objEAL.PatternStartDate, objEAL.PatternEndDate))
            {
                return -1;
            }
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SchedulePattern WHERE SchedulePatternID = @PatternId AND EmployeeIDref = @EmployeeId AND StartDate"
                + string.Format(overlaps, "EndDate"), parameters)) > 0)
            {
                return -2;
            }
            if (Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM AppliedPattern WHERE EmployeeIDref = @EmployeeId AND PatternStartDate" + string.Format(overlaps, "PatternEndDate")
                + ") + (SELECT COUNT(*) FROM SchedulePattern WHERE EmployeeIDref = @EmployeeId AND StartDate" + string.Format(overlaps, "EndDate") + ")", parameters)) > 0)
            {
                return -3;
            }
            return InsertRow("INSERT INTO AppliedPattern (EmployeeIDref, SchedulePatternID, WorkingRuleIDref, PatternStartDate, PatternEndDate, IsActive, CreatedBy, CreatedDate)"
                + " VALUES (@EmployeeId, @PatternId, @WorkingRuleId, @StartDate, @EndDate, @IsActive, @CreatedBy, @CreatedDate)",
                "@EmployeeId", objEAL.EmployeeIDref, "@PatternId", objEAL.SchedulePatternID, "@WorkingRuleId", objEAL.WorkingRuleIDref, "@StartDate", objEAL.PatternStartDate.Date,
                "@EndDate", end, "@IsActive", objEAL.IsActive, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
        }
    }
}
