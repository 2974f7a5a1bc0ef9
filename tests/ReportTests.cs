/*
 * Checks the report pages and report e-mails against a fixed set of absences, warnings and shifts
 * for two RT employees. Reset rebuilds that data, and Report opens a page, searches March 2026 and
 * returns the HTML of the follow-up postback that carries the results. Mailed reports are read
 * back from .eml files in the mail directory, filtered by write time and recipient, and their
 * base64 attachment is decoded. The schedule test polls that directory for mail that the site
 * sends without any request from the test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Xunit;

namespace Tests
{
    /// <summary>Reports and report e-mails, through the served site.</summary>
    [Collection("site")]
    public class ReportTests
    {
        /// <summary>
        /// Uses MAIL_DIR when it is set and a fixed path otherwise; Attachment reads .eml files
        /// from this directory.
        /// </summary>
        static readonly string MailDir = Environment.GetEnvironmentVariable("MAIL_DIR") ?? "/var/tmp/timeattendance-mail";

        /// <summary>
        /// RT1 and RT2 with a 2026 leave period of 20 holidays: RT1 two holidays in March and one in May,
        /// a late warning and a 7:45 day on a cashier's shift; RT2 a sick day and a missing clocking in March.
        /// </summary>
        static void Reset()
        {
            // Subquery text reused in each delete, so only the RT employees' rows are removed.
            const string employees = "(SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'RT_')";
            // Dependent rows are deleted before the employees and codes they refer to. Each
            // booking is 450 minutes and one day. RT1's warning is on 5 March with status 2 and
            // IsClockingError false. RT2's is on 6 March with status 4 and IsClockingError true,
            // since EmployeeCode = 'RT2' yields 1. Only RT1 has a shift, 09:00 to 17:00 on 9 March
            // as a cashier, so only RT1 gets a day summary: 465 minutes worked of a 480-minute
            // shift.
            WebSite.Scalar("DELETE FROM AbsenceBooking WHERE EmployeeIdRef IN " + employees + "; DELETE FROM EmployeeLeave WHERE EmployeeIdRef IN " + employees + ";"
                + " DELETE FROM EmployeeWarning WHERE EmployeeIDref IN " + employees + "; DELETE FROM ClockingDaySummary WHERE EmployeeIDref IN " + employees + ";"
                + " DELETE FROM ShiftSchedule WHERE EmployeeIdRef IN " + employees + "; DELETE FROM Employee WHERE EmployeeCode LIKE 'RT_';"
                + " DELETE FROM AbsenceCode WHERE AbsenceCode LIKE 'RT%'; DELETE FROM Role WHERE RoleCode = 'RTC';"
                + " INSERT INTO Employee (EmployeeCode, FirstName, LastName, ClockingNumber) VALUES ('RT1', 'Rita', 'Report', '96001'), ('RT2', 'Ron', 'Report', '96002');"
                + " INSERT INTO EmployeeLeave (EmployeeIdRef, StartDate, EndDate, HolidayEntitlementInDays, SickDaysInDays) SELECT EmployeeId, '2026-01-01', '2026-12-31', 20, 5 FROM Employee WHERE EmployeeCode LIKE 'RT_';"
                + " INSERT INTO AbsenceCode (AbsenceCode, Description, Reduce_E_H_S_DayUnit) VALUES ('RTHOL', 'Holiday', 1), ('RTSCK', 'Sick', 2), ('RTLATE', 'Late', 3), ('RTMISS', 'Missing', 3);"
                + " UPDATE SystemSettings SET WarningLateCode = (SELECT AbsenceCodeID FROM AbsenceCode WHERE AbsenceCode = 'RTLATE'), WarningForgottenCode = (SELECT AbsenceCodeID FROM AbsenceCode WHERE AbsenceCode = 'RTMISS');"
                + " INSERT INTO AbsenceBooking (EmployeeIdRef, AbsenceCodeIDref, AbsenceDate, LeaveMinutes, LeaveDays) SELECT e.EmployeeId, c.AbsenceCodeID, x.Day, 450, 1 FROM Employee e JOIN AbsenceCode c"
                + " JOIN (SELECT 'RT1' AS Code, 'RTHOL' AS Absence, DATE('2026-03-02') AS Day UNION SELECT 'RT1', 'RTHOL', '2026-03-03' UNION SELECT 'RT1', 'RTHOL', '2026-05-04'"
                + " UNION SELECT 'RT2', 'RTSCK', '2026-03-04') x ON x.Code = e.EmployeeCode AND x.Absence = c.AbsenceCode;"
                + " INSERT INTO EmployeeWarning (EmployeeIDref, ClockingDate, ClockingDataStatusIDref, IsClockingError) SELECT EmployeeId, IF(EmployeeCode = 'RT1', '2026-03-05', '2026-03-06'),"
                + " IF(EmployeeCode = 'RT1', 2, 4), EmployeeCode = 'RT2' FROM Employee WHERE EmployeeCode LIKE 'RT_';"
                + " INSERT INTO Role (RoleCode, RoleName) VALUES ('RTC', 'RT cashier');"
                + " INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime, Role) SELECT EmployeeId, 1, '2026-03-09', '2026-03-09 09:00', '2026-03-09 17:00',"
                + " (SELECT RoleId FROM Role WHERE RoleCode = 'RTC') FROM Employee WHERE EmployeeCode = 'RT1';"
                + " INSERT INTO ClockingDaySummary (EmployeeIDref, ClockingDate, WorkingRuleIDref, ShiftScheduleIDref, TotalHours, ShiftTime, ClockingDataStatusIDref)"
                + " SELECT EmployeeIdRef, ScheduleDate, 1, ShiftScheduleID, 465, 480, 1 FROM ShiftSchedule WHERE EmployeeIdRef IN " + employees);
        }

        /// <summary>The report of March 2026 (of the RT employees where the page searches by employee), loaded as the page's second round trip does.</summary>
        static string Report(WebSite site, string page, params string[] fields)
        {
            site.Get("Reports/" + page);
            // The date pairs come first and the caller's pairs are appended, so every report is
            // searched from 01/03/2026 to 31/03/2026.
            site.Click("btnSearch", new[] { "txtFromDate", "01/03/2026", "txtToDate", "31/03/2026" }.Concat(fields).ToArray());
            // The search click alone does not give the results; the HTML of this postback does.
            return site.PostBack("DoPostManuallyForMaster", "1:End:");
        }

        /// <summary>The decoded attachment of the one mail sent since then to the address, and its file name.</summary>
        static string[] Attachment(DateTime since, string address)
        {
            // Only .eml files written at or after since are read, and at most one may be addressed
            // to the recipient. None gives null; two or more make SingleOrDefault throw.
            string mail = Directory.GetFiles(MailDir, "*.eml").Where(f => File.GetLastWriteTime(f) >= since).Select(File.ReadAllText).SingleOrDefault(m => m.Contains("To: " + address));
            if (mail == null) return null;
            // Captures the file name and the base64 body that follows the part's header lines and
            // blank line. Line breaks inside the body are matched too, and
            // Convert.FromBase64String skips them as white space.
            Match part = Regex.Match(mail, "filename=\"?([^\"\r\n]+)\"?\r\n(?:[^\r\n]+\r\n)*\r\n([A-Za-z0-9+/=\r\n]+)");
            return new[] { part.Groups[1].Value, Encoding.UTF8.GetString(Convert.FromBase64String(part.Groups[2].Value)) };
        }

        [Fact]
        public void LeaveReportListsTheDaysBookedAndIsMailedInTheFormatChosen()
        {
            Reset();
            // Taken two seconds before the test acts, so mail written during it has a later write
            // time.
            DateTime before = DateTime.Now.AddSeconds(-2);
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Reports/LeaveReport.aspx");
                // Sending from the e-mail popup before any report is loaded must be refused. The
                // report page's refresh link then shows the message.
                WebSite early = site.Frame();
                early.Get("Reports/PopupEmailReport.aspx");
                early.Click("btnSendMail", "txtEmail", "boss@rt.example", "drpFormat", "1");
                Assert.Contains("Please load the report before sending email.", site.PostBack(site.Field("lnkRefreshData")));

                // Searching RT matches both RT1 and RT2.
                string html = Report(site, "LeaveReport.aspx", "txtEmployee", "RT");
                // RT1 has two March holidays, so two rows. The May holiday falls outside the
                // dates, so 04/05/2026 must not appear.
                Assert.Equal(2, Regex.Matches(html, "<td>RT1</td><td>Rita Report</td><td></td><td></td><td>RTHOL</td>").Count);
                Assert.Contains("<td>RT2</td><td>Ron Report</td><td></td><td></td><td>RTSCK</td>", html);
                Assert.DoesNotContain("04/05/2026", html);

                WebSite popup = site.Frame();
                popup.Get("Reports/PopupEmailReport.aspx");
                popup.Click("btnSendMail", "txtEmail", "boss@rt.example", "drpFormat", "1");
                // Format 1 with an address sends the mail, while format 2 with an empty address
                // fails with the settings message.
                Assert.Contains("Email has been sent successfully.", site.PostBack(site.Field("lnkRefreshData")));
                popup.Get("Reports/PopupEmailReport.aspx");
                popup.Click("btnSendMail", "txtEmail", "", "drpFormat", "2");
                Assert.Contains("Error when try to send mail, kindly check email settings.", site.PostBack(site.Field("lnkRefreshData")));
            }
            // Because Attachment uses SingleOrDefault, this also proves the early refused send
            // wrote no mail to the same address.
            string[] attachment = Attachment(before, "boss@rt.example");
            // Format 1 is attached as .xls with tab-separated columns; empty cells give the three
            // tabs in a row.
            Assert.EndsWith(".xls", attachment[0]);
            Assert.Contains("RT1\tRita Report\t\t\tRTHOL\tHoliday", attachment[1]);
            Assert.Contains("RT2\tRon Report\t\t\tRTSCK\tSick", attachment[1]);
        }

        [Fact]
        public void LeaveSummaryShowsWhatIsLeftOfThePeriodWithTheBookingsByCode()
        {
            Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Reports/LeaveSummaryReport.aspx");
                // Count reads RT1's EmployeeId as a number for the employee dropdown.
                site.Select("ddlEmployee", WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'RT1'").ToString());
                string html = site.Click("btnSearch");
                // The summary covers the whole leave period: 20 days entitled and 3 taken (two
                // March holidays and the May one), leaving 17.00. The four cells between name and
                // entitlement may hold anything.
                Assert.Matches("<td>RT1</td><td>Rita Report</td>(<td>[^<]*</td>){4}<td>20.00</td><td>3.00</td><td>17.00</td>", html);
                Assert.Contains("<td>RTHOL</td><td>Holiday</td><td>3.00</td>", html);
                Assert.DoesNotContain("RT2", html);
            }
        }

        [Fact]
        public void LeaveSummaryShowsTheHoursLeftOfAnEntitlementInHours()
        {
            Reset();
            // With 150:00 hours entitled, the three 450-minute bookings make 1350 minutes. 150
            // hours is 9000 minutes, and 9000 - 1350 = 7650 minutes, shown as 127:30.
            WebSite.Scalar("UPDATE EmployeeLeave SET HolidayEntitlementInHours = '150:00' WHERE EmployeeIdRef = (SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'RT1')");
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Reports/LeaveSummaryReport.aspx");
                site.Select("ddlEmployee", WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'RT1'").ToString());
                Assert.Contains("<td>150:00</td><td>1350</td><td>127:30</td>", site.Click("btnSearch"));
            }
        }

        [Fact]
        public void PayrollExportOpenedFromTheMenuShowsItsEmptyWizard()
        {
            using (WebSite site = WebSite.SignedIn())
            {
                // Needs no Reset: the wizard opens with its instructions, and Next with nothing to
                // export gives the message.
                Assert.Contains("Enter the payroll pay element number of each time category.", site.Get("Reports/SagePayrollWizard.aspx"));
                Assert.Contains("No hours found to export.", site.Click("btnNext"));
            }
        }

        [Fact]
        public void ErrorReportListsClockingErrorsAndTheWarningsReportTheCodesTicked()
        {
            Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                // Only RT2's warning is a clocking error, so the error report lists RT2 on 6 March
                // and not RT1.
                string html = Report(site, "ErrorReport.aspx");
                Assert.Contains("<td>RT2</td><td>Ron Report</td><td></td><td></td><td>06/03/2026 00:00:00</td><td>RTMISS</td><td>Missing clocking</td>", html);
                Assert.DoesNotContain("<td>RT1</td>", html);

                // As loaded, the warnings report shows both RT1's RTLATE and RT2's RTMISS.
                html = Report(site, "EmployeeWarning.aspx", "txtEmployee", "RT");
                Assert.Contains("<td>RT1</td><td>Rita Report</td><td></td><td></td><td>05/03/2026 00:00:00</td><td>RTLATE</td><td>Late</td>", html);
                Assert.Contains("<td>RTMISS</td>", html);

                site.Get("Reports/EmployeeWarning.aspx");
                // Each match yields a checkbox name and its label. Every box not labelled RTLATE
                // becomes its name followed by null in a flat list of pairs.
                List<string> unticked = Regex.Matches(site.Html, "name=\"([^\"]*chkWarning\\$\\d+)\"[^>]*/><label[^>]*>([^<]*)<").Cast<Match>()
                    .Where(m => m.Groups[2].Value != "RTLATE").SelectMany(m => new[] { m.Groups[1].Value, null }).ToList();
                // The flat list is folded into a dictionary, with names at even positions and null
                // values at odd ones, and posted so only RTLATE stays ticked.
                site.Post(Enumerable.Range(0, unticked.Count / 2).ToDictionary(i => unticked[2 * i], i => unticked[2 * i + 1]));
                html = site.Click("btnSearch", "txtFromDate", "01/03/2026", "txtToDate", "31/03/2026", "txtEmployee", "RT");
                // The follow-up postback returns the results, now listing RTLATE only.
                html = site.PostBack("DoPostManuallyForMaster", "1:End:");
                Assert.Contains("<td>RTLATE</td>", html);
                Assert.DoesNotContain("<td>RTMISS</td>", html);
            }
        }

        [Fact]
        public void RoleTrackingSumsTheHoursWorkedOnEachRolesShifts()
        {
            Reset();
            using (WebSite site = WebSite.SignedIn())
            {
                // RT1 worked one cashier shift of 465 minutes, shown as 7:45 (7 × 60 + 45).
                Assert.Contains("<td>RT cashier</td><td>RT1</td><td>Rita Report</td><td>1</td><td>465</td><td>7:45</td>", Report(site, "RoleTrackingAnalysis.aspx", "txtEmployee", "RT"));
            }
        }

        [Fact]
        public void ADueScheduleIsMailedWithItsReportAndMovedOnOneNotDueIsNot()
        {
            Reset();
            DateTime before = DateTime.Now.AddSeconds(-2);
            // Both schedules are for report 9, every 7 days at 06:30; one fell due an hour ago and
            // one falls due tomorrow. Each gets the same parameters, including employee RT1 and
            // the RT codes as warnings.
            WebSite.Scalar("DELETE FROM ScheduleReportEmail WHERE EmailRecipient LIKE '%@rt.example';"
                + " INSERT INTO ScheduleReportEmail (Report, EmailRecipient, ScheduleStartDate, EmailSendDuration, EmailSendTime, NextEmailSendDate) VALUES"
                + " (9, 'due@rt.example', '2026-01-01', 7, '06:30', NOW() - INTERVAL 1 HOUR), (9, 'later@rt.example', '2026-01-01', 7, '06:30', NOW() + INTERVAL 1 DAY);"
                + " INSERT INTO ScheduleReportEmailParameter (ScheduleReportEmailIdRef, ReportParameterName, ReportParameterValue, ReportParameterValueName)"
                + " SELECT s.ScheduleReportEmailId, p.Name, p.Value, p.Name FROM ScheduleReportEmail s JOIN (SELECT 'LastDay(s)' AS Name, '20000' AS Value UNION SELECT 'EmployeeCode', 'RT1'"
                + " UNION SELECT 'Warnings', (SELECT GROUP_CONCAT(AbsenceCodeID) FROM AbsenceCode WHERE AbsenceCode LIKE 'RT%') UNION SELECT 'User', '1') p WHERE s.EmailRecipient LIKE '%@rt.example'");
            string[] attachment = null;
            // Polls every five seconds, at most 16 times or about 80 seconds, stopping as soon as
            // the due mail is found.
            for (int second = 0; attachment == null && second < 80; second += 5)
            {
                Thread.Sleep(5000);
                attachment = Attachment(before, "due@rt.example");
            }
            Assert.NotNull(attachment);
            // All three of RT1's holidays appear, including the May one that the March reports
            // leave out, and nothing of RT2.
            Assert.Equal(3, Regex.Matches(attachment[1], "RT1\tRita Report\t\t\tRTHOL").Count);
            Assert.DoesNotContain("RT2", attachment[1]);
            // The due schedule records its send time and moves forward by EmailSendDuration 7 to
            // CURDATE() + 7 days at EmailSendTime 06:30.
            Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM ScheduleReportEmail WHERE EmailRecipient = 'due@rt.example' AND LastEmailSendDate >= NOW() - INTERVAL 3 MINUTE"
                + " AND NextEmailSendDate = TIMESTAMP(CURDATE() + INTERVAL 7 DAY, '06:30')"));
            // The schedule not yet due sends nothing and keeps LastEmailSendDate empty.
            Assert.Null(Attachment(before, "later@rt.example"));
            Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM ScheduleReportEmail WHERE EmailRecipient = 'later@rt.example' AND LastEmailSendDate IS NOT NULL"));
        }
    }
}
