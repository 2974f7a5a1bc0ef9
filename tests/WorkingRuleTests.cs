/*
 * The tests drive the working-rule screens through the served site with WebSite and check the
 * results with direct SQL through WebSite.Scalar and Count. Each test first calls DeleteRules with
 * its own name prefix, signs in, then builds rules with StartRule, AddBreak, AddDailyOption or
 * MakeRule before asserting on pages and rows. Popups are opened with Frame, so they share the
 * parent's cookies and server session. After a popup submits, Refresh posts the parent back so its
 * grids show what the popup stored. Popup reads its query from the parent's current HTML, so it
 * only works after the wizard has reached the step whose rows carry SetPopupData calls.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Working rules, through the served site.</summary>
    [Collection("site")]
    public class WorkingRuleTests
    {
        /// <summary>Deletes the rules whose name starts with the prefix, with the employees (code TF...) given them.</summary>
        static void DeleteRules(string prefix)
        {
            // Child rows go first: employee rule links, shift schedules and device rows, then
            // employees, then rules. The employee deletes match every TF code, not just this
            // prefix. The final INSERT IGNORE adds the two time categories that Category looks up
            // by code.
            WebSite.Scalar("DELETE FROM EmployeeWorkingRule WHERE WorkingRuleIDref IN (SELECT WorkingRuleID FROM WorkingRule WHERE WorkingRuleName LIKE CONCAT(@p0, '%'))"
                + " OR EmployeeIdRef IN (SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'TF%'); DELETE FROM ShiftSchedule WHERE EmployeeIdRef IN (SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'TF%');"
                + " DELETE FROM EmployeeDeviceConfiguration WHERE EmployeeIDref IN (SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'TF%');"
                + " DELETE FROM Employee WHERE EmployeeCode LIKE 'TF%'; DELETE FROM WorkingRule WHERE WorkingRuleName LIKE CONCAT(@p0, '%');"
                + " INSERT IGNORE INTO TimeCategory (CategoryCode, CategoryName) VALUES ('TFOT', 'TF Overtime'), ('TFNT', 'TF Normal')", "@p0", prefix);
        }

        static string Category(string code)
        {
            // Returns the ID as text for use as a dropdown value. If the code is missing,
            // ExecuteScalar gives null and Convert.ToInt64 turns it into 0, so the result is "0".
            return WebSite.Count("SELECT TimeCategoryID FROM TimeCategory WHERE CategoryCode = @p0", "@p0", code).ToString();
        }

        static long RuleId(string name)
        {
            // IFNULL makes a missing rule read as 0, which the delete test asserts. MAX picks the
            // highest ID if the name appears twice.
            return WebSite.Count("SELECT IFNULL(MAX(WorkingRuleID), 0) FROM WorkingRule WHERE WorkingRuleName = @p0", "@p0", name);
        }

        /// <summary>Starts a new rule from the list and goes through steps 1 to 3 of the wizard, to the breaks.</summary>
        static void StartRule(WebSite site, string name)
        {
            site.Get("Maintenance/workingrulelist.aspx");
            site.Click("btnAddNew");
            // Click takes id and value pairs. Each click posts the form of the page the previous
            // click returned, so the steps run in this order. A check box is ticked with "on".
            site.Click("btnNext1", "txtWorkingScheduleName", name, "ddlPayrollCalendarType", "1", "txtStartDate", "05/01/2026", "txtComment", "nights");
            site.Click("btnNext2", "drpBeforeShiftINClockingRounding", "15", "drpRoundForwardZone", "30", "chkUseAfterShiftForUnScheduled", "on");
            site.Click("btnNext3", "txtPhaseHours", "06:00", "drpLateMinutes", "5", "chkFirstAsLateIN", "on");
        }

        /// <summary>Opens the wizard's popup of the kind ('B' break, 'O' overtime option) for the plain query its row hands on ("ADD" for a new one).</summary>
        static WebSite Popup(WebSite site, string kind, string query)
        {
            // The frame has its own Html and Address, so the parent page stays readable while the
            // popup is driven.
            WebSite frame = site.Frame();
            string page = kind == "B" ? "ManageWorkingRuleBreak1" : "ManageWorkingRuleOvertimeOptions";
            // Takes the third argument of the parent's SetPopupData call whose kind and query
            // match. With no match, Groups[1].Value is empty and the page gets an empty Data.
            frame.Get("Common/" + page + ".aspx?Data=" + Regex.Match(site.Html, "SetPopupData\\('" + kind + "', '" + Regex.Escape(query) + "', '([^']*)'\\)").Groups[1].Value);
            return frame;
        }

        /// <summary>Rebinds the wizard's grids from the session, as the popup's window.parent.Refresh() does.</summary>
        static void Refresh(WebSite site, WebSite frame)
        {
            // The script only appears when the popup accepted the submit, so a validation message
            // fails here instead of later.
            Assert.Contains("window.parent.Refresh()", frame.Html);
            // The link's full name is found on the parent page and posted as __EVENTTARGET.
            site.PostBack(site.Field("lnkRefreshData"));
        }

        static WebSite AddBreak(WebSite site, string name, params string[] fields)
        {
            WebSite frame = Popup(site, "B", "ADD");
            // This is an AutoPostBack, so the break grid comes back with two rows, named ctl02 and
            // ctl03 below.
            frame.Select("drpNoOfBreaks", "2");
            // Only the first row is marked paid, which the stored-rule test reads back as "1,0".
            List<string> values = new List<string> { "txtBreakName", name, "txtNoOfBreakHours", "04:30", "drpBreakClockingRounding", "10", "drpBreakGraceMinutes", "5", "chkMon", "on",
                "gvBreaks$ctl02$drpBreakDuration", "30", "gvBreaks$ctl03$drpBreakDuration", "15", "gvBreaks$ctl02$chkIsPaidBreak", "on" };
            // Extra pairs are written into Click's change list after these, so a repeated id
            // overrides its default. For example, "drpBreakGraceMinutes", "20" replaces 5.
            values.AddRange(fields);
            // The frame is returned so callers can check the popup's answer or pass it to Refresh.
            frame.Click("btnSubmit", values.ToArray());
            return frame;
        }

        /// <summary>Adds a daily "Targets of Hours per Day" option whose unscheduled hours are overtime.</summary>
        static WebSite AddDailyOption(WebSite site, string name)
        {
            WebSite frame = Popup(site, "O", "ADD");
            // Each choice is its own postback, posting the form of the page before it.
            frame.Select("drpOvertimeCalculationType", "1");
            frame.Select("drpOvertimeOption", "1");
            frame.Select("chkIsUnscheduled", "on");
            // The overtime category is chosen by its ID, as the dropdown posts it.
            frame.Click("btnSubmit", "txtOvertimeOptionName", name, "ddlOverTimeCategory", Category("TFOT"));
            return frame;
        }

        /// <summary>A rule made in all five steps with a break and an overtime option.</summary>
        static void MakeRule(WebSite site, string name)
        {
            StartRule(site, name);
            Refresh(site, AddBreak(site, "Lunch"));
            site.Click("btnNext4");
            Refresh(site, AddDailyOption(site, "Daily OT"));
            // The last step sets the normal-rate category. The first test checks that this lands
            // back on the rule list.
            site.Click("btnNext5", "ddlCategory", Category("TFNT"));
        }

        [Fact]
        public void RuleMadeThroughTheWizardIsStoredReadBackAndGivenToAnEmployee()
        {
            // Clears only rules named TF2 here, along with every TF employee.
            DeleteRules("TF2");
            using (WebSite site = WebSite.SignedIn())
            {
                MakeRule(site, "TF2 Nights");
                Assert.EndsWith("workingrulelist.aspx", site.Address.AbsolutePath);
                long id = RuleId("TF2 Nights");
                // Traced from StartRule: rounding 15, forward zone 30, after-shift ticked 1, phase
                // 06:00, late after 5, first clocking late 1, then the TFNT ID, joined by "|".
                Assert.Equal("15|30|1|06:00|5|1|" + Category("TFNT"), WebSite.Scalar("SELECT CONCAT_WS('|', BeforeShiftINClockingRounding, RoundForwardZone, IsAfterShiftZoneUse, PhaseHours,"
                    + " LateAfterMinutes, IsFirstClockingisLateMarked, NormalRateTimeCategoryIDref) FROM WorkingRule WHERE WorkingRuleID = @p0", "@p0", id));
                // Expected values: two breaks, rounding 10, grace 5, Monday ticked 1, Tuesday not
                // posted 0. Durations 30 then 15 and paid flags 1 then 0 follow detail ID order,
                // that is, row order.
                Assert.Equal("Lunch|2|10|5|1|0|30,15|1,0", WebSite.Scalar("SELECT CONCAT_WS('|', b.WorkingRuleBreakName, b.NoOfBreaks, b.RoundingMinutes, b.GraceMinutes, b.IsBreakApplied_Monday,"
                    + " b.IsBreakApplied_Tuesday, GROUP_CONCAT(d.BreakDuration ORDER BY d.WorkingRuleBreakDetailID), GROUP_CONCAT(d.IsPaidBreak ORDER BY d.WorkingRuleBreakDetailID))"
                    + " FROM WorkingRuleBreak b JOIN WorkingRuleBreakDetail d ON d.WorkingRuleBreakIDref = b.WorkingRuleBreakID WHERE b.WorkingRuleIDref = @p0 GROUP BY b.WorkingRuleBreakID", "@p0", id));
                // Option 1, calculation type 1 and unscheduled-as-overtime 1, all from
                // AddDailyOption.
                Assert.Equal("Daily OT|1|1|1|" + Category("TFOT"), WebSite.Scalar("SELECT CONCAT_WS('|', WorkingRuleOverTimeOptionName, OvertimeOptions, OverTimeCalculationType,"
                    + " IsUnScheduledAsOvertime, OverTimeRateTimeCategoryIDref) FROM WorkingRuleOverTimeOption WHERE WorkingRuleIDref = @p0", "@p0", id));

                // Edit: every step reads back what was saved, and the break popup opens on the stored break.
                site.Click(site.RowControl("TF2 Nights", "btnEdit"));
                // Value reads what the loaded form would post. A ticked box without a value
                // attribute reads as "on".
                Assert.Equal("30", site.Value("drpRoundForwardZone"));
                Assert.Equal("06:00", site.Value("txtPhaseHours"));
                Assert.Equal("on", site.Value("chkFirstAsLateIN"));
                // Count returns the first column of the first row, which is this rule's only break
                // ID here.
                long breakId = WebSite.Count("SELECT WorkingRuleBreakID FROM WorkingRuleBreak WHERE WorkingRuleIDref = @p0", "@p0", id);
                // An existing break's row passes its ID as both ID and IND.
                WebSite frame = Popup(site, "B", "ID=" + breakId + "&IND=" + breakId);
                Assert.Equal("Lunch", frame.Value("txtBreakName"));
                // Renames the break and changes only the second row's duration, from 15 to 20.
                frame.Click("btnSubmit", "txtBreakName", "Long lunch", "gvBreaks$ctl03$drpBreakDuration", "20");
                Refresh(site, frame);
                // Saving from the last step with no changes keeps the other settings.
                site.Click("btnNext5");
                Assert.Equal("Long lunch|30,20", WebSite.Scalar("SELECT CONCAT_WS('|', b.WorkingRuleBreakName, GROUP_CONCAT(d.BreakDuration ORDER BY d.WorkingRuleBreakDetailID))"
                    + " FROM WorkingRuleBreak b JOIN WorkingRuleBreakDetail d ON d.WorkingRuleBreakIDref = b.WorkingRuleBreakID WHERE b.WorkingRuleIDref = @p0 GROUP BY b.WorkingRuleBreakID", "@p0", id));
                // Editing and saving again must not add a second overtime option.
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM WorkingRuleOverTimeOption WHERE WorkingRuleIDref = @p0", "@p0", id));

                // The rule is offered on the employee screen and given to a new employee.
                site.Get("Admin/ManageEmployee.aspx");
                site.Click("btnAddNew");
                // The employee starts 30 days back. The button posts the new employee's fields
                // with it.
                site.Click("btnAddWorkingRule", "txtEmployeeCode", "TF2E", "txtFirstName", "F", "txtLastName", "L", "txtClockingNumber", "93002",
                    "txtStartDate", DateTime.Today.AddDays(-30).ToString("dd/MM/yyyy"));
                // ibUpdate is an image button, so Click sends its .x and .y coordinates instead of
                // a value.
                site.Click("ibUpdate", "ddlWorkingRule", id.ToString(), "txtEffectiveStartDate", DateTime.Today.ToString("dd/MM/yyyy"));
                // A rule starting earlier ends the day before the open one, which stays open.
                site.Click("btnAddWorkingRule");
                // This second period starts seven days before the open one.
                site.Click("ibUpdate", "ddlWorkingRule", id.ToString(), "txtEffectiveStartDate", DateTime.Today.AddDays(-7).ToString("dd/MM/yyyy"));
                site.Click("btnSave");
                // Both periods use the same rule, so whichever row comes first gives its ID.
                Assert.Equal(id, WebSite.Count("SELECT w.WorkingRuleIDref FROM EmployeeWorkingRule w JOIN Employee e ON e.EmployeeId = w.EmployeeIdRef WHERE e.EmployeeCode = 'TF2E'"));
                // MySQL prints dates as yyyy-MM-dd. The earlier period should end the day before
                // today, and today's period keeps a null end shown as "open".
                Assert.Equal(DateTime.Today.AddDays(-7).ToString("yyyy-MM-dd") + " " + DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") + ", " + DateTime.Today.ToString("yyyy-MM-dd") + " open",
                    WebSite.Scalar("SELECT GROUP_CONCAT(CONCAT(w.EffectiveStartDate, ' ', IFNULL(w.EffectiveEndDate, 'open')) ORDER BY w.EffectiveStartDate SEPARATOR ', ')"
                    + " FROM EmployeeWorkingRule w JOIN Employee e ON e.EmployeeId = w.EmployeeIdRef WHERE e.EmployeeCode = 'TF2E'"));
            }
        }

        [Fact]
        public void ListSearchesRefusesADuplicateNameAndKeepsARuleInUse()
        {
            DeleteRules("TF1");
            using (WebSite site = WebSite.SignedIn())
            {
                MakeRule(site, "TF1 Days");
                // The refusal is checked on the page returned by this second run's last click.
                MakeRule(site, "TF1 Days");
                Assert.Contains("Working rule with same name already exists.", site.Html);
                // A single stored row shows the duplicate was not saved.
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM WorkingRule WHERE WorkingRuleName = 'TF1 Days'"));

                site.Get("Maintenance/workingrulelist.aspx");
                site.Click("btnSearch", "txtSearchWorkingRuleName", "TF1");
                Assert.Contains("TF1 Days", site.Html);
                // The search on TF1 must filter out the rule named Standard.
                Assert.DoesNotContain("Standard", site.Html);

                long id = RuleId("TF1 Days");
                // Both inserts run on one connection inside a single Scalar call, so
                // LAST_INSERT_ID is the new employee's ID.
                WebSite.Scalar("INSERT INTO Employee (EmployeeCode, FirstName, LastName, ClockingNumber) VALUES ('TF1E', 'F', 'L', '93001');"
                    + " INSERT INTO EmployeeWorkingRule (EmployeeIdRef, WorkingRuleIDref, EffectiveStartDate) VALUES (LAST_INSERT_ID(), @p0, '2026-01-05')", "@p0", id);
                // RowControl finds the first lnkDeleteUser after the rule's name, in that rule's
                // row.
                site.Click(site.RowControl("TF1 Days", "lnkDeleteUser"));
                Assert.Contains("You can not delete this working rule as it is being used", site.Html);
                // The refused delete leaves the rule in place.
                Assert.Equal(id, RuleId("TF1 Days"));

                // With the link removed, the same delete goes through.
                WebSite.Scalar("DELETE FROM EmployeeWorkingRule WHERE WorkingRuleIDref = @p0", "@p0", id);
                site.Click(site.RowControl("TF1 Days", "lnkDeleteUser"));
                Assert.Equal(0, RuleId("TF1 Days"));
                // The rule's breaks are removed with it.
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM WorkingRuleBreak WHERE WorkingRuleIDref = @p0", "@p0", id));
            }
        }

        [Fact]
        public void BreakPopupRefusesARepeatedNameAndGraceAboveRounding()
        {
            DeleteRules("TF3");
            using (WebSite site = WebSite.SignedIn())
            {
                StartRule(site, "TF3 Breaks");
                Refresh(site, AddBreak(site, "Tea"));
                // The repeated name is refused in the popup, so its Html holds the message and no
                // Refresh is done.
                Assert.Contains("Working rule break name already exist.", AddBreak(site, "Tea").Html);
                // The grace of 20 overrides the default 5 and is above the rounding of 10.
                Assert.Contains("Grace minutes must be less than or equal to rounding minutes.", AddBreak(site, "Tea 2", "drpBreakGraceMinutes", "20").Html);
            }
        }

        [Fact]
        public void OvertimeOptionRulesAndTimeBandsSameAsMondayForEveryDay()
        {
            DeleteRules("TF4");
            using (WebSite site = WebSite.SignedIn())
            {
                StartRule(site, "TF4 Bands");
                // Skips the break step, so the rule has no breaks.
                site.Click("btnNext4");

                // A pay period target option needs at least two targets.
                WebSite frame = Popup(site, "O", "ADD");
                frame.Select("drpOvertimeCalculationType", "2");
                frame.Select("drpOvertimeOption", "2");
                frame.Click("btnAddNewTarget");
                // Only one target row is saved: 40 hours at the normal category.
                frame.Click("ibUpdate", "txtTargetHours", "040:00", "drpTimeCategory", Category("TFNT"));
                frame.Click("btnSubmit", "txtOvertimeOptionName", "Period");
                // One target is below the required two, so the option is refused.
                Assert.Contains("There must be atleast 2 rate(s) specified", frame.Html);

                // Fixed time bands: Monday's bands, then the same for every day.
                Refresh(site, AddDailyOption(site, "Daily"));
                frame = Popup(site, "O", "ADD");
                frame.Select("drpOvertimeCalculationType", "1");
                // With "Daily" already on the rule, a second option of calculation type 1 is
                // refused.
                frame.Click("btnSubmit", "txtOvertimeOptionName", "Daily again");
                Assert.Contains("Overtime option for this calculation type already exists.", frame.Html);
                // Deleting "Daily" frees calculation type 1 for the time-band option below.
                site.Click(site.RowControl("Daily", "btnDelete"));

                frame = Popup(site, "O", "ADD");
                frame.Select("drpOvertimeCalculationType", "1");
                frame.Select("drpOvertimeOption", "8");
                WebSite bands = frame.Frame();
                // The popup HTML encodes the script's quotes as &#39;, so the Data value runs up
                // to the next ampersand.
                bands.Get("Common/ManageTimeBandsForEachDay.aspx?Data=" + Regex.Match(frame.Html, "ShowManageTimeBandsForEachDayPage\\(&#39;([^&]*)&#39;").Groups[1].Value);
                bands.Click("btnAdd", "txtStartTime", "00:00", "txtEndTime", "06:00", "ddlCategory", Category("TFOT"));
                // Monday gets two bands: overtime first, then normal.
                bands.Click("btnAdd", "txtStartTime", "06:00", "txtEndTime", "23:59", "ddlCategory", Category("TFNT"));
                bands.Click("btnSave");
                Assert.Contains("window.parent.CloseOverTimeWindow()", bands.Html);
                // Does what the popup's CloseOverTimeWindow script would do, through a postback of
                // the link.
                frame.PostBack(frame.Field("lnkCloseOverTimeWindow"));
                // Copies Monday's bands to every day.
                frame.Select("chkAllTimebandsAsMonday", "on");
                frame.Click("btnSubmit", "txtOvertimeOptionName", "Bands");
                Refresh(site, frame);
                site.Click("btnNext5", "ddlCategory", Category("TFNT"));

                long id = RuleId("TF4 Bands");
                // 2 bands × 7 days gives 14 targets of type 3 over 7 distinct weekdays. The
                // expected string is "Bands|8|14|7".
                Assert.Equal("Bands|8|14|7", WebSite.Scalar("SELECT CONCAT_WS('|', o.WorkingRuleOverTimeOptionName, o.OvertimeOptions, COUNT(*), COUNT(DISTINCT t.Weekday))"
                    + " FROM WorkingRuleOverTimeOption o JOIN WorkingRuleOverTimeTarget t ON t.WorkingRuleOverTimeOptionIDref = o.WorkingRuleOverTimeOptionID"
                    + " WHERE o.WorkingRuleIDref = @p0 AND t.TargetType = 3 GROUP BY o.WorkingRuleOverTimeOptionID", "@p0", id));
            }
        }

        [Fact]
        public void TargetsPopupOffersTheDaysOfTheCopiedShiftsAndRecurrenceShowsThePatternChosen()
        {
            DeleteRules("TF5");
            // The copied range in the popup's query covers the first two schedule rows but not the
            // third.
            WebSite.Scalar("INSERT INTO Employee (EmployeeCode, FirstName, LastName, ClockingNumber) VALUES ('TF5E', 'F', 'L', '93005');"
                + " INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate) VALUES (LAST_INSERT_ID(), 1, '2026-01-05'), (LAST_INSERT_ID(), 1, '2026-01-07'), (LAST_INSERT_ID(), 1, '2026-01-20')");
            // Count reads the new employee's ID for the popup's query.
            long employeeId = WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'TF5E'");
            using (WebSite site = WebSite.SignedIn())
            {
                // The data string is escaped whole, so its inner ampersands reach the popup
                // intact.
                site.Get("TestLink.aspx?to=Admin/NormalTimeOverTimePopUp.aspx&data=" + Uri.EscapeDataString("OverTimeOption=1&IsAppliedPattern=false&CopiedFromEmployeeIdRef="
                    + employeeId + "&CopiedStartDate=2026-01-05&CopiedEndDate=2026-01-12"));
                // Only Monday (value 1) and Wednesday (value 3), the weekdays of the two copied
                // shifts, are offered, and nothing follows them.
                Assert.Matches("value=\"1\">Monday</option>\\s*<option value=\"3\">Wednesday</option>\\s*</select>", site.Html);
                // A row added on Wednesday and cancelled leaves Monday's two targets.
                site.Select("ddlDayOfWeek", "1");
                site.Click("btnAddDays");
                site.Click("ibUpdate", "txtTargetHours", "08:00", "drpTimeCategory", Category("TFNT"));
                site.Click("btnAddDays");
                // Monday now has two targets, 8 hours normal and 2 hours overtime.
                site.Click("ibUpdate", "txtTargetHours", "02:00", "drpTimeCategory", Category("TFOT"));
                site.Select("ddlDayOfWeek", "3");
                site.Click("btnAddDays");
                // The Wednesday row is added and then cancelled without being saved.
                site.Click("ibCancel");
                site.Select("ddlDayOfWeek", "1");
                // Each saved target row shows one lblTargetHours label, so two means Monday kept
                // both and gained nothing.
                Assert.Equal(2, Regex.Matches(site.Html, "lblTargetHours").Count);

                site.Get("Maintenance/RecurrenceTargets.aspx");
                // The daily pattern's field shows by default.
                Assert.Contains("txtDailyEvery", site.Html);
                // The radio's postback target is built from the group's full name, with the group
                // id replaced by the radio's id. The group is posted with the weekly radio's
                // value.
                site.Post(new Dictionary<string, string> { { "__EVENTTARGET", site.Field("RecurrencePattern").Replace("RecurrencePattern", "rbWeeklyGroup") }, { site.Field("RecurrencePattern"), "rbWeeklyGroup" } });
                // The weekly pattern opens with a recurrence of 1 week, and the daily field is
                // gone.
                Assert.Equal("1", site.Value("txtWeekRecur"));
                Assert.DoesNotContain("txtDailyEvery", site.Html);
            }
        }
    }
}
