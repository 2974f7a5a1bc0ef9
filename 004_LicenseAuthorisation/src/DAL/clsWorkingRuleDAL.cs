using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsWorkingRuleDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsWorkingRuleEAL objEAL)
        {
            return GetTable("SELECT WorkingRuleID, WorkingRuleName FROM WorkingRule ORDER BY WorkingRuleName");
        }

        /// <summary>The working rules applied to one employee.</summary>
        public DataTable FillEmployeeWorkingRuleDropdown(clsWorkingRuleEAL objEAL)
        {
            return GetTable("SELECT w.WorkingRuleID AS WorkingRuleIDref, w.WorkingRuleName FROM WorkingRule w JOIN EmployeeWorkingRule e ON e.WorkingRuleIDref = w.WorkingRuleID"
                + " WHERE e.EmployeeIdRef = @EmployeeId ORDER BY w.WorkingRuleName", "@EmployeeId", objEAL.EmployeeId);
        }

        /// <summary>The dates of the employee's working rule in force on the given day (end null while open).</summary>
        public DataTable GetWorkingRuleEnddate(decimal employeeId, DateTime date)
        {
            return GetTable("SELECT EffectiveStartDate, EffectiveEndDate FROM EmployeeWorkingRule WHERE EmployeeIdRef = @EmployeeId"
                + " AND @Date BETWEEN EffectiveStartDate AND IFNULL(EffectiveEndDate, '9999-12-31') ORDER BY EffectiveStartDate DESC LIMIT 1", "@EmployeeId", employeeId, "@Date", date.Date);
        }

        public DataTable SelectByCriteriaPattern(clsWorkingRuleEAL objEAL)
        {
            return GetTable("SELECT SchedulePatternID, PatternName FROM SchedulePattern ORDER BY PatternName");
        }

        /// <summary>
        /// The pay periods of a working rule from its start date up to the current one, newest first:
        /// weekly, two-weekly, four-weekly or monthly as its payroll period type says.
        /// </summary>
        public DataTable SelectDatePeriods(clsWorkingRuleEAL objEAL)
        {
            DataTable dtPeriods = new DataTable();
            dtPeriods.Columns.Add("ClockingPeriod", typeof(string));
            dtPeriods.Columns.Add("ClockingDate", typeof(string));
            dtPeriods.Columns.Add("IsCurrentPeriod", typeof(int));
            DataTable dtRule = GetTable("SELECT StartDate, PayrollPeriodTypeID FROM WorkingRule WHERE WorkingRuleID = @WorkingRuleID", "@WorkingRuleID", objEAL.WorkingRuleID);
            if (dtRule.Rows.Count == 0)
            {
                return dtPeriods;
            }
            DateTime start = Convert.ToDateTime(dtRule.Rows[0]["StartDate"]).Date;
            clsEnum.PayrollCalendarType type = (clsEnum.PayrollCalendarType)Convert.ToInt32(dtRule.Rows[0]["PayrollPeriodTypeID"]);
            DateTime today = DateTime.Today;
            while (start <= today)
            {
                DateTime next = type == clsEnum.PayrollCalendarType.Monthly ? start.AddMonths(1)
                    : start.AddDays(type == clsEnum.PayrollCalendarType.Bi_Weekly ? 14 : type == clsEnum.PayrollCalendarType.Four_Weekly ? 28 : 7);
                DataRow row = dtPeriods.NewRow();
                row["ClockingPeriod"] = start.ToString("dd/MM/yyyy") + " - " + next.AddDays(-1).ToString("dd/MM/yyyy");
                row["ClockingDate"] = start.ToString("yyyy-MM-dd");
                row["IsCurrentPeriod"] = today < next ? 1 : 0;
                dtPeriods.Rows.InsertAt(row, 0);
                start = next;
            }
            return dtPeriods;
        }
    }
}
