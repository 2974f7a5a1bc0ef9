/*
 * Covers sign-in, the licence check at sign-in, the shell around signed-in pages, menu rights, the
 * password mail, the licence page, the maintenance query page and the company list. Each test
 * drives the served site through WebSite and checks its HTML, its address or database rows.
 * MakeUser builds throw-away users that copy the admin user's password, so WebSite.SignedIn can
 * sign them in; ShiftTests uses it as well. The mail test reads message files from the mail
 * directory and keeps only the file written after a noted time for the expected recipient.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests
{
    /// <summary>Start, sign-in and the shell, through the served site.</summary>
    [Collection("site")]
    public class ShellTests
    {
        /// <summary>
        /// Message files are read from this directory, which the MAIL_DIR environment variable
        /// overrides.
        /// </summary>
        static readonly string MailDir = Environment.GetEnvironmentVariable("MAIL_DIR") ?? "/var/tmp/timeattendance-mail";

        /// <summary>A user of the tests' own, with the administrator's password and the given rights on one menu.</summary>
        internal static void MakeUser(string userName, int menuId = 0, bool view = false)
        {
            // Deletes any earlier user of the same name, and its rights, before inserting, so
            // repeated runs neither fail nor duplicate the user. The insert copies the admin row's
            // password, so it adds nothing if no admin row exists. The email is the user name at
            // example.com, which the mail test searches for.
            WebSite.Scalar("DELETE r FROM UserRightsDetail r JOIN Users u ON u.UserID = r.UserIdRef WHERE u.UserName = @u; DELETE FROM Users WHERE UserName = @u;"
                + " INSERT INTO Users (UserName, Password, EmailAddress, IsSystemAdmin, IsActive) SELECT @u, Password, @mail, 0, 1 FROM Users WHERE UserName = 'admin'",
                "@u", userName, "@mail", userName + "@example.com");
            // With menuId 0 the user gets no rights rows at all, which the rights test relies on
            // for a refusal. Otherwise one row allows that menu and sets the view right from view.
            if (menuId > 0)
                WebSite.Scalar("INSERT INTO UserRightsDetail (UserIdRef, MenuIdRef, IsAllow, IsView) SELECT UserID, @m, 1, @v FROM Users WHERE UserName = @u",
                    "@u", userName, "@m", menuId, "@v", view);
        }

        [Fact]
        public void SignInPageShowsTheFormWithItsLanguages()
        {
            using (WebSite site = new WebSite())
            {
                string html = site.Get("AdminLogin.aspx");
                // Only the UK English option is expected among the languages, and French must not
                // be offered.
                Assert.Contains("English (United Kingdom)", html);
                Assert.DoesNotContain("French", html);
                site.Field("txtUsername");
                site.Field("txtPassword");
            }
        }

        [Fact]
        public void SignInIsRefusedByTheLicenceServiceAndTheOutcomeIsSaved()
        {
            // Blanks the stored status and message so the values read afterwards must have been
            // written by this sign-in attempt.
            WebSite.Scalar("UPDATE LicenseInfo SET LoginStatus = '', LicenseMessage = ''");
            using (WebSite site = new WebSite())
            {
                site.Get("AdminLogin.aspx");
                string html = site.Click("btnLogin", "txtUsername", "admin", "txtPassword", "Admin@123");
                Assert.Contains("could not be confirmed by the licence service (NotConnected)", html);
                // A refused sign-in stays on the sign-in page.
                Assert.EndsWith("AdminLogin.aspx", site.Address.AbsolutePath);
            }
            // NotApproved and NotConnected as clsEncryptionDecryption stores them (db/seed.sql).
            Assert.Equal("Dhsfzq+c4b2ZZx27JD8sJg==", WebSite.Scalar("SELECT LoginStatus FROM LicenseInfo"));
            Assert.Equal("zFnGTXA+aQo7qhbVLJvFhg==", WebSite.Scalar("SELECT LicenseMessage FROM LicenseInfo"));
        }

        [Fact]
        public void EmptyFieldsAreCaughtByTheValidators()
        {
            using (WebSite site = new WebSite())
            {
                site.Get("AdminLogin.aspx");
                // Posting both fields empty must show the user name validator's message, visible
                // rather than hidden with display:none.
                string html = site.Click("btnLogin", "txtUsername", "", "txtPassword", "");
                Assert.Matches("<span[^>]*rfvUsername[^>]*>Please enter user name.</span>", html);
                Assert.DoesNotMatch("<span[^>]*rfvUsername[^>]*display:none[^>]*>", html);
            }
        }

        [Fact]
        public void BehindTheLicenceCheckTheRightPasswordOpensCompaniesAndAWrongOneIsRefused()
        {
            // With the default credentials, sign-in ends on the company list showing the head
            // office company. With a wrong password, the page shows the invalid credentials
            // message.
            using (WebSite site = WebSite.SignedIn())
            {
                Assert.EndsWith("/Admin/Company.aspx", site.Address.AbsolutePath);
                Assert.Contains("Head Office", site.Html);
            }
            using (WebSite site = WebSite.SignedIn("admin", "wrong"))
            {
                Assert.Contains("Invalid user name or password.", site.Html);
            }
        }

        [Fact]
        public void TheShellShowsSupportAndVersionAndLogsOut()
        {
            using (WebSite site = WebSite.SignedIn())
            {
                Assert.Contains("mailto:support@example.com", site.Html);
                Assert.Matches("Version No : \\d+\\.\\d+\\.\\d+\\.\\d+", site.Html);
                Assert.Contains("Classifications", site.Html);
                // LinkButton1 is posted back to log out. A later direct request for a signed-in
                // page must also land on the sign-in page, showing the session was ended.
                site.PostBack(site.Field("LinkButton1"));
                Assert.EndsWith("/AdminLogin.aspx", site.Address.AbsolutePath);
                site.Get("Admin/Company.aspx");
                Assert.EndsWith("/AdminLogin.aspx", site.Address.AbsolutePath);
            }
        }

        [Fact]
        public void MenuRightsDecideBetweenThePageAndTheUnauthorizedPage()
        {
            // clerk1 has no rights rows, so it is sent to the unauthorized page with an empty page
            // title, hence the two spaces in the message.
            MakeUser("clerk1");
            using (WebSite site = WebSite.SignedIn("clerk1"))
            {
                string html = site.Get("Admin/MyLicense.aspx");
                Assert.EndsWith("/ErrorLog/errorunauthorizeuser.aspx", site.Address.AbsolutePath);
                Assert.Contains("You do not have sufficient rights to use  page", html);
            }
            // clerk2 is allowed on menu 1, which the assertions show leads to My License, but has
            // no view right.
            MakeUser("clerk2", 1, view: false);
            using (WebSite site = WebSite.SignedIn("clerk2"))
            {
                // Allowed on the menu but without the view right: the page itself sends to the error page with its title.
                string html = site.Get("Admin/MyLicense.aspx");
                Assert.Contains("You do not have sufficient rights to use My License page", html);
                // The title travels encoded; a tampered value decodes to nothing.
                string data = Regex.Match(site.Address.Query, "Data=([^&]*)").Groups[1].Value;
                html = site.Get("ErrorLog/errorunauthorizeuser.aspx?Data=" + data.Replace("U15", "U16"));
                Assert.Contains("You do not have sufficient rights to use  page", html);
            }
            MakeUser("clerk3", 1, view: true);
            using (WebSite site = WebSite.SignedIn("clerk3"))
            {
                // With the view right added, clerk3 reaches the licence page itself.
                Assert.Contains("Demo Company Ltd", site.Get("Admin/MyLicense.aspx"));
            }
        }

        [Fact]
        public void SmallShellPagesShowTheirContent()
        {
            using (WebSite site = WebSite.SignedIn())
            {
                // The symbol legend must list the missing clocking status, and Default must load
                // without moving to another page.
                Assert.Contains("Missing clocking", site.Get("Common/clockingdatasymbol.aspx"));
                site.Get("Admin/Default.aspx");
                Assert.EndsWith("/Admin/Default.aspx", site.Address.AbsolutePath);
            }
        }

        [Fact]
        public void ForgotPasswordMailsAKnownUserAndRefusesAnUnknownOne()
        {
            MakeUser("forgetful");
            using (WebSite site = new WebSite())
            {
                site.Get("Common/forgotpwd.aspx");
                Assert.Contains("User does not exist.", site.Click("btnSend", "txtUserName", "nobody"));
                // The cut-off is one second before now, so a mail file written within the same
                // second as the click still passes the filter.
                DateTime before = DateTime.Now.AddSeconds(-1);
                Assert.Contains("Email has been sent successfully.", site.Click("btnSend", "txtUserName", "forgetful"));
                // Single throws unless exactly one mail written since the cut-off is addressed to
                // this user, so the test proves one message was sent.
                string mail = Directory.GetFiles(MailDir, "*.eml").Where(f => File.GetLastWriteTime(f) >= before)
                    .Select(File.ReadAllText).Single(text => text.Contains("forgetful@example.com"));
                // The mail must contain the password that MakeUser copied from the admin user.
                Assert.Contains("Admin@123", mail);
            }
        }

        [Fact]
        public void MyLicenceShowsTheStoredLicence()
        {
            using (WebSite site = WebSite.SignedIn())
            {
                string html = site.Get("Admin/MyLicense.aspx");
                // The page must show the stored company, licence number, licence type and expiry
                // date.
                Assert.Contains("Demo Company Ltd", html);
                Assert.Contains("TA-0001", html);
                Assert.Contains("Demo", html);
                Assert.Contains("31/12/2026", html);
            }
        }

        [Fact]
        public void RegistrationShowsTheLicenceServiceRefusal()
        {
            using (WebSite site = new WebSite())
            {
                site.Get("AdminLogin.aspx");
                // Requesting a key must end with the page's cannot-connect message for the licence
                // web service.
                string html = site.Click("btnGetKey2", "txtCompanyName", "Acme", "txtEmail", "a@example.com", "txtKey1", "K1");
                Assert.Contains("Can not connect with webservice.", html);
            }
        }

        [Fact]
        public void DataCheckRunsQueriesOnlyWithTheMaintenancePassword()
        {
            using (WebSite site = new WebSite())
            {
                site.Get("DataCheck.aspx");
                // A wrong password must refuse the query before it runs.
                Assert.Contains("You are not authorized", site.Click("btnSubmit", "txtPassword", "guess", "txtQuery", "SELECT 1"));
                // With chkSelect on, the query's rows are shown. With it not set, the statement
                // reports the affected row count, which is 0 here because no CompanyID is
                // negative.
                string html = site.Click("btnSubmit", "txtPassword", "MAINTENANCE_PASSWORD_PLACEHOLDER", "txtQuery", "SELECT Symbol, StatusName FROM ClockingDataStatus", "chkSelect", "on");
                Assert.Contains("Missing clocking", html);
                html = site.Click("btnSubmit", "txtPassword", "MAINTENANCE_PASSWORD_PLACEHOLDER", "txtQuery", "UPDATE Company SET CompanyName = CompanyName WHERE CompanyID < 0", "chkSelect", null);
                Assert.Contains("Your Query run successfully. <b>0</b> Rows modified", html);
            }
        }

        [Fact]
        public void CompaniesAreAddedEditedSearchedAndDeleted()
        {
            // Removes companies with T8 codes left by an earlier run so that the T8A code can be
            // saved again.
            WebSite.Scalar("DELETE FROM Company WHERE CompanyCode LIKE 'T8%'");
            using (WebSite site = WebSite.SignedIn())
            {
                // After sign-in the site is on the company list, so btnAddNew opens the company
                // form.
                site.Click("btnAddNew");
                Assert.Contains("txtCompanyCode", site.Html);
                site.Click("btnSave", "txtCompanyCode", "T8A", "txtCompanyName", "Test Eight Ltd");
                Assert.EndsWith("/Admin/Company.aspx", site.Address.AbsolutePath);
                Assert.Contains("Test Eight Ltd", site.Html);

                site.Click("btnSearch", "txtSearchCompanyCode", "T8");
                Assert.DoesNotContain("Head Office", site.Html);
                // Edit and delete are image buttons in the grid, so each is posted as .x and .y
                // click coordinates under the generated name found in the HTML.
                string edit = Regex.Match(site.Html, "name=\"([^\"]*btnEdit)\"").Groups[1].Value;
                site.Post(new System.Collections.Generic.Dictionary<string, string> { { edit + ".x", "1" }, { edit + ".y", "1" } });
                Assert.Contains("value=\"Test Eight Ltd\"", site.Html);
                site.Click("btnSave", "txtCompanyName", "Test Eight Group");
                // The rename is checked in the database rather than on the page.
                Assert.Equal("Test Eight Group", WebSite.Scalar("SELECT CompanyName FROM Company WHERE CompanyCode = 'T8A'"));

                // The search is repeated so the first lnkDeleteUser match belongs to the T8A row.
                site.Click("btnSearch", "txtSearchCompanyCode", "T8");
                string delete = Regex.Match(site.Html, "name=\"([^\"]*lnkDeleteUser)\"").Groups[1].Value;
                site.Post(new System.Collections.Generic.Dictionary<string, string> { { delete + ".x", "1" }, { delete + ".y", "1" } });
                Assert.Equal(0L, Convert.ToInt64(WebSite.Scalar("SELECT COUNT(*) FROM Company WHERE CompanyCode = 'T8A'")));
            }
        }
    }
}
