/*
 * Drives the clocking screens of the served site end to end and checks both the pages and the
 * database rows they leave behind. Each test first calls Reset, which wipes and rebuilds employee
 * TC1 with its rule, break, overtime targets and four shifts, so the tests can run in any order;
 * the shared "site" collection keeps xUnit from running them in parallel. Import feeds a CSV
 * through the import wizard. Timesheet opens and calculates the week of 5 January. Day cuts one
 * date's row out of the resulting HTML as plain text for regex checks. Clockings reads the stored,
 * undeleted times straight from the database, so each page action can be checked against what was
 * saved.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Clocking data, through the served site, for employee TC1 (clocking number 99101) under
    /// the rule "TC rule": weekly from Monday 5 January 2026, 15-minute rounding with 5 minutes' grace,
    /// a 10-minute round forward zone, an unpaid 30-minute break after 4 hours, and overtime past the
    /// expected hours (its first hour in "TC overtime", then 8 hours in "TC overtime 2"); shifts 09:00-17:00 on 5 to 8 January.
    /// </summary>
    [Collection("site")]
    public class ClockingTests
    {
        /// <summary>
        /// Rebuilds TC1 from nothing in one batch of statements and returns its new id, so every
        /// test starts from the same rule, shifts and empty clocking tables.
        /// </summary>
        internal static long Reset()
        {
            // The subquery is pasted into every delete, so rows are found by employee code and no
            // id from an earlier run needs to be kept.
            const string employee = "(SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'TC1')";
            // Dependent rows are deleted before the Employee row, and users are unlinked rather
            // than deleted. Each LAST_INSERT_ID is read straight after the insert it refers to, so
            // the statements must keep this order. The two targets are inserted ordered by code:
            // TCO with 1:00 before TCP with 8:00. INSERT IGNORE adds the categories while ignoring
            // insert errors such as a duplicate key.
            WebSite.Scalar("DELETE FROM ClockingData WHERE EmployeeIDref IN " + employee + "; DELETE FROM RoundedClockingData WHERE EmployeeIDref IN " + employee + ";"
                + " DELETE FROM ClockingDaySummary WHERE EmployeeIDref IN " + employee + "; DELETE FROM ClockingCategoryHours WHERE EmployeeIDref IN " + employee + ";"
                + " DELETE FROM EmployeeWarning WHERE EmployeeIDref IN " + employee + "; DELETE FROM AbsenceBookingHeader WHERE EmployeeIdref IN " + employee + ";"
                + " DELETE FROM ShiftSchedule WHERE EmployeeIdRef IN " + employee + "; DELETE FROM EmployeeWorkingRule WHERE EmployeeIdRef IN " + employee + ";"
                + " DELETE FROM EmployeeDeviceConfiguration WHERE EmployeeIDref IN " + employee + "; DELETE FROM EmployeeTimeSheet WHERE EmployeeIDref IN " + employee + "; UPDATE Users SET EmployeeId = NULL WHERE EmployeeId IN " + employee + ";"
                + " DELETE FROM Employee WHERE EmployeeCode = 'TC1'; DELETE FROM WorkingRule WHERE WorkingRuleName = 'TC rule';"
                + " INSERT IGNORE INTO TimeCategory (CategoryCode, CategoryName) VALUES ('TCN', 'TC normal'), ('TCO', 'TC overtime'), ('TCP', 'TC overtime 2');"
                + " INSERT INTO WorkingRule (WorkingRuleName, StartDate, PayrollPeriodTypeID, NormalRateTimeCategoryIDref, DuringShiftINClockingRounding, DuringShiftINClockingGrace,"
                + " DuringShiftOUTClockingRounding, DuringShiftOUTClockingGrace, AfterShiftOUTClockingRounding, RoundForwardZone)"
                + " SELECT 'TC rule', '2026-01-05', 1, TimeCategoryID, 15, 5, 15, 5, 15, 10 FROM TimeCategory WHERE CategoryCode = 'TCN';"
                + " SET @rule = LAST_INSERT_ID();"
                + " INSERT INTO WorkingRuleBreak (WorkingRuleIDref, WorkingRuleBreakName, HoursAfterBreaks, NoOfBreaks, IsBreakApplied_Monday, IsBreakApplied_Tuesday, IsBreakApplied_Wednesday, IsBreakApplied_Thursday)"
                + " VALUES (@rule, 'Lunch', '2026-01-01 04:00', 1, 1, 1, 1, 1);"
                + " INSERT INTO WorkingRuleBreakDetail (WorkingRuleBreakIDref, BreakDuration, IsPaidBreak) VALUES (LAST_INSERT_ID(), 30, 0);"
                + " INSERT INTO WorkingRuleOverTimeOption (WorkingRuleIDref, WorkingRuleOverTimeOptionName, OvertimeOptions, OverTimeCalculationType) VALUES (@rule, 'Expected', 5, 1); SET @option = LAST_INSERT_ID();"
                + " INSERT INTO WorkingRuleOverTimeTarget (WorkingRuleOverTimeOptionIDref, TargetType, TargetHours, TimeCategoryIdRef, OverTimeOption)"
                + " SELECT @option, 1, IF(CategoryCode = 'TCO', '001:00', '008:00'), TimeCategoryID, 5 FROM TimeCategory WHERE CategoryCode IN ('TCO', 'TCP') ORDER BY CategoryCode;"
                + " INSERT INTO Employee (EmployeeCode, FirstName, LastName, ClockingNumber) VALUES ('TC1', 'Tina', 'Clock', '99101');"
                + " INSERT INTO EmployeeWorkingRule (EmployeeIdRef, WorkingRuleIDref, EffectiveStartDate) VALUES (LAST_INSERT_ID(), @rule, '2026-01-05');"
                + " INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime) SELECT EmployeeId, @rule, d, CONCAT(d, ' 09:00'), CONCAT(d, ' 17:00') FROM Employee,"
                + " (SELECT '2026-01-05' AS d UNION SELECT '2026-01-06' UNION SELECT '2026-01-07' UNION SELECT '2026-01-08') x WHERE EmployeeCode = 'TC1'");
            // The new employee's id is read back by code, and callers pass it as @p0 in their own
            // queries.
            return WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'TC1'");
        }

        /// <summary>
        /// Gives the id of the rebuilt rule, used to pick it in the timesheet screens' rule lists
        /// and to change its overtime option.
        /// </summary>
        internal static long Rule()
        {
            return WebSite.Count("SELECT WorkingRuleID FROM WorkingRule WHERE WorkingRuleName = 'TC rule'");
        }

        /// <summary>
        /// Runs the clocking import wizard. Device and file type are chosen on the first page, and
        /// the CSV text is uploaded as ASCII under a fixed file name. The field lists of the first
        /// two grid rows are set in the same post as the next step, matching rows that hold a
        /// clocking number then a date and time. The returned page carries the import's messages,
        /// which the tests search for refused rows.
        /// </summary>
        internal static string Import(WebSite site, string csv)
        {
            site.Get("Admin/ImportTAFile.aspx");
            site.Select("ddlDevice", "5");
            site.Select("ddlImportFileType", "1");
            site.Upload("StartNavigationTemplateContainerID$StartNextButton", "uplExcelFile", "clockings.csv", Encoding.ASCII.GetBytes(csv));
            return site.Click("StepNavigationTemplateContainerID$StepNextButton", "gvFields$ctl02$ddlFieldList", "1", "gvFields$ctl03$ddlFieldList", "2");
        }

        /// <summary>The timesheet of TC1 for the week of 5 January, calculated.</summary>
        internal static string Timesheet(WebSite site)
        {
            site.Get("Maintenance/viewamenddata.aspx");
            site.Select("drpWorkingRules", Rule().ToString());
            // The period list is read from the page after the rule is picked. The whole option
            // value that begins with 05/01/2026 is captured; if no option matches, Groups[1].Value
            // is an empty string and that is what gets posted.
            site.Click("btnSearch", "drpWorkingPeriod", Regex.Match(site.Html, "value=\"(05/01/2026[^\"]*)\"").Groups[1].Value, "txtEmployee", "TC1");
            // Calculate applies the rounding, break and overtime rules, and returns the page that
            // the day assertions read.
            return site.Click("btnCalculate");
        }

        /// <summary>The amend popup of 5 January, clocked 08:53 and 18:07, opened from its amend icon on the calculated timesheet (rounded 09:00 and 18:00).</summary>
        static WebSite Amend(WebSite site)
        {
            // Both clockings fall on 5 January, so the calculated timesheet has that day to amend.
            Import(site, "99101,2026-01-05 08:53:00\n99101,2026-01-05 18:07:00\n");
            Timesheet(site);
            WebSite popup = site.Frame();
            // The Data argument is lifted from the first element titled Amend clockings, between
            // the &#39; quotes of its ShowClockingDataPage call. It is loaded into the WebSite
            // that site.Frame() returns.
            popup.Get("Common/manageclockingdata.aspx?Data=" + Regex.Match(site.Html, "title=\"Amend clockings\"[^>]*ShowClockingDataPage\\(&#39;([^&]*)&#39;").Groups[1].Value);
            return popup;
        }

        static string Clockings(long employeeId)
        {
            // Times come out as HH:mm, joined by commas in time order, with deleted rows left out,
            // so a deletion through a page shows as a shorter list. With none left,
            // Convert.ToString gives an empty string.
            return Convert.ToString(WebSite.Scalar("SELECT GROUP_CONCAT(DATE_FORMAT(ClockingDateTime, '%H:%i') ORDER BY ClockingDateTime) FROM ClockingData WHERE EmployeeIDref = @p0 AND IsDeleted = 0", "@p0", employeeId));
        }

        /// <summary>
        /// Cuts one date's section out of the timesheet HTML and flattens it to words. Tags become
        /// spaces and runs of whitespace collapse to one, so assertions can match the cells in
        /// order.
        /// </summary>
        static string Day(string html, string date)
        {
            int at = html.IndexOf(">" + date + "<", StringComparison.Ordinal);
            // The section ends at the next cell holding a yyyy-MM-dd date, or at the closing table
            // and div at the end of the page for the last day. The search starts one character
            // past the found date so that cell can't match itself, and the date must be in the
            // page.
            Match next = new Regex(">\\d{4}-\\d{2}-\\d{2}<|</table>\\s*</div>\\s*$").Match(html, at + 1);
            return Regex.Replace(Regex.Replace(html.Substring(at, (next.Success ? next.Index : html.Length) - at), "<[^>]+>", " "), "\\s+", " ");
        }

        [Fact]
        public void ImportStoresTheGoodRowsAndListsTheRefusedOnes()
        {
            Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                // A file with one unreadable time is refused whole: the good 08:53 row beside it
                // is not stored either, as the count of zero shows.
                Assert.Contains("Clocking Date Time has some invalid data.", Import(site, "99101,2026-01-05 08:53:00\n99101,not a time\n"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM ClockingData c JOIN Employee e ON e.EmployeeId = c.EmployeeIDref WHERE e.EmployeeCode = 'TC1'"));

                // The unknown number 99999 is reported, yet the two valid rows for 99101 are kept
                // (the count below is two), so an unknown employee refuses only its own row.
                string page = Import(site, "99101,2026-01-05 08:53:00\n99101,2026-01-05 18:07:00\n99999,2026-01-05 09:00:00\n");
                Assert.Contains("Employee with this clocking number does not exist.", page);
                // Importing 18:07 a second time is refused as a duplicate, leaving the count at
                // two.
                Assert.Contains("Clocking already exists.", Import(site, "99101,2026-01-05 18:07:00\n"));
                Assert.Equal(2, WebSite.Count("SELECT COUNT(*) FROM ClockingData c JOIN Employee e ON e.EmployeeId = c.EmployeeIDref WHERE e.EmployeeCode = 'TC1'"));
            }
        }

        [Fact]
        public void CalculationRoundsTakesOffTheBreakCountsOvertimeAndFlagsTheDays()
        {
            long tc1 = Reset();
            // An absence code is added only if it is missing, then a one-day booking is made for 8
            // January. The booking row takes the header's id from LAST_INSERT_ID, so it must
            // follow the header insert directly.
            WebSite.Scalar("INSERT INTO AbsenceCode (AbsenceCode) SELECT 'TCH' FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM AbsenceCode WHERE AbsenceCode = 'TCH');"
                + " INSERT INTO AbsenceBookingHeader (EmployeeIdref, AbsenceCodeIDref, AbsenceStartDate, AbsenceEndDate) SELECT @p0, AbsenceCodeID, '2026-01-08', '2026-01-08' FROM AbsenceCode WHERE AbsenceCode = 'TCH';"
                + " INSERT INTO AbsenceBooking (AbsenceBookingHeaderIDref, EmployeeIdRef, AbsenceCodeIDref, AbsenceDate, LeaveDays) SELECT LAST_INSERT_ID(), @p0, AbsenceCodeID, '2026-01-08', 1 FROM AbsenceCode WHERE AbsenceCode = 'TCH'", "@p0", tc1);
            using (WebSite site = WebSite.SignedIn())
            {
                // The 5th gets a full pair, the 6th a lone 09:12 and the 7th nothing, so each day
                // takes a different path through the calculation.
                Import(site, "99101,2026-01-05 08:53:00\n99101,2026-01-05 18:07:00\n99101,2026-01-06 09:12:00\n");
                string html = Timesheet(site);
                // 08:53 counts from the start (round forward zone), 18:07 rounds down to 18:00: 9 hours less the
                // unpaid 30 minutes; the expected 7:30 is normal time and the hour past it overtime.
                Assert.Matches("09:00 18:00 .*08:30 / 07:30 .*TC normal 07:30 TC overtime 01:00", Day(html, "2026-01-05"));
                // The lone 09:12 is 12 minutes into its quarter, past the 5-minute grace, so it
                // shows rounded up to 09:15 next to the missing-clocking warning.
                Assert.Matches("Missing clocking .*09:12 09:15", Day(html, "2026-01-06"));
                // The 7th has a shift but no clockings at all.
                Assert.Contains("Absent", Day(html, "2026-01-07"));
                // The booked absence on the 8th is stored in the day summary with status 6, and,
                // as the next check shows, it gets no warning row.
                Assert.Equal(6, WebSite.Count("SELECT ClockingDataStatusIDref FROM ClockingDaySummary WHERE EmployeeIDref = @p0 AND ClockingDate = '2026-01-08'", "@p0", tc1));
                // Only the 6th and 7th have warning rows: the 6th with status 4 flagged as a
                // clocking error, and the 7th with status 5 not flagged.
                Assert.Equal("2026-01-06 4 1,2026-01-07 5 0", WebSite.Scalar("SELECT GROUP_CONCAT(CONCAT_WS(' ', ClockingDate, ClockingDataStatusIDref, IsClockingError) ORDER BY ClockingDate)"
                    + " FROM EmployeeWarning WHERE EmployeeIDref = @p0", "@p0", tc1));

                site.Get("Admin/EmployeeWarningsAndClockingErrorList.aspx");
                // The warnings list shows the date as dd/MM/yyyy after the code and names, and its
                // export carries the same warning text.
                Assert.Matches("TC1</td><td>Tina</td><td>Clock</td><td>06/01/2026</td><td>Missing clocking", site.Html);
                site.Click("imgBtnExport");
                Assert.Contains("Missing clocking", site.Html);
            }
        }

        [Fact]
        public void OvertimePastTheExpectedHoursFillsTheTargetsInOrder()
        {
            Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                // 08:53 counts from 09:00 and 18:37 rounds down to 18:30. That is 9:30, less the
                // 30-minute break, giving 9:00: 1:30 past the expected 7:30. The first hour fills
                // TC overtime and the remaining 0:30 goes to TC overtime 2.
                Import(site, "99101,2026-01-05 08:53:00\n99101,2026-01-05 18:37:00\n");
                Assert.Matches("09:00 18:30 .*TC normal 07:30 TC overtime 01:00 TC overtime 2 00:30", Day(Timesheet(site), "2026-01-05"));
            }
        }

        [Fact]
        public void PeriodOvertimePastTheExpectedHoursFillsTheTargetsInOrder()
        {
            Reset();
            // Sets the rule's overtime option and both its targets to 6, with calculation type 2,
            // in one statement through the join. The test then expects overtime totals for the
            // whole week rather than per day.
            WebSite.Scalar("UPDATE WorkingRuleOverTimeOption o JOIN WorkingRuleOverTimeTarget t ON t.WorkingRuleOverTimeOptionIDref = o.WorkingRuleOverTimeOptionID"
                + " SET o.OvertimeOptions = 6, o.OverTimeCalculationType = 2, t.OverTimeOption = 6 WHERE o.WorkingRuleIDref = @p0", "@p0", Rule());
            using (WebSite site = WebSite.SignedIn())
            {
                // Four days of 9:00 worked against the week's expected 30:00: 6:00 past it, 1:00 in the first target.
                Import(site, string.Concat(new[] { 5, 6, 7, 8 }.Select(d => "99101,2026-01-0" + d + " 08:53:00\n99101,2026-01-0" + d + " 18:37:00\n")));
                // The expected 30:00 is four shifts of 7:30. The 5:00 left after the first
                // target's hour goes to TC overtime 2, within its 8:00. Totals are read from the
                // whole page with tags stripped, not from one day.
                Assert.Matches("TC normal: 30:00 Hours TC overtime: 01:00 Hours TC overtime 2: 05:00 Hours", Regex.Replace(Regex.Replace(Timesheet(site), "<[^>]+>", " "), "\\s+", " "));
            }
        }

        [Fact]
        public void AmendFromTheRoundedViewChangesOnlyTheClockingChanged()
        {
            long tc1 = Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                WebSite popup = Amend(site);
                // The popup's second row shows the rounded 18:00, not the stored 18:07.
                Assert.Equal("18:00", popup.Value("gvClockingData$ctl03$txtClocking"));
                // Saving with no row marked as changed writes nothing back, so the stored 08:53
                // and 18:07 survive the rounded display.
                popup.Click("btnSaveClockingData");
                Assert.Equal("08:53,18:07", Clockings(tc1));
                // A row is written only when its hidden changed flag is posted as 1 with the new
                // time; the first row stays at 08:53.
                popup.Click("btnSaveClockingData", "gvClockingData$ctl03$txtClocking", "18:30", "gvClockingData$ctl03$hdnIsChanged", "1");
                Assert.Equal("08:53,18:30", Clockings(tc1));
                // Deleting the first grid row removes 08:53; Clockings skips rows marked as
                // deleted.
                popup.Click("gvClockingData$ctl02$ibDelete");
                Assert.Equal("18:30", Clockings(tc1));
            }
        }

        [Fact]
        public void UseCalculatedClockingsAsActualTakesTheRoundedTimes()
        {
            long tc1 = Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                // Use as actual replaces the stored 08:53 and 18:07 with the rounded times the
                // popup shows.
                Amend(site).Click("btnUseAsActual");
                Assert.Equal("09:00,18:00", Clockings(tc1));
            }
        }

        [Fact]
        public void ClockingsAddedAmendedAndRestoredShowOnTheEmployeesTimesheet()
        {
            long tc1 = Reset();
            // A user named tcself is made and tied to TC1, so the employee's own timesheet can be
            // opened under that name later.
            ShellTests.MakeUser("tcself", 13, view: true);
            WebSite.Scalar("UPDATE Users SET EmployeeId = @p0 WHERE UserName = 'tcself'", "@p0", tc1);
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Common/addaclocking.aspx");
                // Picking TC1 and 5 January and adding opens a grid row, which is filled with
                // 09:00.
                site.Click("btnAddClockingData", "ddlEmployee", tc1.ToString(), "txtClockingDate", "05/01/2026", "gvClockingData$ctl02$txtClocking", "09:00");
                // 25:00 is not a time of day, so the save is refused with this message.
                Assert.Contains("Clocking list contains invalid clocking time entry.",
                    site.Click("btnSaveClockingData", "gvClockingData$ctl02$txtClocking", "09:00", "gvClockingData$ctl03$txtClocking", "25:00"));
                site.Click("btnSaveClockingData", "gvClockingData$ctl02$txtClocking", "09:00", "gvClockingData$ctl03$txtClocking", "17:00");
                Assert.Equal("09:00,17:00", Clockings(tc1));

                // The manage page is reached through TestLink, with its whole query string escaped
                // into one data value; the date and employee id pick the day's clockings.
                site.Get("TestLink.aspx?to=Common/manageclockingdata.aspx&data=" + Uri.EscapeDataString("Date=2026-01-05&EId=" + tc1 + "&cType=3&btn=x&btn2=y"));
                // Only the second row is flagged as changed, so 17:00 becomes 16:30 and 09:00 is
                // untouched.
                site.Click("btnSaveClockingData", "gvClockingData$ctl03$txtClocking", "16:30", "gvClockingData$ctl03$hdnIsChanged", "1");
                Assert.Equal("09:00,16:30", Clockings(tc1));
                site.Click("gvClockingData$ctl02$ibDelete");
                Assert.Equal("16:30", Clockings(tc1));
            }
            // Clockings for the 6th come in through the import as the signed-in admin, outside the
            // tcself session.
            Import(WebSite.SignedIn(), "99101,2026-01-06 09:00:00\n99101,2026-01-06 17:40:00\n");
            using (WebSite site = WebSite.SignedIn("tcself"))
            {
                site.Get("Maintenance/viewamenddataEmployee.aspx");
                site.Select("drpWorkingRules", Rule().ToString());
                site.Click("btnSearch", "drpWorkingPeriod", Regex.Match(site.Html, "value=\"(05/01/2026[^\"]*)\"").Groups[1].Value);
                // On this screen the period is chosen first, then the refresh link is posted back,
                // and that postback produces the calculated page read below.
                site.PostBack(site.Field("lnkCalculation_Refresh"));
                // 09:00 stays and 17:40 rounds down to 17:30. That is 8:30, less the break, giving
                // 8:00 worked against 7:30 expected.
                Assert.Matches("09:00 17:30 .*08:00 / 07:30", Day(site.Html, "2026-01-06"));
            }
        }

        [Fact]
        public void LocationWhoIsInAndTemplatesForTheOtherFaceScanners()
        {
            long tc1 = Reset();
            // A clocking at the present moment, with a position, is inserted directly under a
            // fixed ActualClockingID, which the location page is opened with. The two terminals
            // are added only where missing.
            WebSite.Scalar("INSERT INTO ClockingData (ActualClockingID, EmployeeIDref, ClockingNumber, ClockingDate, ClockingDateTime, OriginalClockingDateTime, Location_Lat, Location_Long)"
                + " VALUES ('{tc-now}', @p0, '99101', CURDATE(), NOW(), NOW(), 51.5, -0.12);"
                + " INSERT INTO ClockingDeviceConfiguration (ClockingDeviceIDref, TerminalName) SELECT 2, n FROM (SELECT 'TC door A' AS n UNION SELECT 'TC door B') x"
                + " WHERE NOT EXISTS (SELECT 1 FROM ClockingDeviceConfiguration WHERE TerminalName = x.n)", "@p0", tc1);
            // Door A's id opens the face scanner popup and is the expected source of the transfer.
            long doorA = WebSite.Count("SELECT ClockingDeviceConfigurationID FROM ClockingDeviceConfiguration WHERE TerminalName = 'TC door A'");
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("TestLink.aspx?to=Common/ViewClockingLocation.aspx&data=" + Uri.EscapeDataString("ActualClockingID={tc-now}"));
                // The location page links the coordinates with six decimals in an HTML-encoded
                // mlat and mlon query.
                Assert.Contains("mlat=51.500000&amp;mlon=-0.120000", site.Html);

                site.Get("WhoseIn.aspx");
                Assert.Contains("Tina Clock", site.Html);
                site.Get("Admin/WhosInPopup.aspx");
                // The popup lists each person as latitude, longitude, name and clocking number,
                // separated by pipes.
                Assert.Contains("51.500000|-0.120000|Tina Clock|99101", site.Html);

                site.Get("Admin/PopupFaceScanners.aspx?ClockingDeviceConfigurationID=" + doorA);
                // The popup opened for door A leaves door A out of the scanners it offers.
                Assert.DoesNotContain("TC door A", site.Html);
                site.Click("btnSend");
                Assert.Contains("Please select at least one face scanner.", site.Html);
                // With door B's checkbox ticked, the newest template management row records door A
                // as the source and door B as the target, written as From>To.
                site.Click("btnSend", site.RowControl("TC door B", "chkFaceScanner"), "on");
                Assert.Equal(doorA + ">" + WebSite.Count("SELECT ClockingDeviceConfigurationID FROM ClockingDeviceConfiguration WHERE TerminalName = 'TC door B'"), WebSite.Scalar("SELECT CONCAT(FromMachineID, '>', ToMachineID) FROM ClockingDeviceTemplateManagement ORDER BY ClockingDeviceTemplateManagementID DESC LIMIT 1"));
            }
        }
    }
}
