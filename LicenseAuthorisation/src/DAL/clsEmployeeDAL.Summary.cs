/*
 * Builds the timesheet summary grid and the payroll export for one working rule's pay period, and
 * approves a timesheet or takes the approval back. PeriodEmployees returns a shared SQL FROM/WHERE
 * fragment and fills the caller's parameter list. Every statement that splices in that fragment
 * must therefore run with that same list. The period runs from the chosen period date to the date
 * PeriodEnd gives for the rule. SelectTimesheetSummary first adds any missing timesheet rows, then
 * reads the page, the count and the category minutes in one batch, and pivots the minutes into one
 * column per category.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EAL;

namespace DAL
{
    /// <summary>The timesheet summary and the payroll export: the calculated hours of a working rule's pay period by employee and time category.</summary>
    public partial class clsEmployeeDAL
    {
        /// <summary>The current employees under the rule in the period, found by company, department and code or name, in the user's scope.</summary>
        private string PeriodEmployees(clsEmployeeEAL objEAL, decimal userId, List<object> parameters, DateTime start, DateTime end)
        {
            // The names go into the caller's list as name-value pairs, and the returned fragment
            // refers to them. A null search becomes "", which LIKE '%%' turns into no restriction
            // on code or name.
            parameters.AddRange(new object[] { "@RuleId", objEAL.WorkingRuleIDref, "@Start", start, "@End", end, "@CompanyIdRef", objEAL.CompanyIdRef,
                "@DepartmentIdRef", objEAL.DepartmentIdRef, "@Search", objEAL.EmployeeSearchString ?? "", "@UserIdRef", userId });
            // An employee qualifies when any of their rule assignments overlaps the period: it
            // starts on or before the end and ends on or after the start, with an open end
            // counting as 9999-12-31. Example: for a period of 1–7 March, an assignment from 5
            // March with no end is included. A company or department of 0 means any, and employees
            // without a company pass the scope test.
            return "FROM Employee e WHERE e.EmployeeStatus <> 'T' AND EXISTS (SELECT 1 FROM EmployeeWorkingRule r WHERE r.EmployeeIdRef = e.EmployeeId AND r.WorkingRuleIDref = @RuleId"
                + " AND r.EffectiveStartDate <= @End AND IFNULL(r.EffectiveEndDate, '9999-12-31') >= @Start) AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef)"
                + " AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef)"
                + " AND (e.EmployeeCode LIKE CONCAT('%', @Search, '%') OR CONCAT(e.FirstName, ' ', e.LastName) LIKE CONCAT('%', @Search, '%'))"
                + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")";
        }

        /// <summary>
        /// One page of the employees of the rule's pay period with their timesheet (added when
        /// missing), its approval, the expected minutes and one column of minutes per time category
        /// the period's calculated hours hold; and their count.
        /// </summary>
        public DataSet SelectTimesheetSummary(clsEmployeeEAL objEAL, decimal userId, bool isPopupLevel, int classificationId, int classificationValueIdRef)
        {
            // Both bounds are inclusive in every BETWEEN below; the start is the date part only.
            DateTime start = objEAL.WorkingRulePeriodDate.Date, end = PeriodEnd(objEAL.WorkingRuleIDref, start);
            List<object> parameters = new List<object>();
            string employees = PeriodEmployees(objEAL, userId, parameters, start, end);
            // Runs before the reading batch so that every matching employee has a timesheet row
            // for the page query to join to. INSERT IGNORE skips rows that would clash with an
            // existing key instead of failing the statement.
            Execute("INSERT IGNORE INTO EmployeeTimeSheet (EmployeeIDref, WorkingRuleIDref, PeriodStartDate) SELECT e.EmployeeId, @RuleId, @Start " + employees, parameters.ToArray());
            // The batch yields three tables: the page, the total count, and the minutes per
            // employee and category. The Replace turns the fragment's leading FROM...WHERE into
            // AND, so its conditions join the inner join's ON clause, which filters just as a
            // WHERE would. Paging: PageIndex 3 with PageRecord 20 gives LIMIT 40, 20, and
            // PageIndex 0 or 1 starts at 0. ExpectedHours sums ShiftTime minus UnPaidBreaks, e.g.
            // two days of 480 and 30 give 900.
            DataSet ds = GetDataSet("SELECT t.EmployeeTimeSheetID, t.IsApproved, e.EmployeeId, e.EmployeeCode, e.ClockingNumber, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName,"
                + " (SELECT IFNULL(SUM(y.ShiftTime - y.UnPaidBreaks), 0) FROM ClockingDaySummary y WHERE y.EmployeeIDref = e.EmployeeId AND y.ClockingDate BETWEEN @Start AND @End) AS ExpectedHours"
                + " FROM EmployeeTimeSheet t JOIN Employee e ON e.EmployeeId = t.EmployeeIDref " + employees.Replace("FROM Employee e WHERE", "AND")
                + " AND t.WorkingRuleIDref = @RuleId AND t.PeriodStartDate = @Start ORDER BY EmployeeName LIMIT " + Math.Max(objEAL.PageIndex - 1, 0) * objEAL.PageRecord + ", " + Math.Max(objEAL.PageRecord, 1) + ";"
                + " SELECT COUNT(*) " + employees + ";"
                + " SELECT h.EmployeeIDref, t.CategoryName, SUM(h.Minutes) AS Minutes FROM ClockingCategoryHours h JOIN TimeCategory t ON t.TimeCategoryID = h.TimeCategoryIDref"
                + " WHERE h.ClockingDate BETWEEN @Start AND @End AND h.EmployeeIDref IN (SELECT e.EmployeeId " + employees + ") GROUP BY h.EmployeeIDref, t.CategoryName ORDER BY t.CategoryName",
                parameters.ToArray());
            // The grid is built by hand because the category columns are only known after the
            // query; columns added without a type hold strings.
            DataTable dtSummary = new DataTable();
            foreach (string column in new[] { "RowIndex", "EmployeeTimeSheetID", "IsApproved", "EmployeeId", "EmployeeCode", "ClockingNumber", "EmployeeName", "ExpectedHours" })
            {
                dtSummary.Columns.Add(column);
            }
            // Category names become extra columns in the order the third query sorts them, each
            // once however many employees have it.
            string[] categories = ds.Tables[2].Rows.Cast<DataRow>().Select(r => (string)r["CategoryName"]).Distinct().ToArray();
            foreach (string category in categories)
            {
                dtSummary.Columns.Add(category);
            }
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // RowIndex counts from 1 within this page only, so the first row of page 2 is also
                // 1.
                DataRow row = dtSummary.Rows.Add(dtSummary.Rows.Count + 1, dr["EmployeeTimeSheetID"], dr["IsApproved"], dr["EmployeeId"], dr["EmployeeCode"], dr["ClockingNumber"], dr["EmployeeName"], dr["ExpectedHours"]);
                // DataTable.Select filters the minutes already read down to this employee, so one
                // query serves the whole page.
                foreach (DataRow hours in ds.Tables[2].Select("EmployeeIDref = " + dr["EmployeeId"]))
                {
                    row[(string)hours["CategoryName"]] = hours["Minutes"];
                }
                // Categories without minutes for the employee get 0 rather than staying empty,
                // e.g. Basic 2400 and no Overtime gives Overtime 0.
                foreach (string category in categories)
                {
                    if (row[category] == DBNull.Value) row[category] = 0;
                }
            }
            // The grid is table 0, and the count goes in second under the name "Result1" via
            // AddTable. Copy is needed because the count table still belongs to ds.
            DataSet dsSummary = new DataSet();
            dsSummary.Tables.Add(dtSummary);
            AddTable(dsSummary, ds.Tables[1].Copy());
            return dsSummary;
        }

        /// <summary>
        /// Approves the timesheet (and the shifts of its period, which can then not be changed) or
        /// takes the approval back; a row saying why when the period is the current one, which is not approved.
        /// </summary>
        public DataTable ApproveUnApproveEmployeeTimesheet(decimal employeeTimeSheetId, bool isApproved, DateTime workingRulePeriodDate, decimal workingRuleIdRef)
        {
            // The period and rule are taken from the stored timesheet, not from the caller's date
            // and rule arguments.
            DataTable dt = GetTable("SELECT EmployeeIDref, WorkingRuleIDref, PeriodStartDate FROM EmployeeTimeSheet WHERE EmployeeTimeSheetID = @Id", "@Id", employeeTimeSheetId);
            // An unknown timesheet id gives an empty table, the same as a successful change.
            if (dt.Rows.Count == 0)
            {
                return new DataTable();
            }
            DateTime start = Convert.ToDateTime(dt.Rows[0]["PeriodStartDate"]), end = PeriodEnd(Convert.ToDecimal(dt.Rows[0]["WorkingRuleIDref"]), start);
            // Only approving is blocked while today is on or before the period's last day; taking
            // an approval back is allowed at any time. Example: a period ending on the 30th can be
            // approved from the next day onwards.
            if (isApproved && DateTime.Today <= end)
            {
                return GetTable("SELECT 'You cannot approve the current pay period.' AS Message");
            }
            // Both updates run in one call and set the same flag on the timesheet and on every
            // shift of the employee dated within the period.
            Execute("UPDATE EmployeeTimeSheet SET IsApproved = @IsApproved WHERE EmployeeTimeSheetID = @Id;"
                + " UPDATE ShiftSchedule SET IsApproved = @IsApproved WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @Start AND @End",
                "@IsApproved", isApproved, "@Id", employeeTimeSheetId, "@EmployeeId", dt.Rows[0]["EmployeeIDref"], "@Start", start, "@End", end);
            return new DataTable();
        }

        /// <summary>
        /// The payroll export's rows for the summary's employees and period: each employee's
        /// calculated hours ("h:mm") per time category, with the category's pay element number.
        /// </summary>
        public DataTable SelectPayrollExportData(clsEmployeeEAL objEAL, decimal userId)
        {
            DateTime start = objEAL.WorkingRulePeriodDate.Date;
            List<object> parameters = new List<object>();
            // Uses the same employee fragment as the summary, so the export covers the same
            // employees and period, but without paging.
            string employees = PeriodEmployees(objEAL, userId, parameters, start, PeriodEnd(objEAL.WorkingRuleIDref, start));
            // Minutes are summed per category and employee, then shown as hours and minutes. For
            // example, 135 gives FLOOR(135/60)=2 and 135%60=15, so "2:15", and 65 gives "1:05"
            // because LPAD pads to two digits. Categories without minutes produce no row, and a
            // missing pay element number becomes ''.
            return GetTable("SELECT CAST(t.TimeCategoryID AS DECIMAL(18,0)) AS TimeCategoryID, t.CategoryName, CAST(IFNULL(t.PayElementNumber, '') AS CHAR(50)) AS PayElementNumber,"
                + " e.EmployeeCode, e.PayrollNumber, CONCAT(FLOOR(SUM(h.Minutes) / 60), ':', LPAD(SUM(h.Minutes) % 60, 2, '0')) AS Total_Hours FROM ClockingCategoryHours h"
                + " JOIN TimeCategory t ON t.TimeCategoryID = h.TimeCategoryIDref JOIN Employee e ON e.EmployeeId = h.EmployeeIDref"
                + " WHERE h.ClockingDate BETWEEN @Start AND @End AND e.EmployeeId IN (SELECT e.EmployeeId " + employees + ")"
                + " GROUP BY t.TimeCategoryID, t.CategoryName, t.PayElementNumber, e.EmployeeCode, e.PayrollNumber ORDER BY e.EmployeeCode, t.CategoryName", parameters.ToArray());
        }
    }
}
