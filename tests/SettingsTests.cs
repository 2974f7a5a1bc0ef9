/*
 * Drives the signed-in site through WebSite and checks four things: settings survive a fresh
 * sign-in, the current date lock refuses clocking on an earlier day, clocking devices reject a
 * repeated name or IP address, and approved summary hours reach the payroll CSV. ClockingTests
 * supplies the TC1 employee id through Reset, and its Import and Timesheet steps run before the
 * summary is read. Tests in the site collection share one database. Each test therefore deletes
 * its own leftover rows first or puts settings back in a finally block.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>System settings, timesheet summary and payroll export, through the served site.</summary>
    [Collection("site")]
    public class SettingsTests
    {
        [Fact]
        public void SettingsAreReadBackAndTheLockDateRefusesEarlierChanges()
        {
            // Reset returns the TC1 employee id, which is used below both as the employee dropdown
            // value and as the SQL parameter of the clocking count.
            long tc1 = ClockingTests.Reset();
            try
            {
                // Settings are saved in this session and read back in a second one, so the checked
                // values must have been stored, not only kept in the first session's page.
                using (WebSite site = WebSite.SignedIn())
                {
                    site.Get("Admin/systemsettings.aspx");
                    site.Click("btnSaveWenConfigSettings", "txtSupportPhoneNo", "+44 777");
                    Assert.Contains("Configuration parameters updated successfully.", site.Html);
                    site.Get("Admin/systemsettings.aspx");
                    // Turning on chkEnableCurrentDateLock here is what makes the later clocking on
                    // an earlier day be refused.
                    site.Click("btnSaveGeneral", "drpDisplayDurationUnit", "1", "drpHSDayDisplay", "2", "chkEnableCurrentDateLock", "on");
                    Assert.Contains("General settings updated successfully.", site.Html);
                }
                using (WebSite site = WebSite.SignedIn())
                {
                    site.Get("Admin/systemsettings.aspx");
                    Assert.Equal("on", site.Value("chkEnableCurrentDateLock"));
                    Assert.Equal("+44 777", site.Value("txtSupportPhoneNo"));
                    site.Get("Common/addaclocking.aspx");
                    // The first click fills the clocking grid for the chosen employee and day. The
                    // save below then posts a start and an end time into its first two rows, ctl02
                    // and ctl03.
                    site.Click("btnAddClockingData", "ddlEmployee", tc1.ToString(), "txtClockingDate", "05/01/2026", "gvClockingData$ctl02$txtClocking", "09:00");
                    Assert.Contains("You can not add clocking for date before current lock date.",
                        site.Click("btnSaveClockingData", "gvClockingData$ctl02$txtClocking", "09:00", "gvClockingData$ctl03$txtClocking", "17:00"));
                    // No ClockingData row may exist for TC1, so the refusal has to stop the save
                    // and not only show a message.
                    Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM ClockingData WHERE EmployeeIDref = @p0", "@p0", tc1));
                }
            }
            finally
            {
                // Puts the lock flag and the export path back whatever the outcome, because every
                // test in the collection works against the same SystemSettings table.
                WebSite.Scalar("UPDATE SystemSettings SET IsCurrentLockDateEnable = 0, EmployeeExportFilePath = '/var/tmp/timeattendance-export'");
            }
        }

        [Fact]
        public void DevicesAreAddedRefusedWhenTakenDeactivatedAndDeleted()
        {
            // Removes devices with the TI prefix left by an earlier run, deleting their employee
            // links first, so the duplicate checks below start from no matching rows.
            WebSite.Scalar("DELETE d FROM EmployeeDeviceConfiguration d JOIN ClockingDeviceConfiguration c ON c.ClockingDeviceConfigurationID = d.ClockingDeviceConfigurationIDRef"
                + " WHERE c.TerminalName LIKE 'TI %'; DELETE FROM ClockingDeviceConfiguration WHERE TerminalName LIKE 'TI %'");
            using (WebSite site = WebSite.SignedIn())
            {
                // Each call opens the settings page, starts a new device row, submits it with port
                // 5010 and returns the page so its message can be checked.
                Func<string, string, string, string> add = (name, ip, deviceId) =>
                {
                    site.Get("Admin/systemsettings.aspx");
                    site.Click("btnAddNew");
                    return site.Click("ibUpdate", "drpDevice", "2", "txtTerminalName", name, "txtIPAddress", ip, "txtPortNumber", "5010", "txtDeviceID", deviceId);
                };
                // The first device is accepted. The next two reuse its name and then its IP
                // address, each must be refused, and exactly one TI row remains.
                add("TI Gate 1", "10.9.9.1", "7");
                Assert.Contains("This terminal name already exists.", add("TI Gate 1", "10.9.9.2", "8"));
                Assert.Contains("This IP address is already configured for another device.", add("TI Gate 2", "10.9.9.1", "8"));
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM ClockingDeviceConfiguration WHERE TerminalName LIKE 'TI %'"));
                // Count reads the new row's id here, and the page must render that id in the face
                // scanner popup call for the row.
                long id = WebSite.Count("SELECT ClockingDeviceConfigurationID FROM ClockingDeviceConfiguration WHERE TerminalName = 'TI Gate 1'");
                Assert.Contains("ShowFaceScannerPopup(" + id + ")", site.Html);

                // Deactivating sets IsActive to 0. The search is then rerun with chkIsActive not
                // set, so the inactive row is listed and its delete button can be found.
                site.Click(site.RowControl("TI Gate 1", "btnInactivateUser"));
                Assert.Equal(0, WebSite.Count("SELECT IsActive FROM ClockingDeviceConfiguration WHERE ClockingDeviceConfigurationID = @p0", "@p0", id));
                site.Click("btnSearch", "chkIsActive", null);
                site.Click(site.RowControl("TI Gate 1", "ibDelete"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM ClockingDeviceConfiguration WHERE TerminalName LIKE 'TI %'"));
            }
        }

        [Fact]
        public void SummaryShowsTheCalculatedHoursIsApprovedAndExportedAsTheCsv()
        {
            long tc1 = ClockingTests.Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                // Imports one day's in and out clockings, 08:53 and 18:07, for clocking number
                // 99101, then runs the Timesheet step.
                ClockingTests.Import(site, "99101,2026-01-05 08:53:00\n99101,2026-01-05 18:07:00\n");
                ClockingTests.Timesheet(site);
                site.Get("Admin/TimesheetSummary.aspx");
                site.Select("drpWorkingRules", ClockingTests.Rule().ToString());
                // The working period is chosen by the option value that starts with the imported
                // day, read from the page loaded after the rule is selected.
                site.Click("btnSearch", "drpWorkingPeriod", Regex.Match(site.Html, "value=\"(05/01/2026[^\"]*)\"").Groups[1].Value, "txtEmployee", "TC1");
                // The row must show 07:30 in the normal column, 01:00 in overtime and a total of
                // 08:30, which is 07:30 plus 01:00.
                Assert.Matches("TC1</td><td>99101</td><td>Tina Clock</td><td align=\"center\">[^<]*</td><td align=\"center\">07:30</td><td align=\"center\">01:00</td><td align=\"center\"><span[^>]*>08:30<", site.Html);

                // Approving the row must set IsApproved on TC1's schedule for that day.
                site.Click(site.RowControl("Tina Clock", "ibApprove"));
                Assert.Equal(1, WebSite.Count("SELECT IsApproved FROM ShiftSchedule WHERE EmployeeIdRef = @p0 AND ScheduleDate = '2026-01-05'", "@p0", tc1));

                site.Get("Reports/SagePayrollWizard.aspx");
                // Maps the TC normal category to pay element N1 and TC overtime to O1 before
                // exporting.
                site.Click("btnNext", site.RowControl("TC normal", "txtPayElementNumber"), "N1", site.RowControl("TC overtime", "txtPayElementNumber"), "O1");
                site.Click("btnExport");
                // Hours are written as decimal hours, so 07:30 becomes 07.50 and 01:00 stays
                // 01.00. Carriage returns are stripped so the line ends match either newline
                // style.
                Assert.Contains(",N1,07.50\n", site.Html.Replace("\r", ""));
                Assert.Contains(",O1,01.00\n", site.Html.Replace("\r", ""));

                // Equal hours in two categories that share a pay element are two lines.
                WebSite.Scalar("UPDATE ClockingCategoryHours h JOIN TimeCategory t ON t.TimeCategoryID = h.TimeCategoryIDref SET h.Minutes = 60"
                    + " WHERE h.EmployeeIDref = @p0 AND t.CategoryName = 'TC normal'", "@p0", tc1);
                // The summary is searched again for the same rule, period and employee before the
                // second export.
                site.Get("Admin/TimesheetSummary.aspx");
                site.Select("drpWorkingRules", ClockingTests.Rule().ToString());
                site.Click("btnSearch", "drpWorkingPeriod", Regex.Match(site.Html, "value=\"(05/01/2026[^\"]*)\"").Groups[1].Value, "txtEmployee", "TC1");
                site.Get("Reports/SagePayrollWizard.aspx");
                // Both categories now map to P1, each with 60 minutes, so the export must hold two
                // P1 lines of 01.00 rather than one of 02.00.
                site.Click("btnNext", site.RowControl("TC normal", "txtPayElementNumber"), "P1", site.RowControl("TC overtime", "txtPayElementNumber"), "P1");
                site.Click("btnExport");
                Assert.Equal(2, Regex.Matches(site.Html.Replace("\r", ""), ",P1,01.00\n").Count);
            }
        }
    }
}
