/*
 * Master page for admin screens. It keeps four rights flags in ViewState, builds the support text
 * in the footer, sets the version label, shows or hides a menu item, and logs out when the session
 * user ID is 0. SetUserRights finds the current page's menu ID from the last URL segment. It then
 * grants every right to system admins or reads the rights from the database. Content pages such as
 * the absence code page read the flags through IMasterPage after SetUserRights has set them on an
 * earlier request of the same page.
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
using TAClientCommon;
using System.Reflection;
using System.ServiceModel;

public partial class MasterPage_AdminMaster : System.Web.UI.MasterPage, IMasterPage
{
    #region Properties
    /// <summary>
    /// Stored in ViewState, so the flag lasts across postbacks of one page but is not carried to
    /// another page.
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
        if (!IsPostBack)
        {
            lnkNotification.Visible = SessionUtility.IsNotificationEnable;
            lnkMyProile.PostBackUrl = "../Admin/User.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + SessionUtility.UserID + "&from=myaccount");
            lblSupportInfo.Text = "";
            if (ApplicationConfiguration.SupportEmail.Trim().ToString() != "")
            {
                // Email is added first without a separator, and phone and website each add " | ".
                // The trim at the end handles a missing email. With only a phone set, " | Phone:
                // 123" becomes "| Phone: 123" after Trim and " Phone: 123" after TrimStart('|').
                lblSupportInfo.Text = lblSupportInfo.Text + " Email: <a href='mailto:" + ApplicationConfiguration.SupportEmail + "'>" + ApplicationConfiguration.SupportEmail + "</a>";
            }
            if (ApplicationConfiguration.SupportPhone.Trim().ToString() != "")
            {
                lblSupportInfo.Text = lblSupportInfo.Text + " | Phone: " + ApplicationConfiguration.SupportPhone;
            }
            if (ApplicationConfiguration.SupportWebsite.Trim().ToString() != "")
            {
                if (ApplicationConfiguration.SupportWebsite.Trim().ToString().StartsWith("http://") || ApplicationConfiguration.SupportWebsite.Trim().ToString().StartsWith("https://"))
                {
                    lblSupportInfo.Text = lblSupportInfo.Text + " | Website: <a href='" + ApplicationConfiguration.SupportWebsite + "' target=\"_blank\">" + ApplicationConfiguration.SupportWebsite + "</a>";
                }
                else
                {
                    lblSupportInfo.Text = lblSupportInfo.Text + " | Website: <a href='http://" + ApplicationConfiguration.SupportWebsite + "' target=\"_blank\">" + ApplicationConfiguration.SupportWebsite + "</a>";
                }
            }
            lblSupportInfo.Text = lblSupportInfo.Text.Trim().TrimStart('|');
        }

        //Enable Edit Roster Schedule to roll Menu
        if (SessionUtility.IsEnableRosterToRoll)
        {
            liRptRole.Style.Add("display", "inline");
        }
        else
        {
            liRptRole.Style.Add("display", "none");
        }
        Assembly assembly = Assembly.GetExecutingAssembly();
       System.Version version = assembly.GetName().Version;
        lblVersionNo.Text = "Version No : " + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
        // Checked on every request, after the rest of the load work has run.
        if (SessionUtility.UserID == 0)
        {
            clsCommon.Logout();
        }

    }
    protected void ImageButton1_Click(object sender, ImageClickEventArgs e)
    {
        clsCommon.Logout();
    }
    protected void LinkButton1_Click(object sender, EventArgs e)
    {
        clsCommon.Logout();
    }
    protected void lnkNotification_Click(object sender, EventArgs e)
    {
        // Passing false does not end the response, so the rest of the page lifecycle still runs
        // before the browser follows the redirect.
        Response.Redirect("~/admin/MyLicense.aspx", false);
    }
    
    #region User defined functions

    //Check user rights
    public void SetUserRights()
    {
        decimal MenuID = GetMenuIdByPageURL();
        // A negative menu ID leaves all four flags as ViewState already holds them.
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
        // Without any row where IsAllow = 1, including an empty result, the redirect ends the
        // response, so the flags below are never set.
        if (drAllow.Length == 0)
        {
            Response.Redirect("~/ErrorLog/errorunauthorizeuser.aspx?Data=" + clsQueryString.QueryStringEncode("ReturnPageTitle="), true);
        }

        // Only the first row's flags are used, even when several rows are returned.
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
        // Segments excludes the query string. "/admin/AbsenceCode.aspx?Data=x" gives
        // "absencecode.aspx" for the menu lookup.
        string FileName = Request.Url.Segments[Request.Url.Segments.GetLength(0) - 1].ToLower();
        return clsCommon.GetMenuIdByPageURL(FileName);
    }

    #endregion
}
