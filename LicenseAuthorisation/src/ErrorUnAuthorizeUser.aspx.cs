/*
 * Shows the user a message that they lack rights to the page named in the request, with both
 * settings taken from the Data query-string value, which is parsed again on every property read.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TAClientCommon;
using System.Web.SessionState;
using System.Web.Routing;

public partial class client_ErrorUnAuthorizeUser : AdminBaseClass, IRequiresSessionState
{
    
    private string ReturnPageTitle { get { return (clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ReturnPageTitle")); } }

    private bool IsPopup { get { return (clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup"))); } }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        // The master page can only be switched during PreInit, so popup requests get the popup
        // master here, before Page_Load runs.
        if (IsPopup)
        {
            this.MasterPageFile = "../Masterpage/PopupMaster.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // The title comes from the query string, so it is HTML-encoded before it goes into the
        // label.
        lblUserInsufficientPrivileges.Text = string.Format("You do not have sufficient rights to use {0} page. Please contact to your administrator.", HttpUtility.HtmlEncode(ReturnPageTitle));
        this.Title = "Error unauthorized user";
    }
}
