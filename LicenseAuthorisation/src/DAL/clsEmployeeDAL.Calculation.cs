/*
 * Turns an employee's raw clockings into rounded clockings, day summaries, warnings and minutes
 * per time category for a pay period, or repeats this for every employee and working rule from a
 * date. CalculateClockingData loads the rule and the period's shifts, clockings and absences once,
 * clears the period's earlier results and calls CalculateDay for each day the rule covers.
 * CalculateDay rounds and pairs the clockings, sums the breaks, sets the status, writes the day's
 * rows and returns its worked time as Span objects, which SplitDay recategorises through
 * FillTargets, CutAfter and Bands. SplitPeriod may split all days' spans again before they are
 * summed per date and category into ClockingCategoryHours.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using EAL;

namespace DAL
{
    /// <summary>
    /// The clocking calculation: applies the employee's working rule and shifts to the clockings of a
    /// pay period and stores what the timesheet, its summary and the reports read.
    /// </summary>
    public partial class clsEmployeeDAL
    {
        /// <summary>
        /// These values are stored as ClockingDataStatusIDref in ClockingDaySummary and
        /// EmployeeWarning. CalculateDay also uses 0 for a day with no clockings, no booking and no
        /// shift, and that day gets no rows.
        /// </summary>
        private const int Normal = 1, Late = 2, EarlyOut = 3, MissingClocking = 4, Absent = 5, BookedAbsence = 6;

        /// <summary>A run of minutes from one time to another, in a time category.</summary>
        private class Span
        {
            public DateTime From, To;
            public decimal Category;
            /// <summary>
            /// Counts whole minutes, with the fraction dropped by the int cast. A span whose To is
            /// not after From counts 0, as do the spans that TakeOff and CutAfter shorten to
            /// nothing.
            /// </summary>
            public int Minutes { get { return Math.Max(0, (int)(To - From).TotalMinutes); } }
        }

        /// <summary>
        /// Calculates the employee's pay period under the working rule, from the period's start date
        /// ("dd-MMM-yyyy"): for each day the employee works under the rule it pairs the clockings into
        /// in and out, rounds them as the rule says for the zone they fall in (before, during, after
        /// the shift; an in within the round forward zone before the shift start counts from the start,
        /// an out within the round back zone after its end counts to the end), takes off the unpaid
        /// breaks, splits the hours into the rule's time categories by its overtime options, and sets
        /// the day's status and warnings. A table with one row whose Result is "" when done.
        /// </summary>
        public DataTable CalculateClockingData(clsEmployeeEAL objEAL)
        {
            DataTable dtResult = new DataTable();
            dtResult.Columns.Add("Result", typeof(string));
            // Without a single rule, this branch recalculates each employee and rule pair by
            // calling the method again with IsSingleWorkingRule set. The results of those calls
            // are not read, so the branch returns '' in every case.
            if (!objEAL.IsSingleWorkingRule)
            {
                // Every employee under every rule, each pay period from the one holding the date up to today.
                DateTime from = DateTime.Parse(objEAL.CalculationStartDate, System.Globalization.CultureInfo.InvariantCulture).Date;
                foreach (DataRow dr in GetTable("SELECT DISTINCT r.EmployeeIdRef, r.WorkingRuleIDref FROM EmployeeWorkingRule r JOIN Employee e ON e.EmployeeId = r.EmployeeIdRef"
                    + " WHERE e.EmployeeStatus <> 'T' AND IFNULL(r.EffectiveEndDate, '9999-12-31') >= @From", "@From", from).Rows)
                {
                    foreach (DataRow periodRow in new clsWorkingRuleDAL().SelectDatePeriods(new clsWorkingRuleEAL { WorkingRuleID = Convert.ToDecimal(dr["WorkingRuleIDref"]) }).Rows)
                    {
                        DateTime periodStart = (DateTime)periodRow["ClockingDate"];
                        // A period is calculated when it ends on or after the start date, so the
                        // period holding that date and every later one in the list are redone.
                        if (PeriodEnd(Convert.ToDecimal(dr["WorkingRuleIDref"]), periodStart) >= from)
                        {
                            CalculateClockingData(new clsEmployeeEAL { EmployeeId = Convert.ToDecimal(dr["EmployeeIdRef"]), WorkingRuleIDref = Convert.ToDecimal(dr["WorkingRuleIDref"]),
                                CalculationStartDate = periodStart.ToString("dd-MMM-yyyy", System.Globalization.CultureInfo.InvariantCulture), IsSingleWorkingRule = true });
                        }
                    }
                }
                dtResult.Rows.Add("");
                return dtResult;
            }
            // The rule's data set is read by position below: table 0 is the rule row, 1 its
            // breaks, 2 the break details, 3 its overtime calculations, 4 their targets and 6 the
            // fixed timebands.
            DataSet dsRule = new clsWorkingRuleDAL().SelectById(objEAL.WorkingRuleIDref);
            if (dsRule.Tables[0].Rows.Count == 0)
            {
                dtResult.Rows.Add("Working rule not found.");
                return dtResult;
            }
            DataRow rule = dsRule.Tables[0].Rows[0];
            DateTime start = DateTime.Parse(objEAL.CalculationStartDate, System.Globalization.CultureInfo.InvariantCulture).Date;
            DateTime end = PeriodEnd(objEAL.WorkingRuleIDref, start);
            object[] period = { "@EmployeeId", objEAL.EmployeeId, "@Start", start, "@End", end, "@RuleId", objEAL.WorkingRuleIDref };
            // Holds the rule's assignments to the employee that overlap the period. The day loop
            // skips any day none of them covers, so days under another rule get no results from
            // this run.
            DataTable dtDays = GetTable("SELECT EffectiveStartDate, IFNULL(EffectiveEndDate, DATE('9999-12-31')) AS EffectiveEndDate FROM EmployeeWorkingRule"
                + " WHERE EmployeeIdRef = @EmployeeId AND WorkingRuleIDref = @RuleId AND EffectiveStartDate <= @End AND IFNULL(EffectiveEndDate, '9999-12-31') >= @Start", period);
            // The main shift comes first, then the earliest start, so CalculateDay's
            // FirstOrDefault takes the main shift when a day has several.
            DataTable dtShifts = GetTable("SELECT * FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @Start AND @End ORDER BY IsMainShift DESC, StartTime", period);
            // Deleted clockings are left out; the time order is what CalculateDay pairs into in
            // and out.
            DataTable dtClockings = GetTable("SELECT ActualClockingID, ClockingDate, ClockingDateTime FROM ClockingData WHERE EmployeeIDref = @EmployeeId AND IsDeleted = 0"
                + " AND ClockingDate BETWEEN @Start AND @End ORDER BY ClockingDateTime", period);
            DataTable dtAbsences = GetTable("SELECT AbsenceDate, LeaveDays FROM AbsenceBooking WHERE EmployeeIdRef = @EmployeeId AND AbsenceDate BETWEEN @Start AND @End", period);
            DataTable dtShiftBreaks = GetTable("SELECT b.* FROM ShiftScheduleBreak b JOIN ShiftSchedule s ON s.ShiftScheduleID = b.ShiftScheduleIDref"
                + " WHERE s.EmployeeIdRef = @EmployeeId AND s.ScheduleDate BETWEEN @Start AND @End", period);
            DataTable dtShiftTargets = GetTable("SELECT t.* FROM ShiftScheduleOverTimeTarget t JOIN ShiftSchedule s ON s.ShiftScheduleID = t.ShiftScheduleIDref"
                + " WHERE s.EmployeeIdRef = @EmployeeId AND s.ScheduleDate BETWEEN @Start AND @End ORDER BY t.ShiftScheduleOverTimeTargetID", period);

            // Clears the employee's earlier results for every day of the period, whatever rule
            // produced them, so a rerun replaces rows rather than adding to them.
            Execute("DELETE FROM RoundedClockingData WHERE EmployeeIDref = @EmployeeId AND ClockingDate BETWEEN @Start AND @End;"
                + " DELETE FROM ClockingDaySummary WHERE EmployeeIDref = @EmployeeId AND ClockingDate BETWEEN @Start AND @End;"
                + " DELETE FROM ClockingCategoryHours WHERE EmployeeIDref = @EmployeeId AND ClockingDate BETWEEN @Start AND @End;"
                + " DELETE FROM EmployeeWarning WHERE EmployeeIDref = @EmployeeId AND ClockingDate BETWEEN @Start AND @End", period);

            // Only the first calculation of each type counts; each is null when the rule has none,
            // and that split is then skipped.
            DataRow daily = dsRule.Tables[3].Select("OverTimeCalculationType = " + (int)clsEnum.WorkingRuleOvertimeCalculationType.Daily).FirstOrDefault();
            DataRow periodic = dsRule.Tables[3].Select("OverTimeCalculationType = " + (int)clsEnum.WorkingRuleOvertimeCalculationType.Payroll_Period).FirstOrDefault();
            List<Span> periodSpans = new List<Span>();
            List<int> periodExpected = new List<int>();
            for (DateTime day = start; day <= end; day = day.AddDays(1))
            {
                if (!dtDays.Rows.Cast<DataRow>().Any(r => Convert.ToDateTime(r["EffectiveStartDate"]) <= day && Convert.ToDateTime(r["EffectiveEndDate"]) >= day))
                {
                    continue;
                }
                List<Span> spans = CalculateDay(objEAL.EmployeeId, day, rule, dsRule, daily, dtShifts, dtClockings, dtAbsences, dtShiftBreaks, dtShiftTargets, periodExpected);
                periodSpans.AddRange(spans);
            }
            if (periodic != null)
            {
                // This runs after the last day because pay-period targets fill in day order across
                // the period. With targets of 40:00 in category A and 10:00 in B over a week, the
                // first 40 hours from the first day on go to A and the rest to B.
                SplitPeriod(periodSpans, periodic, dsRule, periodExpected.Sum(), rule);
            }
            // Spans are summed per start date and category: 08:00-12:00 and 12:30-16:30 in
            // category 1 give one row of 480 minutes, and spans shortened to nothing add 0.
            foreach (var hours in periodSpans.GroupBy(s => new { s.From.Date, s.Category }))
            {
                Execute("INSERT INTO ClockingCategoryHours (EmployeeIDref, ClockingDate, TimeCategoryIDref, Minutes) VALUES (@EmployeeId, @Day, @Category, @Minutes)",
                    "@EmployeeId", objEAL.EmployeeId, "@Day", hours.Key.Date, "@Category", hours.Key.Category, "@Minutes", hours.Sum(s => s.Minutes));
            }
            dtResult.Rows.Add("");
            return dtResult;
        }

        /// <summary>The last day of the rule's pay period that starts on the date: a week, two, four, or a month on.</summary>
        private DateTime PeriodEnd(decimal workingRuleId, DateTime start)
        {
            // With no rule row, Scalar returns null and the period is weekly; any type other than
            // monthly, bi-weekly or four-weekly also counts as a week.
            int periodType = Convert.ToInt32(Scalar("SELECT PayrollPeriodTypeID FROM WorkingRule WHERE WorkingRuleID = @Id", "@Id", workingRuleId) ?? (int)clsEnum.PayrollCalendarType.Weekly);
            // Example: a monthly period from the 15th ends on the 14th of the next month, and a
            // four-weekly one from a Monday ends on the Sunday 27 days later.
            return (periodType == (int)clsEnum.PayrollCalendarType.Monthly ? start.AddMonths(1)
                : start.AddDays(periodType == (int)clsEnum.PayrollCalendarType.Bi_Weekly ? 14 : periodType == (int)clsEnum.PayrollCalendarType.Four_Weekly ? 28 : 7)).AddDays(-1);
        }

        /// <summary>Rounds a time to the interval as a clocking in (up, unless within the grace after a step) or out (down, unless within the grace before one).</summary>
        private static DateTime Round(DateTime time, int interval, int grace, bool isIn)
        {
            time = time.AddSeconds(-time.Second);
            if (interval <= 0)
            {
                return time;
            }
            // Steps count from midnight: with an interval of 15, below is the number of minutes
            // past :00, :15, :30 or :45.
            int minutes = time.Hour * 60 + time.Minute, below = minutes % interval;
            if (below == 0)
            {
                return time;
            }
            DateTime down = time.AddMinutes(-below), up = down.AddMinutes(interval);
            // Example with interval 15 and grace 5: an in at 08:04 (below 4) goes down to 08:00,
            // and one at 08:07 goes up to 08:15. An out at 16:56 (4 short of the step) goes up to
            // 17:00, and one at 16:50 goes down to 16:45.
            return isIn ? (below <= grace ? down : up) : (interval - below <= grace ? up : down);
        }

        /// <summary>A clocking rounded by the rule for the zone of the shift it falls in (during the shift, or after it when used for unscheduled hours, without a shift).</summary>
        private static DateTime RoundClocking(DateTime time, bool isIn, DataRow rule, DateTime? shiftStart, DateTime? shiftEnd)
        {
            string zone = "DuringShift";
            if (shiftStart == null)
            {
                zone = Convert.ToBoolean(rule["IsAfterShiftZoneUse"]) ? "AfterShift" : "DuringShift";
            }
            else if (isIn && time < shiftStart && (shiftStart.Value - time).TotalMinutes <= Convert.ToInt32(rule["RoundForwardZone"]))
            {
                // Example with RoundForwardZone 30 and a start of 08:00: an in at 07:40 counts as
                // 08:00, while one at 07:20 falls through to the before-shift rounding.
                return shiftStart.Value;
            }
            else if (!isIn && time > shiftEnd && (time - shiftEnd.Value).TotalMinutes <= Convert.ToInt32(rule["RoundBackZone"]))
            {
                return shiftEnd.Value;
            }
            else if (time < shiftStart)
            {
                zone = "BeforeShift";
            }
            else if (time > shiftEnd)
            {
                zone = "AfterShift";
            }
            // Builds the rule's column names, such as BeforeShiftINClockingRounding and
            // BeforeShiftINClockingGrace, so the rule row carries a pair of these for each zone
            // and direction.
            string kind = zone + (isIn ? "IN" : "OUT") + "Clocking";
            return Round(time, Convert.ToInt32(rule[kind + "Rounding"]), Convert.ToInt32(rule[kind + "Grace"]), isIn);
        }

        /// <summary>Calculates and stores one day; the day's worked minutes as spans in their time categories.</summary>
        private List<Span> CalculateDay(decimal employeeId, DateTime day, DataRow rule, DataSet dsRule, DataRow daily, DataTable dtShifts, DataTable dtClockings,
            DataTable dtAbsences, DataTable dtShiftBreaks, DataTable dtShiftTargets, List<int> periodExpected)
        {
            DataRow shift = dtShifts.Rows.Cast<DataRow>().FirstOrDefault(r => (DateTime)r["ScheduleDate"] == day && r["StartTime"] != DBNull.Value);
            DateTime? shiftStart = shift == null ? (DateTime?)null : (DateTime)shift["StartTime"], shiftEnd = shift == null ? (DateTime?)null : (DateTime)shift["EndTime"];
            bool split = shift != null && Convert.ToBoolean(shift["IsSplitShift"]) && shift["StartTime2"] != DBNull.Value;
            // DataTable expressions read #...# dates as MM/dd/yyyy whatever the culture; the day's
            // clockings come back sorted by time.
            DataRow[] clockings = dtClockings.Select("ClockingDate = #" + day.ToString("MM/dd/yyyy") + "#", "ClockingDateTime");
            // The LeaveDays of every booking on the day add up, and any booking marks the day as
            // booked.
            decimal absentDays = dtAbsences.Select("AbsenceDate = #" + day.ToString("MM/dd/yyyy") + "#").Sum(r => Convert.ToDecimal(r["LeaveDays"]));
            bool booked = dtAbsences.Select("AbsenceDate = #" + day.ToString("MM/dd/yyyy") + "#").Length > 0;
            decimal normal = Convert.ToDecimal(rule["NormalRateTimeCategoryIDref"] == DBNull.Value ? 0 : rule["NormalRateTimeCategoryIDref"]);

            List<Span> worked = new List<Span>();
            // Clockings pair in order, first with second and third with fourth: 07:55, 12:02,
            // 12:58 and 17:03 give two pairs. An odd last clocking is stored as an in with no out
            // and adds no time.
            for (int i = 0; i < clockings.Length; i += 2)
            {
                DateTime inTime = (DateTime)clockings[i]["ClockingDateTime"];
                // On a split shift, a pair whose in is at or after the first part's end is rounded
                // against the second part and stored as shift number 2.
                bool second = split && inTime >= shiftEnd;
                DateTime? start = second ? (DateTime)shift["StartTime2"] : shiftStart, end = second ? (DateTime)shift["EndTime2"] : shiftEnd;
                DateTime roundedIn = RoundClocking(inTime, true, rule, start, end);
                StoreRounded(employeeId, day, second ? 2 : 1, roundedIn, true, clockings[i]["ActualClockingID"]);
                if (i + 1 < clockings.Length)
                {
                    DateTime roundedOut = RoundClocking((DateTime)clockings[i + 1]["ClockingDateTime"], false, rule, start, end);
                    StoreRounded(employeeId, day, second ? 2 : 1, roundedOut, false, clockings[i + 1]["ActualClockingID"]);
                    // A pair that rounds to no time, such as an in and out inside one rounding
                    // step, adds no span, though both rounded clockings are stored.
                    if (roundedOut > roundedIn)
                    {
                        worked.Add(new Span { From = roundedIn, To = roundedOut, Category = normal });
                    }
                }
            }
            // Worked minutes are taken before any break comes off; they decide which unscheduled
            // breaks apply.
            int workedMinutes = worked.Sum(s => s.Minutes), paid = 0, unpaid = 0;
            foreach (DataRow brk in dsRule.Tables[1].Rows)
            {
                // Each break row has a flag per day, named from the English day name, such as
                // IsBreakApplied_Monday.
                if (!Convert.ToBoolean(brk["IsBreakApplied_" + day.DayOfWeek]))
                {
                    continue;
                }
                if (Convert.ToBoolean(brk["IsScheduled"]))
                {
                    foreach (DataRow scheduled in dtShiftBreaks.Select("ShiftScheduleIDref = " + (shift == null ? "0" : shift["ShiftScheduleID"])))
                    {
                        int minutes = (int)((DateTime)scheduled["BreakEndTime"] - (DateTime)scheduled["BreakStartTime"]).TotalMinutes;
                        if (Convert.ToBoolean(scheduled["IsPaidBreak"])) paid += minutes; else unpaid += minutes;
                    }
                }
                else if (workedMinutes > 0 && workedMinutes >= ((DateTime)brk["HoursAfterBreaks"]).TimeOfDay.TotalMinutes)
                {
                    // An unscheduled break applies once the worked minutes reach HoursAfterBreaks,
                    // read as a time of day (06:00 is 360 minutes). Each of its detail rows then
                    // adds its duration to paid or unpaid.
                    foreach (DataRow detail in dsRule.Tables[2].Select("ParentRowIndex = " + brk["RowIndex"]))
                    {
                        int minutes = Convert.ToInt32(detail["BreakDuration"]);
                        if (Convert.ToBoolean(detail["IsPaidBreak"])) paid += minutes; else unpaid += minutes;
                    }
                }
            }
            // The ?: covers the whole sum, so a day with no shift has 0. A split shift adds its
            // second part, so 08:00-12:00 and 13:00-17:00 give 480.
            int shiftTime = shift == null ? 0 : (int)(shiftEnd.Value - shiftStart.Value).TotalMinutes
                + (split ? (int)((DateTime)shift["EndTime2"] - (DateTime)shift["StartTime2"]).TotalMinutes : 0);
            // Expected minutes are the shift time less unpaid breaks, such as 480 - 30 = 450, and
            // never below 0.
            periodExpected.Add(Math.Max(0, shiftTime - unpaid));

            // The first match wins, checked in this order: no clockings, an odd count, late, early
            // out, a booking, then normal. Late and early out compare the raw first and last
            // clockings, not the rounded ones, and a day that is both is marked Late only.
            int status = clockings.Length == 0 ? (booked ? BookedAbsence : shift != null ? Absent : 0)
                : clockings.Length % 2 == 1 ? MissingClocking
                : shift != null && Convert.ToBoolean(rule["IsFirstClockingisLateMarked"]) && (DateTime)clockings[0]["ClockingDateTime"] > shiftStart.Value.AddMinutes(Convert.ToInt32(rule["LateAfterMinutes"])) ? Late
                : shift != null && Convert.ToBoolean(rule["IsLastClockingisEarlyOutMarked"]) && (DateTime)clockings[clockings.Length - 1]["ClockingDateTime"] < (split ? (DateTime)shift["EndTime2"] : shiftEnd.Value).AddMinutes(-Convert.ToInt32(rule["EarlyOutBeforeMinutes"])) ? EarlyOut
                : booked ? BookedAbsence : Normal;
            if (status == Absent)
            {
                // An absence with no booking counts as one day.
                absentDays = 1;
            }
            if (status != 0)
            {
                Execute("INSERT INTO ClockingDaySummary (EmployeeIDref, ClockingDate, WorkingRuleIDref, ShiftScheduleIDref, TotalHours, PaidBreaks, UnPaidBreaks, ShiftTime, AbsentDays, ClockingDataStatusIDref)"
                    + " VALUES (@EmployeeId, @Day, @RuleId, @ShiftId, @Total, @Paid, @Unpaid, @ShiftTime, @AbsentDays, @Status)", "@EmployeeId", employeeId, "@Day", day, "@RuleId", rule["WorkingRuleID"],
                    "@ShiftId", shift == null ? null : shift["ShiftScheduleID"], "@Total", Math.Max(0, workedMinutes - unpaid), "@Paid", paid, "@Unpaid", unpaid, "@ShiftTime", shiftTime,
                    "@AbsentDays", absentDays, "@Status", status);
            }
            if (status == Late || status == EarlyOut || status == MissingClocking || status == Absent)
            {
                // IsClockingError is set for a missing clocking only; late, early out and absence
                // are plain warnings.
                Execute("INSERT INTO EmployeeWarning (EmployeeIDref, ClockingDate, ClockingDataStatusIDref, IsClockingError) VALUES (@EmployeeId, @Day, @Status, @IsError)",
                    "@EmployeeId", employeeId, "@Day", day, "@Status", status, "@IsError", status == MissingClocking);
            }
            // Unpaid breaks come off the end of the day before the split, so the overtime targets
            // count only the time left after them.
            TakeOff(worked, unpaid);
            // Without a daily calculation, the spans stay in the normal category; the shift's
            // targets are passed only when the day has a shift.
            return daily == null ? worked : SplitDay(worked, daily, dsRule, day, shift, shiftStart, shiftEnd, normal, Math.Max(0, shiftTime - unpaid),
                shift == null ? new DataRow[0] : dtShiftTargets.Select("ShiftScheduleIDref = " + shift["ShiftScheduleID"]));
        }

        private void StoreRounded(decimal employeeId, DateTime day, int shiftNumber, DateTime time, bool isIn, object actualClockingId)
        {
            // Each rounded clocking keeps the id of the clocking it came from and whether it was
            // taken as an in or an out.
            Execute("INSERT INTO RoundedClockingData (EmployeeIDref, ClockingDate, ShiftNumber, ClockingDateTime, IsIn, ActualClockingIDref) VALUES (@EmployeeId, @Day, @ShiftNumber, @Time, @IsIn, @ActualId)",
                "@EmployeeId", employeeId, "@Day", day, "@ShiftNumber", shiftNumber, "@Time", time, "@IsIn", isIn, "@ActualId", actualClockingId);
        }

        /// <summary>Takes minutes off the end of the spans (the unpaid breaks).</summary>
        private static void TakeOff(List<Span> spans, int minutes)
        {
            // Works back from the last span: with 08:00-12:00, 12:30-17:00 and 30 unpaid minutes,
            // the second becomes 12:30-16:30. Minutes beyond the spans' total are dropped.
            for (int i = spans.Count - 1; i >= 0 && minutes > 0; i--)
            {
                int take = Math.Min(minutes, spans[i].Minutes);
                spans[i].To = spans[i].To.AddMinutes(-take);
                minutes -= take;
            }
        }

        /// <summary>Cuts the spans at the given minute count: those before stay, those after go into the returned list.</summary>
        private static List<Span> CutAfter(List<Span> spans, int minutes)
        {
            // The input spans are changed. With spans of 240 and 240 minutes cut at 300, the first
            // stays whole and the second keeps 60, while its other 180 go to the result. Spans
            // wholly past the cut stay in the list with zero length.
            List<Span> rest = new List<Span>();
            foreach (Span span in spans)
            {
                if (minutes >= span.Minutes)
                {
                    minutes -= span.Minutes;
                    continue;
                }
                rest.Add(new Span { From = span.From.AddMinutes(minutes), To = span.To, Category = span.Category });
                span.To = span.From.AddMinutes(minutes);
                minutes = 0;
            }
            return rest;
        }

        /// <summary>Fills the spans in order into the targets (hours "hhh:mm", category): the first target's hours in its category, then the next; what is left stays in the last target's category.</summary>
        private static List<Span> FillTargets(List<Span> spans, IEnumerable<KeyValuePair<string, decimal>> targets)
        {
            // Works on copies, so the caller's spans are not changed.
            List<Span> result = new List<Span>(), rest = spans.Select(s => new Span { From = s.From, To = s.To, Category = s.Category }).ToList();
            decimal last = -1;
            foreach (KeyValuePair<string, decimal> target in targets)
            {
                string[] hours = target.Key.Split(':');
                // TargetHours is hours with optional minutes, so '7:30' is 450. Each target is the
                // amount after the previous one, not a running total.
                int minutes = Convert.ToInt32(hours[0]) * 60 + (hours.Length > 1 ? Convert.ToInt32(hours[1]) : 0);
                List<Span> after = CutAfter(rest, minutes);
                // The part cut off by this target takes its category; what lies past it moves on
                // to the next target.
                rest.ForEach(s => s.Category = target.Value);
                result.AddRange(rest);
                rest = after;
                last = target.Value;
            }
            // With no targets, the spans keep their categories.
            if (last >= 0)
            {
                rest.ForEach(s => s.Category = last);
            }
            result.AddRange(rest);
            return result;
        }

        private static decimal Category(object value, decimal fallback)
        {
            // A missing or non-positive category id falls back, so a target or option with none
            // set keeps the normal category.
            return value == DBNull.Value || Convert.ToDecimal(value) <= 0 ? fallback : Convert.ToDecimal(value);
        }

        /// <summary>Splits a day's spans by the rule's daily overtime option (clsEnum.WorkingRuleOvertimeOptions).</summary>
        private static List<Span> SplitDay(List<Span> spans, DataRow option, DataSet dsRule, DateTime day, DataRow shift, DateTime? shiftStart, DateTime? shiftEnd,
            decimal normal, int expected, DataRow[] shiftTargets)
        {
            DataRow[] ruleTargets = dsRule.Tables[4].Select("ParentRowIndex = " + option["RowIndex"]);
            switch ((clsEnum.WorkingRuleOvertimeOptions)Convert.ToInt32(option["OvertimeOptions"]))
            {
                case clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day:
                    // A day with no shift and IsUnScheduledAsOvertime puts all its time in the
                    // overtime category. Otherwise the shift's own targets fill in order; with no
                    // shift there are none, so the time stays as it was.
                    if (shift == null && Convert.ToBoolean(option["IsUnScheduledAsOvertime"]))
                    {
                        spans.ForEach(s => s.Category = Category(option["OverTimeRateTimeCategoryIDref"], normal));
                        return spans;
                    }
                    return FillTargets(spans, shiftTargets.Select(t => new KeyValuePair<string, decimal>(Convert.ToString(t["TargetHours"]), Category(t["TimeCategoryIDref"], normal))));
                case clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule:
                    // The weekday runs from 1 for Monday to 7 for Sunday, so Sunday's 0 gives (0 +
                    // 6) % 7 + 1 = 7. Shift targets with no Day apply on every day.
                    int weekday = ((int)day.DayOfWeek + 6) % 7 + 1;
                    return FillTargets(spans, shiftTargets.Where(t => t["Day"] == DBNull.Value || Convert.ToInt32(t["Day"]) == weekday)
                        .Select(t => new KeyValuePair<string, decimal>(Convert.ToString(t["TargetHours"]), Category(t["TimeCategoryIDref"], normal))));
                case clsEnum.WorkingRuleOvertimeOptions.Pay_a_day_at_a_set_rate:
                    // Takes the column named from the day's first three letters, such as
                    // MonTimeCategoryIDref, and puts the whole day in that category.
                    spans.ForEach(s => s.Category = Category(option[day.DayOfWeek.ToString().Substring(0, 3) + "TimeCategoryIDref"], normal));
                    return spans;
                case clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_set_by_Expected_Hours:
                    return FillExpectedThenTargets(spans, expected, normal, ruleTargets);
                case clsEnum.WorkingRuleOvertimeOptions.Timebands_linked_to_rounding_zones:
                    if (shift == null)
                    {
                        return spans;
                    }
                    // Time before the shift start, during the shift and after its end each go to
                    // their band's category; on a split shift only the first part's times are
                    // used.
                    return Bands(spans, new[] { Tuple.Create(DateTime.MinValue, shiftStart.Value, Category(option["BeforeShiftTimeCategoryIDRef"], normal)),
                        Tuple.Create(shiftStart.Value, shiftEnd.Value, Category(option["DuringShiftTimeCategoryIDRef"], normal)),
                        Tuple.Create(shiftEnd.Value, DateTime.MaxValue, Category(option["AfterShiftTimeCategoryIDRef"], normal)) });
                case clsEnum.WorkingRuleOvertimeOptions.Fixed_timebands_for_each_day:
                    int isoDay = ((int)day.DayOfWeek + 6) % 7 + 1;
                    // Fixed bands are the table 6 rows of this option and weekday, with their
                    // start and end times added to the day's midnight.
                    return Bands(spans, dsRule.Tables[6].Select("ParentRowIndex = " + option["RowIndex"] + " AND Weekday = " + isoDay).Select(b => Tuple.Create(
                        day + TimeSpan.Parse(Convert.ToString(b["StartTime"])), day + TimeSpan.Parse(Convert.ToString(b["EndTime"])), Category(b["TimeCategoryIdRef"], normal))).ToArray());
                default:
                    return spans;
            }
        }

        /// <summary>Splits the spans at the bands' times, each piece in its band's category (outside all bands: as it was).</summary>
        private static List<Span> Bands(List<Span> spans, Tuple<DateTime, DateTime, decimal>[] bands)
        {
            List<Span> result = new List<Span>();
            foreach (Span span in spans)
            {
                DateTime at = span.From;
                // Bands are taken by start time, and a piece before a band or after the last keeps
                // the span's category. Example: 07:00-18:00 with a shift of 08:00-17:00 gives
                // 07:00-08:00, 08:00-17:00 and 17:00-18:00 in the before, during and after
                // categories.
                foreach (var band in bands.OrderBy(b => b.Item1))
                {
                    // The piece is the overlap of what is left of the span with the band, so a
                    // band that overlaps an earlier one only gets the part after it.
                    DateTime from = at > band.Item1 ? at : band.Item1, to = span.To < band.Item2 ? span.To : band.Item2;
                    if (to <= from)
                    {
                        continue;
                    }
                    if (from > at)
                    {
                        result.Add(new Span { From = at, To = from, Category = span.Category });
                    }
                    result.Add(new Span { From = from, To = to, Category = band.Item3 });
                    at = to;
                }
                if (at < span.To)
                {
                    result.Add(new Span { From = at, To = span.To, Category = span.Category });
                }
            }
            return result;
        }

        /// <summary>The expected minutes as normal time, then the overtime past them through the targets in order.</summary>
        private static List<Span> FillExpectedThenTargets(List<Span> spans, int expected, decimal normal, IEnumerable<DataRow> targets)
        {
            // The expected minutes become a first target in the normal category, with 450 written
            // as '7:30'. The option's targets follow for the overtime.
            return FillTargets(spans, new[] { new KeyValuePair<string, decimal>((expected / 60) + ":" + (expected % 60), normal) }
                .Concat(targets.Select(t => new KeyValuePair<string, decimal>(Convert.ToString(t["TargetHours"]), Category(t["TimeCategoryIdRef"], normal)))));
        }

        /// <summary>Splits the period's spans by the rule's pay period option: its hour targets over the period, or the expected hours as normal time and the overtime past them through the targets in order.</summary>
        private static void SplitPeriod(List<Span> spans, DataRow option, DataSet dsRule, int expected, DataRow rule)
        {
            decimal normal = Category(rule["NormalRateTimeCategoryIDref"], 0);
            DataRow[] targets = dsRule.Tables[4].Select("ParentRowIndex = " + option["RowIndex"]);
            // The expected-hours option uses the sum of the days' expected minutes, and other
            // options fill their targets over the period's spans. With at least one target, every
            // span's category is replaced, including those the daily split set.
            List<Span> split = Convert.ToInt32(option["OvertimeOptions"]) == (int)clsEnum.WorkingRuleOvertimeOptions.Period_overtime_target_set_by_expected_hours
                ? FillExpectedThenTargets(spans, expected, normal, targets)
                : FillTargets(spans, targets.Select(t => new KeyValuePair<string, decimal>(Convert.ToString(t["TargetHours"]), Category(t["TimeCategoryIdref"], normal))));
            // The list is refilled in place because the caller holds it and then stores it.
            spans.Clear();
            spans.AddRange(split);
        }
    }
}
