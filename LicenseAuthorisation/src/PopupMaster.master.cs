/*
 * Master page for pages shown inside a parent window. It holds the same four ViewState rights
 * flags and the same SetUserRights logic as the admin master, but its unauthorised redirect adds
 * IsPopup=true. On load it only logs out when the session user ID is 0. Before rendering it
 * registers a script that hides the parent window's LoadingDiv element.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.Practices.EnterpriseLibrary.Data;
using TAClientCommon;

public partial class MasterPage_PopupMaster : System.Web.UI.MasterPage, IMasterPage
{
    #region Properties
    /// <summary>
    /// Stored in ViewState, so the flag lasts across postbacks of the same popup page only.
    /// </summary>
    public bool HasEditRights
    {
        get
        {
            return clsCheckDBNull.ToBool(ViewState["HasEditRights"]);
        }
        set
        {
            ViewState["HasEditRights"] = value;
        }
    }
    public bool HasInsertRights
    {
        get
        {
            return clsCheckDBNull.ToBool(ViewState["HasInsertRights"]);
        }
        set
        {
            ViewState["HasInsertRights"] = value;
        }
    }
    public bool HasViewRights
    {
        get
        {
            return clsCheckDBNull.ToBool(ViewState["HasViewRights"]);
        }
        set
        {
            ViewState["HasViewRights"] = value;
        }
    }
    public bool HasDeleteRights
    {
        get
        {
            return clsCheckDBNull.ToBool(ViewState["HasDeleteRights"]);
        }
        set
        {
            ViewState["HasDeleteRights"] = value;
        }
    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        // The only load-time work. There is no footer, support text or version label here.
        if (SessionUtility.UserID == 0)
        {
            clsCommon.Logout();
        }
    }
    #region User defined functions
    //Check user rights
    public void SetUserRights()
    {
        decimal MenuID = GetMenuIdByPageURL();

        // A negative menu ID leaves the flags as ViewState already holds them.
        if (MenuID < 0)
        {
            return;
        }

        if (SessionUtility.IsSystemAdmin)
        {
            HasDeleteRights = HasViewRights = HasInsertRights = HasEditRights = true;
            return;
        }

        DAL.clsUserRightsDetailDAL objDAL = new DAL.clsUserRightsDetailDAL();
        DataTable dtRights = objDAL.GetMenuRightsByUserIdAndMenuId(SessionUtility.UserID, MenuID);

        //check IsAllow Rights
        DataRow[] drAllow = dtRights.Select("IsAllow = 1");
        if (drAllow.Length == 0)
        {
            // IsPopup=true tells the error page it is running inside a popup. Ending the response
            // skips the rights assignment below.
            Response.Redirect("~/ErrorLog/errorunauthorizeuser.aspx?Data=" + clsQueryString.QueryStringEncode("IsPopup=true&ReturnPageTitle="), true);
        }

        // Only the first row's IsUpdate, IsInsert, IsView and IsDelete values are used.
        if (dtRights.Rows.Count > 0)
        {
            HasEditRights = clsCheckDBNull.ToBool(dtRights.Rows[0]["IsUpdate"]);
            HasInsertRights = clsCheckDBNull.ToBool(dtRights.Rows[0]["IsInsert"]);
            HasViewRights = clsCheckDBNull.ToBool(dtRights.Rows[0]["IsView"]);
            HasDeleteRights = clsCheckDBNull.ToBool(dtRights.Rows[0]["IsDelete"]);
        }
        clsCommon.DisposeOf(objDAL);
        clsCommon.DisposeOf(dtRights);

    }
    //Get MenuId from page URL
    private decimal GetMenuIdByPageURL()
    {
        string FileName = Request.Url.Segments[Request.Url.Segments.GetLength(0) - 1].ToLower();
        return clsCommon.GetMenuIdByPageURL(FileName);
    }
    #endregion
    protected override void OnPreRender(EventArgs e)
    {
        // Runs on every request, including postbacks. When the page is not framed, window.parent
        // is the window itself.
        ScriptManager.RegisterStartupScript(this, GetType(), "LoadingImg", "window.parent.document.getElementById('LoadingDiv').style.display = 'none';", true);
    }
}
