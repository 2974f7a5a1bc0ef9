/*
 * Exercises the employee self-service pages: employees sign in, request and withdraw absences, and
 * view their bookings, clockings and rota. An administrator session checks the same requests from
 * the other side. Reset rebuilds three PT employees and an absence code before each test, and
 * Request drives the four-step booking wizard for whoever is signed in. Employee sessions use a
 * test sign-in page that takes code and password in the query string, except where the real login
 * form is itself under test. Most checks match HTML fragments with regular expressions, adding
 * database counts where the page alone would not prove the point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>The employee portal, through the served site.</summary>
    [Collection("site")]
    public class PortalTests
    {
        /// <summary>PT1 and PT2 with the employee information permission and PT3 without, added on the employee screen; a code employees may request.</summary>
        static void Reset()
        {
            // Requests and clockings are deleted before the employees they point to; PT_ matches
            // PT followed by exactly one character. INSERT IGNORE lets the script carry on if
            // adding PTHOL raises a duplicate-key error on a rerun.
            WebSite.Scalar("DELETE FROM AbsenceBookingHeaderRequest WHERE EmployeeIdref IN (SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'PT_');"
                + " DELETE FROM ClockingData WHERE EmployeeIDref IN (SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'PT_');"
                + " INSERT IGNORE INTO AbsenceCode (AbsenceCode, Description, Reduce_E_H_S_DayUnit, IsAllowleaveType) VALUES ('PTHOL', 'Holiday', 1, 1)");
            EmployeeTests.DeleteEmployees("PT");
            using (WebSite site = WebSite.SignedIn())
            {
                // PT1 and PT2 get the employee information box ticked. PT3 has only a password,
                // which the permission check relies on.
                EmployeeTests.AddEmployee(site, "PT1", "88001", "txtFirstName", "Pia", "txtPassword", "pw1", "txtconfirmPassword", "pw1", "chkIsAllowEmployeeInformation", "on");
                EmployeeTests.AddEmployee(site, "PT2", "88002", "txtFirstName", "Paul", "txtPassword", "pw2", "txtconfirmPassword", "pw2", "chkIsAllowEmployeeInformation", "on");
                EmployeeTests.AddEmployee(site, "PT3", "88003", "txtPassword", "pw3", "txtconfirmPassword", "pw3");
            }
        }

        static WebSite SignedIn(string code, string password)
        {
            WebSite site = new WebSite();
            // Signs in by visiting the test page instead of the login form; the returned session
            // carries the outcome, including any refusal text.
            site.Get("TestEmployeeSignIn.aspx?code=" + code + "&password=" + password);
            return site;
        }

        /// <summary>Requests the code's absence between the dates for the signed-in employee through the portal's wizard.</summary>
        static string Request(WebSite site, string start, string end)
        {
            site.Get("EmployeeInformation.aspx");
            // The wizard link carries an encoded Data parameter. It is HTML-decoded and requested
            // without its leading slash.
            site.Get(System.Net.WebUtility.HtmlDecode(Regex.Match(site.Html, "href=\"/(AbsenceWizardForEmployeePortal.aspx\\?Data=[^\"]*)\"").Groups[1].Value));
            site.Click("btnNext1");
            // Each employee checkbox found on step two is posted with the value on, so every
            // employee listed there is ticked.
            site.Click("btnNext2", Regex.Matches(site.Html, "name=\"([^\"]*chkEmployeeSelect)\"").Cast<Match>().SelectMany(m => new[] { m.Groups[1].Value, "on" }).ToArray());
            // WebSite.Count here reads the PTHOL id as a number instead of counting rows; that id
            // is posted as the dropdown value.
            site.Click("btnNext3", "ddlAbsenceCode", WebSite.Count("SELECT AbsenceCodeID FROM AbsenceCode WHERE AbsenceCode = 'PTHOL'").ToString(), "txtStartDate", start, "txtEndDate", end);
            // Returns the HTML after booking, which carries the message the tests check.
            return site.Click("btnBooking");
        }

        [Fact]
        public void SignInChecksTheLicenceThenTheEmployeesPasswordAndPermission()
        {
            Reset();
            using (WebSite site = new WebSite())
            {
                // Without a session, the portal redirects to its login page.
                site.Get("EmployeeInformation.aspx");
                Assert.EndsWith("/EmployeeInformationLogin.aspx", site.Address.AbsolutePath);
                // The real login form stops at the licence check, so even the right password leads
                // nowhere; the count confirms PT1 has no request.
                Assert.Contains("Your licence could not be confirmed", site.Click("btnLogin", "txtEmployeeCode", "PT1", "txtPassword", "pw1"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM AbsenceBookingHeaderRequest WHERE EmployeeIdref = @p0", "@p0", EmployeeTests.EmployeeId("PT1")));
            }
            using (WebSite site = SignedIn("PT1", "wrong"))
            {
                // A wrong password is refused on the test sign-in page.
                Assert.Contains("Invalid user name or password.", site.Html);
            }
            using (WebSite site = SignedIn("PT3", "pw3"))
            {
                // PT3 has a password but not the permission. The refusal leaves it without portal
                // access, so the page still redirects.
                Assert.Contains("You are not allowed to use employee information.", site.Html);
                site.Get("EmployeeInformation.aspx");
                Assert.EndsWith("/EmployeeInformationLogin.aspx", site.Address.AbsolutePath);
            }
        }

        [Fact]
        public void ARequestIsListedOpenedByTheAdministratorsAndNoLongerOnceWithdrawn()
        {
            Reset();
            using (WebSite site = SignedIn("PT1", "pw1"))
            {
                // The employee code on the page shows that the session belongs to PT1.
                Assert.Contains("lblEmployeeCode\">PT1</span>", site.Html);
                Assert.Contains("Absence booked successfully.", Request(site, "16/12/2026", "18/12/2026"));
                site.Get("EmployeeInformation.aspx");
                // The tempered pattern lets any text follow the dates but not past </tr>, so
                // Pending must be in the same row.
                Assert.Matches("<td>PTHOL</td><td>16/12/2026</td><td>18/12/2026</td>(?:(?!</tr>)[\\s\\S])*Pending", site.Html);
                string details = System.Net.WebUtility.HtmlDecode(Regex.Match(site.Html, "href='/(HolidayPlanningInfoPopupForEmployeePortal.aspx\\?Data=[^']*)'").Groups[1].Value);
                // The popup is opened through a frame, keeping the portal page's HTML in site for
                // the later link lookup.
                WebSite popup = site.Frame();
                popup.Get(details);
                Assert.Matches("PTHOL[\\s\\S]*16/12/2026[\\s\\S]*18/12/2026[\\s\\S]*Pending", popup.Html);

                using (WebSite admin = WebSite.SignedIn())
                {
                    admin.Get("Admin/EmployeeLeaveRequests.aspx");
                    // The lazy match takes the first AbsenceWizard link after the PT1 cell, which
                    // opens PT1's request in the administrator's wizard.
                    admin.Get("Admin/" + Regex.Match(admin.Html, "<td>PT1</td>[\\s\\S]*?href='(AbsenceWizard.aspx\\?Data=[^']*)'").Groups[1].Value);
                    // The administrator's wizard is filled from the request, so its start date
                    // shows 16/12/2026.
                    Assert.Equal("16/12/2026", admin.Value("txtStartDate"));
                }

                // The same request is reopened from the employee's list, where the link uses
                // single quotes, and walked through unchanged to the unbook step.
                site.Get(System.Net.WebUtility.HtmlDecode(Regex.Match(site.Html, "href='/(AbsenceWizardForEmployeePortal.aspx\\?Data=[^']*)'").Groups[1].Value));
                site.Click("btnNext1");
                site.Click("btnNext2");
                site.Click("btnNext3");
                Assert.Contains("Absence unbooked successfully.", site.Click("btnUnBooking"));
                site.Get("EmployeeInformation.aspx");
                // A withdrawn request stays in the employee's list as Rejected but leaves the
                // administrators' request list.
                Assert.Contains("Rejected", site.Html);
            }
            using (WebSite admin = WebSite.SignedIn())
            {
                admin.Get("Admin/EmployeeLeaveRequests.aspx");
                Assert.DoesNotContain("<td>PT1</td>", admin.Html);
            }
        }

        [Fact]
        public void BookedAbsencesListOnlyTheEmployeesOwnRequestsOfTheStatusChosen()
        {
            Reset();
            using (WebSite other = SignedIn("PT2", "pw2"))
            {
                // PT2 books first in a separate session, so PT1's list has another employee's row
                // to exclude.
                Request(other, "07/12/2026", "08/12/2026");
            }
            using (WebSite site = SignedIn("PT1", "pw1"))
            {
                Request(site, "16/12/2026", "18/12/2026");
                site.Get("Cmp_ViewBookedAbsenceForEmployeePortal.aspx");
                string html = site.Click("btnSearch");
                Assert.Contains("<td>PT1</td>", html);
                Assert.DoesNotContain("<td>PT2</td>", html);
                // PT2's request does exist in the database, so its absence from PT1's list comes
                // from filtering, not from a failed booking.
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM AbsenceBookingHeaderRequest WHERE EmployeeIdref = @p0", "@p0", EmployeeTests.EmployeeId("PT2")));
                // Choosing status value 3 must drop PT1's only request from the list.
                Assert.DoesNotContain("<td>PT1</td>", site.Select("drpStatus", "3"));
            }
        }

        [Fact]
        public void TheEmployeesClockingLocationPopupAndOwnRota()
        {
            Reset();
            // Inserts one clocking for PT1 at 51.5, -0.12 and shifts on 14 December: 09:00 to
            // 17:00 for PT1 and 06:00 to 14:00 for PT2. The rota can then show whose shift
            // appears.
            WebSite.Scalar("INSERT INTO ClockingData (ActualClockingID, EmployeeIDref, ClockingNumber, ClockingDate, ClockingDateTime, OriginalClockingDateTime, Location_Lat, Location_Long)"
                + " SELECT 'PT1-1', EmployeeId, '88001', '2026-12-10', '2026-12-10 08:58', '2026-12-10 08:58', 51.5, -0.12 FROM Employee WHERE EmployeeCode = 'PT1';"
                + " INSERT INTO ShiftSchedule (EmployeeIdRef, WorkingRuleIDref, ScheduleDate, StartTime, EndTime) SELECT EmployeeId, 1, '2026-12-14', IF(EmployeeCode = 'PT1', '2026-12-14 09:00', '2026-12-14 06:00'),"
                + " IF(EmployeeCode = 'PT1', '2026-12-14 17:00', '2026-12-14 14:00') FROM Employee WHERE EmployeeCode IN ('PT1', 'PT2')");
            using (WebSite site = SignedIn("PT1", "pw1"))
            {
                // The test link is given the target page and its data, which URL-decodes to
                // ActualClockingID=PT1-1.
                site.Get("TestLink.aspx?to=EmployeeInformation_ViewClockingLocationForEmployeePortal.aspx&data=ActualClockingID%3DPT1-1");
                // The coordinates are shown with six decimals, in either order on the page.
                Assert.Matches("value=\"51.500000\"[\\s\\S]*value=\"-0.120000\"|value=\"-0.120000\"[\\s\\S]*value=\"51.500000\"", site.Html);
                Assert.Contains("08:58", site.Html);

                // %26 decodes to &, so the ID 7&x must come back HTML-encoded as 7&amp;x, next to
                // the date passed.
                site.Get("_TestPopup.aspx?ID=7%26x&DATE=13/12/2026");
                Assert.Contains(">7&amp;x</span>", site.Html);
                Assert.Contains(">13/12/2026</span>", site.Html);

                site.Get("ShiftPlannerEmployee.aspx");
                // The week from 14/12/2026 covers both shifts, yet only PT1's own 09:00 - 17:00
                // may appear.
                site.Click("btnGo", "txtFromDate", "14/12/2026", "txtToDate", "20/12/2026");
                Assert.Contains("09:00 - 17:00", site.Html);
                Assert.DoesNotContain("06:00 - 14:00", site.Html);
                // The export returns table cells holding PT1's clocking number, full name and
                // shift.
                Assert.Matches("<td>88001</td><td>Pia Last</td><td>09:00 - 17:00</td>", site.Click("imgBtnExcelExport"));
            }
        }
    }
}
