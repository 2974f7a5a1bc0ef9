/*
 * Lets an administrator pick a user and edit that user's per-menu rights in a grid of checkboxes.
 * BindRightsGrid loads the rights for the user selected in ddlUser and binds them.
 * gvRights_RowDataBound publishes each row's checkbox client IDs to JavaScript arrays for
 * client-side check-all logic. On save, GetRightsDetailsDataTable reads the checkboxes into a
 * DataTable, which goes to clsUserRightsDetailDAL.Save, and the grid is then rebound to show the
 * stored state. Saving needs insert or edit rights from the IMasterPage master.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Summary description for Admin_UserMenuRights
/// </summary>
public partial class Admin_UserMenuRights : AdminBaseClass
{
    #region "Event Handler"

    #region "Page Related"

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"> UserMenuRights.aspx</param>
    /// <param name="e">Page_Load event handler</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "User Role Management";
        lblSuccessMsg.Text = "";
        SetPageAccessRights();

        if (!IsPostBack)
        {
            // The user list must be filled before the first bind, because BindRightsGrid reads the
            // selected user from ddlUser.
            clsCommon.FillUsersDropdown(ddlUser);
            BindRightsGrid();
        }
        ddlUser.Focus();
    }

    #endregion

    #region "UserMenuRights Grid Related"

    /// <summary>
    /// ddlUser_SelectedIndexChanged
    /// </summary>
    /// <param name="sender">ddlUser</param>
    /// <param name="e">SelectedIndexChanged</param>
    protected void ddlUser_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Switching users reloads the grid with the newly selected user's stored rights.
        BindRightsGrid();
    }

    /// <summary>
    /// btnSave_Click
    /// </summary>
    /// <param name="sender">UserMenuRights.aspx</param>
    /// <param name="e">btnSave_Click</param>
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Either insert rights or edit rights is enough to save.
        if (!((IMasterPage)Master).HasInsertRights && !((IMasterPage)Master).HasEditRights)
        {
            return;
        }
        UpdateUserMenuRights();
    }

    /// <summary>
    /// btnReset_Click
    /// </summary>
    /// <param name="sender">btnReset</param>
    /// <param name="e">btnReset_Click</param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Reset reloads the stored rights for the selected user, discarding unsaved checkbox
        // changes.
        BindRightsGrid();
    }

    /// <summary>
    /// gvRights_RowDataBound
    /// </summary>
    /// <param name="sender">gvRights</param>
    /// <param name="e">gvRights_RowDataBound</param>
    protected void gvRights_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkAllow = (CheckBox)e.Row.FindControl("chkAllow");
            CheckBox chkInsert = (CheckBox)e.Row.FindControl("chkInsert");
            CheckBox chkUpdate = (CheckBox)e.Row.FindControl("chkUpdate");
            CheckBox chkDelete = (CheckBox)e.Row.FindControl("chkDelete");
            CheckBox chkView = (CheckBox)e.Row.FindControl("chkView");
            CheckBox chkAll = (CheckBox)e.Row.FindControl("chkAll");

            // Each bound row appends its checkbox client ID to a named page-level JavaScript
            // array. A grid of 12 rows therefore yields arrays of 12 IDs each, in row order.
            ClientScript.RegisterArrayDeclaration("chkAllowIDs", "'" + chkAllow.ClientID + "'");
            ClientScript.RegisterArrayDeclaration("chkInsertIDs", "'" + chkInsert.ClientID + "'");
            ClientScript.RegisterArrayDeclaration("chkUpdateIDs", "'" + chkUpdate.ClientID + "'");
            ClientScript.RegisterArrayDeclaration("chkDeleteIDs", "'" + chkDelete.ClientID + "'");
            ClientScript.RegisterArrayDeclaration("chkViewIDs", "'" + chkView.ClientID + "'");
            ClientScript.RegisterArrayDeclaration("chkAllIDs", "'" + chkAll.ClientID + "'");
        }
    }

    #endregion

    #endregion

    #region "Methods"

    /// <summary>
    /// SetPageAccessRights
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasInsertRights && !((IMasterPage)Master).HasEditRights)
        {
            btnSave.Enabled = false;
            btnSave.ToolTip = "You do not have sufficient rights to insert/update user rights.";
        }
    }

    /// <summary>
    /// UpdateUserMenuRights
    /// </summary>
    private void UpdateUserMenuRights()
    {
        DataTable dtRightsNew = GetRightsDetailsDataTable();

        DAL.clsUserRightsDetailDAL objDAL = new DAL.clsUserRightsDetailDAL();
        // One call passes the selected user's id, the acting user's id from the session, and the
        // table of checked rows.
        objDAL.Save(TAClientCommon.clsCheckDBNull.ToDecimal(ddlUser.SelectedValue), SessionUtility.UserID, dtRightsNew);
        lblSuccessMsg.Text = "User menu rights saved successfully.";
        clsCommon.DisposeOf(objDAL);
        clsCommon.DisposeOf(dtRightsNew);

        // Rebinding afterwards shows the rights exactly as the DAL now returns them.
        BindRightsGrid();
    }

    /// <summary>
    /// GetRightsDetailsDataTable
    /// </summary>
    /// <returns>DataTable</returns>
    private DataTable GetRightsDetailsDataTable()
    {
        DataTable dtRights = new DataTable();
        dtRights.Columns.Add("UserRightsDetailId");
        dtRights.Columns.Add("MenuId");
        dtRights.Columns.Add("IsAllow");
        dtRights.Columns.Add("IsInsert");
        dtRights.Columns.Add("IsUpdate");
        dtRights.Columns.Add("IsDelete");
        dtRights.Columns.Add("IsView");

        foreach (GridViewRow gvRow in gvRights.Rows)
        {
            Label lblUserRightsDetailId = (Label)gvRow.FindControl("lblUserRightsDetailId");
            Label lblMenuId = (Label)gvRow.FindControl("lblMenuId");
            CheckBox chkAllow = (CheckBox)gvRow.FindControl("chkAllow");
            CheckBox chkInsert = (CheckBox)gvRow.FindControl("chkInsert");
            CheckBox chkUpdate = (CheckBox)gvRow.FindControl("chkUpdate");
            CheckBox chkDelete = (CheckBox)gvRow.FindControl("chkDelete");
            CheckBox chkView = (CheckBox)gvRow.FindControl("chkView");

            // A row is sent only if at least one of insert, update, delete or view is ticked. A
            // row with only Allow ticked, or with nothing ticked, is left out, because the Allow
            // checkbox itself is never read.
            if (chkInsert.Checked || chkUpdate.Checked || chkDelete.Checked || chkView.Checked)
            {
                DataRow dr = dtRights.NewRow();

                dr["UserRightsDetailId"] = TAClientCommon.clsCheckDBNull.ToDecimal(lblUserRightsDetailId.Text);
                dr["MenuId"] = TAClientCommon.clsCheckDBNull.ToLong(lblMenuId.Text);
                dr["IsInsert"] = chkInsert.Checked;
                dr["IsUpdate"] = chkUpdate.Checked;
                dr["IsDelete"] = chkDelete.Checked;
                dr["IsView"] = chkView.Checked;
                // This repeats the outer condition, so every row added gets IsAllow true.
                if (chkInsert.Checked || chkUpdate.Checked || chkDelete.Checked || chkView.Checked)
                    dr["IsAllow"] = true;
                else
                    dr["IsAllow"] = false;
                dtRights.Rows.Add(dr);
            }
        }

        return dtRights;
    }

    /// <summary>
    /// BindRightsGrid
    /// </summary>
    private void BindRightsGrid(DataTable dtHeader = null)
    {
        DAL.clsUserRightsDetailDAL objDAL = new DAL.clsUserRightsDetailDAL();
        DataTable dtMenuRights = objDAL.GetUserMenuRightsDetail(TAClientCommon.clsCheckDBNull.ToDecimal(ddlUser.SelectedValue));
        // With no rows, binding null shows the grid's empty state and removes cell spacing.
        if (dtMenuRights != null && dtMenuRights.Rows.Count > 0)
        {
            gvRights.DataSource = dtMenuRights;
            gvRights.DataBind();
            gvRights.CellSpacing = 1;
        }
        else
        {
            gvRights.DataSource = null;
            gvRights.DataBind();
            gvRights.CellSpacing = 0;
        }

        if (dtMenuRights != null && dtMenuRights.Rows.Count > 0)
        {
            // The first row's IsSystemAdmin flag decides for the whole grid: a system admin's
            // rights are shown read-only.
            bool _isSystemAdmin = TAClientCommon.clsCheckDBNull.ToBool(dtMenuRights.Rows[0]["IsSystemAdmin"]);
            if (_isSystemAdmin)
            {
                gvRights.Enabled = false;
            }
            else
            {
                gvRights.Enabled = true;
            }
            // Calls resetHeaderCheckBoxes(null) on the client after load so that the header
            // check-all boxes match the freshly bound rows.
            ScriptManager.RegisterStartupScript(Page, GetType(), "CheckAll", "resetHeaderCheckBoxes(null);", true);
        }
        clsCommon.DisposeOf(objDAL);
        clsCommon.DisposeOf(dtMenuRights);
    }

    #endregion
}
