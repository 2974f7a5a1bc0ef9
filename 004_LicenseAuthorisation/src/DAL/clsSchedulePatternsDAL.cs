using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsSchedulePatternsDAL : clsDALBase
    {
        private static readonly string[] PatternSortColumns = { "PatternName", "StartDate", "EndDate" };

        /// <summary>One page of the patterns saved from the employee's shifts over dates that the range overlaps.</summary>
        private const string EffectiveDays = "SELECT DISTINCT WEEKDAY(ScheduleDate) + 1 AS DayNo, DAYNAME(ScheduleDate) AS DayName FROM ShiftSchedule"
            + " WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @StartDate AND @EndDate ORDER BY DayNo";

        /// <summary>The weekdays (1 Monday to 7 Sunday) on which the employee has shifts within the applied pattern's dates.</summary>
        public DataSet GetEffectiveDaysByShiftScheduleID(clsSchedulePatternsEAL objEAL)
        {
            return GetDataSet(EffectiveDays, "@EmployeeId", objEAL.EmployeeIDref, "@StartDate", objEAL.PatternStartDate.Date,
                "@EndDate", objEAL.PatternEndDate == DateTime.MinValue ? DateTime.MaxValue.Date : objEAL.PatternEndDate.Date);
        }

        /// <summary>The weekdays (1 Monday to 7 Sunday) on which the employee copied from has shifts within the copied dates.</summary>
        public DataSet GetEffectiveDaysAndShiftForCopyPattern(clsSchedulePatternsEAL objEAL)
        {
            return GetDataSet(EffectiveDays, "@EmployeeId", objEAL.CopiedFromEmployeeIdRef, "@StartDate", objEAL.CopiedStartDate.Date, "@EndDate", objEAL.CopiedEndDate.Date);
        }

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
