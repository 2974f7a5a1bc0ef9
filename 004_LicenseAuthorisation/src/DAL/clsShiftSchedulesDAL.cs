using System;
using System.Data;

namespace DAL
{
    public class clsShiftSchedulesDAL : clsDALBase
    {
        /// <summary>The working rules scheduled for an employee between two dates, one row a scheduled day.</summary>
        public DataTable SelectWorkingRuleListByDateRangeAndEmployeeId(decimal employeeId, DateTime startDate, DateTime endDate)
        {
            return GetTable("SELECT WorkingRuleIDref AS WorkingRuleID, ScheduleDate FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @StartDate AND @EndDate",
                "@EmployeeId", employeeId, "@StartDate", startDate.Date, "@EndDate", endDate.Date);
        }
    }
}
