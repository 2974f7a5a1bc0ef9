/*
 * Shows a paged, sortable grid of roles with inline add, edit and delete, each gated by the
 * insert, edit, delete or view rights exposed by the hosting master page. Sort column, sort
 * direction and the add mode are kept in ViewState so they survive postbacks. Most handlers reset
 * the mode and edit row and then call BindRoleGrid, which queries the data layer and rebinds the
 * grid. Adding inserts a blank row into the bound table and puts it into edit mode, so RowUpdating
 * handles both insert and update, choosing by PageMode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DAL;
using EAL;
using TAClientCommon;

public partial class UserControl_ucRole : System.Web.UI.UserControl
{
    #region Variables
    //Store Grid Sort Expression
    public string gvRoleSortExpression
    {
        // Falls back to "RoleId" whenever ViewState holds nothing or an empty string, so this
        // getter never returns an empty value.
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvRoleSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvRoleSortExpression"]);
            else
                return "RoleId";
        }
        set { ViewState["gvRoleSortExpression"] = value; }

    }

    //Store Grid Sort Direction
    public clsEnum.SortDirectionType gvRoleSortDirection
    {
        get
        {
            // With nothing stored the direction is Desc, so a first load lists roles by RoleId
            // descending.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvRoleSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvRoleSortDirection"];
            else
                return clsEnum.SortDirectionType.Desc;
        }
        set { ViewState["gvRoleSortDirection"] = value; }
    }

    /// <summary>
    /// Holds "Add" while the blank new row is shown and an empty string otherwise; it is null until
    /// Page_Load sets it on the first request.
    /// </summary>
    public string PageMode
    {
        get
        {
            return (string)ViewState["strMode"];
        }
        set
        {
            ViewState["strMode"] = value;
        }
    }
    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // Cleared on every request so an error from an earlier postback does not linger.
        lblMessage.Text = string.Empty;
        SetPageAccessRights();

        if (!IsPostBack)
        {
            PageMode = string.Empty;
            BindRoleGrid();
            txtSearchRoleCode.Focus();
        }
    }

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasInsertRights)
            return;

        // Page 1 makes BindRoleGrid insert the blank row at (1 - 1) * PageSize = 0, the same index
        // it puts into edit mode.
        PageMode = "Add";
        ucPager.CurrentPageNumber = 1;
        BindRoleGrid();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvRole.EditIndex = -1;
        BindRoleGrid();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvRole.EditIndex = -1;
        txtSearchRoleName.Text = string.Empty;
        txtSearchRoleCode.Text = string.Empty;
        BindRoleGrid();
    }

    #region Grid Events
    protected void gvRole_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvRole.EditIndex = -1;
            return ;
        }

        // In Add mode the blank row sits at index 0 and disappears on the next bind, so every
        // saved row moves up by one; clicking the row at index 2 must edit index 1 after
        // rebinding.
        if (PageMode == "Add")
            e.NewEditIndex = e.NewEditIndex - 1;
        PageMode = string.Empty;
        gvRole.EditIndex = e.NewEditIndex;
        // Rebinding first makes the row render its edit template, so txtRoleCode can be found in
        // it.
        BindRoleGrid();
        TextBox txtRoleCode = (TextBox)gvRole.Rows[e.NewEditIndex].FindControl("txtRoleCode");
        if (gvRole.Rows.Count > 0)
        {
            txtRoleCode.Focus();
            // Focus is also set from client script so it takes effect after a partial postback;
            // RowDataBound registers under the same key.
            ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtRoleCode.ClientID + "');", true);
        }
    }

    protected void gvRole_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        gvRole.EditIndex = -1;
        BindRoleGrid();
    }

    protected void gvRole_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // If validators fail, the row stays in edit mode and nothing is saved.
        if (!Page.IsValid)
            return;

        clsRoleDAL objclsRoleDAL = new clsRoleDAL();

        clsRoleEAL objclsRoleEAL = new clsRoleEAL();
        objclsRoleEAL.RoleCode = ((TextBox)gvRole.Rows[e.RowIndex].FindControl("txtRoleCode")).Text;
        objclsRoleEAL.RoleName = ((TextBox)gvRole.Rows[e.RowIndex].FindControl("txtRoleName")).Text;
        // The same object serves insert and update, so both the created and the modified fields
        // are filled.
        objclsRoleEAL.ModifiedBy = SessionUtility.UserID;
        objclsRoleEAL.ModifiedDate = DateTime.Now;
        objclsRoleEAL.CreatedBy = SessionUtility.UserID;
        objclsRoleEAL.CreatedDate = DateTime.Now;

        if (PageMode == "Add")
        {
            decimal intRetVal = objclsRoleDAL.Insert(objclsRoleEAL);
            // A zero result is shown as a duplicate role; the mode and edit row are left untouched
            // so the user can correct the entry.
            if (intRetVal == 0)
            {
                clsCommon.DisposeOf(objclsRoleEAL);
                clsCommon.DisposeOf(objclsRoleDAL);
                lblMessage.Text = "Role is already exist.";
                return;
            }
            // After an insert the list returns to its default RoleId descending order on page 1.
            gvRoleSortExpression = "RoleId";
            gvRoleSortDirection = clsEnum.SortDirectionType.Desc;
            ucPager.CurrentPageNumber = 1;
        }
        else
        {
            // The blank Add row has no saved key, so the data key is read only when updating an
            // existing row.
            objclsRoleEAL.RoleId = clsCheckDBNull.ToDecimal(gvRole.DataKeys[e.RowIndex].Value);
            decimal intRetVal = objclsRoleDAL.Update(objclsRoleEAL);
            if (intRetVal == 0)
            {
                clsCommon.DisposeOf(objclsRoleEAL);
                clsCommon.DisposeOf(objclsRoleDAL);
                lblMessage.Text = "Role is already exist.";
                return;
            }
        }

        // Reached only on success; clearing the mode and edit index before rebinding leaves the
        // grid in read-only view.
        PageMode = string.Empty;
        gvRole.EditIndex = -1;
        clsCommon.DisposeOf(objclsRoleEAL);
        clsCommon.DisposeOf(objclsRoleDAL);
        BindRoleGrid();
    }

    protected void gvRole_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            // Cancelling without rebinding leaves the grid as it was rendered.
            e.Cancel = true;
            PageMode = string.Empty;
            gvRole.EditIndex = -1;
            return ;
        }

        PageMode = string.Empty;
        gvRole.EditIndex = -1;

        clsRoleDAL objclsRoleDAL = new clsRoleDAL();
        clsRoleEAL objclsRoleEAL = new clsRoleEAL(clsCheckDBNull.ToDecimal(gvRole.DataKeys[e.RowIndex].Value));
        
        // A failed delete shows its exception message instead of propagating, and the grid is
        // still rebound.
        try
        {
            objclsRoleDAL.Delete(objclsRoleEAL);
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        clsCommon.DisposeOf(objclsRoleEAL);
        clsCommon.DisposeOf(objclsRoleDAL);
        BindRoleGrid();
    }

    protected void gvRole_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            // Without view rights BindRoleGrid binds an empty table, so the empty-data label
            // explains why no rows appear.
            if (!((IMasterPage)Page.Master).HasViewRights)
            {
                Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
                lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Row 0 in Add mode is the unsaved blank row, so it gets no delete button and receives
            // focus.
            if (PageMode == "Add" && e.Row.RowIndex == 0)
            {
                ((ImageButton)e.Row.FindControl("ibDelete")).Visible = false;
                TextBox txtRoleCode = (TextBox)e.Row.FindControl("txtRoleCode");
                txtRoleCode.Focus();
                ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtRoleCode.ClientID + "');", true);
            }

            if (!((IMasterPage)Page.Master).HasEditRights && PageMode != "Add")
            {
                ImageButton ibEdit = (ImageButton)e.Row.FindControl("ibEdit");
                ibEdit.ImageUrl = "~/Images/disable_edit.gif";
                ibEdit.Enabled = false;
                ibEdit.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf(ibEdit);
            }

            // In Add mode, or with delete rights, the delete button gets a browser confirmation
            // instead of being disabled.
            if (!((IMasterPage)Page.Master).HasDeleteRights && PageMode != "Add")
            {
                ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                ibDelete.ImageUrl = "~/Images/disable_delete.png";
                ibDelete.Enabled = false;
                ibDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibDelete);
            }
            else
            {
                ((ImageButton)e.Row.FindControl("ibDelete")).Attributes.Add("onclick", "javascript:return " + "confirm('Are you sure you want to delete this record?')");
            }
        }
    }

    protected void gvRole_Sorting(object sender, GridViewSortEventArgs e)
    {
        PageMode = string.Empty;
        gvRole.EditIndex = -1;
        // The getter never yields an empty string, so this branch runs on each sort: clicking the
        // current column flips direction and a new column starts ascending, e.g. RoleCode Asc then
        // RoleCode gives Desc, then RoleName gives Asc.
        if (string.Empty != gvRoleSortExpression)
        {
            if (string.Compare(e.SortExpression, gvRoleSortExpression, true) == 0)
            {
                gvRoleSortDirection = (gvRoleSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
                gvRoleSortDirection = clsEnum.SortDirectionType.Asc;
        }
        gvRoleSortExpression = e.SortExpression;
        BindRoleGrid();
    }
    #endregion

    #region Pager Events
    /// <summary>
    /// Changing page drops any pending add or edit before rebinding.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        PageMode = string.Empty;
        gvRole.EditIndex = -1;
        BindRoleGrid();
    }
    #endregion

    #endregion

    #region Functions

    private void SetPageAccessRights()
    {
        // Only the Add button is set here; edit and delete buttons are handled per row in
        // RowDataBound.
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert Role.";
        }
    }

    //Bind Role grid
    private void BindRoleGrid()
    {
        // Without view rights no query runs; an empty table with the same columns is bound
        // instead, so the grid templates and Add mode still work.
        DataSet ds = null;
        DataTable dt = null;

        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsRoleDAL objclsRoleDAL = new clsRoleDAL();
            clsRoleEAL objclsRoleEAL = new clsRoleEAL();
            objclsRoleEAL.RoleCode = txtSearchRoleCode.Text;
            objclsRoleEAL.RoleName = txtSearchRoleName.Text;
            objclsRoleEAL.UserIdRef = SessionUtility.UserID;

            // Steps back a page while the requested page is empty: after the last role on page 3
            // is deleted, page 3 returns no rows and page 2 is fetched; it stops at page 1 or on
            // the first page with rows.
            do
            {
                ds = objclsRoleDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize,
                    gvRoleSortExpression, gvRoleSortDirection.ToString(), objclsRoleEAL);
                dt = ds.Tables[0];
                if (dt.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                else
                    break;
            } while (true);
            clsCommon.DisposeOf(objclsRoleEAL);
            clsCommon.DisposeOf(objclsRoleDAL);

            if (PageMode == "Add")
            {
                DataRow drow = dt.NewRow();
                drow["RoleCode"] = string.Empty;
                drow["RoleName"] = string.Empty;
                // The offset is (CurrentPageNumber - 1) * PageSize; with page 1, as the Add button
                // sets it, that is 0.
                dt.Rows.InsertAt(drow, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvRole.EditIndex = 0;
            }
            // The second result table's first cell is the total record count the pager uses.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
        }
        else
        {

            dt = new DataTable();
            dt.Columns.Add("RoleId");
            dt.Columns.Add("RoleCode");
            dt.Columns.Add("RoleName");
            if (PageMode == "Add")
            {
                DataRow drow = dt.NewRow();
                drow["RoleId"] = 0;
                drow["RoleCode"] = string.Empty;
                drow["RoleName"] = string.Empty;
                dt.Rows.InsertAt(drow, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvRole.EditIndex = 0;
            }
            // The pager is reset to one empty page since no data was queried.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }

        clsCommon.BindGridPaging(dt, ref gvRole, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(ds);
    }

    #endregion
}
