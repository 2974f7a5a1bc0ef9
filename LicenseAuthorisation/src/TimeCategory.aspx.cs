/*
 * Manages time categories through an editable, paged grid. Users can search by code and name, add,
 * edit and delete records through clsTimeCategoryDAL, and sort by the clicked column. Sort column,
 * sort direction and PageMode live in ViewState, so they survive postbacks. Most handlers clear
 * PageMode and EditIndex and then call BindTimeCategoryGrid, the one place that queries and binds.
 * In "Add" mode the binder injects a blank row that opens in edit mode, and RowUpdating then
 * inserts instead of updating. Rights from the IMasterPage master are checked both when the grid
 * is drawn and again when each event fires.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using EAL;
using DAL;
using TAClientCommon;

/// <summary>
/// Summary description for TimeCategory
/// </summary>
public partial class Admin_TimeCategory : AdminBaseClass
{
    #region "Properties"

    /// <summary>
    /// get shortExpression to /set sortExpression for myGrid results
    /// </summary>
    public string gvTimeCategorySortExpression
    {
        get
        {
            // If the ViewState entry is missing or empty, the sort falls back to TimeCategoryId,
            // so the first bind sorts by that column.
            if (!string.IsNullOrEmpty(TAClientCommon.clsCheckDBNull.ToStr(ViewState["gvTimeCategorySortExpression"])))
            {
                return TAClientCommon.clsCheckDBNull.ToStr(ViewState["gvTimeCategorySortExpression"]);
            }
            else
            {
                return "TimeCategoryId";
            }
        }
        set { ViewState["gvTimeCategorySortExpression"] = value; }
    }

    /// <summary>
    /// Get/set sortDirection in viewstate
    /// </summary>
    public clsEnum.SortDirectionType gvTimeCategorySortDirection
    {
        get
        {
            // The value is stored as the enum itself and is cast back directly. If nothing is
            // stored, the grid starts in descending order.
            if (!string.IsNullOrEmpty(TAClientCommon.clsCheckDBNull.ToStr(ViewState["gvTimeCategorySortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvTimeCategorySortDirection"];
            }
            else
            {
                return clsEnum.SortDirectionType.Desc;
            }
        }
        set { ViewState["gvTimeCategorySortDirection"] = value; }
    }

    #endregion

    #region "Data Members"

    /// <summary>
    /// Define new or edit mode
    /// </summary>
    public string PageMode
    {
        // Holds "Add" while a new blank row is being edited and an empty string otherwise. Before
        // the first set it returns null, which also compares unequal to "Add".
        get { return (string)this.ViewState["strMode"]; }
        set { this.ViewState["strMode"] = value; }
    }

    #endregion

    #region "Event Handler"

    #region "Page Related"

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"> TimeCategory.aspx</param>
    /// <param name="e">Page_Load event handler</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Cleared on every request so that a warning from an earlier postback does not linger.
        lblMessage.Text = string.Empty;
        Title = "InfoTime :: Manage TimeCategory";
        // Called before the IsPostBack check, so the Add button is disabled on every request when
        // insert rights are missing.
        SetPageAccessRights();

        if (!IsPostBack)
        {
            // Starting with an empty mode makes the first bind show only existing records, with no
            // blank row.
            PageMode = string.Empty;
            BindTimeCategoryGrid();
            txtSearchCategoryCode.Focus();
        }
    }

    #endregion

    #region "TimeCategory Grid Related"

    /// <summary>
    /// btnAddNew_Click
    /// </summary>
    /// <param name="sender">btnAddNew_Click</param>
    /// <param name="e">btnAddNew_Click</param>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Rights are checked again here, so the handler does nothing without insert rights even
        // though SetPageAccessRights has already disabled the button.
        if (!((IMasterPage)Master).HasInsertRights)
            return;

        PageMode = "Add";
        // Returning to page 1 puts the blank row that BindTimeCategoryGrid inserts onto the first
        // page shown.
        ucPager.CurrentPageNumber = 1;
        BindTimeCategoryGrid();
    }

    /// <summary>
    /// btnSearch_Click
    /// </summary>
    /// <param name="sender">TimeCategory.aspx</param>
    /// <param name="e">btnSearch_Click</param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        // Edit mode is closed before searching so that an open editor does not carry over to a row
        // in the new results.
        gvTimeCategory.EditIndex = -1;
        BindTimeCategoryGrid();
        txtSearchCategoryCode.Focus();
    }

    /// <summary>
    /// btnReset_Click
    /// </summary>
    /// <param name="sender"> TimeCategory.aspx</param>
    /// <param name="e">btnReset_Click</param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvTimeCategory.EditIndex = -1;
        // Clearing both search boxes makes the rebind return the unfiltered list.
        txtSearchCategoryName.Text = string.Empty;
        txtSearchCategoryCode.Text = string.Empty;
        BindTimeCategoryGrid();
        txtSearchCategoryCode.Focus();
    }

    /// <summary>
    /// gvTimeCategory_RowEditing
    /// </summary>
    /// <param name="sender">gvTimeCategory</param>
    /// <param name="e">gvTimeCategory_RowEditing</param>
    protected void gvTimeCategory_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (!((IMasterPage)Master).HasEditRights)
        {
            e.Cancel = true;
            return;
        }

        // In Add mode the blank new row is grid row 0, so every real record sits one index lower
        // once the grid is rebound without it. For example, clicking edit on grid row 3 opens the
        // record that becomes row 2.
        if (PageMode == "Add")
        {
            e.NewEditIndex = e.NewEditIndex - 1;
        }
        // Clearing the mode before binding drops the blank row and abandons the unsaved new entry.
        PageMode = string.Empty;
        gvTimeCategory.EditIndex = e.NewEditIndex;
        BindTimeCategoryGrid();

        TextBox txtCategoryCode = (TextBox)gvTimeCategory.Rows[e.NewEditIndex].FindControl("txtCategoryCode");
        if (gvTimeCategory.Rows.Count > 0)
        {
            txtCategoryCode.Focus();
        }
    }

    /// <summary>
    /// gvTimeCategory_RowCancelingEdit
    /// </summary>
    /// <param name="sender">gvTimeCategory</param>
    /// <param name="e">gvTimeCategory_RowCancelingEdit</param>
    protected void gvTimeCategory_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        gvTimeCategory.EditIndex = -1;
        BindTimeCategoryGrid();
    }

    /// <summary>
    /// gvTimeCategory_RowUpdating
    /// </summary>
    /// <param name="sender">gvTimeCategory</param>
    /// <param name="e">gvTimeCategory_RowUpdating</param>
    protected void gvTimeCategory_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Stops when any page validator fails, leaving the row open for correction.
        if (!IsValid)
            return;
        // Saving a new row requires insert rights, and saving an existing row requires edit
        // rights.
        if ((PageMode == "Add" && !((IMasterPage)Master).HasInsertRights) || (PageMode != "Add" && !((IMasterPage)Master).HasEditRights))
        {
            e.Cancel = true;
            return;
        }
        clsTimeCategoryDAL objBDAL = new clsTimeCategoryDAL();
        clsTimeCategoryEAL objBEAL = new clsTimeCategoryEAL();

        objBEAL.Description = ((TextBox)gvTimeCategory.Rows[e.RowIndex].FindControl("txtDescription")).Text;
        objBEAL.CategoryCode = ((TextBox)gvTimeCategory.Rows[e.RowIndex].FindControl("txtCategoryCode")).Text;
        objBEAL.CategoryName = ((TextBox)gvTimeCategory.Rows[e.RowIndex].FindControl("txtCategoryName")).Text;
        objBEAL.ModifiedBy = SessionUtility.UserID;
        objBEAL.ModifiedDate = DateTime.Now;
        // Both the created and the modified fields are filled on either path; the DAL call decides
        // which of them it uses.
        objBEAL.CreatedBy = SessionUtility.UserID;
        objBEAL.CreatedDate = DateTime.Now;

        if (PageMode == "Add")
        {
            //To check duplication
            decimal retId = objBDAL.Insert(objBEAL);
            // A returned id of 0 is reported as a duplicate category. The mode stays "Add" and the
            // editor is not reset, so the user can correct the entry.
            if (retId == 0)
            {
                clsCommon.DisposeOf(objBEAL);
                clsCommon.DisposeOf(objBDAL);
                lblMessage.Text = "Category is already exist.";
                return;
            }
            // After a successful insert the grid switches to CategoryCode descending on page 1.
            gvTimeCategorySortExpression = "CategoryCode";
            gvTimeCategorySortDirection = clsEnum.SortDirectionType.Desc;
            ucPager.CurrentPageNumber = 1;
        }
        else
        {
            // The record id comes from the grid's DataKeys for the edited row, not from a visible
            // control.
            objBEAL.TimeCategoryId = TAClientCommon.clsCheckDBNull.ToDecimal(gvTimeCategory.DataKeys[e.RowIndex].Value);
            decimal retId = objBDAL.Update(objBEAL);
            // Update signals a duplicate the same way, by returning 0, and shows the same message
            // with the editor left open.
            if (retId == 0)
            {
                clsCommon.DisposeOf(objBEAL);
                clsCommon.DisposeOf(objBDAL);
                lblMessage.Text = "Category is already exist.";
                return;
            }
        }

        // The mode and edit index are reset only after a successful save, so the rebind closes the
        // editor.
        PageMode = string.Empty;
        gvTimeCategory.EditIndex = -1;
        clsCommon.DisposeOf(objBEAL);
        clsCommon.DisposeOf(objBDAL);
        BindTimeCategoryGrid();
    }

    /// <summary>
    /// gvTimeCategory_RowDeleting
    /// </summary>
    /// <param name="sender">gvTimeCategory</param>
    /// <param name="e">gvTimeCategory_RowDeleting</param>
    protected void gvTimeCategory_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Without delete rights the delete is cancelled before any data is touched.
        if (!((IMasterPage)Master).HasDeleteRights)
        {
            e.Cancel = true;
            return;
        }

        PageMode = string.Empty;
        gvTimeCategory.EditIndex = -1;
        clsTimeCategoryDAL objBDAL = new clsTimeCategoryDAL();
        clsTimeCategoryEAL objBEAL = new clsTimeCategoryEAL(TAClientCommon.clsCheckDBNull.ToDecimal(gvTimeCategory.DataKeys[e.RowIndex].Value));
        // If the delete throws, the exception message is shown in the label instead of the error
        // propagating; the grid is rebound either way.
        try
        {
            objBDAL.Delete(objBEAL);
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }

        clsCommon.DisposeOf(objBEAL);
        clsCommon.DisposeOf(objBDAL);
        BindTimeCategoryGrid();
        btnAddNew.Focus();
    }

    /// <summary>
    /// gvTimeCategory_RowDataBound
    /// </summary>
    /// <param name="sender">gvTimeCategory</param>
    /// <param name="e">gvTimeCategory_RowDataBound</param>
    protected void gvTimeCategory_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // When there are no rows and view rights are missing, the empty-data label explains why in
        // place of its normal text.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (false == ((IMasterPage)Master).HasViewRights)
            {
                Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
                lblNoRecordsFound.Text = "You do not have sufficient rights to view category records.";
            }
            return;
        }

        // The blank row added in Add mode is grid row 0 and has nothing to delete, so its delete
        // button is hidden. The early return also skips the confirm prompt and the rights-based
        // greying applied to real rows below.
        if (e.Row.RowType == DataControlRowType.DataRow && PageMode == "Add" && e.Row.RowIndex == 0)
        {
            ImageButton imgButtonDel = (ImageButton)e.Row.FindControl("ibDelete");
            imgButtonDel.Visible = false;

            TextBox txtCategoryCode = (TextBox)e.Row.FindControl("txtCategoryCode");
            txtCategoryCode.Focus();
            return;
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Confirm Delete
            ImageButton imgButtonDel = (ImageButton)e.Row.FindControl("ibDelete");
            // The browser confirm returning false cancels the postback, so RowDeleting runs only
            // after the user agrees.
            imgButtonDel.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to delete this record?')");
        }

        // Without edit rights, each row's edit button becomes a disabled image with an explanatory
        // tooltip; this step is skipped in Add mode.
        if (e.Row.RowType == DataControlRowType.DataRow && ((IMasterPage)Master).HasEditRights == false && PageMode != "Add")
        {
            ImageButton imgButtonEdit = (ImageButton)e.Row.FindControl("ibEdit");
            imgButtonEdit.ImageUrl = "~/Images/disable_edit.gif";
            imgButtonEdit.Enabled = false;
            imgButtonEdit.ToolTip = "You do not have sufficient rights to edit this record.";
            clsCommon.DisposeOf(imgButtonEdit);
        }
        // Delete buttons are disabled the same way when delete rights are missing, again only
        // outside Add mode.
        if (e.Row.RowType == DataControlRowType.DataRow && ((IMasterPage)Master).HasDeleteRights == false && PageMode != "Add")
        {
            ImageButton imgButtonDel = (ImageButton)e.Row.FindControl("ibDelete");
            imgButtonDel.ImageUrl = "~/Images/disable_delete.png";
            imgButtonDel.Enabled = false;
            imgButtonDel.ToolTip = "You do not have sufficient rights to delete this record.";
            clsCommon.DisposeOf(imgButtonDel);
        }
    }

    /// <summary>
    /// gvTimeCategory_Sorting
    /// </summary>
    /// <param name="sender">gvTimeCategory</param>
    /// <param name="e">gvTimeCategory_Sorting</param>
    protected void gvTimeCategory_Sorting(object sender, GridViewSortEventArgs e)
    {
        PageMode = string.Empty;
        gvTimeCategory.EditIndex = -1;
        // Clicking the current sort column again (compared case-insensitively) flips the
        // direction, while clicking a new column starts ascending. For example, from
        // TimeCategoryId Desc, clicking CategoryCode gives CategoryCode Asc, and clicking it again
        // gives Desc.
        if (string.Empty != gvTimeCategorySortExpression)
        {
            if (string.Compare(e.SortExpression, gvTimeCategorySortExpression, true) == 0)
            {
                gvTimeCategorySortDirection = (gvTimeCategorySortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvTimeCategorySortDirection = clsEnum.SortDirectionType.Asc;
            }
        }

        // The new column is stored only after the comparison, so the check above still sees the
        // previous column.
        gvTimeCategorySortExpression = e.SortExpression;
        BindTimeCategoryGrid();
    }

    /// <summary>
    /// ucPager_OnPageIndexChange
    /// </summary>
    /// <param name="sender">ucPager_OnPageIndexChange</param>
    /// <param name="e">PagerCommandEventArgs</param>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Changing page leaves Add or edit mode, so no editor opens on an unrelated row.
        PageMode = string.Empty;
        gvTimeCategory.EditIndex = -1;
        BindTimeCategoryGrid();
    }
    #endregion

    #endregion

    #region "Methods"

    /// <summary>
    /// SetPageAccessRights
    /// </summary>
    private void SetPageAccessRights()
    {
        // Only the Add button is adjusted here; grid buttons are handled per row in
        // gvTimeCategory_RowDataBound.
        if (!((IMasterPage)Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert category.";
        }
    }

    /// <summary>
    /// BindTimeCategoryGrid
    /// </summary>
    private void BindTimeCategoryGrid()
    {
        DataSet _ds = null;
        DataTable _dt = null;

        // Without view rights no query is made, and an empty table with the grid's columns is
        // bound instead.
        if (((IMasterPage)Master).HasViewRights)
        {
            clsTimeCategoryDAL objBDAL = new clsTimeCategoryDAL();
            clsTimeCategoryEAL objBEAL = new clsTimeCategoryEAL();

            objBEAL.CategoryName = txtSearchCategoryName.Text;
            objBEAL.CategoryCode = txtSearchCategoryCode.Text;

            // If the requested page comes back empty, this re-queries one page earlier, stopping
            // at page 1. For example, after deleting the only record on page 3, page 2 is fetched
            // and the pager moves there.
            while (true)
            {
                _ds = objBDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvTimeCategorySortExpression, gvTimeCategorySortDirection.ToString(), objBEAL);
                _dt = _ds.Tables[0];

                if (_dt.Rows.Count > 0 || ucPager.CurrentPageNumber <= 1) break;

                ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
            }

            clsCommon.DisposeOf(objBEAL);
            clsCommon.DisposeOf(objBDAL);

            // The blank row is placed at (page − 1) × page size; for example, page 2 with size 10
            // gives position 10. EditIndex 0 then opens the first grid row for editing.
            if (PageMode == "Add")
            {
                DataRow dr = _dt.NewRow();
                dr["CategoryCode"] = string.Empty;
                dr["CategoryName"] = string.Empty;
                dr["Description"] = string.Empty;
                _dt.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvTimeCategory.EditIndex = 0;
            }
            // The second result table holds the total record count in its first cell, and that
            // count drives the pager.
            ucPager.TotalRecordsCount = (TAClientCommon.clsCheckDBNull.ToInt(_ds.Tables[1].Rows[0][0]));

        }
        else
        {
            // Using the same column names as the query results keeps the grid's bound fields and
            // DataKeys resolvable.
            _dt = new DataTable();
            _dt.Columns.Add("TimeCategoryId");
            _dt.Columns.Add("CategoryCode");
            _dt.Columns.Add("CategoryName");
            _dt.Columns.Add("Description");
            if (PageMode == "Add")
            {
                DataRow dr = _dt.NewRow();
                dr["TimeCategoryId"] = 0;
                dr["CategoryCode"] = string.Empty;
                dr["CategoryName"] = string.Empty;
                dr["Description"] = string.Empty;
                _dt.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvTimeCategory.EditIndex = 0;
            }
            // The page and total are reset, so the pager shows a single empty page.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = (0);
        }
        // The table, page size and page number go to clsCommon.BindGridPaging, which binds
        // gvTimeCategory.
        clsCommon.BindGridPaging(_dt, ref gvTimeCategory, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(_ds);
    }
    #endregion
}
