/*
 * Master page for the employee information area that gates each request on session flags. If the
 * feature is not allowed it sends the user to the default page; if not logged into this area, to
 * its login page. It then shows the assembly version and logs out when the session employee ID is
 * 0. The logout button only clears the area login flag before returning to that login page.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Reflection;
using TAClientCommon;

public partial class MasterPage_EmployeeInformation : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Single-argument Redirect ends the response, so the feature check takes priority over the
        // login check below.
        if (!SessionUtility.IsAllowEmployeeInformation)
        {
            Response.Redirect("~/default.aspx");
        }
        if (!SessionUtility.IsEmployeeInformation)
        {
            Response.Redirect("~/EmployeeInformationLogin.aspx");
        }
        Assembly assembly = Assembly.GetExecutingAssembly();
        System.Version version = assembly.GetName().Version;
        lblVersionNo.Text = "Version No : " + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
        if (SessionUtility.EmployeeId == 0)
        {
            clsCommon.Logout();
        }
    }
    protected void lnkbtnLogout_Click(object sender, EventArgs e)
    {
        // Only the area login flag is cleared. EmployeeId in the session is left unchanged.
        SessionUtility.IsEmployeeInformation = false;
        Response.Redirect("~/EmployeeInformationLogin.aspx");
    }
}
