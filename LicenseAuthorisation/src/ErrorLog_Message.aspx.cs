/*
 * Serves as an error page: OnPreInit picks a master page from the referring URL, then Page_Load
 * clears the server's pending error.
 */
using System;
using TAClientCommon;
using System.Web.SessionState;
using System.Web.Routing;
public partial class ErrorLog_Message : System.Web.UI.Page, IRequiresSessionState
{
   
   
    
    protected void Page_Load(object sender, EventArgs e)
    {
         Server.ClearError();
    }

    protected override void OnPreInit(EventArgs e)
    {
        string sUrl = "";

        if (Request.UrlReferrer != null)
        {
            sUrl = clsCheckDBNull.ToStr(Request.UrlReferrer.OriginalString);
        }
        
        
        // The lowercased referrer is tested for "portal" before "admin", so a URL containing both
        // gets the customer master, while a missing referrer or no match keeps the default master.
        if (sUrl.ToLower().Contains("portal"))
        {
            this.MasterPageFile = "~/MasterPage/CustomerMaster.master";
        }
        else if (sUrl.ToLower().Contains("admin"))
        {
            this.MasterPageFile = "~/MasterPage/AdminMaster.master";
        }

        base.OnPreInit(e);
    }
}
