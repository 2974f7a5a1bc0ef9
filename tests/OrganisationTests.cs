/*
 * Drives the administration pages over HTTP as a signed-in user and checks each outcome both in
 * the returned HTML and directly in the database. Each test first deletes rows carrying its own
 * TC-and-number code prefix, so reruns start from a known state. It then adds, edits, searches or
 * deletes through grid buttons addressed by their posted control names. AddRow builds the edit-row
 * field names shared by the classification, payroll calendar and time category grids, and
 * RowControl locates a button or box in the row holding a given code. Rights and licence cases
 * change the database between page loads, so the order of SQL writes and requests matters there.
 */
using System;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Organisation, users and rights, through the served site.</summary>
    [Collection("site")]
    public class OrganisationTests
    {
        /// <summary>Adds a row through a list control's Add button and the grid's edit row.</summary>
        static void AddRow(WebSite site, string control, string grid, params string[] fields)
        {
            // Add must be clicked first so the grid shows its edit row; that row's controls are
            // then addressed as the grid's ctl02 row.
            site.Click(control + "$btnAddNew");
            // fields alternates control names and values, so it needs an even length; an odd count
            // would index past the end of values on the last pair.
            string[] values = new string[fields.Length];
            for (int i = 0; i < fields.Length; i += 2)
            {
                // Only names get the prefix. For example, control Branch1, grid gvBranch and field
                // txtBranchCode become Branch1$gvBranch$ctl02$txtBranchCode, while the value TC1A
                // is copied unchanged.
                values[i] = control + "$" + grid + "$ctl02$" + fields[i];
                values[i + 1] = fields[i + 1];
            }
            // Update in that same row posts the filled fields with the click, which is what writes
            // the new row.
            site.Click(control + "$" + grid + "$ctl02$ibUpdate", values);
        }

        /// <summary>
        /// Gives a signed-in session already on the classifications page; callers dispose it
        /// through using.
        /// </summary>
        static WebSite Classifications()
        {
            WebSite site = WebSite.SignedIn();
            site.Get("Admin/Classifications.aspx");
            return site;
        }

        [Fact]
        public void BranchesAreAddedEditedSearchedAndDeleted()
        {
            // Removing the TC1 rows first lets the test be rerun without the add meeting an
            // existing TC1A.
            WebSite.Scalar("DELETE FROM Branch WHERE BranchCode LIKE 'TC1%'");
            using (WebSite site = Classifications())
            {
                AddRow(site, "Branch1", "gvBranch", "txtBranchCode", "TC1A", "txtBranchName", "North");
                Assert.Equal("North", WebSite.Scalar("SELECT BranchName FROM Branch WHERE BranchCode = 'TC1A'"));
                // Edit comes first so the row shows its name box; RowControl then finds that box
                // and the Update button in the TC1A row.
                site.Click(site.RowControl("TC1A", "ibEdit"));
                site.Click(site.RowControl("TC1A", "ibUpdate"), site.RowControl("TC1A", "txtBranchName"), "North East");
                Assert.Equal("North East", WebSite.Scalar("SELECT BranchName FROM Branch WHERE BranchCode = 'TC1A'"));
                // The search filters by code prefix, so TC1 still finds TC1A under its new name.
                site.Click("Branch1$btnSearch", "Branch1$txtSearchBranchCode", "TC1");
                Assert.Contains("North East", site.Html);
                site.Click(site.RowControl("TC1A", "ibDelete"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM Branch WHERE BranchCode = 'TC1A'"));
            }
        }

        [Fact]
        public void DepartmentsRefuseADuplicateCodeAndADeleteWhileInUse()
        {
            // Designations are deleted before departments because a designation points at its
            // department through DepartmentIdRef.
            WebSite.Scalar("DELETE FROM Designation WHERE DesignationCode LIKE 'TC2%'; DELETE FROM Department WHERE DepartmentCode LIKE 'TC2%'");
            using (WebSite site = Classifications())
            {
                AddRow(site, "Department1", "gvDepartment", "txtDepartmentCode", "TC2A", "txtDepartmentName", "Sales");
                // The second add with the same code must be refused with a message, and the count
                // proves no second row was written.
                AddRow(site, "Department1", "gvDepartment", "txtDepartmentCode", "TC2A", "txtDepartmentName", "Sales again");
                Assert.Contains("Department is already exist.", site.Html);
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM Department WHERE DepartmentCode = 'TC2A'"));

                // The designation is inserted straight into the database to put TC2A in use. The
                // page is then reloaded and searched, so the TC2A row is on the page for
                // RowControl.
                WebSite.Scalar("INSERT INTO Designation (DesignationCode, DesignationName, DepartmentIdRef) SELECT 'TC2X', 'Clerk', DepartmentId FROM Department WHERE DepartmentCode = 'TC2A'");
                site.Get("Admin/Classifications.aspx");
                site.Click("Department1$btnSearch", "Department1$txtSearchDepartmentCode", "TC2");
                site.Click(site.RowControl("TC2A", "ibDelete"));
                Assert.Contains("Department is already in use so you can not delete it.", site.Html);
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM Department WHERE DepartmentCode = 'TC2A'"));
            }
        }

        [Fact]
        public void DesignationsBelongToADepartment()
        {
            WebSite.Scalar("DELETE FROM Designation WHERE DesignationCode LIKE 'TC3%'; DELETE FROM Department WHERE DepartmentCode LIKE 'TC3%';"
                + " INSERT INTO Department (DepartmentCode, DepartmentName) VALUES ('TC3D', 'Warehouse')");
            // The id is kept as the object the query returns, so it can be compared with
            // DepartmentIdRef unconverted; it becomes text only as the dropdown value.
            object departmentId = WebSite.Scalar("SELECT DepartmentId FROM Department WHERE DepartmentCode = 'TC3D'");
            using (WebSite site = Classifications())
            {
                // ddlDepartment takes the department id as its value, so the designation is tied
                // to TC3D by id, not by name.
                AddRow(site, "Designation1", "gvDesignation", "ddlDepartment", departmentId.ToString(), "txtDesignationCode", "TC3A", "txtDesignationName", "Picker");
                Assert.Equal(departmentId, WebSite.Scalar("SELECT DepartmentIdRef FROM Designation WHERE DesignationCode = 'TC3A'"));
                site.Click(site.RowControl("TC3A", "ibDelete"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM Designation WHERE DesignationCode = 'TC3A'"));
            }
        }

        [Fact]
        public void GradesAreAddedAndEdited()
        {
            WebSite.Scalar("DELETE FROM Grade WHERE GradeCode LIKE 'TC4%'");
            using (WebSite site = Classifications())
            {
                AddRow(site, "Grade1", "gvGrade", "txtGradeCode", "TC4A", "txtGradeName", "Senior");
                // As with branches, Edit opens the TC4A row for editing before Update posts the
                // new name.
                site.Click(site.RowControl("TC4A", "ibEdit"));
                site.Click(site.RowControl("TC4A", "ibUpdate"), site.RowControl("TC4A", "txtGradeName"), "Principal");
                Assert.Equal("Principal", WebSite.Scalar("SELECT GradeName FROM Grade WHERE GradeCode = 'TC4A'"));
            }
        }

        [Fact]
        public void RolesAreAddedAndDeleted()
        {
            // Clearing TC5 codes also removes the TC5K role used by the rights test.
            WebSite.Scalar("DELETE FROM Role WHERE RoleCode LIKE 'TC5%'");
            using (WebSite site = Classifications())
            {
                AddRow(site, "Role1", "gvRole", "txtRoleCode", "TC5A", "txtRoleName", "Driver");
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM Role WHERE RoleCode = 'TC5A'"));
                site.Click(site.RowControl("TC5A", "ibDelete"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM Role WHERE RoleCode = 'TC5A'"));
            }
        }

        [Fact]
        public void DeleteIsRefusedWithoutDeleteRights()
        {
            // A role that the restricted user should fail to delete. It is recreated on each run
            // so the count below starts at one.
            WebSite.Scalar("DELETE FROM Role WHERE RoleCode = 'TC5K'; INSERT INTO Role (RoleCode, RoleName) VALUES ('TC5K', 'Keeper')");
            ShellTests.MakeUser("nodelete", 3, view: true);
            // Grants insert and update on that user's rights rows, leaving the delete flag
            // untouched.
            WebSite.Scalar("UPDATE UserRightsDetail r JOIN Users u ON u.UserID = r.UserIdRef SET r.IsInsert = 1, r.IsUpdate = 1 WHERE u.UserName = 'nodelete'");
            using (WebSite site = WebSite.SignedIn("nodelete"))
            {
                site.Get("Admin/Classifications.aspx");
                // The refusal text is expected on the plain page load, before any delete is tried;
                // the click below then checks that the row survives.
                Assert.Contains("You do not have sufficient rights to delete this record.", site.Html);
                site.Click(site.RowControl("TC5K", "ibDelete"));
                Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM Role WHERE RoleCode = 'TC5K'"));
            }
        }

        [Fact]
        public void TheDesignationTabRefreshesItsDepartmentsAndTheRoleTabFollowsTheRosterSetting()
        {
            WebSite.Scalar("DELETE FROM Department WHERE DepartmentCode = 'TC6D'");
            using (WebSite site = Classifications())
            {
                // With the licence as it stands, the role tab's header is rendered.
                Assert.Contains("__tab_ctl00_ContentPlaceHolder1_tcClassification_tbRole", site.Html);
                // The department is added after the page has loaded, so only a tab that reloads
                // its list can show it.
                WebSite.Scalar("INSERT INTO Department (DepartmentCode, DepartmentName) VALUES ('TC6D', 'Tab Six Dept')");
                // Posting back the tab control with index 1 does not list the new department,
                // while index 3 does. The option text marks where it appears.
                site.PostBack(site.Field("tcClassification"), "1");
                Assert.DoesNotContain(">Tab Six Dept</option>", site.Html);
                site.PostBack(site.Field("tcClassification"), "3");
                Assert.Contains(">Tab Six Dept</option>", site.Html);
            }
            // IsEnableRosterToRoll "False", encrypted as the licence stores it.
            WebSite.Scalar("UPDATE LicenseInfo SET IsEnableRosterToRoll = 'R5AC6qdXm34='");
            // The second update runs in finally, so the licence is written over whether or not the
            // assertion passes, and later tests are not left with the value set above.
            try
            {
                // A new session builds the page after the licence change; the role tab must then
                // be missing.
                using (WebSite site = Classifications())
                    Assert.DoesNotContain("tcClassification_tbRole", site.Html);
            }
            finally
            {
                WebSite.Scalar("UPDATE LicenseInfo SET IsEnableRosterToRoll = 'iqCwzPSPRW0='");
            }
        }

        [Fact]
        public void PayrollCalendarsAreAddedWithTheirTypeAndDates()
        {
            WebSite.Scalar("DELETE FROM PayrollCalendar WHERE PayrollCalendarCode LIKE 'TC7%'");
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Admin/PayrollCalendar.aspx");
                // Five field pairs: code, name, calendar type value 4, and start and end dates in
                // day/month/year form.
                AddRow(site, "ucPayrollCalendar1", "gvPayrollCalendar", "txtPayrollCalendarCode", "TC7A", "txtPayrollCalendarName", "Monthly 2027",
                    "ddlPayrollCalendarType", "4", "txtStartDate", "01/01/2027", "txtEndDate", "31/12/2027");
                // The type column is converted before comparing, because the database value need
                // not be an int.
                Assert.Equal(4, Convert.ToInt32(WebSite.Scalar("SELECT PayrollCalendarType FROM PayrollCalendar WHERE PayrollCalendarCode = 'TC7A'")));
                // 31/12/2027 typed as day/month/year must come back as 31 December 2027, which
                // checks that the date is read in that order.
                Assert.Equal(new DateTime(2027, 12, 31), WebSite.Scalar("SELECT EndDate FROM PayrollCalendar WHERE PayrollCalendarCode = 'TC7A'"));
                Assert.Contains("Monthly", site.Html);
            }
        }

        [Fact]
        public void TimeCategoriesAreAddedEditedAndDeleted()
        {
            WebSite.Scalar("DELETE FROM TimeCategory WHERE CategoryCode LIKE 'TC8%'");
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Admin/TimeCategory.aspx");
                AddRow(site, "", "gvTimeCategory", "txtCategoryCode", "TC8A", "txtCategoryName", "Overtime", "txtDescription", "Paid at 1.5");
                // The new category is checked by its name, then edited and deleted through the
                // TC8A row's buttons like the other grids.
                Assert.Equal("Overtime", WebSite.Scalar("SELECT CategoryName FROM TimeCategory WHERE CategoryCode = 'TC8A'"));
                site.Click(site.RowControl("TC8A", "ibEdit"));
                site.Click(site.RowControl("TC8A", "ibUpdate"), site.RowControl("TC8A", "txtCategoryName"), "Overtime 1.5");
                Assert.Equal("Overtime 1.5", WebSite.Scalar("SELECT CategoryName FROM TimeCategory WHERE CategoryCode = 'TC8A'"));
                site.Click(site.RowControl("TC8A", "ibDelete"));
                Assert.Equal(0, WebSite.Count("SELECT COUNT(*) FROM TimeCategory WHERE CategoryCode = 'TC8A'"));
            }
        }

        [Fact]
        public void UsersAreAddedWithTheirScopeEditedAndNotDuplicated()
        {
            // Company links and rights are removed before the user because both refer to it by
            // UserIdRef.
            WebSite.Scalar("DELETE c FROM UserCompany c JOIN Users u ON u.UserID = c.UserIdRef WHERE u.UserName = 'tc9user';"
                + " DELETE r FROM UserRightsDetail r JOIN Users u ON u.UserID = r.UserIdRef WHERE u.UserName = 'tc9user'; DELETE FROM Users WHERE UserName = 'tc9user'");
            // The id of the company with code HO is used both to find its checkbox and as that
            // checkbox's posted value.
            object headOffice = WebSite.Scalar("SELECT CompanyID FROM Company WHERE CompanyCode = 'HO'");
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Admin/ManageUsers.aspx");
                // The Add user link is found in the list page's HTML and HTML-decoded, so an
                // escaped & in its query string becomes a real separator before the link is
                // requested.
                site.Get("Admin/" + System.Net.WebUtility.HtmlDecode(Regex.Match(site.Html, "href=\"(User.aspx[^\"]*)\"[^>]*>Add user").Groups[1].Value));
                // Captures the name of the company checkbox whose value is that id, such as a name
                // ending in cblCompany$0. Posting that name with the id ticks it.
                string company = Regex.Match(site.Html, "name=\"([^\"]*cblCompany\\$\\d+)\"[^>]*value=\"" + headOffice + "\"").Groups[1].Value;
                site.Click("btnSave", "txtfirstname", "Tess", "txtLastName", "Nine", "txtsername", "tc9user", "txtPassword", "Secret9",
                    "txtconfirmPassword", "Secret9", "txtEmail", "tess@example.com", company, headOffice.ToString());
                // A successful save redirects back to the user list, which is checked through the
                // final address.
                Assert.EndsWith("/Admin/ManageUsers.aspx", site.Address.AbsolutePath);
                Assert.Contains("tc9user", site.Html);
                Assert.Equal(headOffice, WebSite.Scalar("SELECT c.CompanyIdRef FROM UserCompany c JOIN Users u ON u.UserID = c.UserIdRef WHERE u.UserName = 'tc9user'"));

                // RowHref gives the edit link of the tc9user row, which is decoded and requested
                // under Admin like the add link.
                site.Get("Admin/" + System.Net.WebUtility.HtmlDecode(site.RowHref("tc9user")));
                Assert.Contains("value=\"Tess\"", site.Html);
                // Only the last name and the password pair are sent. The assertion above shows the
                // saved first name is already loaded into the form.
                site.Click("btnSave", "txtLastName", "Ninety", "txtPassword", "Secret9", "txtconfirmPassword", "Secret9");
                Assert.Equal("Ninety", WebSite.Scalar("SELECT LastName FROM Users WHERE UserName = 'tc9user'"));

                // A second add with the same user name must be refused by name.
                site.Get("Admin/" + System.Net.WebUtility.HtmlDecode(Regex.Match(site.Html, "href=\"(User.aspx[^\"]*)\"[^>]*>Add user").Groups[1].Value));
                site.Click("btnSave", "txtfirstname", "Other", "txtLastName", "Person", "txtsername", "tc9user", "txtPassword", "x1",
                    "txtconfirmPassword", "x1", "txtEmail", "other@example.com");
                Assert.Contains("User with this name already exist.", site.Html);
            }
            // The scope at work: with the right to view companies, the new user sees only Head Office.
            WebSite.Scalar("DELETE FROM Company WHERE CompanyCode = 'TC9O'; INSERT INTO Company (CompanyCode, CompanyName) VALUES ('TC9O', 'Other Nine Ltd');"
                + " INSERT INTO UserRightsDetail (UserIdRef, MenuIdRef, IsAllow, IsView) SELECT UserID, 3, 1, 1 FROM Users WHERE UserName = 'tc9user'");
            // Signs in as the new user, so the companies listed come from its own UserCompany row,
            // not the administrator's.
            using (WebSite site = WebSite.SignedIn("tc9user", "Secret9"))
            {
                Assert.Contains("Head Office", site.Html);
                Assert.DoesNotContain("Other Nine Ltd", site.Html);
            }
        }

        [Fact]
        public void MenuRightsAreSavedForOneUserAndGovernItsPages()
        {
            // Two users are made the same way. Only the first gets a right below, so the second
            // serves as the case without it.
            ShellTests.MakeUser("tc10a");
            ShellTests.MakeUser("tc10b");
            object userId = WebSite.Scalar("SELECT UserID FROM Users WHERE UserName = 'tc10a'");
            using (WebSite site = WebSite.SignedIn())
            {
                site.Get("Admin/UserMenuRights.aspx");
                // Setting __EVENTTARGET to the dropdown's own field name makes the post act as its
                // change event. This loads the chosen user's rights into the grid.
                site.Post(new System.Collections.Generic.Dictionary<string, string> { { "__EVENTTARGET", site.Field("ddlUser") }, { site.Field("ddlUser"), userId.ToString() } });
                // Row 1 of the grid is menu 1, the licence details.
                site.Click("btnSave", "gvRights$ctl02$chkView", "on");
                // The save message confirms the post was accepted. The rights row itself is
                // checked in the database once the session closes.
                Assert.Contains("User menu rights saved successfully.", site.Html);
            }
            // The count binds @u to the id read above and needs both IsView and IsAllow set on
            // menu 1.
            Assert.Equal(1, WebSite.Count("SELECT COUNT(*) FROM UserRightsDetail WHERE UserIdRef = @u AND MenuIdRef = 1 AND IsView = 1 AND IsAllow = 1", "@u", userId));
            // Get returns the page HTML, so the user holding the right must see the licence page's
            // content.
            using (WebSite site = WebSite.SignedIn("tc10a"))
                Assert.Contains("Demo Company Ltd", site.Get("Admin/MyLicense.aspx"));
            using (WebSite site = WebSite.SignedIn("tc10b"))
            {
                site.Get("Admin/MyLicense.aspx");
                // The user without the right is redirected to the unauthorised page instead of
                // seeing the licence.
                Assert.EndsWith("/ErrorLog/errorunauthorizeuser.aspx", site.Address.AbsolutePath);
            }
        }
    }
}
