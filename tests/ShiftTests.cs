/*
 * Exercises the shift planner rota for two test employees. It adds, edits and deletes shifts
 * through the shift wizard, exports and publishes the rota, saves a pattern from the rota and
 * pastes or applies it, and sets daily hour targets when a pattern is applied. Reset recreates TS1
 * and TS2 on the Standard working rule with no shifts or patterns, and Shifts sums up an
 * employee's stored shifts as day@hour pairs for compact assertions. Rota loads the planner, whose
 * hidden hidPopupData field holds the Data values that PopupData extracts and that SaveShift or
 * the popups are opened with. ApplyPatternTargets and AddTarget drive the pattern apply popup and
 * its targets frame.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Shifts and rota, through the served site, for employees TS1 and TS2 on the Standard rule.</summary>
    [Collection("site")]
    public class ShiftTests
    {
        /// <summary>
        /// Message files are read from this directory, which MAIL_DIR overrides.
        /// </summary>
        static readonly string MailDir = Environment.GetEnvironmentVariable("MAIL_DIR") ?? "/var/tmp/timeattendance-mail";

        /// <summary>
        /// Deletes children before parents: schedules, applied and saved patterns, rule links, then
        /// the employees. It then inserts TS1 with an email and TS2 with none, and links both to
        /// the Standard rule.
        /// </summary>
        static void Reset()
        {
            // The underscore in LIKE matches exactly one character, so this selects
            // three-character codes starting with TS.
            const string employees = "(SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'TS_')";
            WebSite.Scalar("DELETE FROM ShiftSchedule WHERE EmployeeIdRef IN " + employees + "; DELETE FROM AppliedPattern WHERE EmployeeIDref IN " + employees + ";"
                + " DELETE FROM SchedulePattern WHERE PatternName LIKE 'TS%' OR EmployeeIDref IN " + employees + "; DELETE FROM EmployeeWorkingRule WHERE EmployeeIdRef IN " + employees + ";"
                + " DELETE FROM Employee WHERE EmployeeCode LIKE 'TS_';"
                + " INSERT INTO Employee (EmployeeCode, FirstName, LastName, ClockingNumber, Email) VALUES ('TS1', 'Sam', 'Rota', '98001', 'ts1@example.com'), ('TS2', 'Sue', 'Rota', '98002', NULL);"
                + " INSERT INTO EmployeeWorkingRule (EmployeeIdRef, WorkingRuleIDref, EffectiveStartDate) SELECT e.EmployeeId, w.WorkingRuleID, '2026-01-01' FROM Employee e, WorkingRule w"
                + " WHERE e.EmployeeCode LIKE 'TS_' AND w.WorkingRuleName = 'Standard'");
        }

        static long Employee(string code)
        {
            // Count is used to read the id value itself, not a count.
            return WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = @p0", "@p0", code);
        }

        static string Shifts(string code)
        {
            // Returns a string such as "5@09,6@10", the day of the month and start hour of each
            // shift in date order. With no shifts, GROUP_CONCAT yields NULL, which
            // Convert.ToString turns into an empty string.
            return Convert.ToString(WebSite.Scalar("SELECT GROUP_CONCAT(CONCAT(DAY(s.ScheduleDate), '@', DATE_FORMAT(s.StartTime, '%H')) ORDER BY s.ScheduleDate) FROM ShiftSchedule s"
                + " JOIN Employee e ON e.EmployeeId = s.EmployeeIdRef WHERE e.EmployeeCode = @p0", "@p0", code));
        }

        /// <summary>The rota of the TS employees over the days, with the encoded popup values it holds.</summary>
        static void Rota(WebSite site, string from, string to)
        {
            site.Get("Admin/ShiftPlanner.aspx");
            // txtDays is posted empty alongside the date range, and txtEmployee narrows the rows
            // to the TS codes.
            site.Click("btnGo", "txtFromDate", from, "txtToDate", to, "txtDays", "", "txtEmployee", "TS");
        }

        /// <summary>The encoded Data the rota holds for a day cell ("employee_yyyy-MM-dd"), or for a shift's edit (0) and optional shift (1).</summary>
        static string PopupData(WebSite site, string key, int shiftLink = -1)
        {
            // The hidden field holds HTML-encoded JSON. After decoding, a day cell key maps to one
            // string and a shift id maps to a two-element array.
            string data = System.Net.WebUtility.HtmlDecode(Regex.Match(site.Html, "id=\"hidPopupData\" name=\"hidPopupData\" value=\"([^\"]*)\"").Groups[1].Value);
            // A negative shiftLink reads the plain string. Otherwise shiftLink 0 or 1 picks group
            // 1 or 2, the edit or the optional-shift Data.
            return shiftLink < 0 ? Regex.Match(data, "\"" + key + "\":\"([^\"]*)\"").Groups[1].Value
                : Regex.Match(data, "\"" + key + "\":\\[\"([^\"]*)\",\"([^\"]*)\"\\]").Groups[1 + shiftLink].Value;
        }

        /// <summary>Saves a shift in the shift wizard opened with the rota's Data (with one break when its fields are given).</summary>
        static WebSite SaveShift(WebSite site, string data, string start, string end, params string[] breakFields)
        {
            // The wizard runs in a frame WebSite taken from the rota session and is opened with
            // the rota's Data. Step two ticks the employee, and one break is chosen only when
            // break fields are given, so that those fields are present on step three.
            WebSite wizard = site.Frame();
            wizard.Get("Admin/ShiftWizard.aspx?Data=" + data);
            wizard.Click("btnNext2", "chkEmployeeSelect", "on");
            if (breakFields.Length > 0) wizard.Select("drpNoOfBreaks", "1");
            // Start and end are posted with any break fields appended, for example
            // txtBreakStartTime and txtBreakEndTime.
            wizard.Click("btnNext3", new[] { "txtStartTime", start, "txtEndTime", end }.Concat(breakFields).ToArray());
            wizard.Click("btnSaveShift");
            // The wizard is returned so its last page can be checked, for example for the parent
            // refresh script or an error message.
            return wizard;
        }

        /// <summary>Opens the popup applying the pattern to the employee from 2 to 4 February 2026 (hour targets per day) and the targets popup of its shift.</summary>
        static WebSite ApplyPatternTargets(WebSite site, string pattern, long employee)
        {
            // Opens the popup through TestLink with the query escaped into one data value. The
            // value holds overtime option 1, days 2 to 4 of the month, the pattern id looked up by
            // name, the employee and working rule 1.
            site.Get("TestLink.aspx?to=Admin/ApplyPatternTabForEmployeePopUp.aspx&data=" + Uri.EscapeDataString("OvertimeOption=1&ApplyFromDate=2026-02-02&ApplyToDate=2026-02-04&SchedulePatternID="
                + WebSite.Scalar("SELECT SchedulePatternID FROM SchedulePattern WHERE PatternName = @p0", "@p0", pattern) + "&EmployeeIdRef=" + employee + "&WorkingRuleIdRef=1"));
            WebSite targets = site.Frame();
            // The targets popup's Data comes from the OpenOverTimePopUp call on the apply page,
            // whose quotes are rendered as &#39;.
            targets.Get("Admin/NormalTimeOverTimePopUpForEmployee.aspx?Data=" + Regex.Match(site.Html, "OpenOverTimePopUp\\(&#39;([^&]*)&#39;").Groups[1].Value);
            return targets;
        }

        /// <summary>Adds a target of the hours in the time category of the code, in the targets popup on its day.</summary>
        static void AddTarget(WebSite targets, string hours, string category)
        {
            // Each target starts as a new row and is filled with the hours and the category id
            // looked up from its code.
            targets.Click("btnAddDays");
            targets.Click("ibUpdate", "txtTargetHours", hours, "drpTimeCategory", WebSite.Scalar("SELECT TimeCategoryID FROM TimeCategory WHERE CategoryCode = @p0", "@p0", category).ToString());
        }

        [Fact]
        public void ShiftIsAddedFromTheRotaShownAndDeletedWithTheCodesRefusals()
        {
            Reset();
            // tsnodelete gets view, insert and update on menu 14 but no delete right, so the
            // delete below must be refused.
            ShellTests.MakeUser("tsnodelete", 14, view: true);
            WebSite.Scalar("UPDATE UserRightsDetail r JOIN Users u ON u.UserID = r.UserIdRef SET r.IsInsert = 1, r.IsUpdate = 1 WHERE u.UserName = 'tsnodelete'");
            long ts1 = Employee("TS1");
            using (WebSite site = WebSite.SignedIn())
            {
                Rota(site, "05/01/2026", "11/01/2026");
                // The day cell key is the employee id joined to the day. The save must answer with
                // the parent refresh script, leaving one shift starting at 09 on day 5.
                Assert.Contains("window.parent.Refresh()", SaveShift(site, PopupData(site, ts1 + "_2026-01-05"), "09:00", "17:00").Html);
                Assert.Equal("5@09", Shifts("TS1"));
                // btnGo reloads the rota so the new shift and its Data appear.
                site.Click("btnGo");
                Assert.Contains("09:00 - 17:00", site.Html);

                string id = WebSite.Scalar("SELECT ShiftScheduleID FROM ShiftSchedule WHERE EmployeeIdRef = @p0", "@p0", ts1).ToString();
                // An optional 12:00 to 14:00 shift saved through the shift's second Data must be
                // refused by the working rule date check, adding nothing. Apostrophes are encoded
                // before matching so either form of the message passes.
                WebSite optional = SaveShift(site, PopupData(site, id, 1), "12:00", "14:00");
                Assert.Contains("Selected date time does not match with working rule&#39;s date range.", optional.Html.Replace("'", "&#39;"));
                Assert.Equal("5@09", Shifts("TS1"));

                using (WebSite clerk = WebSite.SignedIn("tsnodelete"))
                {
                    Rota(clerk, "05/01/2026", "11/01/2026");
                    // The Delete item of the scheduler's context menu on the first event is posted
                    // as a postback argument. Without the delete right, the shift must stay.
                    clerk.PostBack(clerk.Field("DayPilotScheduler1"), "menu:0:Delete");
                    Assert.Contains("You do not have sufficient rights to delete shift.", clerk.Html);
                }
                Assert.Equal("5@09", Shifts("TS1"));
                // The administrator's identical postback removes the only shift, so Shifts becomes
                // empty.
                site.PostBack(site.Field("DayPilotScheduler1"), "menu:0:Delete");
                Assert.Equal("", Shifts("TS1"));
            }
        }

        [Fact]
        public void EditedShiftKeepsItsBreak()
        {
            Reset();
            long ts1 = Employee("TS1");
            // Replaces any earlier TS breaks rule and its break with a new rule whose single
            // scheduled break is linked through LAST_INSERT_ID. TS1 is then moved onto that rule,
            // so the wizard offers a break.
            WebSite.Scalar("DELETE WorkingRule, WorkingRuleBreak FROM WorkingRule LEFT JOIN WorkingRuleBreak ON WorkingRuleBreak.WorkingRuleIDref = WorkingRule.WorkingRuleID WHERE WorkingRuleName = 'TS breaks';"
                + " INSERT INTO WorkingRule (WorkingRuleName, StartDate) VALUES ('TS breaks', '2026-01-01'); INSERT INTO WorkingRuleBreak (WorkingRuleIDref, WorkingRuleBreakName, IsScheduled) VALUES (LAST_INSERT_ID(), 'TS lunch', 1);"
                + " UPDATE EmployeeWorkingRule SET WorkingRuleIDref = (SELECT WorkingRuleID FROM WorkingRule WHERE WorkingRuleName = 'TS breaks') WHERE EmployeeIdRef = @p0", "@p0", ts1);
            // Reads the shift's break count and the times of its breaks, for example "1
            // 12:00-12:30" for one lunch break.
            const string breaks = "SELECT CONCAT(s.NoOfBreaks, ' ', GROUP_CONCAT(DATE_FORMAT(b.BreakStartTime, '%H:%i'), '-', DATE_FORMAT(b.BreakEndTime, '%H:%i')))"
                + " FROM ShiftSchedule s JOIN ShiftScheduleBreak b ON b.ShiftScheduleIDref = s.ShiftScheduleID WHERE s.EmployeeIdRef = @p0";
            using (WebSite site = WebSite.SignedIn())
            {
                Rota(site, "05/01/2026", "11/01/2026");
                SaveShift(site, PopupData(site, ts1 + "_2026-01-05"), "09:00", "17:00", "txtBreakStartTime", "12:00", "txtBreakEndTime", "12:30");
                Assert.Equal("1 12:00-12:30", WebSite.Scalar(breaks, "@p0", ts1));
                site.Click("btnGo");
                // Saving again through the edit Data, index 0, with no break fields must keep the
                // stored break unchanged.
                SaveShift(site, PopupData(site, WebSite.Scalar("SELECT ShiftScheduleID FROM ShiftSchedule WHERE EmployeeIdRef = @p0", "@p0", ts1).ToString(), 0), "09:00", "17:00");
                Assert.Equal("1 12:00-12:30", WebSite.Scalar(breaks, "@p0", ts1));
            }
        }

        [Fact]
        public void RotaIsExportedAndPublishedToTheEmployeesWithAnAddress()
        {
            Reset();
            // Both TS employees get the same shift straight in the database, so the rota lists
            // both while only TS1 has an address to mail.
            WebSite.Scalar("INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime) SELECT EmployeeId, 1, '2026-01-06', '2026-01-06 07:00', '2026-01-06 15:00'"
                + " FROM Employee WHERE EmployeeCode LIKE 'TS_'");
            // The two-second margin keeps any mail written during this test inside the time
            // filter.
            DateTime before = DateTime.Now.AddSeconds(-2);
            using (WebSite site = WebSite.SignedIn())
            {
                Rota(site, "05/01/2026", "11/01/2026");
                site.Click("imgBtnExcelExport");
                // The export must list TS1's clocking number and name, then a blank cell, then the
                // shift times.
                Assert.Matches("98001</td><td>Sam Rota</td><td>&nbsp;</td><td>07:00 - 15:00</td>", site.Html);
                Rota(site, "05/01/2026", "11/01/2026");
                site.Click("imgPublishRota");
                // The publish confirmation must mention TS2, whose Email is NULL.
                Assert.Matches("ConfirmEmailSend\\( '[^']*Sue Rota", site.Html);
                site.Click("btnPublishRota");
            }
            // Single requires exactly one mail to TS1's address written since the cut-off, and
            // that mail must hold its greeting and shift times.
            string mail = Directory.GetFiles(MailDir, "*.eml").Where(f => File.GetLastWriteTime(f) >= before).Select(File.ReadAllText).Single(m => m.Contains("ts1@example.com"));
            Assert.Contains("Dear Sam Rota", mail);
            Assert.Contains("07:00 - 15:00", mail);
        }

        [Fact]
        public void PatternSavedFromTheRotaIsAppliedAndPastedOnTheRightDays()
        {
            Reset();
            long ts1 = Employee("TS1"), ts2 = Employee("TS2");
            WebSite.Scalar("INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime) VALUES (@p0, 1, '2026-01-05', '2026-01-05 09:00', '2026-01-05 17:00'),"
                + " (@p0, 1, '2026-01-06', '2026-01-06 10:00', '2026-01-06 18:00')", "@p0", ts1);
            using (WebSite site = WebSite.SignedIn())
            {
                Rota(site, "05/01/2026", "18/01/2026");
                // SavePattern, called as a page method with JSON, must return a positive id in d
                // for the copied range covering TS1's shifts on days 5 and 6. Saving the same name
                // again must return -1.
                Assert.Matches("^\\{\"d\":[1-9][0-9]*\\}$", site.PostJson("Admin/ShiftPlanner.aspx/SavePattern", "{\"CopiedPatternDetails\":\"2026-01-05,2026-01-07," + ts1 + "\",\"PatternName\":\"TS two days\"}"));
                Assert.Contains("{\"d\":-1}", site.PostJson("Admin/ShiftPlanner.aspx/SavePattern", "{\"CopiedPatternDetails\":\"2026-01-05,2026-01-07," + ts1 + "\",\"PatternName\":\"TS two days\"}"));
                // The pattern list is opened through TestLink with the month's start and end dates
                // and must show the saved pattern.
                site.Get("TestLink.aspx?to=Admin/ScheduledPatternList.aspx&data=" + Uri.EscapeDataString("StartDate=2026-01-01&EndDate=2026-01-31"));
                Assert.Contains("TS two days", site.Html);

                Rota(site, "05/01/2026", "18/01/2026");
                WebSite popup = site.Frame();
                // The paste popup opens on TS2's day 12 cell. Finishing with the pattern and an
                // end on day 16 repeats its two shifts in turn: 09, 10, 09, 10, 09.
                popup.Get("Admin/CopyPasteAndApplyPatternPopUp.aspx?Data=" + PopupData(site, ts2 + "_2026-01-12"));
                popup.Click("btnFinish", "ddlPatternList", WebSite.Scalar("SELECT SchedulePatternID FROM SchedulePattern WHERE PatternName = 'TS two days'").ToString(), "txtEndDate", "16/01/2026");
                Assert.Equal("12@09,13@10,14@09,15@10,16@09", Shifts("TS2"));

                // Dropping the copied range onto TS1 at day 19 must return d 1 and add 19@09 and
                // 20@10, leaving days 5 and 6 as they were.
                Assert.Contains("{\"d\":1}", site.PostJson("Admin/ShiftPlanner.aspx/ValidateAndInsertEmployeeWorkingRule",
                    "{\"CopiedPatternDetails\":\"2026-01-05,2026-01-07," + ts1 + "\",\"newStart\":\"2026-01-19\",\"newResource\":\"" + ts1 + "\"}"));
                Assert.Equal("5@09,6@10,19@09,20@10", Shifts("TS1"));

                site.Get("Admin/ShiftSchedule.aspx");
                site.Click("btnGo", "txtFromDate", "12/01/2026", "txtToDate", "16/01/2026");
                // The schedule page renders one divplan element per shift, so TS2's five pasted
                // shifts give five matches.
                Assert.Equal(5, Regex.Matches(site.Html, "divplan_" + ts2 + "_[^\"]*__\\d+").Count);
            }
        }

        [Fact]
        public void PatternAppliedWithDailyTargetsNeedsThemForEveryDayAndShift()
        {
            Reset();
            long ts1 = Employee("TS1"), ts2 = Employee("TS2");
            // TS1's single shift on day 5 becomes a one-day pattern that is applied to TS2. The
            // two time categories are inserted with duplicates ignored, so a rerun does not fail.
            WebSite.Scalar("INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime) VALUES (@p0, 1, '2026-01-05', '2026-01-05 09:00', '2026-01-05 17:00');"
                + " INSERT INTO SchedulePattern (PatternName, EmployeeIDref, StartDate, EndDate) VALUES ('TS one day', @p0, '2026-01-05', '2026-01-05');"
                + " INSERT IGNORE INTO TimeCategory (CategoryCode, CategoryName) VALUES ('TSN', 'TS Normal'), ('TSO', 'TS Over')", "@p0", ts1);
            using (WebSite site = WebSite.SignedIn())
            {
                WebSite targets = ApplyPatternTargets(site, "TS one day", ts2);
                // Finishing before any target is entered must be refused.
                site.Click("btnFinishAll");
                Assert.Contains("Each shift must have overtime target entry", site.Html);

                // Weekday 1 first gets 08:00 normal and 10:00 overtime, 18 hours in all, which is
                // refused because a day's targets must add up to 24. Editing the 08:00 row to
                // 14:00 makes 14 + 10 = 24.
                targets.Select("ddlDayOfWeek", "1");
                AddTarget(targets, "08:00", "TSN");
                AddTarget(targets, "10:00", "TSO");
                targets.Click("btnFinishDayAdd");
                Assert.Contains("Each day must have target entry for 24 hours.", targets.Html);
                targets.Click("ibEdit");
                targets.Click("ibUpdate", "txtTargetHours", "14:00");
                targets.Click("btnFinishDayAdd");
                // CloseOverTimePopUp in the reply means the targets were accepted.
                Assert.Contains("CloseOverTimePopUp", targets.Html);

                // The parent's close link is posted back before finishing. The pattern then fills
                // days 2 to 4, and the day 2 shift carries the 10:00 and 14:00 targets.
                site.PostBack(site.Field("lnkCloseOverTimeWindow"));
                site.Click("btnFinishAll");
                Assert.Equal("2@09,3@09,4@09", Shifts("TS2"));
                Assert.Equal("10:00,14:00", WebSite.Scalar("SELECT GROUP_CONCAT(t.TargetHours ORDER BY t.TargetHours) FROM ShiftScheduleOverTimeTarget t JOIN ShiftSchedule s ON s.ShiftScheduleID = t.ShiftScheduleIDref"
                    + " WHERE s.EmployeeIdRef = @p0 AND s.ScheduleDate = '2026-02-02'", "@p0", ts2));
            }
        }

        [Fact]
        public void PatternAppliedGivesEachShiftTheTargetsOfItsDay()
        {
            Reset();
            long ts1 = Employee("TS1"), ts2 = Employee("TS2");
            // TS1 works 08:00 to 16:00 on days 5 and 7, a Monday and a Wednesday, saved as a
            // pattern spanning those days.
            WebSite.Scalar("INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime) VALUES (@p0, 1, '2026-01-05', '2026-01-05 08:00', '2026-01-05 16:00'),"
                + " (@p0, 1, '2026-01-07', '2026-01-07 08:00', '2026-01-07 16:00'); INSERT INTO SchedulePattern (PatternName, EmployeeIDref, StartDate, EndDate) VALUES ('TS mon wed', @p0, '2026-01-05', '2026-01-07');"
                + " INSERT IGNORE INTO TimeCategory (CategoryCode, CategoryName) VALUES ('TSN', 'TS Normal'), ('TSO', 'TS Over')", "@p0", ts1);
            using (WebSite site = WebSite.SignedIn())
            {
                WebSite targets = ApplyPatternTargets(site, "TS mon wed", ts2);
                // Weekday 1 gets 8 + 16 hours and weekday 3 gets 10 + 14, each adding up to 24.
                targets.Select("ddlDayOfWeek", "1");
                AddTarget(targets, "08:00", "TSN");
                AddTarget(targets, "16:00", "TSO");
                targets.Select("ddlDayOfWeek", "3");
                AddTarget(targets, "10:00", "TSN");
                AddTarget(targets, "14:00", "TSO");
                targets.Click("btnFinishDayAdd");
                site.PostBack(site.Field("lnkCloseOverTimeWindow"));
                site.Click("btnFinishAll");
                // Applied over days 2 to 4, the shifts fall on days 2 and 4, and each carries only
                // its own weekday's targets: 08:00 and 16:00 on day 2, 10:00 and 14:00 on day 4.
                Assert.Equal("2 08:00,2 16:00,4 10:00,4 14:00", WebSite.Scalar("SELECT GROUP_CONCAT(DAY(s.ScheduleDate), ' ', t.TargetHours ORDER BY s.ScheduleDate, t.TargetHours)"
                    + " FROM ShiftScheduleOverTimeTarget t JOIN ShiftSchedule s ON s.ShiftScheduleID = t.ShiftScheduleIDref WHERE s.EmployeeIdRef = @p0", "@p0", ts2));
            }
        }
    }
}
