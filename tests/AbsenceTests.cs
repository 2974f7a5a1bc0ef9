/*
 * Tests absence administration end to end through the served site, checking both the HTML that
 * comes back and the rows left in the database. Each test first calls Reset with its own prefix
 * (TAC, TAW, TAV or TAR), which clears that prefix's codes and recreates the TA1 and TA2
 * employees, then signs in and adds codes with AddCode. Summary walks the absence wizard's steps
 * in order to its summary page, and Booked reads the stored days back as one string so a whole
 * booking can be compared at once. All four tests rebuild the same two employees, and the "site"
 * collection keeps xUnit from running them in parallel.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Absence, through the served site, for employees TA1 and TA2 with 200 hours' holiday in 2026.</summary>
    [Collection("site")]
    public class AbsenceTests
    {
        /// <summary>Deletes the codes whose name starts with the prefix, the TA employees and their bookings, and adds the employees again.</summary>
        static void Reset(string prefix)
        {
            // LIKE 'TA_' matches three-character codes, so TA1 and TA2. Rows that refer to the
            // employees or to the prefix's codes are deleted before the Employee and AbsenceCode
            // rows themselves, and each employee then gets 25 days, or 200:00 hours, of holiday
            // for 2026.
            const string employees = "(SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE 'TA_')";
            WebSite.Scalar("DELETE FROM AbsenceBookingHeader WHERE EmployeeIdref IN " + employees + " OR AbsenceCodeIDref IN (SELECT AbsenceCodeID FROM AbsenceCode WHERE AbsenceCode LIKE CONCAT(@p0, '%'));"
                + " DELETE FROM AbsenceBookingHeaderRequest WHERE EmployeeIdref IN " + employees + "; DELETE FROM EmployeeLeave WHERE EmployeeIdRef IN " + employees + ";"
                + " DELETE FROM EmployeeWorkingRule WHERE EmployeeIdRef IN " + employees + "; DELETE FROM Employee WHERE EmployeeCode LIKE 'TA_';"
                + " DELETE FROM AbsenceCode WHERE AbsenceCode LIKE CONCAT(@p0, '%');"
                + " INSERT INTO Employee (EmployeeCode, FirstName, LastName, ClockingNumber) VALUES ('TA1', 'Ann', 'Absent', '97001'), ('TA2', 'Bob', 'Absent', '97002');"
                + " INSERT INTO EmployeeLeave (EmployeeIdRef, StartDate, EndDate, HolidayEntitlementInDays, HolidayEntitlementInHours)"
                + " SELECT EmployeeId, '2026-01-01', '2026-12-31', 25, '200:00' FROM Employee WHERE EmployeeCode LIKE 'TA_'", "@p0", prefix);
        }

        static void AddCode(WebSite site, string code, string colour, params string[] fields)
        {
            site.Get("Admin/AbsenceCode.aspx");
            // Values go as name, value pairs. Reduce unit 1 is the default here, and a caller
            // passes ddlReduce_E_H_S_DayUnit again when it wants unit 2.
            List<string> values = new List<string> { "txtAbsenceCode", code, "txtDescription", code + " leave", "ddlReduce_E_H_S_DayUnit", "1", "txtDisplauColourPicker", colour };
            values.AddRange(fields);
            site.Click("btnSave", values.ToArray());
        }

        /// <summary>Goes through the absence wizard to its summary for the employees found by the code, with the absence code, dates and hours a day.</summary>
        static string Summary(WebSite site, string employeeCode, string code, string start, string end, string hours = "08:00")
        {
            site.Get("Admin/AbsenceWizard.aspx");
            site.Click("btnNext1");
            site.Click("btnSearch", "txtEmployeeCode", employeeCode);
            List<string> ticks = new List<string>();
            // Every chkEmployeeSelect the search returned is posted as "on", so searching "TA"
            // ticks both TA1 and TA2.
            foreach (Match m in Regex.Matches(site.Html, "name=\"([^\"]*chkEmployeeSelect)\"")) { ticks.Add(m.Groups[1].Value); ticks.Add("on"); }
            site.Click("btnNext2", ticks.ToArray());
            // The code is chosen by its id and the dates are day first: "05/01/2026" is stored as
            // day 5, as Booked shows.
            return site.Click("btnNext3", "ddlAbsenceCode", CodeId(code).ToString(), "txtStartDate", start, "txtEndDate", end, "txtBookingHours", hours, "txtComment", "trip");
        }

        static long CodeId(string code)
        {
            // Gives 0 when no code has that name, which is how a deletion is checked.
            return WebSite.Count("SELECT IFNULL(MAX(AbsenceCodeID), 0) FROM AbsenceCode WHERE AbsenceCode = @p0", "@p0", code);
        }

        static string Booked(string employeeCode)
        {
            // One entry per day, ordered by date and comma separated, as day of month, code and
            // minutes: "5TAWH480" is TAWH on the 5th for 480 minutes, or 8 hours.
            return Convert.ToString(WebSite.Scalar("SELECT GROUP_CONCAT(CONCAT(DAY(b.AbsenceDate), c.AbsenceCode, b.LeaveMinutes) ORDER BY b.AbsenceDate) FROM AbsenceBooking b"
                + " JOIN AbsenceCode c ON c.AbsenceCodeID = b.AbsenceCodeIDref JOIN Employee e ON e.EmployeeId = b.EmployeeIdRef WHERE e.EmployeeCode = @p0", "@p0", employeeCode));
        }

        [Fact]
        public void CodeIsSavedWithItsSettingsListedAndKeptWhileInUse()
        {
            Reset("TAC");
            using (WebSite site = WebSite.SignedIn())
            {
                AddCode(site, "TACH", "00FF00", "chkAllowLeaveType", "on", "ddlAbsenceBookOption", "2", "txtBookingHours", "07:30");
                Assert.EndsWith("ManageAbsenceCode.aspx", site.Address.AbsolutePath);
                // The colour is stored with a leading '#', and the last two fields are the reduce
                // unit and the ticked leave-type box.
                Assert.Equal("#00FF00|2|07:30|1|1", WebSite.Scalar("SELECT CONCAT_WS('|', DisplayColor, AbsenceBookingOption, BookingHours, Reduce_E_H_S_DayUnit, IsAllowleaveType) FROM AbsenceCode WHERE AbsenceCode = 'TACH'"));
                // A second code with the same name is refused.
                AddCode(site, "TACH", "FF0000");
                Assert.Contains("Record with absence code already exist.", site.Html);

                site.Get("Admin/ManageAbsenceCode.aspx");
                site.Click("btnSearch", "txtSearchAbsenceCode", "TACH");
                site.Click(site.RowControl("TACH leave", "btnEdit"));
                Assert.Equal("07:30", site.Value("txtBookingHours"));
                site.Get("Common/absencecolorcodelist.aspx");
                Assert.Contains("TACH leave", site.Html);

                Summary(site, "TA1", "TACH", "05/01/2026", "05/01/2026");
                // Booking a day puts the code in use, so the delete below is refused until its
                // booking headers are removed directly.
                site.Click("btnBooking");
                site.Get("Admin/ManageAbsenceCode.aspx");
                site.Click(site.RowControl("TACH leave", "lnkDeleteUser"));
                Assert.Contains("Absence code is already in use so you can not delete this absence code.", site.Html);
                WebSite.Scalar("DELETE FROM AbsenceBookingHeader WHERE AbsenceCodeIDref = @p0", "@p0", CodeId("TACH"));
                site.Click(site.RowControl("TACH leave", "lnkDeleteUser"));
                Assert.Equal(0, CodeId("TACH"));
            }
        }

        [Fact]
        public void BookingLeavesBookedDaysOutAndUnbookingGivesTheHoursBack()
        {
            Reset("TAW");
            using (WebSite site = WebSite.SignedIn())
            {
                AddCode(site, "TAWH", "00FF00");
                AddCode(site, "TAWS", "FF0000", "ddlReduce_E_H_S_DayUnit", "2");
                // The search "TA" finds both employees. TA1's row shows entitlement 200:0, taken
                // 0:0 and remaining 200:0 before anything is booked.
                Assert.Matches("TA1\\s*</td><td>Ann Absent</td><td>200:0</td><td>0:0</td><td>200:0", Summary(site, "TA", "TAWH", "05/01/2026", "07/01/2026"));
                site.Click("btnBooking");
                Assert.Contains("Absence booked successfully.", site.Html);
                Assert.Equal("5TAWH480,6TAWH480,7TAWH480", Booked("TA1"));
                Assert.Equal("5TAWH480,6TAWH480,7TAWH480", Booked("TA2"));

                // Only the 8th is free: the days booked already stay as they were.
                Summary(site, "TA1", "TAWS", "06/01/2026", "08/01/2026", "04:00");
                site.Click("btnBooking");
                Assert.Equal("5TAWH480,6TAWH480,7TAWH480,8TAWS240", Booked("TA1"));

                // Taken is 3 × 480 minutes = 24 hours, the three TAWH days only. The 240 minutes
                // of TAWS on the 8th add nothing to it, so 200 − 24 = 176 remain.
                Assert.Contains("<td>200:0</td><td>24:0</td><td>176:0</td>", Summary(site, "TA1", "TAWH", "05/01/2026", "05/01/2026"));
                site.Click("btnUnBooking");
                Assert.Contains("Absence unbooked successfully.", site.Html);
                Assert.Equal("6TAWH480,7TAWH480,8TAWS240", Booked("TA1"));
                // Unbooking the 5th gives its 8 hours back: 16 taken, 184 left.
                Assert.Contains("<td>200:0</td><td>16:0</td><td>184:0</td>", Summary(site, "TA1", "TAWH", "05/01/2026", "05/01/2026"));
            }
        }

        [Fact]
        public void BookingsAreSearchedExportedAndShownInThePlanner()
        {
            Reset("TAV");
            using (WebSite site = WebSite.SignedIn())
            {
                AddCode(site, "TAVH", "00FF00");
                Summary(site, "TA2", "TAVH", "12/01/2026", "13/01/2026");
                site.Click("btnBooking");

                site.Get("Admin/ViewBookedAbsences.aspx");
                site.Click("btnSearch", "txtEmployee", "TA2");
                site.PostBack("DoPostManuallyForMaster", "1:End:");
                Assert.Matches("TA2</td><td>Bob Absent</td><td>&nbsp;</td><td>TAVH</td><td>12/01/2026</td><td>13/01/2026</td>", site.Html);
                // Two days of 8 hours each against the 200:00 entitlement.
                Assert.Contains("<td>16:00</td><td>200:00</td>", site.Html);
                site.Click("imgBtnExport");
                Assert.Contains("TAVH", site.Html);
                // The export answers with a file rather than the page, so no form is in it.
                Assert.DoesNotContain("<form", site.Html);

                site.Get("Admin/HolidayPlanner.aspx");
                site.Click("btnGo", "txtFromDate", "10/01/2026", "txtToDate", "14/01/2026");
                long employeeId = WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = 'TA2'");
                // The planner cell for the 12th is coloured with the code's colour, and its div id
                // carries the employee id and date.
                Assert.Matches("bgcolor=\"#00FF00\"><div id=\"[^\"]*divplan_" + employeeId + "_12/01/2026__\\d+", site.Html);
                // The first holidayPlanningInfoData entry is passed on unchanged as the popup's
                // Data.
                string data = Regex.Match(site.Html, "holidayPlanningInfoData\\['\\d+'\\] = '([^']*)'").Groups[1].Value;
                site.Get("Admin/HolidayPlanningInfoPopup.aspx?Data=" + data);
                Assert.Contains("TAVH", site.Html);
                Assert.Contains("12/01/2026", site.Html);
            }
        }

        [Fact]
        public void PendingLeaveRequestOpensInTheWizardAndIsBooked()
        {
            Reset("TAR");
            using (WebSite site = WebSite.SignedIn())
            {
                AddCode(site, "TARH", "00FF00", "chkAllowLeaveType", "on");
                // The employee portal's BookingForLeaveRequest stores a request so.
                WebSite.Scalar("INSERT INTO AbsenceBookingHeaderRequest (EmployeeIdref, AbsenceCodeIDref, AbsenceStartDate, AbsenceEndDate, BookingOption, BookingInTime, Note)"
                    + " SELECT EmployeeId, @p0, '2026-02-02', '2026-02-03', 2, '07:00', 'wedding' FROM Employee WHERE EmployeeCode = 'TA2'", "@p0", CodeId("TARH"));
                site.Get("Admin/EmployeeLeaveRequests.aspx");
                Assert.Contains("wedding", site.Html);
                // Follows the request's link into the wizard, which opens prefilled with the
                // request's dates.
                site.Get("Admin/" + Regex.Match(site.Html, "href='(AbsenceWizard.aspx\\?Data=[^']*)'").Groups[1].Value);
                Assert.Equal("02/02/2026", site.Value("txtStartDate"));
                site.Click("btnNext3");
                site.Click("btnBooking");
                // The request's booking time of 07:00 becomes 420 minutes on each of the 2nd and
                // 3rd.
                Assert.Equal("2TARH420,3TARH420", Booked("TA2"));
                site.Get("Admin/EmployeeLeaveRequests.aspx");
                // Once booked, the request no longer appears among the pending ones.
                Assert.DoesNotContain("wedding", site.Html);
            }
        }
    }
}
