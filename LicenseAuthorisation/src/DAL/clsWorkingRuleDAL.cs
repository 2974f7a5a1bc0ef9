/*
 * Stores working rules and two chains of child data: breaks with their break details, and overtime
 * options with hour, weekday and time-band targets. SelectById loads everything into tables in
 * which each parent row's RowIndex is its id. Insert and Update write the rule from the EAL's
 * properties, then SaveDetails inserts each child from the EAL's session tables, pairing children
 * with parents by ParentRowIndex and storing the target kind as TargetType 1 to 3. An update first
 * deletes the rule's breaks and options, so the children are written again as new rows on each
 * save. The remaining methods are lookups for dropdowns, the paged grid and the list of pay
 * periods.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsWorkingRuleDAL : clsDALBase
    {
        /// <summary>
        /// Each name is both a WorkingRule column and a public property of clsWorkingRuleEAL that
        /// RuleParameters reads by reflection. For a name with no such property, GetProperty
        /// returns null and the save throws.
        /// </summary>
        private static readonly string[] RuleColumns = { "WorkingRuleName", "PayrollPeriodTypeID", "StartDate", "Comment",
            "BeforeShiftINClockingRounding", "BeforeShiftINClockingGrace", "BeforeShiftOUTClockingRounding", "BeforeShiftOUTClockingGrace", "RoundForwardZone",
            "DuringShiftINClockingRounding", "DuringShiftINClockingGrace", "DuringShiftOUTClockingRounding", "DuringShiftOUTClockingGrace", "RoundBackZone",
            "AfterShiftINClockingRounding", "AfterShiftINClockingGrace", "AfterShiftOUTClockingRounding", "AfterShiftOUTClockingGrace", "IsAfterShiftZoneUse",
            "PhaseHours", "LateAfterMinutes", "IsFirstClockingisLateMarked", "EarlyOutBeforeMinutes", "IsLastClockingisEarlyOutMarked", "NormalRateTimeCategoryIDref" };

        /// <summary>
        /// InsertChild takes these names from the break session table, storing NULL for any it
        /// lacks, and SelectById selects them back.
        /// </summary>
        private static readonly string[] BreakColumns = { "WorkingRuleBreakName", "HoursAfterBreaks", "NoOfBreaks", "RoundingMinutes", "GraceMinutes", "IsScheduled",
            "IsBreakApplied_Monday", "IsBreakApplied_Tuesday", "IsBreakApplied_Wednesday", "IsBreakApplied_Thursday", "IsBreakApplied_Friday", "IsBreakApplied_Saturday", "IsBreakApplied_Sunday" };

        private static readonly string[] OptionColumns = { "WorkingRuleOverTimeOptionName", "OvertimeOptions", "OverTimeCalculationType", "IsUnScheduledAsOvertime", "OverTimeRateTimeCategoryIDref",
            "MonTimeCategoryIDref", "TueTimeCategoryIDref", "WedTimeCategoryIDref", "ThuTimeCategoryIDref", "FriTimeCategoryIDref", "SatTimeCategoryIDref", "SunTimeCategoryIDref",
            "BeforeShiftTimeCategoryIDRef", "DuringShiftTimeCategoryIDRef", "AfterShiftTimeCategoryIDRef" };

        private static readonly string[] TargetColumns = { "TargetHours", "StartTime", "EndTime", "TimeCategoryIdRef", "OverTimeOption", "Weekday", "WeekdayName" };

        /// <summary>One page of the rules, searched by name and payroll period type (0 for all).</summary>
        public DataSet SelectCustomPagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsWorkingRuleEAL objEAL)
        {
            // A null name becomes an empty string, so LIKE '%%' matches each rule whose name is
            // not NULL.
            return GetPage("SELECT WorkingRuleID, WorkingRuleName, PayrollPeriodTypeID, StartDate FROM WorkingRule",
                "WHERE WorkingRuleName LIKE CONCAT('%', @WorkingRuleName, '%') AND (@PayrollPeriodTypeID = 0 OR PayrollPeriodTypeID = @PayrollPeriodTypeID)",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "WorkingRuleName", "PayrollPeriodTypeID", "StartDate", "WorkingRuleID" },
                "@WorkingRuleName", objEAL.WorkingRuleName ?? "", "@PayrollPeriodTypeID", objEAL.PayrollPeriodTypeID);
        }

        /// <summary>Deletes the rule with its breaks and overtime options; false while an employee works under it.</summary>
        public bool Delete(decimal workingRuleId)
        {
            try
            {
                // Only InvalidOperationException is caught; any other error from DeleteById
                // reaches the caller.
                DeleteById("WorkingRule", "Working rule", workingRuleId);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }

        /// <summary>
        /// The rule, its breaks, break details, overtime options, hour targets, weekday targets and time bands,
        /// in that order. Each parent row's RowIndex is its id, and its children's ParentRowIndex refers to it.
        /// </summary>
        public DataSet SelectById(decimal workingRuleId)
        {
            // Template for the three target queries: {0} holds the value columns, {1} the weekday
            // columns or nothing, and {2} the TargetType. The join to the option limits targets to
            // this rule, and the LEFT JOIN keeps targets without a time category, giving them a
            // null code.
            string target = "SELECT t.WorkingRuleOverTimeOptionIDref AS ParentRowIndex, t.WorkingRuleOverTimeTargetID, t.WorkingRuleOverTimeOptionIDref, {0}, t.TimeCategoryIdRef, c.CategoryCode AS TimeCategoryCode, t.OverTimeOption{1}"
                + " FROM WorkingRuleOverTimeTarget t JOIN WorkingRuleOverTimeOption o ON o.WorkingRuleOverTimeOptionID = t.WorkingRuleOverTimeOptionIDref LEFT JOIN TimeCategory c ON c.TimeCategoryID = t.TimeCategoryIdRef"
                + " WHERE o.WorkingRuleIDref = @Id AND t.TargetType = {2} ORDER BY t.WorkingRuleOverTimeTargetID;";
            // TargetType 1, 2 and 3 must match the positions SaveDetails gives its three target
            // tables. The third call, for example, selects t.StartTime, t.EndTime, Weekday and
            // WeekdayName where TargetType = 3.
            return GetDataSet("SELECT * FROM WorkingRule WHERE WorkingRuleID = @Id;"
                + " SELECT WorkingRuleBreakID AS RowIndex, WorkingRuleBreakID, WorkingRuleIDref, " + string.Join(", ", BreakColumns) + " FROM WorkingRuleBreak WHERE WorkingRuleIDref = @Id ORDER BY WorkingRuleBreakID;"
                + " SELECT d.WorkingRuleBreakIDref AS ParentRowIndex, d.WorkingRuleBreakDetailID, d.WorkingRuleBreakIDref, d.BreakDuration, d.IsPaidBreak FROM WorkingRuleBreakDetail d"
                + " JOIN WorkingRuleBreak b ON b.WorkingRuleBreakID = d.WorkingRuleBreakIDref WHERE b.WorkingRuleIDref = @Id ORDER BY d.WorkingRuleBreakDetailID;"
                + " SELECT WorkingRuleOverTimeOptionID AS RowIndex, WorkingRuleOverTimeOptionID, WorkingRuleIDref, " + string.Join(", ", OptionColumns) + " FROM WorkingRuleOverTimeOption WHERE WorkingRuleIDref = @Id ORDER BY WorkingRuleOverTimeOptionID;"
                + string.Format(target, "t.TargetHours", "", 1) + string.Format(target, "t.TargetHours", ", t.Weekday, t.WeekdayName", 2)
                + string.Format(target, "t.StartTime, t.EndTime", ", t.Weekday, t.WeekdayName", 3), "@Id", workingRuleId);
        }

        /// <summary>Adds the rule with its breaks and overtime options; its id, or 0 when the name is taken already.</summary>
        public decimal Insert(clsWorkingRuleEAL objEAL)
        {
            // The VALUES list repeats the column names with "@" in front, for example
            // "@WorkingRuleName, @PayrollPeriodTypeID", matching the pairs RuleParameters builds.
            decimal id = InsertRow("INSERT INTO WorkingRule (" + string.Join(", ", RuleColumns) + ", CreatedBy, CreatedDate) VALUES (@" + string.Join(", @", RuleColumns) + ", @CreatedBy, @CreatedDate)",
                RuleParameters(objEAL, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate));
            // Children are written only when the rule row was added.
            if (id > 0)
            {
                SaveDetails(id, objEAL);
            }
            return id;
        }

        /// <summary>Saves the rule and replaces its breaks and overtime options; its id, or 0 when the new name belongs to another rule.</summary>
        public decimal Update(clsWorkingRuleEAL objEAL)
        {
            decimal id = UpdateRow(objEAL.WorkingRuleID, "UPDATE WorkingRule SET " + string.Join(", ", Array.ConvertAll(RuleColumns, c => c + " = @" + c))
                + ", ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE WorkingRuleID = @Id",
                RuleParameters(objEAL, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@Id", objEAL.WorkingRuleID));
            if (id > 0)
            {
                // With an id of 0 the children stay as they were. Otherwise everything is
                // rewritten, so a row missing from the session tables no longer exists after the
                // save.
                Execute("DELETE FROM WorkingRuleBreak WHERE WorkingRuleIDref = @Id; DELETE FROM WorkingRuleOverTimeOption WHERE WorkingRuleIDref = @Id", "@Id", id);
                SaveDetails(id, objEAL);
            }
            return id;
        }

        private static object[] RuleParameters(clsWorkingRuleEAL objEAL, params object[] audit)
        {
            // The audit pairs come first, then one pair per rule column. With Insert's two audit
            // pairs the array holds 4 + 25 × 2 = 54 entries; with Update's three it holds 56.
            System.Collections.Generic.List<object> parameters = new System.Collections.Generic.List<object>(audit);
            foreach (string column in RuleColumns)
            {
                parameters.Add("@" + column);
                parameters.Add(typeof(clsWorkingRuleEAL).GetProperty(column).GetValue(objEAL, null));
            }
            return parameters.ToArray();
        }

        /// <summary>Stores the session tables of the wizard under the rule: each child row goes under the parent row whose RowIndex its ParentRowIndex names.</summary>
        private void SaveDetails(decimal workingRuleId, clsWorkingRuleEAL objEAL)
        {
            // Each break is inserted before its details because the details need the id the break
            // insert returns. Options come before their targets for the same reason.
            foreach (DataRow drBreak in Rows(objEAL.dtWorkingRuleBreaks))
            {
                decimal breakId = InsertChild("WorkingRuleBreak", BreakColumns, drBreak, "WorkingRuleIDref", workingRuleId);
                foreach (DataRow drDetail in Rows(objEAL.dtWorkingRuleBreakDetails, drBreak))
                {
                    InsertChild("WorkingRuleBreakDetail", new[] { "BreakDuration", "IsPaidBreak" }, drDetail, "WorkingRuleBreakIDref", breakId);
                }
            }
            foreach (DataRow drOption in Rows(objEAL.dtWorkingRuleOverTimeOptions))
            {
                decimal optionId = InsertChild("WorkingRuleOverTimeOption", OptionColumns, drOption, "WorkingRuleIDref", workingRuleId);
                // The position in this array plus one is the TargetType stored, and SelectById
                // reads the targets back by those numbers.
                DataTable[] targets = { objEAL.dtWorkingRuleOverTimeTargets, objEAL.dtWorkingRuleOverTimeTargetsWeekday, objEAL.dtWorkingRuleOverTimeTargetTimebands };
                for (int type = 1; type <= targets.Length; type++)
                {
                    // Each option's targets are picked by the option's RowIndex, so a target whose
                    // ParentRowIndex names no option row is never saved.
                    foreach (DataRow drTarget in Rows(targets[type - 1], drOption))
                    {
                        InsertChild("WorkingRuleOverTimeTarget", TargetColumns, drTarget, "WorkingRuleOverTimeOptionIDref", optionId, "TargetType", type);
                    }
                }
            }
        }

        /// <summary>The rows of a table, or only those whose ParentRowIndex is the parent's RowIndex.</summary>
        private static System.Collections.Generic.IEnumerable<DataRow> Rows(DataTable dt, DataRow parent = null)
        {
            // A null session table gives no rows.
            if (dt == null)
            {
                yield break;
            }
            foreach (DataRow dr in dt.Rows)
            {
                // Deleted rows are skipped because their current values cannot be read. Both sides
                // go through Convert.ToString, so a RowIndex held as the int 5 matches a
                // ParentRowIndex held as the string "5".
                if (dr.RowState != DataRowState.Deleted && (parent == null || Convert.ToString(dr["ParentRowIndex"]) == Convert.ToString(parent["RowIndex"])))
                {
                    yield return dr;
                }
            }
        }

        /// <summary>Inserts the named columns of a session row (null where its table lacks one) with the given key columns; the new id.</summary>
        private decimal InsertChild(string table, string[] columns, DataRow dr, params object[] keys)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>(columns);
            System.Collections.Generic.List<object> parameters = new System.Collections.Generic.List<object>();
            foreach (string column in columns)
            {
                parameters.Add("@" + column);
                // A column missing from the session table is sent as DBNull, so a table may carry
                // only some of the listed columns.
                parameters.Add(dr.Table.Columns.Contains(column) ? dr[column] : DBNull.Value);
            }
            // Keys come as name/value pairs added after the columns. For a target, the pairs
            // "WorkingRuleOverTimeOptionIDref", optionId and "TargetType", 2 add two columns; an
            // unpaired last entry is ignored.
            for (int i = 0; i + 1 < keys.Length; i += 2)
            {
                names.Add((string)keys[i]);
                parameters.Add("@" + keys[i]);
                parameters.Add(keys[i + 1]);
            }
            return InsertRow("INSERT INTO " + table + " (" + string.Join(", ", names) + ") VALUES (@" + string.Join(", @", names) + ")", parameters.ToArray());
        }

        /// <summary>The overtime options of the rule, one row each.</summary>
        public DataTable SelectWorkingRuleDetails(clsWorkingRuleEAL objEAL)
        {
            // Because of the inner join, a rule without overtime options gives no rows.
            return GetTable("SELECT w.WorkingRuleID, w.WorkingRuleName, o.OvertimeOptions, o.OverTimeCalculationType FROM WorkingRule w"
                + " JOIN WorkingRuleOverTimeOption o ON o.WorkingRuleIDref = w.WorkingRuleID WHERE w.WorkingRuleID = @Id", "@Id", objEAL.WorkingRuleID);
        }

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
            // An open end counts as the last possible day, and the time of day is dropped so the
            // test is by day. When ranges overlap, the latest start wins.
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
            dtPeriods.Columns.Add("ClockingDate", typeof(DateTime));
            dtPeriods.Columns.Add("IsCurrentPeriod", typeof(int));
            DataTable dtRule = GetTable("SELECT StartDate, PayrollPeriodTypeID FROM WorkingRule WHERE WorkingRuleID = @WorkingRuleID", "@WorkingRuleID", objEAL.WorkingRuleID);
            // An unknown rule gives the empty table with its three columns.
            if (dtRule.Rows.Count == 0)
            {
                return dtPeriods;
            }
            DateTime start = Convert.ToDateTime(dtRule.Rows[0]["StartDate"]).Date;
            clsEnum.PayrollCalendarType type = (clsEnum.PayrollCalendarType)Convert.ToInt32(dtRule.Rows[0]["PayrollPeriodTypeID"]);
            DateTime today = DateTime.Today;
            // A start date after today gives no rows. Otherwise each pass adds one period, and the
            // last one added contains today.
            while (start <= today)
            {
                // Monthly adds a calendar month; Bi_Weekly adds 14 days, Four_Weekly 28, and any
                // other type 7. AddMonths falls back to the month's last day when the day does not
                // exist, and later periods count on from that day.
                DateTime next = type == clsEnum.PayrollCalendarType.Monthly ? start.AddMonths(1)
                    : start.AddDays(type == clsEnum.PayrollCalendarType.Bi_Weekly ? 14 : type == clsEnum.PayrollCalendarType.Four_Weekly ? 28 : 7);
                DataRow row = dtPeriods.NewRow();
                // The end shown is the day before the next start, so a weekly period beginning on
                // the 8th reads 8th to 14th. The "/" becomes the current culture's date separator.
                row["ClockingPeriod"] = start.ToString("dd/MM/yyyy") + " - " + next.AddDays(-1).ToString("dd/MM/yyyy");
                row["ClockingDate"] = start;
                // With weekly periods from the 1st and today the 10th, the rows are 8th to 14th
                // with 1, then 1st to 7th with 0, because InsertAt(row, 0) puts each newer period
                // first.
                row["IsCurrentPeriod"] = today < next ? 1 : 0;
                dtPeriods.Rows.InsertAt(row, 0);
                start = next;
            }
            return dtPeriods;
        }
    }
}
