/*
 * Lets a user list, search, sort, page, add, edit and delete departments in a GridView, with each
 * action gated by the insert, edit, delete and view rights the master page exposes through
 * IMasterPage. Handlers that change the grid end by calling BindDepartmentGrid, which fetches one
 * page through clsDepartmentDAL.PagingData using the search boxes, the pager and the sort state.
 * Sort column, sort direction and PageMode live in ViewState, so they survive postbacks. Adding
 * works by setting PageMode to "Add". The bind step then inserts a blank row at the top and puts
 * it in edit mode, and RowUpdating inserts instead of updating.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using EAL;
using DAL;
using TAClientCommon;

public partial class UserControl_ucDepartment : System.Web.UI.UserControl
{
    #region Properties

    /// <summary>
    /// Column name handed to PagingData. When nothing is stored in ViewState it falls back to
    /// DepartmentId, so the getter never returns an empty string.
    /// </summary>
    public string gvDepartmentSortExpression
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvDepartmentSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvDepartmentSortExpression"]);
            else
                return "DepartmentId";
        }
        set { ViewState["gvDepartmentSortExpression"] = value; }
    }

    /// <summary>
    /// Direction handed to PagingData as its enum name through ToString. When unset it is Desc, so
    /// a first visit lists by DepartmentId descending.
    /// </summary>
    public clsEnum.SortDirectionType gvDepartmentSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvDepartmentSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvDepartmentSortDirection"];
            else
                return clsEnum.SortDirectionType.Desc;
        }
        set { ViewState["gvDepartmentSortDirection"] = value; }
    }

    /// <summary>
    /// Mode flag kept under the ViewState key strMode. It is "Add" while the blank insert row is
    /// shown and empty otherwise, and BindDepartmentGrid, RowDataBound, RowEditing and RowUpdating
    /// all branch on it.
    /// </summary>
    public string PageMode
    {
        get { return (string)ViewState["strMode"]; }
        set { ViewState["strMode"] = value; }
    }

    #endregion Properties

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // Cleared on every request, so a message is shown only for the postback that set it.
        lblMessage.Text = string.Empty;
        SetPageAccessRights();
        if (!IsPostBack)
        {
            // Starts with no mode, so the first bind lists records without a blank insert row.
            PageMode = string.Empty;
            BindDepartmentGrid();
        }
    }

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Insert rights are checked here as well, independent of the Enabled state set in
        // SetPageAccessRights. Without them the click is ignored and no message is shown.
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            return;
        }
        PageMode = "Add";
        // Moves to page 1, so the blank row that BindDepartmentGrid inserts lands at (1 - 1) *
        // PageSize = 0, the row it makes the EditIndex.
        ucPager.CurrentPageNumber = 1;
        BindDepartmentGrid();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        // Closes any open edit row, so the search results bind read-only.
        gvDepartment.EditIndex = -1;
        BindDepartmentGrid();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvDepartment.EditIndex = -1;
        txtSearchDepartmentName.Text = string.Empty;
        txtSearchDepartmentCode.Text = string.Empty;
        BindDepartmentGrid();
    }

    protected void gvDepartment_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            // Cancelling the event and clearing the mode and EditIndex keeps the grid read-only
            // when edit rights are missing.
            e.Cancel = true;
            PageMode = string.Empty;
            gvDepartment.EditIndex = -1;
            return;
        }
        if (PageMode == "Add")
        {
            // In Add mode the blank row sits at index 0 and pushes every record down by one. The
            // rebind below drops that row, so clicking the row shown at index 2 means the record
            // that will be at index 1.
            e.NewEditIndex -= 1;
        }
        PageMode = string.Empty;
        // EditIndex is set before rebinding so the chosen row renders with its edit template,
        // which the focus code below then looks up.
        gvDepartment.EditIndex = e.NewEditIndex;
        BindDepartmentGrid();

        //To set the focus to Department Code text box on 'Edit' of any record
        //This block should be written after Edit mode is successfully started
        TextBox txtDepartmentCode = (TextBox)gvDepartment.Rows[e.NewEditIndex].FindControl("txtDepartmentCode");
        if (gvDepartment.Rows.Count > 0)
        {
            txtDepartmentCode.Focus();
            // ScriptManager registers a given type and key once per request, and RowDataBound uses
            // the same key, so only one focus script is emitted.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtDepartmentCode.ClientID + "');", true);
        }
    }

    protected void gvDepartment_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        // Clearing the mode as well as the edit index also removes the blank insert row on the
        // next bind.
        gvDepartment.EditIndex = -1;
        BindDepartmentGrid();
    }

    protected void gvDepartment_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        //This IF condition handles the case when the user is in insert or edit mode and the
        //user control specific methods are executed again while the page is not valid,
        //which in turn throws a SQL Exception.
        if (!Page.IsValid)
        {
            return;
        }

        // One handler saves both paths, so the right required depends on the mode: insert rights
        // for the blank row, edit rights for an existing record.
        bool hasRights = (PageMode == "Add") ? ((IMasterPage)Page.Master).HasInsertRights : ((IMasterPage)Page.Master).HasEditRights;
        if (!hasRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvDepartment.EditIndex = -1;
            return;
        }

        clsDepartmentDAL clsDepartmentDAL = new clsDepartmentDAL();
        clsDepartmentEAL clsDepartmentEAL = new clsDepartmentEAL();

        // Values are read from the edit template's text boxes in the row being saved.
        clsDepartmentEAL.DepartmentCode = ((TextBox)gvDepartment.Rows[e.RowIndex].FindControl("txtDepartmentCode")).Text;
        clsDepartmentEAL.DepartmentName = ((TextBox)gvDepartment.Rows[e.RowIndex].FindControl("txtDepartmentName")).Text;
        // Created and modified fields both get the current user and time, because the same object
        // is passed to either Insert or Update.
        clsDepartmentEAL.ModifiedBy = SessionUtility.UserID;
        clsDepartmentEAL.ModifiedDate = System.DateTime.Now;
        clsDepartmentEAL.CreatedBy = SessionUtility.UserID;
        clsDepartmentEAL.CreatedDate = System.DateTime.Now;
        if (PageMode == "Add")
        {
            decimal DepartmentId = clsDepartmentDAL.Insert(clsDepartmentEAL);
            // A returned id of 0 is treated as a duplicate. Mode and EditIndex are left as they
            // are and the grid is not rebound, so the row stays open with the entered values.
            if (DepartmentId == 0)
            {
                clsCommon.DisposeOf((IDisposable)clsDepartmentEAL);
                clsCommon.DisposeOf((IDisposable)clsDepartmentDAL);

                lblMessage.Text = "Department is already exist.";
                return;
            }
            // After a successful insert the listing returns to its default order, DepartmentId
            // descending, on page 1.
            gvDepartmentSortExpression = "DepartmentId";
            gvDepartmentSortDirection = clsEnum.SortDirectionType.Desc;
            ucPager.CurrentPageNumber = 1;
        }
        else
        {
            // The record id comes from the grid's DataKeys for the edited row, not from any input
            // box.
            clsDepartmentEAL.DepartmentId = clsCheckDBNull.ToDecimal(gvDepartment.DataKeys[e.RowIndex].Value);
            decimal DepartmentId = clsDepartmentDAL.Update(clsDepartmentEAL);

            if (DepartmentId == 0)
            {
                clsCommon.DisposeOf((IDisposable)clsDepartmentEAL);
                clsCommon.DisposeOf((IDisposable)clsDepartmentDAL);

                lblMessage.Text = "Department is already exist.";
                return;
            }
        }
        // Leaving both Add mode and edit mode before the rebind shows the saved data read-only.
        PageMode = string.Empty;
        gvDepartment.EditIndex = -1;
        clsCommon.DisposeOf((IDisposable)clsDepartmentEAL);
        clsCommon.DisposeOf((IDisposable)clsDepartmentDAL);

        BindDepartmentGrid();
    }

    protected void gvDepartment_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvDepartment.EditIndex = -1;
            return;
        }
        PageMode = string.Empty;
        gvDepartment.EditIndex = -1;
        clsDepartmentDAL clsDepartmentDAL = new clsDepartmentDAL();
        clsDepartmentEAL clsDepartmentEAL = new clsDepartmentEAL(clsCheckDBNull.ToDecimal(gvDepartment.DataKeys[e.RowIndex].Value));

        try
        {
            // Any exception from Delete is caught and its text shown in lblMessage. The grid is
            // rebound either way.
            clsDepartmentDAL.Delete(clsDepartmentEAL);
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        clsCommon.DisposeOf((IDisposable)clsDepartmentEAL);
        clsCommon.DisposeOf((IDisposable)clsDepartmentDAL);
        BindDepartmentGrid();
    }


    /// <summary>
    /// Event generated when the grid is rendered.
    /// This is used to Add or remove Edit /Delete hyperlink fields depending on Logged in user's Access Rights 
    /// </summary>
    protected void gvDepartment_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        // When there are no rows, the empty-data template gets a rights message in place of its
        // normal text if the user lacks view rights.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Page.Master).HasViewRights)
            {
                Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
                lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            }
        }
        else if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //Disable 'Edit' and 'Delete' buttons in the grid column based on 'Edit' and 'Delete' Rights
            if ((!((IMasterPage)Page.Master).HasEditRights) && (PageMode != "Add"))
            {
                ImageButton btnEdit;
                btnEdit = (ImageButton)e.Row.FindControl("ibEdit");
                btnEdit.ImageUrl = "~/Images/disable_edit.gif";
                btnEdit.Enabled = false;
                btnEdit.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf((IDisposable)btnEdit);
            }

            // The else branch runs with delete rights or in Add mode. It adds a browser confirm
            // dialog, and declining it stops the delete postback.
            if ((!((IMasterPage)Page.Master).HasDeleteRights) && (PageMode != "Add"))
            {
                ImageButton btnDelete;
                btnDelete = (ImageButton)e.Row.FindControl("ibDelete");
                btnDelete.ImageUrl = "~/Images/disable_delete.png";
                btnDelete.Enabled = false;
                btnDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf((IDisposable)btnDelete);
            }
            else
            {

                //Add attribute to asp:ImageButton control to display confirmation message box
                ((ImageButton)e.Row.FindControl("ibDelete")).Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to delete this record?')");
            }

            // In Add mode row 0 is the blank insert row. Its delete button is hidden because there
            // is no record behind it, and its code box receives focus.
            if ((PageMode == "Add") && (e.Row.RowIndex == 0))
            {
                ((ImageButton)e.Row.FindControl("ibDelete")).Visible = false;

                TextBox txtDepartmentCode = (TextBox)e.Row.FindControl("txtDepartmentCode");
                txtDepartmentCode.Focus();
                //In Add Mode set the focus to the Department Code text box in the new grid row
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtDepartmentCode.ClientID + "');", true);
            }
        }
    }

    /// <summary>
    /// Event generated when the column in the grid is clicked for sorting.
    /// </summary>
    protected void gvDepartment_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Sorting closes any add or edit row before rebinding.
        PageMode = string.Empty;
        gvDepartment.EditIndex = -1;
        // Example: from the default DepartmentId/Desc, clicking DepartmentName gives Asc and a
        // second click toggles it to Desc. Clicking DepartmentId instead toggles the stored Desc
        // to Asc.
        if (string.Empty != gvDepartmentSortExpression)
        {
            if (string.Compare(e.SortExpression, gvDepartmentSortExpression, true) == 0) //If The new expression is same as old expression then set the DESC-ASC alternativaly
                gvDepartmentSortDirection = (clsEnum.SortDirectionType)((gvDepartmentSortDirection == clsEnum.SortDirectionType.Desc) ? clsEnum.SortDirectionType.Asc : clsEnum.SortDirectionType.Desc);
            else
                gvDepartmentSortDirection = clsEnum.SortDirectionType.Asc;
        }
        //Set the new Expression
        gvDepartmentSortExpression = e.SortExpression;


        BindDepartmentGrid();
    }

    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Changing page closes any add or edit row, so the new page binds read-only.
        PageMode = string.Empty;
        gvDepartment.EditIndex = -1;
        BindDepartmentGrid();
    }

    #endregion Events

    #region User Defined Functions

    /// <summary>
    /// Function sets the page access rights.
    /// </summary>
    private void SetPageAccessRights()
    {
        // Only the Add button is handled here. Edit and delete buttons are handled per row in
        // RowDataBound.
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert department.";
        }
    }

    /// <summary>
    /// Function binds the GridView.
    /// </summary>
    private void BindDepartmentGrid()
    {
        DataSet ds = null;
        DataTable dtblPageDetail = null;
        // Without view rights no query runs, and an empty table is bound instead.
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsDepartmentDAL clsDepartmentDAL = new clsDepartmentDAL();
            clsDepartmentEAL clsDepartmentEAL = new clsDepartmentEAL();
            clsDepartmentEAL.DepartmentCode = txtSearchDepartmentCode.Text;
            clsDepartmentEAL.DepartmentName = txtSearchDepartmentName.Text;
            clsDepartmentEAL.UserIdRef = SessionUtility.UserID;
            // Steps back one page at a time while the requested page comes back empty and is past
            // page 1. For example, deleting the only record on page 3 re-queries page 2. The loop
            // stops at page 1 or at the first page that has rows.
            while (true)
            {
                ds = clsDepartmentDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvDepartmentSortExpression, gvDepartmentSortDirection.ToString(), clsDepartmentEAL);

                //Get DataTable from DataSet to bind to GridView
                dtblPageDetail = ds.Tables[0];

                if ((dtblPageDetail.Rows.Count == 0) && (ucPager.CurrentPageNumber > 1))
                {
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                }
                else
                {
                    break;
                }
            }
            clsCommon.DisposeOf((IDisposable)clsDepartmentEAL);
            clsCommon.DisposeOf((IDisposable)clsDepartmentDAL);
            // In Add mode a blank row is inserted at (CurrentPageNumber - 1) * PageSize, which is
            // 0 on page 1 where btnAddNew puts the pager. Row 0 is then opened for editing.
            if ((PageMode == "Add"))
            {
                DataRow dr = dtblPageDetail.NewRow();
                dr["DepartmentCode"] = string.Empty;
                dr["DepartmentName"] = string.Empty;
                dtblPageDetail.Rows.InsertAt(dr, ((ucPager.CurrentPageNumber - 1) * ucPager.PageSize));
                gvDepartment.EditIndex = 0;
            }

            //Set the Row Count for the Paging
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
        }
        else
        {
            // The empty table keeps the column names the grid binds to, so it still renders,
            // including the blank row in Add mode.
            dtblPageDetail = new DataTable();
            dtblPageDetail.Columns.Add("DepartmentId");
            dtblPageDetail.Columns.Add("DepartmentCode");
            dtblPageDetail.Columns.Add("DepartmentName");
            if (PageMode == "Add")
            {
                DataRow dr = dtblPageDetail.NewRow();
                dr["DepartmentCode"] = string.Empty;
                dr["DepartmentName"] = string.Empty;
                dtblPageDetail.Rows.InsertAt(dr, ((ucPager.CurrentPageNumber - 1) * ucPager.PageSize));
                gvDepartment.EditIndex = 0;
            }
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }
        // The grid is bound through the shared helper, which receives the page size and the
        // current page number.
        clsCommon.BindGridPaging(dtblPageDetail, ref gvDepartment, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf((IDisposable)ds);
    }

    #endregion User Defined Functions
}
