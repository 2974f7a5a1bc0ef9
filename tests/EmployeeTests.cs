/*
 * Drives the employee screens of the served site and checks them against the database. Each test
 * first removes the employees under its own code prefix with DeleteEmployees. It then creates what
 * it needs through AddEmployee or the import wizard, and reads ids back by code with EmployeeId,
 * which gives 0 when no employee has that code. Shared settings, such as the export switch and the
 * licence row, are changed directly in the database, and the licence test writes its saved values
 * back in a finally block.
 */
using System;
using System.IO;
using System.Text;
using Xunit;

namespace Tests
{
    /// <summary>Employees, through the served site.</summary>
    [Collection("site")]
    public class EmployeeTests
    {
        /// <summary>Deletes the employees whose code starts with the prefix, with what refers to them.</summary>
        internal static void DeleteEmployees(string prefix)
        {
            // Every dependent table is filtered through the same subquery, and the Employee rows
            // go last, after the rows that refer to them. The prefix is matched with LIKE, so any
            // % or _ in it also acts as a wildcard.
            const string ids = " IN (SELECT EmployeeId FROM Employee WHERE EmployeeCode LIKE CONCAT(@p0, '%'))";
            WebSite.Scalar("DELETE FROM AppliedPattern WHERE EmployeeIDref" + ids + "; DELETE FROM SchedulePattern WHERE EmployeeIDref" + ids
                + "; DELETE FROM EmployeeDeviceConfiguration WHERE EmployeeIDref" + ids + "; DELETE FROM ShiftSchedule WHERE EmployeeIdRef" + ids
                + "; DELETE FROM EmployeeLeave WHERE EmployeeIdRef" + ids + "; DELETE FROM EmployeeWorkingRule WHERE EmployeeIdRef" + ids
                + "; DELETE FROM Employee WHERE EmployeeCode LIKE CONCAT(@p0, '%')", "@p0", prefix);
        }

        internal static long EmployeeId(string code)
        {
            return WebSite.Count("SELECT EmployeeId FROM Employee WHERE EmployeeCode = @p0", "@p0", code);
        }

        /// <summary>Adds an employee through the list's Add button and the employee screen.</summary>
        internal static string AddEmployee(WebSite site, string code, string clockingNumber, params string[] fields)
        {
            site.Get("Admin/ManageEmployee.aspx");
            site.Click("btnAddNew");
            // The four defaults fill the first eight slots as name and value pairs, and the
            // caller's pairs follow them. A caller may name a default field again, as the sorting
            // test does with txtFirstName, and then expects its own value to be saved.
            string[] values = new string[8 + fields.Length];
            new[] { "txtEmployeeCode", code, "txtFirstName", "First " + code, "txtLastName", "Last", "txtClockingNumber", clockingNumber }.CopyTo(values, 0);
            fields.CopyTo(values, 8);
            return site.Click("btnSave", values);
        }

        [Fact]
        public void EmployeeIsAddedWithItsLeaveAndEditedKeepingItsPassword()
        {
            DeleteEmployees("TD1");
            using (WebSite site = WebSite.SignedIn())
            {
                // Saving goes back to the employee list. The stored password is then checked to be
                // neither empty nor the text typed.
                AddEmployee(site, "TD1A", "91001", "txtPassword", "secret1", "txtconfirmPassword", "secret1");
                Assert.EndsWith("ManageEmployee.aspx", site.Address.AbsolutePath);
                long id = EmployeeId("TD1A");
                string password = (string)WebSite.Scalar("SELECT Password FROM Employee WHERE EmployeeId = @p0", "@p0", id);
                Assert.NotEqual("secret1", password);
                Assert.NotEmpty(password);
                // A new employee is given the Standard working rule without one being chosen.
                Assert.Equal("Standard", WebSite.Scalar("SELECT w.WorkingRuleName FROM EmployeeWorkingRule e JOIN WorkingRule w ON w.WorkingRuleID = e.WorkingRuleIDref WHERE e.EmployeeIdRef = @p0", "@p0", id));

                // The code and the card number are each checked for duplicates. The refused TD1B
                // leaves no row, so EmployeeId gives 0.
                Assert.Contains("Record with Employee code already exist.", AddEmployee(site, "TD1A", "91002"));
                Assert.Contains("Record with card number already exist.", AddEmployee(site, "TD1B", "91001"));
                Assert.Equal(0, EmployeeId("TD1B"));

                // The edit screen is opened through TestLink, with ID=id encoded using %3D.
                site.Get("TestLink.aspx?to=Admin/Employee.aspx&data=ID%3D" + id);
                Assert.Contains("value=\"TD1A\"", site.Html);
                // A leave row is added in the grid and confirmed before the employee itself is
                // saved.
                site.Click("tpLeaveEntitlements$btnAddNew");
                site.Click("gvLeaveDetailList$ctl02$ibUpdate", "gvLeaveDetailList$ctl02$txtStartDate", "01/01/2026", "gvLeaveDetailList$ctl02$txtEndDate", "31/12/2026",
                    "gvLeaveDetailList$ctl02$txtHolidayInHours", "200:00", "gvLeaveDetailList$ctl02$txtSickDaysInHours", "40:00");
                // Blank password fields on save keep the stored password, as the compare below
                // shows, while the new first name and the 200:00 holiday hours are saved.
                site.Click("btnSave", "txtFirstName", "Renamed", "txtPassword", "", "txtconfirmPassword", "");
                Assert.Equal("Renamed", WebSite.Scalar("SELECT FirstName FROM Employee WHERE EmployeeId = @p0", "@p0", id));
                Assert.Equal(password, WebSite.Scalar("SELECT Password FROM Employee WHERE EmployeeId = @p0", "@p0", id));
                Assert.Equal("200:00", WebSite.Scalar("SELECT HolidayEntitlementInHours FROM EmployeeLeave WHERE EmployeeIdRef = @p0 AND StartDate = '2026-01-01'", "@p0", id));
            }
        }

        [Fact]
        public void TheStoredLicenceDecidesThePermissionsShownAndTheEmployeeLimit()
        {
            DeleteEmployees("TD1L");
            // Both values are read first, so the finally block can write them back whether or not
            // an assertion fails.
            object[] saved = { WebSite.Scalar("SELECT NoOfEmployee FROM LicenseInfo"), WebSite.Scalar("SELECT IsAllowEmployeeInformation FROM LicenseInfo") };
            try
            {
                using (WebSite site = WebSite.SignedIn())
                {
                    // ID=0 opens the screen for a new employee.
                    site.Get("TestLink.aspx?to=Admin/Employee.aspx&data=ID%3D0");
                    Assert.Contains("chkIsAllowEmployeeInformation", site.Html);
                }
                // "False" encrypted, as the licence service stores it; and no employee limit at all.
                WebSite.Scalar("UPDATE LicenseInfo SET IsAllowEmployeeInformation = 'R5AC6qdXm34=', IsAllowEmployeeClocking = 'R5AC6qdXm34=', NoOfEmployee = ''");
                using (WebSite site = WebSite.SignedIn())
                {
                    site.Get("TestLink.aspx?to=Admin/Employee.aspx&data=ID%3D0");
                    Assert.DoesNotContain("chkIsAllowEmployeeInformation", site.Html);
                    // With the limit emptied, the screen shows the limit message and the add below
                    // saves no row.
                    Assert.Contains("System can not allow to insert more employee as per no. of employee limit.", site.Html);
                    AddEmployee(site, "TD1L", "91101");
                    Assert.Equal(0, EmployeeId("TD1L"));
                }
            }
            finally
            {
                WebSite.Scalar("UPDATE LicenseInfo SET NoOfEmployee = @p0, IsAllowEmployeeInformation = @p1, IsAllowEmployeeClocking = @p1", "@p0", saved[0], "@p1", saved[1]);
            }
        }

        [Fact]
        public void EmployeesAreSearchedSortedExportedTerminatedAndDeleted()
        {
            DeleteEmployees("TD2");
            // The export switch is turned on in the settings table before signing in.
            WebSite.Scalar("UPDATE SystemSettings SET IsEnableEmployeeExport = 1");
            using (WebSite site = WebSite.SignedIn())
            {
                AddEmployee(site, "TD2A", "92001", "txtFirstName", "Alice");
                AddEmployee(site, "TD2B", "92002", "txtFirstName", "Bob");
                site.Click("btnSearch", "txtSearchEmployeeCode", "TD2");
                site.PostBack(site.Field("gvEmployeeList"), "Sort$FirstName");
                // A second postback of the same sort leaves the list in descending order, with Bob
                // before Alice.
                site.PostBack(site.Field("gvEmployeeList"), "Sort$FirstName");
                Assert.True(site.Html.IndexOf("Bob", StringComparison.Ordinal) < site.Html.IndexOf("Alice", StringComparison.Ordinal));

                string excel = site.Click("imgBtnExport");
                Assert.Contains("Alice", excel);
                // The Excel export carries the rows but none of the grid's edit buttons.
                Assert.DoesNotContain("btnEdit", excel);

                // The names file: the popup writes it to the settings' folder and the list downloads it.
                site.Get("Admin/ManageEmployee.aspx");
                site.Click("btnSearch", "txtSearchEmployeeCode", "TD2");
                site.Get("Admin/EmployeeExportPopup.aspx");
                // With two terminals, the file lists every searched employee once per terminal:
                // the terminal number, the clocking number, then the first and last name.
                site.Click("btnExport", "txtNoOfTerminals", "2");
                Assert.Contains("DownloadCSVData", site.Html);
                // The file is read from the folder named in the settings, so that path must be
                // reachable from where the tests run.
                string file = File.ReadAllText((string)WebSite.Scalar("SELECT EmployeeExportFilePath FROM SystemSettings") + "/STCommsNames.csv");
                Assert.Equal("1,92001,Alice Last" + Environment.NewLine + "1,92002,Bob Last" + Environment.NewLine + "2,92001,Alice Last" + Environment.NewLine + "2,92002,Bob Last" + Environment.NewLine, file);
                site.Get("Admin/ManageEmployee.aspx");
                // The list's download gives back the same text the popup wrote.
                Assert.Equal(file, site.Click("btnDownloadCSV"));

                site.Get("Admin/ManageEmployee.aspx");
                site.Click("btnSearch", "txtSearchEmployeeCode", "TD2");
                // This link terminates rather than deletes: the status becomes T and the clocking
                // number is cleared.
                site.Click(site.RowControl("TD2B", "lnkDeleteUser"));
                Assert.Equal("T", WebSite.Scalar("SELECT EmployeeStatus FROM Employee WHERE EmployeeCode = 'TD2B'"));
                Assert.Equal("", WebSite.Scalar("SELECT ClockingNumber FROM Employee WHERE EmployeeCode = 'TD2B'"));

                // An employee that a pattern refers to can't be deleted; one without can.
                WebSite.Scalar("INSERT INTO SchedulePattern (PatternName, EmployeeIDref, StartDate, EndDate) VALUES ('TD2 pattern', @p0, '2026-11-02', '2026-11-08')", "@p0", EmployeeId("TD2A"));
                // An empty status filter brings the terminated TD2B back into the list.
                site.Click("btnSearch", "txtSearchEmployeeCode", "TD2", "ddlStatus", "");
                site.Click(site.RowControl("TD2A", "lnkDeleteEmployee"));
                Assert.Contains("Employee is already in use so you can not delete this Employee.", site.Html);
                // TD2B has no pattern, so its delete removes the row while TD2A stays.
                site.Click(site.RowControl("TD2B", "lnkDeleteEmployee"));
                Assert.Equal(0, EmployeeId("TD2B"));
                Assert.NotEqual(0, EmployeeId("TD2A"));
            }
        }

        /// <summary>Uploads a file to the import wizard and goes on to the import.</summary>
        static string Import(WebSite site, string fileName, byte[] content)
        {
            // The given file name carries the extension, CSV or xlsx; after the upload the wizard
            // moves one step on, and the returned page holds the import's messages.
            site.Get("Admin/ImportEmployeeList.aspx");
            site.Upload("StartNavigationTemplateContainerID$StartNextButton", "uplExcelFile", fileName, content);
            return site.Click("StepNavigationTemplateContainerID$StepNextButton");
        }

        [Fact]
        public void ImportAddsTheValidRowsAndListsTheRefusedOnesWithTheirReason()
        {
            DeleteEmployees("TD4");
            using (WebSite site = WebSite.SignedIn())
            {
                // One row with an unreadable start date refuses the whole file, so the valid TD4A
                // is not added.
                string page = Import(site, "bad.csv", Encoding.ASCII.GetBytes("TD4A,94001,Ann,One,Head Office,,,1,2026-02-01,2026-02-01\nTD4B,94002,Ben,Two,Head Office,,,1,not a date,2026-02-01\n"));
                Assert.Contains("Employee Start Date has some invalid data.", page);
                Assert.Equal(0, EmployeeId("TD4A"));

                // The second TD4A row is refused as a duplicate code, and TD4C for an unknown
                // company; the first TD4A is kept.
                page = Import(site, "employees.csv", Encoding.ASCII.GetBytes("TD4A,94001,Ann,One,Head Office,,,1,2026-02-01,2026-02-01\n"
                    + "TD4A,94003,Dup,Code,Head Office,,,1,2026-02-01,2026-02-01\nTD4C,94004,Cy,Three,Nowhere Ltd,,,1,2026-02-01,2026-02-01\n"));
                Assert.Contains("Employee number already exists.", page);
                // Apostrophes are replaced by &#39; so the message matches whether or not the page
                // encoded them.
                Assert.Contains("Company &#39;Nowhere Ltd&#39; does not exist.", page.Replace("'", "&#39;"));
                Assert.Equal("Head Office", WebSite.Scalar("SELECT c.CompanyName FROM Employee e JOIN Company c ON c.CompanyID = e.CompanyIdRef WHERE e.EmployeeCode = 'TD4A'"));
                // The imported employee gets a working rule effective from the start date in its
                // row.
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM EmployeeWorkingRule WHERE EmployeeIdRef = @p0 AND EffectiveStartDate = '2026-02-01'", "@p0", EmployeeId("TD4A")));

                // The workbook is found relative to the test assembly's folder, one level up under
                // data.
                string workbook = Path.Combine(Path.GetDirectoryName(typeof(EmployeeTests).Assembly.Location), "..", "data", "employees.xlsx");
                Import(site, "employees.xlsx", File.ReadAllBytes(workbook));
                Assert.Equal(2, WebSite.Count("SELECT COUNT(*) FROM Employee WHERE EmployeeCode LIKE 'TD4X%'"));

                site.Get("Admin/ImportEmployeeList.aspx");
                // The sample file link posts back and returns a CSV whose first row begins
                // E001,1001,.
                Assert.StartsWith("E001,1001,", site.PostBack(site.Field("lbDownloadSampleFile")));
            }
        }

        [Fact]
        public void AnEmployeesPatternsAreListedAndDeletedUnlessInUse()
        {
            DeleteEmployees("TD5");
            using (WebSite site = WebSite.SignedIn())
            {
                AddEmployee(site, "TD5A", "95001");
                AddEmployee(site, "TD5B", "95002");
                long a = EmployeeId("TD5A"), b = EmployeeId("TD5B");
                // A pattern belongs to TD5A and is applied to TD5B for two weeks in November.
                WebSite.Scalar("INSERT INTO SchedulePattern (PatternName, EmployeeIDref, StartDate, EndDate) VALUES ('TD5 week', @p0, '2026-11-02', '2026-11-08')", "@p0", a);
                WebSite.Scalar("INSERT INTO AppliedPattern (EmployeeIDref, SchedulePatternID, PatternStartDate, PatternEndDate) SELECT @p0, SchedulePatternID, '2026-11-09', '2026-11-22' FROM SchedulePattern WHERE PatternName = 'TD5 week'", "@p0", b);

                // Opened for TD5A, the pattern it owns can't be deleted while it is applied to
                // someone.
                site.Get("TestLink.aspx?to=Admin/EmployeePattern.aspx&data=" + Uri.EscapeDataString("EmployeeID=" + a + "&StartDate=2026-11-01&EndDate=2026-11-30&EmpName=Pat"));
                Assert.Contains("TD5 week", site.Html);
                site.Click(site.RowControl("TD5 week", "lnkDeleteUser"));
                Assert.Contains("Pattern is applied to employees so you can not delete it.", site.Html);

                // Opened for TD5B, the same link removes TD5B's application of the pattern.
                site.Get("TestLink.aspx?to=Admin/EmployeePattern.aspx&data=" + Uri.EscapeDataString("EmployeeID=" + b + "&StartDate=2026-11-01&EndDate=2026-11-30&EmpName=Pat"));
                site.Click(site.RowControl("TD5 week", "lnkDeleteUser"));
                Assert.Contains("Applied Pattern deleted successfully.", site.Html);
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM AppliedPattern WHERE EmployeeIDref = @p0", "@p0", b));
            }
        }
    }
}
