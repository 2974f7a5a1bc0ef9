/*
 * Lists every user returned by clsUserDAL, each with an Edit link built by UserPageUrl, plus an
 * Add link that passes ID 0.
 */
using System;
using System.Data;
using DAL;
using EAL;

/// <summary>
/// The user list that User.aspx returns to: each user with an Edit link, and an Add link, into
/// User.aspx.
/// </summary>
public partial class Admin_ManageUsers : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "Manage Users";
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(Title);
        }
        // Without insert rights the link is only disabled; its URL is still set.
        lnkAddUser.NavigateUrl = UserPageUrl(0);
        lnkAddUser.Enabled = ((IMasterPage)Master).HasInsertRights;
        clsUserDAL objDAL = new clsUserDAL();
        DataTable dtUsers = objDAL.getUserDetails(new clsUserEAL()).Tables[0];
        dtUsers.Columns.Add("EditUrl");
        foreach (DataRow row in dtUsers.Rows)
        {
            row["EditUrl"] = UserPageUrl(Convert.ToDecimal(row["UserId"]));
        }
        gvUsers.DataSource = dtUsers;
        gvUsers.DataBind();
        clsCommon.DisposeOf(objDAL);
    }

    private static string UserPageUrl(decimal userId)
    {
        // The ID and the return marker from=manageusers are encoded together into Data; ID 0 opens
        // User.aspx to add a new user.
        return "User.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + userId + "&from=manageusers");
    }
}
