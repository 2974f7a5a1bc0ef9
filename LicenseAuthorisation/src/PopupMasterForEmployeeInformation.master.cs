/*
 * Popup master for the employee information area. It logs out when the session employee ID is 0,
 * and before rendering registers the script that hides LoadingDiv in the parent window. Unlike the
 * employee information master, it checks neither the feature flag nor the area login flag.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Practices.EnterpriseLibrary.Data;
using TAClientCommon;

public partial class MasterPage_PopupMasterForEmployeeInformation : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (SessionUtility.EmployeeId == 0)
        {
            clsCommon.Logout();
        }
    }

    protected override void OnPreRender(EventArgs e)
    {
        ScriptManager.RegisterStartupScript(this, GetType(), "LoadingImg", "window.parent.document.getElementById('LoadingDiv').style.display = 'none';", true);
    }
}
