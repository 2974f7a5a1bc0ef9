using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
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
        /// Applies a pattern to an employee over a date range, repeating the shifts it was saved from
        /// (with the overtime targets given for them), and returns the applied pattern's id;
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
            decimal appliedPatternId = InsertRow("INSERT INTO AppliedPattern (EmployeeIDref, SchedulePatternID, WorkingRuleIDref, PatternStartDate, PatternEndDate, IsActive, CreatedBy, CreatedDate)"
                + " VALUES (@EmployeeId, @PatternId, @WorkingRuleId, @StartDate, @EndDate, @IsActive, @CreatedBy, @CreatedDate)",
                "@EmployeeId", objEAL.EmployeeIDref, "@PatternId", objEAL.SchedulePatternID, "@WorkingRuleId", objEAL.WorkingRuleIDref, "@StartDate", objEAL.PatternStartDate.Date,
                "@EndDate", end, "@IsActive", objEAL.IsActive, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
            DataTable dtPattern = GetTable("SELECT EmployeeIDref, StartDate, EndDate FROM SchedulePattern WHERE SchedulePatternID = @PatternId", parameters);
            if (dtPattern.Rows.Count > 0 && dtPattern.Rows[0]["EmployeeIDref"] != DBNull.Value)
            {
                CopyShifts(Convert.ToDecimal(dtPattern.Rows[0]["EmployeeIDref"]), Convert.ToDateTime(dtPattern.Rows[0]["StartDate"]), Convert.ToDateTime(dtPattern.Rows[0]["EndDate"]), objEAL, appliedPatternId);
            }
            return appliedPatternId;
        }

        /// <summary>
        /// The current employees of the company, department, payroll calendar and status asked for
        /// (0 or "" for all), found by code or name, in the user's scope and working under one of the
        /// listed rules within the dates.
        /// </summary>
        private static string RotaEmployees(clsShiftSchedulesEAL objEAL, decimal userId, List<object> parameters)
        {
            parameters.AddRange(new object[] { "@CompanyIdRef", objEAL.CompanyIdRef, "@DepartmentIdRef", objEAL.DepartmentIdRef, "@PayrollCalendarIdref", objEAL.PayrollCalendarIdref,
                "@EmployeeStatus", objEAL.EmployeeStatus ?? "", "@Search", objEAL.EmployeeSearchString ?? "", "@UserIdRef", userId, "@StartDate", objEAL.StartTime.Date, "@EndDate", objEAL.EndTime.Date, "@EmployeeIDref", objEAL.EmployeeIDref });
            return "FROM Employee e WHERE (@EmployeeIDref = 0 OR e.EmployeeId = @EmployeeIDref) AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef) AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef)"
                + " AND (@PayrollCalendarIdref = 0 OR e.PayrollCalendarIdref = @PayrollCalendarIdref) AND (@EmployeeStatus = '' OR e.EmployeeStatus = @EmployeeStatus)"
                + " AND (e.EmployeeCode LIKE CONCAT('%', @Search, '%') OR CONCAT(e.FirstName, ' ', e.LastName) LIKE CONCAT('%', @Search, '%'))"
                + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ") AND EXISTS (SELECT 1 FROM EmployeeWorkingRule r WHERE r.EmployeeIdRef = e.EmployeeId"
                + " AND r.WorkingRuleIDref IN " + InList(objEAL.WorkingRulesList, "Rule", parameters) + " AND r.EffectiveStartDate <= @EndDate AND IFNULL(r.EffectiveEndDate, '9999-12-31') >= @StartDate)";
        }

        /// <summary>One page of the rota's employees in the order asked for, their count, and the shifts given as third query (which reads the page as "{page}").</summary>
        private DataSet RotaPage(clsShiftSchedulesEAL objEAL, decimal userId, string shifts)
        {
            List<object> parameters = new List<object>();
            string employees = RotaEmployees(objEAL, userId, parameters);
            string sort = Array.IndexOf(new[] { "EmployeeName", "ClockingNumber", "EmployeeCode" }, objEAL.SortExpression) >= 0 ? objEAL.SortExpression : "EmployeeName";
            string page = "SELECT e.EmployeeId, e.EmployeeCode, e.ClockingNumber, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, e.Email " + employees
                + " ORDER BY " + sort + (objEAL.SortDirection == "Desc" ? " DESC" : "") + " LIMIT " + Math.Max(objEAL.PageIndex - 1, 0) * objEAL.PageRecord + ", " + Math.Max(objEAL.PageRecord, 1);
            return GetDataSet(page + "; SELECT COUNT(*) " + employees + "; " + shifts.Replace("{page}", page), parameters.ToArray());
        }

        /// <summary>The shift schedule: a page of employees, their count, and the days they have shifts under the listed rules.</summary>
        public DataSet SelectShiftScheduleDetails(clsShiftSchedulesEAL objEAL, decimal userId)
        {
            return RotaPage(objEAL, userId, "SELECT s.ShiftScheduleID, s.EmployeeIdRef AS EmployeeIdref, MONTH(s.ScheduleDate) AS ShiftMonth, DAY(s.ScheduleDate) AS ShiftDay FROM ShiftSchedule s"
                + " JOIN ({page}) p ON p.EmployeeId = s.EmployeeIdRef WHERE s.ScheduleDate BETWEEN @StartDate AND @EndDate AND s.WorkingRuleIDref IN " + InList(objEAL.WorkingRulesList, "Rule", new List<object>()));
        }

        /// <summary>
        /// The rota: a page of employees, their count, and their shifts within the dates as the
        /// scheduler's events, a split shift as two (ShiftNumber 1 and 2).
        /// </summary>
        public DataSet SelectShiftScheduleDetails_SchedulePlan(clsShiftSchedulesEAL objEAL, decimal userId)
        {
            const string shift = "SELECT s.ShiftScheduleID, s.EmployeeIdRef AS EmployeeId, s.ScheduleDate, DATE_ADD(s.ScheduleDate, INTERVAL 1 DAY) AS ScheduleEndDate, s.IsSplitShift, {number} AS ShiftNumber,"
                + " s.StartTime, s.EndTime, s.StartTime2, s.EndTime2, s.DisplayColor, s.IsMainShift, s.AppliedPatternIDref IS NOT NULL AS IsApplied, r1.RoleName, r2.RoleName AS Role2Name"
                + " FROM ShiftSchedule s JOIN ({page}) p ON p.EmployeeId = s.EmployeeIdRef LEFT JOIN Role r1 ON r1.RoleId = s.Role LEFT JOIN Role r2 ON r2.RoleId = s.Role2"
                + " WHERE s.ScheduleDate BETWEEN @StartDate AND @EndDate";
            return RotaPage(objEAL, userId, shift.Replace("{number}", "1") + " UNION ALL " + shift.Replace("{number}", "2") + " AND s.IsSplitShift = 1");
        }

        /// <summary>The rota of the employee portal's employee (EmployeeIDref).</summary>
        public DataSet SelectShiftScheduleDetails_SchedulePlan_ForEmployeePortal(clsShiftSchedulesEAL objEAL, decimal userId)
        {
            return SelectShiftScheduleDetails_SchedulePlan(objEAL, userId);
        }

        /// <summary>The Excel sheet of the employee portal's employee's rota (EmployeeIDref).</summary>
        public DataSet SchedulePlanner_ExportToExcel_ForEmployeePortal(clsShiftSchedulesEAL objEAL, decimal userId)
        {
            return SchedulePlanner_ExportToExcel(objEAL, userId);
        }

        private const string ShiftColumns = "EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime, StartTime2, EndTime2, Role, Role2, IsMainShift, IsSplitShift,"
            + " IsIgnoreBreakRule, NoOfBreaks, DisplayColor";

        /// <summary>
        /// Saves the shift for each employee of its list, in place of the employee's shift of the same
        /// kind (main or optional) that day: a table whose RecordId is the last shift's id, or 0 when
        /// an employee works under no rule that day (or not under the rule given) or has another
        /// shift at those times; nothing is saved then.
        /// </summary>
        public DataTable SaveShift(clsShiftSchedulesEAL objEAL)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("RecordId", typeof(decimal));
            DateTime day = objEAL.StartTime.Date;
            List<object[]> shifts = new List<object[]>();
            foreach (DataRow drEmployee in objEAL.EmployeeList.Rows)
            {
                decimal employeeId = Convert.ToDecimal(drEmployee["EmployeeId"]);
                object rule = Scalar("SELECT WorkingRuleIDref FROM EmployeeWorkingRule WHERE EmployeeIdRef = @EmployeeId AND @Day BETWEEN EffectiveStartDate AND IFNULL(EffectiveEndDate, '9999-12-31')"
                    + " AND (@WorkingRuleIDref = 0 OR WorkingRuleIDref = @WorkingRuleIDref) LIMIT 1", "@EmployeeId", employeeId, "@Day", day, "@WorkingRuleIDref", objEAL.WorkingRuleIDref);
                object[] parameters = { "@EmployeeIdRef", employeeId, "@WorkingRuleIDref", rule, "@ScheduleDate", day, "@StartTime", objEAL.StartTime, "@EndTime", objEAL.EndTime,
                    "@StartTime2", objEAL.IsSplitShift ? (object)objEAL.StartTime2 : null, "@EndTime2", objEAL.IsSplitShift ? (object)objEAL.EndTime2 : null,
                    "@Role", objEAL.Role > 0 ? (object)objEAL.Role : null, "@Role2", objEAL.Role2 > 0 ? (object)objEAL.Role2 : null, "@IsMainShift", objEAL.IsMainShift,
                    "@IsSplitShift", objEAL.IsSplitShift, "@IsIgnoreBreakRule", objEAL.IsIgnoreBreakRule, "@NoOfBreaks", objEAL.NoOfBreaks, "@DisplayColor", objEAL.DisplayColor,
                    "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate };
                if (rule == null || Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeIdRef AND NOT (ScheduleDate = @ScheduleDate AND IsMainShift = @IsMainShift)"
                    + " AND StartTime < @EndTime AND EndTime > @StartTime", parameters)) > 0)
                {
                    dtResult.Rows.Add(0m);
                    return dtResult;
                }
                shifts.Add(parameters);
            }
            decimal id = 0;
            foreach (object[] parameters in shifts)
            {
                Execute("DELETE FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeIdRef AND ScheduleDate = @ScheduleDate AND IsMainShift = @IsMainShift", parameters);
                id = InsertRow("INSERT INTO ShiftSchedule (" + ShiftColumns + ", CreatedBy, CreatedDate) VALUES (@" + ShiftColumns.Replace(", ", ", @") + ", @CreatedBy, @CreatedDate)", parameters);
                for (int i = 0; objEAL.dtShiftScheduleBreaks != null && i < Math.Min(objEAL.NoOfBreaks, objEAL.dtShiftScheduleBreaks.Rows.Count); i++)
                {
                    DataRow drBreak = objEAL.dtShiftScheduleBreaks.Rows[i];
                    Execute("INSERT INTO ShiftScheduleBreak (ShiftScheduleIDref, BreakStartTime, BreakEndTime, IsPaidBreak) VALUES (@Id, @Start, @End, @IsPaid)",
                        "@Id", id, "@Start", drBreak["BreakStartTime"], "@End", drBreak["BreakEndTime"], "@IsPaid", drBreak["IsPaidBreak"] == DBNull.Value ? false : drBreak["IsPaidBreak"]);
                }
                InsertTargets(id, objEAL.DailyOverTimeTargetsTable, null, null);
            }
            dtResult.Rows.Add(id);
            return dtResult;
        }

        /// <summary>
        /// Stores a shift's overtime targets: the rows of the table, or, when a time group is given (the
        /// first id of the copied shifts at the same times, as the targets popups key them), those of
        /// the group given for the copied shift's weekday (Day, 1 Monday to 7 Sunday) or for no day; a
        /// group given targets for other days only (the applied pattern's normal time, Day 1) gives them
        /// to each of its days. A copy's targets are stored without a day: they are its day's.
        /// </summary>
        private void InsertTargets(decimal shiftScheduleId, DataTable dtTargets, object groupShiftId, object day)
        {
            if (dtTargets == null)
            {
                return;
            }
            List<DataRow> rows = dtTargets.Rows.Cast<DataRow>().Where(dr => dr.RowState != DataRowState.Deleted && Convert.ToString(dr["TargetHours"]) != ""
                && (groupShiftId == null || Convert.ToString(dr["ShiftShceduleID"]) == Convert.ToString(groupShiftId))).ToList();
            Func<DataRow, bool> ofDay = dr => Convert.ToString(dr["Day"]) == "" || Convert.ToString(dr["Day"]) == Convert.ToString(day);
            if (groupShiftId != null && rows.Any(ofDay))
            {
                rows = rows.Where(ofDay).ToList();
            }
            foreach (DataRow dr in rows)
            {
                Execute("INSERT INTO ShiftScheduleOverTimeTarget (ShiftScheduleIDref, Day, TargetHours, TimeCategoryIDref) VALUES (@Id, @Day, @TargetHours, @TimeCategoryIDref)",
                    "@Id", shiftScheduleId, "@Day", groupShiftId == null && dr.Table.Columns.Contains("Day") && Convert.ToString(dr["Day"]) != "" ? dr["Day"] : null, "@TargetHours", dr["TargetHours"],
                    "@TimeCategoryIDref", Convert.ToString(dr["TimeCategoryIDref"]) == "" ? null : dr["TimeCategoryIDref"]);
            }
        }

        /// <summary>The shift with its employee, working rule and the rule's daily overtime option, its overtime targets, and its breaks (as the shift wizard holds them).</summary>
        public DataSet SelectShiftScheduleDetailsById(decimal shiftScheduleId)
        {
            return GetDataSet("SELECT s.ShiftScheduleID, s.EmployeeIdRef AS EmployeeIDref, e.EmployeeCode, s.WorkingRuleIDref, w.WorkingRuleName, s.StartTime, s.EndTime, s.StartTime2, s.EndTime2,"
                + " s.Role, s.Role2, s.IsMainShift, s.IsSplitShift, s.IsIgnoreBreakRule, s.NoOfBreaks, s.DisplayColor, IFNULL((SELECT MIN(o.OvertimeOptions) FROM WorkingRuleOverTimeOption o WHERE o.WorkingRuleIDref = s.WorkingRuleIDref AND o.OverTimeCalculationType = 1), 0) AS OvertimeOptions"
                + " FROM ShiftSchedule s JOIN Employee e ON e.EmployeeId = s.EmployeeIdRef LEFT JOIN WorkingRule w ON w.WorkingRuleID = s.WorkingRuleIDref WHERE s.ShiftScheduleID = @Id;"
                + " SELECT t.ShiftScheduleOverTimeTargetID AS OvertimeTargetID, t.TargetHours, t.TimeCategoryIDref, c.CategoryCode AS TimeCategoryCode, t.ShiftScheduleIDref"
                + " FROM ShiftScheduleOverTimeTarget t LEFT JOIN TimeCategory c ON c.TimeCategoryID = t.TimeCategoryIDref WHERE t.ShiftScheduleIDref = @Id;"
                + " SELECT 0 AS ParentRowIndex, ShiftScheduleBreakID AS ShiftScheduleBreakDetailID, ShiftScheduleIDref, BreakStartTime, BreakEndTime, IsPaidBreak FROM ShiftScheduleBreak"
                + " WHERE ShiftScheduleIDref = @Id ORDER BY ShiftScheduleBreakID", "@Id", shiftScheduleId);
        }

        /// <summary>Deletes the shift; false while it is approved or other records use it.</summary>
        public bool Delete(decimal shiftScheduleId)
        {
            try
            {
                return Execute("DELETE FROM ShiftSchedule WHERE ShiftScheduleID = @Id AND IsApproved = 0", "@Id", shiftScheduleId) > 0;
            }
            catch (MySqlConnector.MySqlException ex) when (ex.ErrorCode == MySqlConnector.MySqlErrorCode.RowIsReferenced2)
            {
                return false;
            }
        }

        /// <summary>Removes the shift that an applied pattern made on that day; the number of shifts removed.</summary>
        public decimal RemoveAppliedPattern(clsSchedulePatternsEAL objEAL)
        {
            return Execute("DELETE FROM ShiftSchedule WHERE ShiftScheduleID = @Id AND EmployeeIdRef = @EmployeeId AND IsApproved = 0",
                "@Id", objEAL.ShiftScheduleIDref, "@EmployeeId", objEAL.EmployeeIDref);
        }

        /// <summary>Saves the employee's shifts between the dates as a named pattern: its id, 0 without a name, -1 when the name is taken.</summary>
        public decimal SavePattern(clsSchedulePatternsEAL objEAL)
        {
            if (string.IsNullOrEmpty(objEAL.PatternName))
            {
                return 0;
            }
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SchedulePattern WHERE PatternName = @Name", "@Name", objEAL.PatternName)) > 0)
            {
                return -1;
            }
            return InsertRow("INSERT INTO SchedulePattern (PatternName, EmployeeIDref, StartDate, EndDate, IsActive, CreatedBy, CreatedDate) VALUES (@Name, @EmployeeId, @StartDate, @EndDate, @IsActive, @CreatedBy, @CreatedDate)",
                "@Name", objEAL.PatternName, "@EmployeeId", objEAL.EmployeeIDref, "@StartDate", objEAL.PatternStartDate.Date, "@EndDate", objEAL.PatternEndDate.Date,
                "@IsActive", objEAL.IsActive, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
        }

        /// <summary>
        /// Copies the shifts of one employee between two dates to another from a date on, over as
        /// many days (over the end date when given, repeating them), under the working rule given,
        /// leaving out the days the employee has shifts already; each copy takes the overtime targets
        /// given for the day of the shift it was copied from. The number of shifts made.
        /// </summary>
        private int CopyShifts(decimal fromEmployeeId, DateTime fromDate, DateTime toDate, clsSchedulePatternsEAL objEAL, object appliedPatternId)
        {
            DataTable dtSource = GetTable("SELECT s.*, WEEKDAY(s.ScheduleDate) + 1 AS DayNo, (SELECT MIN(g.ShiftScheduleID) FROM ShiftSchedule g WHERE g.EmployeeIdRef = s.EmployeeIdRef"
                + " AND g.ScheduleDate BETWEEN @StartDate AND @EndDate AND TIME(g.StartTime) <=> TIME(s.StartTime) AND TIME(g.EndTime) <=> TIME(s.EndTime)) AS GroupShiftID"
                + " FROM ShiftSchedule s WHERE s.EmployeeIdRef = @EmployeeId AND s.ScheduleDate BETWEEN @StartDate AND @EndDate",
                "@EmployeeId", fromEmployeeId, "@StartDate", fromDate.Date, "@EndDate", toDate.Date);
            int length = (toDate.Date - fromDate.Date).Days + 1, made = 0;
            DateTime last = objEAL.PatternEndDate == DateTime.MinValue ? objEAL.PatternStartDate.Date.AddDays(length - 1) : objEAL.PatternEndDate.Date;
            for (DateTime day = objEAL.PatternStartDate.Date; length > 0 && day <= last; day = day.AddDays(1))
            {
                DateTime source = fromDate.Date.AddDays((day - objEAL.PatternStartDate.Date).Days % length);
                if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate = @Day", "@EmployeeId", objEAL.EmployeeIDref, "@Day", day)) > 0)
                {
                    continue;
                }
                foreach (DataRow dr in dtSource.Select("ScheduleDate = #" + source.ToString("MM/dd/yyyy") + "#"))
                {
                    TimeSpan shift = day - source;
                    Func<string, object> moved = column => dr[column] == DBNull.Value ? null : (object)((DateTime)dr[column] + shift);
                    decimal id = InsertRow("INSERT INTO ShiftSchedule (" + ShiftColumns + ", AppliedPatternIDref, CreatedBy, CreatedDate) VALUES (@" + ShiftColumns.Replace(", ", ", @") + ", @AppliedPatternId, @CreatedBy, @CreatedDate)",
                        "@EmployeeIdRef", objEAL.EmployeeIDref, "@WorkingRuleIDref", objEAL.WorkingRuleIDref > 0 ? (object)objEAL.WorkingRuleIDref : dr["WorkingRuleIDref"], "@ScheduleDate", day,
                        "@StartTime", moved("StartTime"), "@EndTime", moved("EndTime"), "@StartTime2", moved("StartTime2"), "@EndTime2", moved("EndTime2"), "@Role", dr["Role"], "@Role2", dr["Role2"],
                        "@IsMainShift", dr["IsMainShift"], "@IsSplitShift", dr["IsSplitShift"], "@IsIgnoreBreakRule", dr["IsIgnoreBreakRule"], "@NoOfBreaks", dr["NoOfBreaks"],
                        "@DisplayColor", dr["DisplayColor"], "@AppliedPatternId", appliedPatternId, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
                    Execute("INSERT INTO ShiftScheduleBreak (ShiftScheduleIDref, BreakStartTime, BreakEndTime, IsPaidBreak) SELECT @Id, BreakStartTime + INTERVAL @Days DAY,"
                        + " BreakEndTime + INTERVAL @Days DAY, IsPaidBreak FROM ShiftScheduleBreak WHERE ShiftScheduleIDref = @SourceId", "@Id", id, "@Days", shift.Days, "@SourceId", dr["ShiftScheduleID"]);
                    InsertTargets(id, objEAL.dtShiftDayWiseOvertimeTargets, dr["GroupShiftID"], dr["DayNo"]);
                    made++;
                }
            }
            return made;
        }

        /// <summary>Pastes the shifts copied from an employee's days to the employee from the date given; the number of shifts made.</summary>
        public decimal CopyPattern(clsSchedulePatternsEAL objEAL)
        {
            return CopyShifts(objEAL.CopiedFromEmployeeIdRef, objEAL.CopiedStartDate, objEAL.CopiedEndDate, objEAL, null);
        }

        private const string ShiftText = "CONCAT(DATE_FORMAT(s.StartTime, '%H:%i'), ' - ', DATE_FORMAT(s.EndTime, '%H:%i'),"
            + " IF(s.IsSplitShift, CONCAT(', ', DATE_FORMAT(s.StartTime2, '%H:%i'), ' - ', DATE_FORMAT(s.EndTime2, '%H:%i')), ''))";

        /// <summary>The rota as a sheet: a first row of titles (number, name and each day), then each employee's shifts by day.</summary>
        public DataSet SchedulePlanner_ExportToExcel(clsShiftSchedulesEAL objEAL, decimal userId)
        {
            DataSet ds = RotaPage(objEAL, userId, "SELECT s.EmployeeIdRef, s.ScheduleDate, " + ShiftText + " AS Shift FROM ShiftSchedule s JOIN ({page}) p ON p.EmployeeId = s.EmployeeIdRef"
                + " WHERE s.ScheduleDate BETWEEN @StartDate AND @EndDate ORDER BY s.StartTime");
            DataTable dtSheet = new DataTable();
            int days = (objEAL.EndTime.Date - objEAL.StartTime.Date).Days + 1;
            for (int column = 0; column < days + 2; column++)
            {
                dtSheet.Columns.Add("C" + column);
            }
            DataRow drTitles = dtSheet.Rows.Add("No", "Name");
            for (int day = 0; day < days; day++)
            {
                drTitles[day + 2] = objEAL.StartTime.Date.AddDays(day).ToString("ddd dd/MM/yyyy");
            }
            foreach (DataRow drEmployee in ds.Tables[0].Rows)
            {
                DataRow dr = dtSheet.Rows.Add(drEmployee["ClockingNumber"], drEmployee["EmployeeName"]);
                foreach (DataRow drShift in ds.Tables[2].Select("EmployeeIdRef = " + drEmployee["EmployeeId"]))
                {
                    int column = ((DateTime)drShift["ScheduleDate"] - objEAL.StartTime.Date).Days + 2;
                    dr[column] = (Convert.ToString(dr[column]) + " " + drShift["Shift"]).Trim();
                }
            }
            DataSet dsSheet = new DataSet();
            dsSheet.Tables.Add(dtSheet);
            return dsSheet;
        }

        /// <summary>The employee's shifts under the listed rules within the dates, a row a shift, for the rota mail.</summary>
        public DataTable EmployeeSchedulePlanner_PublishRota(clsShiftSchedulesEAL objEAL, int employeeId)
        {
            List<object> parameters = new List<object> { "@EmployeeId", employeeId, "@StartDate", objEAL.StartTime.Date, "@EndDate", objEAL.EndTime.Date };
            return GetTable("SELECT DATE_FORMAT(s.ScheduleDate, '%d/%m/%Y') AS Date, DAYNAME(s.ScheduleDate) AS Day, " + ShiftText + " AS Shift FROM ShiftSchedule s"
                + " WHERE s.EmployeeIdRef = @EmployeeId AND s.ScheduleDate BETWEEN @StartDate AND @EndDate AND s.WorkingRuleIDref IN " + InList(objEAL.WorkingRulesList, "Rule", parameters)
                + " ORDER BY s.StartTime", parameters.ToArray());
        }
    }
}
