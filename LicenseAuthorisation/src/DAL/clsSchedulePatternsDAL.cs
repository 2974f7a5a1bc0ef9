using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsSchedulePatternsDAL : clsDALBase
    {
        private static readonly string[] PatternSortColumns = { "PatternName", "StartDate", "EndDate" };

        private const string Days = "SELECT DISTINCT WEEKDAY(ScheduleDate) + 1 AS DayNo, DAYNAME(ScheduleDate) AS DayName FROM ShiftSchedule"
            + " WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @StartDate AND @EndDate AND (@ShiftId = 0 OR (TIME(StartTime), TIME(EndTime)) ="
            + " (SELECT TIME(StartTime), TIME(EndTime) FROM ShiftSchedule WHERE ShiftScheduleID = @ShiftId)) ORDER BY DayNo;";

        private const string Shifts = "SELECT MIN(ShiftScheduleID) AS ShiftScheduleID, MIN(StartTime) AS StartTime, MIN(EndTime) AS EndTime FROM ShiftSchedule"
            + " WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @StartDate AND @EndDate GROUP BY TIME(StartTime), TIME(EndTime) ORDER BY StartTime;";

        /// <summary>The employee and dates a pattern was saved from.</summary>
        private object[] PatternSource(decimal schedulePatternId, decimal shiftId)
        {
            DataTable dt = GetTable("SELECT EmployeeIDref, StartDate, EndDate FROM SchedulePattern WHERE SchedulePatternID = @Id", "@Id", schedulePatternId);
            return dt.Rows.Count == 0 ? new object[] { "@EmployeeId", 0, "@StartDate", DateTime.MinValue, "@EndDate", DateTime.MinValue, "@ShiftId", shiftId }
                : new object[] { "@EmployeeId", dt.Rows[0]["EmployeeIDref"], "@StartDate", dt.Rows[0]["StartDate"], "@EndDate", dt.Rows[0]["EndDate"], "@ShiftId", shiftId };
        }

        /// <summary>
        /// The weekdays (1 Monday to 7 Sunday) of the shifts the applied pattern was saved from (of the
        /// employee within the dates when no pattern is given), only those at the times of the shift given.
        /// </summary>
        public DataSet GetEffectiveDaysByShiftScheduleID(clsSchedulePatternsEAL objEAL)
        {
            return GetDataSet(Days, objEAL.SchedulePatternID > 0 ? PatternSource(objEAL.SchedulePatternID, objEAL.ShiftScheduleIDref)
                : new object[] { "@EmployeeId", objEAL.EmployeeIDref, "@StartDate", objEAL.PatternStartDate.Date,
                    "@EndDate", objEAL.PatternEndDate == DateTime.MinValue ? DateTime.MaxValue.Date : objEAL.PatternEndDate.Date, "@ShiftId", objEAL.ShiftScheduleIDref });
        }

        /// <summary>The weekdays of the copied employee's shifts within the copied dates (at the given shift's times), and those shifts, one a start and end time.</summary>
        public DataSet GetEffectiveDaysAndShiftForCopyPattern(clsSchedulePatternsEAL objEAL)
        {
            return GetDataSet(Days + Shifts, "@EmployeeId", objEAL.CopiedFromEmployeeIdRef, "@StartDate", objEAL.CopiedStartDate.Date, "@EndDate", objEAL.CopiedEndDate.Date,
                "@ShiftId", objEAL.ShiftScheduleIDref);
        }

        /// <summary>The shifts a pattern was saved from, one a start and end time.</summary>
        public DataSet GetAllEffectiveDaysBySchedule(clsSchedulePatternsEAL objEAL)
        {
            return GetDataSet(Shifts, PatternSource(objEAL.SchedulePatternID, 0));
        }

        /// <summary>A shift's expected normal time: its length, in the normal rate category of the employee's working rule.</summary>
        public DataTable GetShiftExpectedTime(decimal employeeId, DateTime workingRuleStart, DateTime workingRuleEnd, int shiftScheduleId, int schedulePatternId)
        {
            return GetTable("SELECT s.ShiftScheduleID, LEFT(TIMEDIFF(s.EndTime, s.StartTime), 5) AS TargetHours, IFNULL(w.NormalRateTimeCategoryIDref, 0) AS TimeCategoryID,"
                + " IFNULL(c.CategoryCode, '') AS TimeCategoryCode FROM ShiftSchedule s LEFT JOIN WorkingRule w ON w.WorkingRuleID = (SELECT WorkingRuleIDref FROM EmployeeWorkingRule"
                + " WHERE EmployeeIdRef = @EmployeeId AND @StartDate BETWEEN EffectiveStartDate AND IFNULL(EffectiveEndDate, '9999-12-31') LIMIT 1)"
                + " LEFT JOIN TimeCategory c ON c.TimeCategoryID = w.NormalRateTimeCategoryIDref WHERE s.ShiftScheduleID = @ShiftId",
                "@EmployeeId", employeeId, "@StartDate", workingRuleStart.Date, "@ShiftId", shiftScheduleId);
        }

        /// <summary>The active patterns.</summary>
        public DataTable SelectCustomRecords(clsSchedulePatternsEAL objEAL)
        {
            return GetTable("SELECT SchedulePatternID, PatternName FROM SchedulePattern WHERE IsActive = 1 ORDER BY PatternName");
        }

        /// <summary>One page of all patterns, or of those saved from dates that the range overlaps.</summary>
        public DataSet SchedulePatternSelectByDateRange_PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, DateTime startDate, DateTime endDate)
        {
            return GetPage("SELECT p.SchedulePatternID, p.PatternName, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, p.StartDate, p.EndDate, p.IsActive FROM SchedulePattern p"
                + " LEFT JOIN Employee e ON e.EmployeeId = p.EmployeeIDref", "WHERE (@StartDate IS NULL OR p.EndDate >= @StartDate) AND (@EndDate IS NULL OR p.StartDate <= @EndDate)",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "PatternName", "EmployeeName", "StartDate", "EndDate" },
                "@StartDate", startDate == DateTime.MinValue ? (object)null : startDate.Date, "@EndDate", endDate == DateTime.MinValue ? (object)null : endDate.Date);
        }

        /// <summary>One page of the patterns saved from the employee's shifts over dates that the range overlaps.</summary>
        public DataSet ScheduledPatternSelectByEmployeeIDAndDateRange_PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, decimal employeeId, DateTime startDate, DateTime endDate)
        {
            return GetPage("SELECT SchedulePatternID, PatternName, StartDate, EndDate, IsActive FROM SchedulePattern",
                "WHERE EmployeeIDref = @EmployeeId AND StartDate <= @EndDate AND EndDate >= @StartDate", sortExpression, sortDirection, pageIndex, pageSize,
                PatternSortColumns, "@EmployeeId", employeeId, "@StartDate", startDate.Date, "@EndDate", endDate.Date);
        }

        /// <summary>One page of the patterns applied to the employee over dates that the range overlaps.</summary>
        public DataSet AppliedPatternsSelectByEmployeeIDAndDateRange_PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, decimal employeeId, DateTime startDate, DateTime endDate)
        {
            return GetPage("SELECT a.AppliedPatternID, p.PatternName, a.PatternStartDate AS StartDate, a.PatternEndDate AS EndDate, a.IsActive FROM AppliedPattern a"
                + " JOIN SchedulePattern p ON p.SchedulePatternID = a.SchedulePatternID",
                "WHERE a.EmployeeIDref = @EmployeeId AND a.PatternStartDate <= @EndDate AND IFNULL(a.PatternEndDate, '9999-12-31') >= @StartDate", sortExpression, sortDirection, pageIndex, pageSize,
                PatternSortColumns, "@EmployeeId", employeeId, "@StartDate", startDate.Date, "@EndDate", endDate.Date);
        }

        /// <summary>Deletes a pattern saved from the employee's shifts: "0", or why it can't be.</summary>
        public string SchedulePatterns_Delete(decimal employeeId, decimal schedulePatternId)
        {
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM AppliedPattern WHERE SchedulePatternID = @PatternId", "@PatternId", schedulePatternId)) > 0)
            {
                return "Pattern is applied to employees so you can not delete it.";
            }
            Execute("DELETE FROM SchedulePattern WHERE SchedulePatternID = @PatternId AND EmployeeIDref = @EmployeeId", "@PatternId", schedulePatternId, "@EmployeeId", employeeId);
            return "0";
        }

        /// <summary>Removes a pattern applied to the employee with the shifts it made: "0", or why it can't be.</summary>
        public string AppliedPatterns_Delete(decimal employeeId, decimal appliedPatternId)
        {
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ShiftSchedule WHERE AppliedPatternIDref = @Id AND IsApproved = 1", "@Id", appliedPatternId)) > 0)
            {
                return "Shift schedule of this pattern is approved so you can not delete it.";
            }
            DeleteAppliedPatternData(appliedPatternId.ToString());
            return "0";
        }

        public void DeleteAppliedPatternData(string appliedPatternId)
        {
            Execute("DELETE FROM ShiftSchedule WHERE AppliedPatternIDref = @Id; DELETE FROM AppliedPattern WHERE AppliedPatternID = @Id", "@Id", appliedPatternId);
        }
    }
}
