/*
 * Manages designations in a GridView with search, sorting, paging and in-grid add, edit and
 * delete, each action checked against the rights the master page exposes through IMasterPage.
 * Every designation belongs to a department. A filter dropdown narrows the search, and each edit
 * row has a department dropdown that can be filled only after the grid is rebound. Handlers change
 * the ViewState-held sort state or PageMode and then call BindDesignationGrid, which pages data
 * through clsDesignationDAL.PagingData. PageMode "Add" makes the bind step put a blank edit row at
 * the top, and RowUpdating then calls Insert rather than Update.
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
using TAClientCommon;
using DAL;
using EAL;

public partial class UserControl_ucDesignation : System.Web.UI.UserControl
{
    #region Properties

    /// <summary>
    /// Column name sent to PagingData. When ViewState holds nothing it falls back to DesignationId,
    /// so the getter never returns an empty string.
    /// </summary>
    public string gvDesignationSortExpression
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvDesignationSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvDesignationSortExpression"]);
            else
                return "DesignationId";
        }
        set { ViewState["gvDesignationSortExpression"] = value; }
    }

    /// <summary>
    /// Direction sent to PagingData as its enum name. It defaults to Desc, so the first listing
    /// shows the highest DesignationId first.
    /// </summary>
    public clsEnum.SortDirectionType gvDesignationSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvDesignationSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvDesignationSortDirection"];
            else
                return clsEnum.SortDirectionType.Desc;
        }
        set { ViewState["gvDesignationSortDirection"] = value; }
    }

    /// <summary>
    /// Shared mode flag stored under strMode. It is "Add" while the blank insert row is on screen
    /// and empty otherwise, and it steers binding, row rendering, editing and saving.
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
        // Reset on every request, so an error or duplicate message lasts for one postback only.
        lblMessage.Text = string.Empty;
        SetPageAccessRights();
        if (!IsPostBack)
        {
            // Filling the search department list and clearing the mode happen only on the first
            // request, before the first bind.
            SetDefaults();
            BindDesignationGrid();
        }
    }

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Insert rights are re-checked here regardless of the button state set in
        // SetPageAccessRights. Without them nothing happens.
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            return;
        }
        PageMode = "Add";
        // Page 1 puts the blank row at (1 - 1) * PageSize = 0, the index BindDesignationGrid opens
        // for editing.
        ucPager.CurrentPageNumber = 1;
        BindDesignationGrid();

        // Rows[0] is the blank row just created by the bind. Its department dropdown is looked up
        // and filled only after binding, when the row's controls exist.
        DropDownList ddlDepartment = (DropDownList)gvDesignation.Rows[0].FindControl("ddlDepartment");
        ddlDepartment.Focus();
        clsCommon.FillDepartmentDropdown(ddlDepartment);
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        // Dropping the edit index makes the new search results render read-only.
        gvDesignation.EditIndex = -1;
        BindDesignationGrid();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvDesignation.EditIndex = -1;
        txtSearchDesignationName.Text = string.Empty;
        txtSearchDesignationCode.Text = string.Empty;
        ddlSearchDepartment.SelectedIndex = 0;
        BindDesignationGrid();
    }

    protected void gvDesignation_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            // Without edit rights the edit is cancelled and any add or edit row is closed.
            e.Cancel = true;
            PageMode = string.Empty;
            gvDesignation.EditIndex = -1;
            return;
        }
        if (PageMode == "Add")
        {
            // The blank Add row at index 0 shifts each record down by one, and the rebind below
            // removes it. For example, a click on displayed row 3 refers to the record that will
            // sit at index 2.
            e.NewEditIndex -= 1;
        }
        PageMode = string.Empty;
        gvDesignation.EditIndex = e.NewEditIndex;
        // The grid must be rebound with the new EditIndex before the edit row's dropdown can be
        // found and filled.
        BindDesignationGrid();

        DropDownList ddlDepartment = (DropDownList)gvDesignation.Rows[e.NewEditIndex].FindControl("ddlDepartment");
        clsCommon.FillDepartmentDropdown(ddlDepartment);
        // hdnDepartment carries the record's department id and preselects the matching item. The
        // list is filled first, otherwise no item could match.
        ddlDepartment.SelectedValue = ((HiddenField)gvDesignation.Rows[e.NewEditIndex].FindControl("hdnDepartment")).Value;

        if (gvDesignation.Rows.Count > 0)
        {
            ddlDepartment.Focus();
            // Uses the same script key as RowDataBound. ScriptManager keeps one script per type
            // and key per request, so the focus script is emitted once.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlDepartment.ClientID + "');", true);
        }
    }

    protected void gvDesignation_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        // Clearing both the mode and the edit index also discards the blank insert row on the next
        // bind.
        gvDesignation.EditIndex = -1;
        BindDesignationGrid();
    }

    protected void gvDesignation_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        //This IF condition handles the case when the user is in insert or edit mode and the
        //user control specific methods are executed again while the page is not valid,
        //which in turn throws a SQL Exception.
        if (!Page.IsValid)
        {
            return;
        }

        // Saving a blank Add row requires insert rights, and saving an existing row requires edit
        // rights.
        bool hasRights = (PageMode == "Add") ? ((IMasterPage)Page.Master).HasInsertRights : ((IMasterPage)Page.Master).HasEditRights;
        if (!hasRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvDesignation.EditIndex = -1;
            return;
        }

        clsDesignationDAL clsDesignationDAL = new clsDesignationDAL();
        clsDesignationEAL clsDesignationEAL = new clsDesignationEAL();

        // Code, name and department are read from the edit template controls of the row being
        // saved.
        clsDesignationEAL.DesignationCode = ((TextBox)gvDesignation.Rows[e.RowIndex].FindControl("txtDesignationCode")).Text;
        clsDesignationEAL.DesignationName = ((TextBox)gvDesignation.Rows[e.RowIndex].FindControl("txtDesignationName")).Text;
        // The department comes from the row's dropdown value, converted to decimal.
        clsDesignationEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(((DropDownList)gvDesignation.Rows[e.RowIndex].FindControl("ddlDepartment")).SelectedValue);
        // Both audit pairs are filled with the current user and time, since the same object goes
        // to Insert or Update.
        clsDesignationEAL.ModifiedBy = SessionUtility.UserID;
        clsDesignationEAL.ModifiedDate = System.DateTime.Now;
        clsDesignationEAL.CreatedBy = SessionUtility.UserID;
        clsDesignationEAL.CreatedDate = System.DateTime.Now;
        if (PageMode == "Add")
        {
            decimal DesignationId = clsDesignationDAL.Insert(clsDesignationEAL);
            // A returned id of 0 is treated as a duplicate within the same department. The method
            // returns without rebinding and leaves the mode unchanged, so the row stays open with
            // the user's input.
            if (DesignationId == 0)
            {
                clsCommon.DisposeOf((IDisposable)clsDesignationEAL);
                clsCommon.DisposeOf((IDisposable)clsDesignationDAL);

                lblMessage.Text = "Designation is already exist in same department.";
                return;
            }
            // After a successful insert the sort returns to DesignationId descending on page 1.
            gvDesignationSortExpression = "DesignationId";
            gvDesignationSortDirection = clsEnum.SortDirectionType.Desc;
            ucPager.CurrentPageNumber = 1;
        }
        else
        {
            // The id of the row being updated comes from the grid's DataKeys.
            clsDesignationEAL.DesignationId = clsCheckDBNull.ToDecimal(gvDesignation.DataKeys[e.RowIndex].Value);
            decimal DesignationId = clsDesignationDAL.Update(clsDesignationEAL);

            if (DesignationId == 0)
            {
                clsCommon.DisposeOf((IDisposable)clsDesignationEAL);
                clsCommon.DisposeOf((IDisposable)clsDesignationDAL);

                lblMessage.Text = "Designation is already exist in same department.";
                return;
            }
        }
        // Closing Add and edit mode before rebinding shows the saved values read-only.
        PageMode = string.Empty;
        gvDesignation.EditIndex = -1;
        clsCommon.DisposeOf((IDisposable)clsDesignationEAL);
        clsCommon.DisposeOf((IDisposable)clsDesignationDAL);
        
        BindDesignationGrid();
    }

    protected void gvDesignation_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvDesignation.EditIndex = -1;
            return;
        }
        PageMode = string.Empty;
        gvDesignation.EditIndex = -1;
        
        clsDesignationDAL clsDesignationDAL = new clsDesignationDAL();
        clsDesignationEAL clsDesignationEAL = new clsDesignationEAL(clsCheckDBNull.ToDecimal(gvDesignation.DataKeys[e.RowIndex].Value));

        try
        {
            // Any exception thrown by Delete is caught and shown in lblMessage rather than ending
            // the request. The grid is rebound afterwards in both cases.
            clsDesignationDAL.Delete(clsDesignationEAL);
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        clsCommon.DisposeOf((IDisposable)clsDesignationEAL);
        clsCommon.DisposeOf((IDisposable)clsDesignationDAL);
        BindDesignationGrid();
    }

    /// <summary>
    /// Event generated when the grid is rendered.
    /// This is used to Add or remove Edit /Delete hyperlink fields depending on Logged in user's Access Rights 
    /// </summary>
    protected void gvDesignation_RowDataBound(Object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            // An empty grid shown to a user without view rights gets a rights message instead of
            // the template's default text.
            if (!((IMasterPage)Page.Master).HasViewRights)
            {
                Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
                lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            }
        }
        else if (e.Row.RowType == DataControlRowType.DataRow)
        {

            // In Add mode row 0 is the blank insert row. Its delete button is hidden and its
            // department dropdown receives focus.
            if ((PageMode == "Add") && (e.Row.RowIndex == 0))
            {
                ((ImageButton)e.Row.FindControl("ibDelete")).Visible = false;

                DropDownList ddlDepartment = (DropDownList)e.Row.FindControl("ddlDepartment");
                ddlDepartment.Focus();
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlDepartment.ClientID + "');", true);
            }

            // In Add mode the edit and delete buttons are never disabled, even without the
            // matching rights.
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
            // prompt, and cancelling it stops the delete postback.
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
        }
    }

    /// <summary>
    /// Event generated when the column in the grid is clicked for sorting.
    /// </summary>
    protected void gvDesignation_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Any add or edit row is closed before the sort changes.
        PageMode = string.Empty;
        gvDesignation.EditIndex = -1;
        // Example: from the default DesignationId/Desc, clicking DesignationName sets Asc and a
        // second click flips it to Desc. Clicking DesignationId flips the stored Desc to Asc.
        if (string.Empty != gvDesignationSortExpression)
        {
            if (string.Compare(e.SortExpression, gvDesignationSortExpression, true) == 0) //If The new expression is same as old expression then set the DESC-ASC alternativaly
                gvDesignationSortDirection = (clsEnum.SortDirectionType)((gvDesignationSortDirection == clsEnum.SortDirectionType.Desc) ? clsEnum.SortDirectionType.Asc : clsEnum.SortDirectionType.Desc);
            else
                gvDesignationSortDirection = clsEnum.SortDirectionType.Asc;
        }
        //Set the new Expression
        gvDesignationSortExpression = e.SortExpression;


        BindDesignationGrid();
    }

    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Any add or edit row is closed, so the newly selected page binds read-only.
        PageMode = string.Empty;
        gvDesignation.EditIndex = -1;
        BindDesignationGrid();
    }

    #endregion Events

    #region User Defined Functions

    /// <summary>
    /// Sets the defaults in the page.
    /// </summary>
    public void SetDefaults()
    {
        // Fills the search department list. Its first entry means no filter, because
        // BindDesignationGrid uses the selection only when SelectedIndex is above 0.
        PageMode = string.Empty;
        clsCommon.FillFilterDepartmentDropdown(ddlSearchDepartment);
    }

    /// <summary>
    /// Function sets the page access rights.
    /// </summary>
    private void SetPageAccessRights()
    {
        // Only the Add button is switched here. Per-row edit and delete buttons are adjusted in
        // RowDataBound.
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert designation.";
        }
    }

    /// <summary>
    /// Function binds the GridView.
    /// </summary>
    private void BindDesignationGrid()
    {
        DataSet ds = null;
        DataTable dtblPageDetail = null;
        // A user without view rights gets an empty table and no query is made.
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsDesignationDAL clsDesignationDAL = new clsDesignationDAL();
            clsDesignationEAL clsDesignationEAL = new clsDesignationEAL();
            clsDesignationEAL.DesignationCode = txtSearchDesignationCode.Text;
            clsDesignationEAL.DesignationName = txtSearchDesignationName.Text;
            // Index 0 of the filter dropdown stands for all departments, so DepartmentIdRef is set
            // only for a real selection.
            if (ddlSearchDepartment.SelectedIndex > 0)
                clsDesignationEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlSearchDepartment.SelectedValue);
            clsDesignationEAL.UserIdRef = SessionUtility.UserID;
            // Walks back one page while the requested page is empty and past page 1. For example,
            // deleting the last record on page 4 makes it query page 3. The loop ends at page 1 or
            // at a page with rows.
            while (true)
            {
                ds = clsDesignationDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvDesignationSortExpression, gvDesignationSortDirection.ToString(), clsDesignationEAL);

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

            clsCommon.DisposeOf((IDisposable)clsDesignationEAL);
            clsCommon.DisposeOf((IDisposable)clsDesignationDAL);
            if ((PageMode == "Add"))
            {
                DataRow dr = dtblPageDetail.NewRow();
                dr["DesignationCode"] = string.Empty;
                dr["DesignationName"] = string.Empty;
                // The blank Add row starts with no department, shown as DBNull.
                dr["DepartmentIdRef"] = DBNull.Value;
                // The insertion point is (CurrentPageNumber - 1) * PageSize, which is 0 on page 1
                // where btnAddNew places the pager.
                dtblPageDetail.Rows.InsertAt(dr, ((ucPager.CurrentPageNumber - 1) * ucPager.PageSize));
                gvDesignation.EditIndex = 0;
            }
            // The total record count arrives in the first cell of the second result table and
            // sizes the pager.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
        }
        else
        {
            // The fallback table declares the columns the grid binds to, so it renders even
            // without data.
            dtblPageDetail = new DataTable();
            dtblPageDetail.Columns.Add("DesignationId");
            dtblPageDetail.Columns.Add("DesignationCode");
            dtblPageDetail.Columns.Add("DesignationName");
            dtblPageDetail.Columns.Add("DepartmentIdRef");
            if (PageMode == "Add")
            {
                DataRow dr = dtblPageDetail.NewRow();
                // In this branch the blank row gets id 0 and an empty department string rather
                // than DBNull.
                dr["DesignationId"] = 0;
                dr["DesignationCode"] = string.Empty;
                dr["DesignationName"] = string.Empty;
                dr["DepartmentIdRef"] = string.Empty;
                dtblPageDetail.Rows.InsertAt(dr, ((ucPager.CurrentPageNumber - 1) * ucPager.PageSize));
                gvDesignation.EditIndex = 0;
            }
            // With nothing listed, the pager is pinned to page 1 with a zero total.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }
        // The shared helper binds the table and receives the page size and the current page
        // number.
        clsCommon.BindGridPaging(dtblPageDetail, ref gvDesignation, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf((IDisposable)ds);
    }

    #endregion User Defined Functions
    
}
