/*
 * Lists branches in a paged, sortable grid with search by code and name, and lets the user add,
 * edit and delete them inline, limited by the insert, edit, delete and view rights read from the
 * master page. Sort column, sort direction and the current mode are kept in ViewState so they
 * survive postbacks. Each handler that changes the grid first clears or sets PageMode and the
 * grid's EditIndex, then calls BindBranchGrid. BindBranchGrid fetches one page from clsBranchDAL
 * and, in "Add" mode, puts an empty editable row at the top. gvBranch_RowUpdating saves that row
 * as an insert, or an edited row as an update.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.Security;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DAL;
using TAClientCommon;

public partial class UserControl_ucBranch : System.Web.UI.UserControl
{
    #region Properties

    /// <summary>
    /// Column name passed to PagingData. It falls back to "BranchId" while nothing is stored, so
    /// the first load is ordered by id.
    /// </summary>
    public string gvBranchSortExpression
    {
        get
        {
            if (!String.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvBranchSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvBranchSortExpression"]);
            else
                return "BranchId";
        }

        set
        {
            ViewState["gvBranchSortExpression"] = value;
        }
    }

    /// <summary>
    /// Passed to PagingData as its enum name. It defaults to Desc when unset, so with the default
    /// column the first load lists branches by descending id.
    /// </summary>
    public clsEnum.SortDirectionType gvBranchSortDirection
    {
        get
        {
            if (!String.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvBranchSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvBranchSortDirection"];
            else
                return clsEnum.SortDirectionType.Desc;
        }

        set
        {
            ViewState["gvBranchSortDirection"] = value;
        }
    }

    /// <summary>
    /// Holds "Add" while a blank insert row is shown at the top of the grid, and is empty
    /// otherwise. It is null until the first load sets it.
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

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        // Rights are applied on every request, not only the first, so the Add button stays
        // disabled across postbacks.
        SetPageAccessRights();

        // PageMode is reset only on the first request; later requests keep whatever the handlers
        // stored.
        if (!IsPostBack)
        {
            PageMode = string.Empty;
            BindBranchGrid();
        }
    }

    #endregion

   
    #region Button Events

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            return;
        }

        PageMode = "Add";
        // Resetting to page 1 makes BindBranchGrid insert the blank row at index (1 - 1) *
        // PageSize = 0, which is the row it puts into edit mode.
        ucPager.CurrentPageNumber = 1;
        BindBranchGrid();
    }

    /// <summary>
    /// Leaving Add or edit mode before rebinding means only the search boxes decide what is listed.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        BindBranchGrid();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        txtSearchBranchName.Text = string.Empty;
        txtSearchBranchCode.Text = string.Empty;
        BindBranchGrid();
    }
    #endregion

    #region Grid View Events

    protected void gvBranch_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Without edit rights the edit is cancelled and any pending add or edit is dropped.
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvBranch.EditIndex = -1;
            return;
        }
        // In Add mode the blank row sits at index 0 and is gone after the rebind below, so every
        // real record moves up one. Clicking the row at index 3 edits the record that will be at
        // index 2.
        if (PageMode == "Add")
            e.NewEditIndex = e.NewEditIndex - 1;
        PageMode = string.Empty;
        gvBranch.EditIndex = e.NewEditIndex;
        BindBranchGrid();
        // The edited row's code box is looked up only after rebinding, because the edit template
        // exists only once the grid is bound with the new EditIndex.
        TextBox txtBranchCode = (TextBox)gvBranch.Rows[e.NewEditIndex].FindControl("txtBranchCode");
        if (gvBranch.Rows.Count >= 0)
        {
            txtBranchCode.Focus();
            // A startup script is registered so the browser also moves focus to the code box once
            // the response loads.
            ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtBranchCode.ClientID + "');", true);
        }

    }

    protected void gvBranch_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        BindBranchGrid();
    }

    /// <summary>
    /// Saves either the blank Add row or an edited row, but only after the page validators pass.
    /// </summary>
    protected void gvBranch_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!Page.IsValid)
        {
            return;
        }
        clsBranchDAL BranchDAL = new clsBranchDAL();
        EAL.clsBranchEAL BranchEAL = new EAL.clsBranchEAL();
        BranchEAL.BranchCode = ((TextBox)gvBranch.Rows[e.RowIndex].FindControl("txtBranchCode")).Text;
        BranchEAL.BranchName = ((TextBox)gvBranch.Rows[e.RowIndex].FindControl("txtBranchName")).Text;
        BranchEAL.ModifiedBy = SessionUtility.UserID;
        BranchEAL.ModifiedDate = DateTime.Now;

        // Both the created and the modified fields are filled; which of them are stored is up to
        // clsBranchDAL.
        BranchEAL.CreatedBy = SessionUtility.UserID;
        BranchEAL.CreatedDate = DateTime.Now;
        if (PageMode == "Add")
        {
            // On a zero result the method returns before PageMode and EditIndex are cleared, so
            // the row stays open with the user's input.
            decimal intResult = BranchDAL.Insert(BranchEAL);
            if (intResult == 0)//Condition checking for dublicate entry
            {
                clsCommon.DisposeOf(BranchEAL);
                clsCommon.DisposeOf(BranchDAL);
                lblMessage.Text = "Branch is already exist.";
                return;
            }
            else
            {
                // After a successful insert the sort goes back to the default id-descending order,
                // on page 1.
                gvBranchSortExpression = "BranchId";
                gvBranchSortDirection = clsEnum.SortDirectionType.Desc;
                ucPager.CurrentPageNumber = 1;
            }
        }
        else
        {
            // The record is found through the row's data key. Starting an edit clears Add mode, so
            // row indexes match DataKeys here.
            BranchEAL.BranchId = clsCheckDBNull.ToDecimal(gvBranch.DataKeys[e.RowIndex].Value);
            decimal intResult = BranchDAL.Update(BranchEAL);
            if (intResult == 0)//Condition checking for dublicate entry
            {
                clsCommon.DisposeOf(BranchEAL);
                clsCommon.DisposeOf(BranchDAL);
                lblMessage.Text = "Branch is already exist with same code.";
                return;
            }
        }
        // Reached only on success. Leaving Add or edit mode before rebinding removes the blank row
        // and shows the saved values.
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        clsCommon.DisposeOf(BranchEAL);
        clsCommon.DisposeOf(BranchDAL);
        BindBranchGrid();
        
    }

    protected void gvBranch_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Without delete rights the delete is cancelled and any pending add or edit is dropped.
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvBranch.EditIndex = -1;
            return;
        }
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        clsBranchDAL BranchDAL = new clsBranchDAL();
        // The id is read from DataKeys before any rebind, while row indexes still match the grid
        // the user clicked.
        EAL.clsBranchEAL BranchEAL = new EAL.clsBranchEAL(clsCheckDBNull.ToDecimal(gvBranch.DataKeys[e.RowIndex].Value));

        try
        {
            BranchDAL.Delete(BranchEAL);
            
        }
        catch (Exception ex)
        {
            // Data layer errors are shown in lblMessage instead of propagating, and the grid is
            // rebound either way.
            lblMessage.Text = ex.Message;
        }
        clsCommon.DisposeOf(BranchEAL);
        clsCommon.DisposeOf(BranchDAL);
        // If the deleted record was the only one on the last page, BindBranchGrid steps back to
        // the previous page.
        BindBranchGrid();
    }

    protected void gvBranch_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        // With no view rights the grid is bound to an empty table, so its empty-data row explains
        // why nothing is listed.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow && !((IMasterPage)Page.Master).HasViewRights)
        {
            Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
            lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            return;
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Rights-based disabling is skipped while in Add mode.
            if (!((IMasterPage)this.Page.Master).HasEditRights && PageMode != "Add")
            {
                ImageButton ibEdit = (ImageButton)e.Row.FindControl("ibEdit");
                ibEdit.ImageUrl = "~/Images/disable_edit.gif";
                ibEdit.Enabled = false;
                ibEdit.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf(ibEdit);
            }

            if (!((IMasterPage)this.Page.Master).HasDeleteRights && PageMode != "Add")
            {
                ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                ibDelete.ImageUrl = "~/Images/disable_delete.png";
                ibDelete.Enabled = false;
                ibDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibDelete);
            }
            else
            {
                // Rows where the user has delete rights, and every row in Add mode, get a browser
                // confirm that cancels the postback when declined.
                ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                ibDelete.Attributes.Add("onclick", "javascript:return " + "confirm('Are you sure you want to delete this record?')");

            }
            // Row 0 in Add mode is the blank insert row. It has nothing to delete, and focus goes
            // to its code box.
            if (PageMode == "Add" && e.Row.RowIndex == 0)
            {
                ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                ibDelete.Visible = false;
                TextBox txtBranchCode = (TextBox)e.Row.FindControl("txtBranchCode");
                txtBranchCode.Focus();
                ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtBranchCode.ClientID + "');", true);
                
            }
        }
    }

    /// <summary>
    /// Clicking the current sort column flips between Asc and Desc, and clicking another column
    /// starts at Asc; the name comparison ignores case. Example: sorted by BranchId Desc, clicking
    /// BranchName gives BranchName Asc, and clicking it again gives BranchName Desc.
    /// </summary>
    protected void gvBranch_Sorting(object sender, GridViewSortEventArgs e)
    {
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        if (string.Empty != gvBranchSortExpression)
        {
            if (string.Compare(e.SortExpression, this.gvBranchSortExpression, true) == 0)
            {
                gvBranchSortDirection = gvBranchSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvBranchSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvBranchSortExpression = e.SortExpression;
        this.BindBranchGrid();
    }
    #endregion

    #region Pager Method

    /// <summary>
    /// Changing page drops any pending add or edit.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        PageMode = string.Empty;
        gvBranch.EditIndex = -1;
        this.BindBranchGrid();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Only the Add button is set here; the edit and delete buttons are set per row in
    /// gvBranch_RowDataBound.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)this.Page.Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert branch.";
        }

    }
    /// <summary>
    /// Builds the grid's data source. Users with view rights get a page from the database; others
    /// get an empty table with the same columns. Either way, the blank Add row is added when
    /// PageMode is "Add".
    /// </summary>
    private void BindBranchGrid()
    {
        DataSet dsBranch = null;
        DataTable dtBranch;

        if (((IMasterPage)this.Page.Master).HasViewRights)
        {


            clsBranchDAL objBranchDAL = new clsBranchDAL();
            EAL.clsBranchEAL objBranchEAL = new EAL.clsBranchEAL();
            objBranchEAL.BranchCode = txtSearchBranchCode.Text;
            objBranchEAL.BranchName = txtSearchBranchName.Text;
            // The current user's id is passed to PagingData along with the search filter.
            objBranchEAL.UserIdRef = SessionUtility.UserID;
            // Steps back one page at a time while the requested page comes back empty, stopping at
            // page 1. Example: with 30 records and PageSize 10, a request for page 4 is empty, so
            // page 3 is fetched and shown.
            while (true)
            {
                dsBranch = objBranchDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvBranchSortExpression, gvBranchSortDirection.ToString(), objBranchEAL);
                dtBranch = dsBranch.Tables[0];
                if (dtBranch.Rows.Count > 0 || ucPager.CurrentPageNumber <= 1)
                    break;
                ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
            }
            clsCommon.DisposeOf(objBranchEAL);
            clsCommon.DisposeOf(objBranchDAL);
            if (PageMode == "Add")
            {
                DataRow dr = dtBranch.NewRow();
                dr["BranchCode"] = string.Empty;
                dr["BranchName"] = string.Empty;

                // The blank row goes at offset (CurrentPageNumber - 1) * PageSize. On page 1 that
                // is 0, which matches EditIndex 0.
                dtBranch.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvBranch.EditIndex = 0;
            }
            // The first cell of the second result table holds the total record count that drives
            // the pager.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(dsBranch.Tables[1].Rows[0][0]);

        }
        else
        {
            // Without view rights, an empty table with the grid's key and bound columns still lets
            // the grid bind and show a blank row for adding.
            dtBranch = new DataTable();
            dtBranch.Columns.Add("BranchId");
            dtBranch.Columns.Add("BranchCode");
            dtBranch.Columns.Add("BranchName");

            if (PageMode == "Add")
            {
                DataRow dr = dtBranch.NewRow();
                dr["BranchId"] = 0;
                dr["BranchCode"] = string.Empty;
                dr["BranchName"] = string.Empty;
                dtBranch.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvBranch.EditIndex = 0;
            }
            // When nothing can be viewed, the pager is held at page 1 with a total of zero.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }
        // The table is bound through clsCommon.BindGridPaging together with the page size and page
        // number.
        clsCommon.BindGridPaging(dtBranch, ref gvBranch, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(dsBranch);
    }
    #endregion
}
