/*
 * Lists payroll calendars in a paged, sortable grid filtered by code and name, with inline add,
 * edit and delete of code, name, calendar type and start and end dates. Rights come from the
 * master page, which is asked to load them on the first request; the Add button and each row's
 * edit and delete buttons are set to match. Sort state and PageMode are kept in ViewState.
 * Handlers reset the mode and EditIndex before calling BindPayrollCalendarGrid, which in "Add"
 * mode prepends a blank editable row that gvPayrollCalendar_RowUpdating saves as an insert.
 * Calendar types are shown and chosen through clsEnum.PayrollCalendarType, with underscores in its
 * names shown as spaces.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using DAL;
using EAL;
using TAClientCommon;

public partial class UserControl_ucPayrollCalendar : System.Web.UI.UserControl
{
    #region Properties

    /// <summary>
    /// Defaults to "PayrollCalendarId" when ViewState holds nothing, which gives the initial id
    /// order.
    /// </summary>
    public string gvPayrollCalendarSortExpression
    {
        get
        {
            if (!String.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvPayrollCalendarSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvPayrollCalendarSortExpression"]);
            else
                return "PayrollCalendarId";
        }

        set
        {
            ViewState["gvPayrollCalendarSortExpression"] = value;
        }
    }

    /// <summary>
    /// Defaults to Desc when unset; PagingData receives its enum name.
    /// </summary>
    public clsEnum.SortDirectionType gvPayrollCalendarSortDirection
    {
        get
        {
            if (!String.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvPayrollCalendarSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvPayrollCalendarSortDirection"];
            else
                return clsEnum.SortDirectionType.Desc;
        }

        set
        {
            ViewState["gvPayrollCalendarSortDirection"] = value;
        }
    }

    /// <summary>
    /// Holds "Add" while the blank insert row is on screen, and is empty otherwise. Binding, row
    /// setup and saving read it to tell an insert from an edit.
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
        Page.Title = "Payroll Calendar";

        // The master's SetUserRights and the Add button's state are applied only on the first
        // request. The button's Enabled and ToolTip values are then kept in ViewState on later
        // postbacks.
        if (!IsPostBack)
        {
            ((IMasterPage)this.Page.Master).SetUserRights();
            SetPageAccessRights();
            PageMode = string.Empty;
            BindPayrollCalendarGrid();
            txtSearchPayrollCalendarCode.Focus();
        }
    }
    #endregion

    #region Button Events

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // Insert rights are checked on the server as well, on top of the button being disabled.
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            return;
        }

        PageMode = "Add";
        // Page 1 puts the blank row at index 0, which is why row 0's code box is focused below.
        ucPager.CurrentPageNumber = 1;
        BindPayrollCalendarGrid();
        TextBox txtPayrollCalendarCode = (TextBox)gvPayrollCalendar.Rows[0].FindControl("txtPayrollCalendarCode");
        if (gvPayrollCalendar.Rows.Count > 0)
        {
            txtPayrollCalendarCode.Focus();
        }
        
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        BindPayrollCalendarGrid();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        txtSearchPayrollCalendarName.Text = string.Empty;
        txtSearchPayrollCalendarCode.Text = string.Empty;
        BindPayrollCalendarGrid();
    }
    #endregion

    #region Grid View Events

    protected void gvPayrollCalendar_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Without edit rights the edit is cancelled and any pending add or edit is dropped.
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvPayrollCalendar.EditIndex = -1;
            return;
        }
        // The blank Add row at index 0 disappears once PageMode is cleared and the grid rebound,
        // so the record clicked at index n sits at index n - 1 afterwards. For example, index 5
        // becomes 4.
        if (PageMode == "Add")
            e.NewEditIndex = e.NewEditIndex - 1;
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = e.NewEditIndex;
        BindPayrollCalendarGrid();
        // Looked up after the rebind, since the edit template only exists once the grid is bound
        // with the new EditIndex.
        TextBox txtPayrollCalendarCode = (TextBox)gvPayrollCalendar.Rows[e.NewEditIndex].FindControl("txtPayrollCalendarCode");
        if (gvPayrollCalendar.Rows.Count > 0)
        {
            txtPayrollCalendarCode.Focus();
        } 
       
    }

    protected void gvPayrollCalendar_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        BindPayrollCalendarGrid();
    }

    /// <summary>
    /// Saves either the blank Add row or the row being edited, after the validators pass and the
    /// matching right is confirmed.
    /// </summary>
    protected void gvPayrollCalendar_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!Page.IsValid)
        {
            return;
        }
        // The required right depends on the mode: insert rights for the Add row, edit rights for
        // an existing row. Without it the update is cancelled and nothing is saved.
        if (PageMode == "Add" ? !((IMasterPage)Page.Master).HasInsertRights : !((IMasterPage)Page.Master).HasEditRights)
        {
            e.Cancel = true;
            return;
        }
        clsPayrollCalendarDAL PayrollCalendarDAL = new clsPayrollCalendarDAL();
        clsPayrollCalendarEAL PayrollCalendarEAL = new clsPayrollCalendarEAL();
        PayrollCalendarEAL.PayrollCalendarCode = ((TextBox)gvPayrollCalendar.Rows[e.RowIndex].FindControl("txtPayrollCalendarCode")).Text;
        PayrollCalendarEAL.PayrollCalendarName = ((TextBox)gvPayrollCalendar.Rows[e.RowIndex].FindControl("txtPayrollCalendarName")).Text;
        // The dropdown's value is the integer of the selected PayrollCalendarType, as filled by
        // FilPayrollCalendarType.
        PayrollCalendarEAL.PayrollCalendarType = clsCheckDBNull.ToDecimal(((DropDownList)gvPayrollCalendar.Rows[e.RowIndex].FindControl("ddlPayrollCalendarType")).SelectedValue);
        // The date text is converted with clsCommon.ToFormatedDate before saving.
        PayrollCalendarEAL.StartDate = clsCommon.ToFormatedDate(((TextBox)gvPayrollCalendar.Rows[e.RowIndex].FindControl("txtStartDate")).Text);
        PayrollCalendarEAL.EndDate = clsCommon.ToFormatedDate(((TextBox)gvPayrollCalendar.Rows[e.RowIndex].FindControl("txtEndDate")).Text);
        
        // Creation fields are filled only for inserts, and modification fields only for updates.
        if (PageMode == "Add")
        {
            PayrollCalendarEAL.CreatedBy = SessionUtility.UserID;
            PayrollCalendarEAL.CreatedDate = DateTime.Now;
            // On a zero result the method returns before PageMode and EditIndex are cleared, so
            // the row stays open with the typed values.
            decimal intResult = (decimal)PayrollCalendarDAL.Insert(PayrollCalendarEAL);
            if (intResult == 0)//Condition checking for dublicate entry
            {
                clsCommon.DisposeOf(PayrollCalendarEAL);
                clsCommon.DisposeOf(PayrollCalendarDAL);
                lblMessage.Text = "Payroll calendar is already exist.";
                return;
            }
            else
            {
                // After an insert the grid goes back to id-descending order, on page 1.
                gvPayrollCalendarSortExpression = "PayrollCalendarId";
                gvPayrollCalendarSortDirection = clsEnum.SortDirectionType.Desc;
                ucPager.CurrentPageNumber = 1;
            }
        }
        else
        {
            // The record id comes from the row's data key. No blank row is present when updating,
            // so row indexes match DataKeys.
            PayrollCalendarEAL.PayrollCalendarId = clsCheckDBNull.ToDecimal(gvPayrollCalendar.DataKeys[e.RowIndex].Value);
            PayrollCalendarEAL.ModifiedBy = SessionUtility.UserID;
            PayrollCalendarEAL.ModifiedDate = DateTime.Now;
            // A zero result from Update is handled the same way, keeping the edited row open with
            // a message.
            decimal intResult = (decimal)PayrollCalendarDAL.Update(PayrollCalendarEAL);
            if (intResult == 0)//Condition checking for dublicate entry
            {
                clsCommon.DisposeOf(PayrollCalendarEAL);
                clsCommon.DisposeOf(PayrollCalendarDAL);
                lblMessage.Text = "Payroll calendar is already exist.";
                return;
            }
        }
        // Reached only after a successful save. Leaving Add or edit mode and rebinding shows the
        // stored values.
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        clsCommon.DisposeOf(PayrollCalendarEAL);
        clsCommon.DisposeOf(PayrollCalendarDAL);
        BindPayrollCalendarGrid();
    }

    protected void gvPayrollCalendar_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Without delete rights the delete is cancelled and any pending add or edit is dropped.
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvPayrollCalendar.EditIndex = -1;
            return;
        }
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        clsPayrollCalendarDAL PayrollCalendarDAL = new clsPayrollCalendarDAL();

        try
        {
            // Only the id from the row's data key is passed. A failure is shown in lblMessage, and
            // the grid is rebound either way; it steps back a page if the last record on the last
            // page was removed.
            PayrollCalendarDAL.Delete(clsCheckDBNull.ToDecimal(gvPayrollCalendar.DataKeys[e.RowIndex].Value));
        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        clsCommon.DisposeOf(PayrollCalendarDAL);
        BindPayrollCalendarGrid();
    }

    protected void gvPayrollCalendar_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // With no view rights the grid binds an empty table, so the empty-data template shows this
        // message instead.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow && !((IMasterPage)Page.Master).HasViewRights)
        {
            Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
            lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            return;
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Row 0 in Add mode is the blank insert row, so its delete button is hidden; every
            // other row gets a delete confirm.
            if (PageMode == "Add" && e.Row.RowIndex == 0)
            {
                ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                ibDelete.Visible = false;
                TextBox txtStartDate = (TextBox)e.Row.FindControl("txtStartDate");
                TextBox txtEndDate = (TextBox)e.Row.FindControl("txtEndDate");
                // The dates are locked with the HTML readonly attribute rather than the
                // TextBox.ReadOnly property. The browser blocks typing, but the server still
                // accepts the posted values.
                txtStartDate.Attributes.Add("readOnly", "true");
                txtEndDate.Attributes.Add("readOnly", "true");
                TextBox txtPayrollCalendarCode = (TextBox)e.Row.FindControl("txtPayrollCalendarCode");
                txtPayrollCalendarCode.Focus();
                
            }
            else
            {
                ((ImageButton)e.Row.FindControl("ibDelete")).Attributes.Add("onclick", "javascript:return " + "confirm('Are you sure you want to delete this record?')");
            }

            // In Add mode these rights-based changes are skipped for every row.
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

            // RowState is a flags value, so an edited alternating row reads "Alternate, Edit".
            // Matching the text "Edit" covers both normal and alternating rows. In Add mode the
            // blank row is also in edit state, since EditIndex is 0, so it passes through here
            // too.
            if (e.Row.RowState.ToString().Contains("Edit"))
            {
                DropDownList ddlPayrollCalendarType = (DropDownList)e.Row.FindControl("ddlPayrollCalendarType");
                // The list is filled for each edit row at bind time, before the stored value is
                // selected.
                FilPayrollCalendarType(ddlPayrollCalendarType);
                // Selects the stored type. For the blank Add row the value is DBNull, whose text
                // is empty, so the "Select Type" placeholder is selected.
                ddlPayrollCalendarType.SelectedValue = DataBinder.Eval(e.Row.DataItem, "PayrollCalendarType").ToString();
                TextBox txtStartDate = (TextBox)e.Row.FindControl("txtStartDate");
                TextBox txtEndDate = (TextBox)e.Row.FindControl("txtEndDate");
                txtStartDate.Attributes.Add("readOnly", "true");
                txtEndDate.Attributes.Add("readOnly", "true");
            }
            else
            {
                // Read-only rows show the enum name for the stored number, with underscores turned
                // into spaces; a name such as A_B is shown as A B.
                Label lblPayrollCalendarType = (Label)e.Row.FindControl("lblPayrollCalendarType");
                lblPayrollCalendarType.Text = ((clsEnum.PayrollCalendarType)Enum.Parse((typeof(clsEnum.PayrollCalendarType)), DataBinder.Eval(e.Row.DataItem, "PayrollCalendarType").ToString())).ToString().Replace("_", " ");
                
            }
        }
    }

    /// <summary>
    /// Clicking the current sort column flips the direction, and another column starts at Asc; the
    /// comparison ignores case. Example: from PayrollCalendarId Desc, clicking StartDate gives
    /// StartDate Asc, then StartDate Desc.
    /// </summary>
    protected void gvPayrollCalendar_Sorting(object sender, GridViewSortEventArgs e)
    {
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        if (string.Empty != gvPayrollCalendarSortExpression)
        {
            if (string.Compare(e.SortExpression, this.gvPayrollCalendarSortExpression, true) == 0)
            {
                gvPayrollCalendarSortDirection = gvPayrollCalendarSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvPayrollCalendarSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvPayrollCalendarSortExpression = e.SortExpression;
        this.BindPayrollCalendarGrid();
    }
    #endregion

    #region Pager Method

    /// <summary>
    /// Changing page drops any pending add or edit.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        PageMode = string.Empty;
        gvPayrollCalendar.EditIndex = -1;
        this.BindPayrollCalendarGrid();
    }

    #endregion

    #region Methods

    /// <summary>
    /// Adds an empty-valued "Select Type" item, then one item per enum value, with the name
    /// (underscores as spaces) as text and the integer as value. Stored types must be among those
    /// integers, because setting SelectedValue to a value missing from the list throws.
    /// </summary>
    private void FilPayrollCalendarType(DropDownList ddlPayrollCalendarType)
    {
        ddlPayrollCalendarType.Items.Add(new ListItem("Select Type", string.Empty));
        foreach (var val in Enum.GetValues(typeof(clsEnum.PayrollCalendarType)))
        {
            ddlPayrollCalendarType.Items.Add(new ListItem(val.ToString().Replace("_", " "), Convert.ToInt32(val).ToString()));
        }
    }
    
    /// <summary>
    /// Only the Add button is set here; the row buttons are handled in
    /// gvPayrollCalendar_RowDataBound.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)this.Page.Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert payroll calender.";
        }

    }

    /// <summary>
    /// Builds the grid's data source. Users with view rights get a page from the database; others
    /// get an empty table with the grid's columns. In Add mode the blank row is prepended either
    /// way.
    /// </summary>
    private void BindPayrollCalendarGrid()
    {
        DataSet dsPayrollCalendar = null;
        DataTable dtPayrollCalendar;

        if (((IMasterPage)this.Page.Master).HasViewRights)
        {
            clsPayrollCalendarDAL objPayrollCalendarDAL = new clsPayrollCalendarDAL();
            clsPayrollCalendarEAL objPayrollCalendarEAL = new clsPayrollCalendarEAL();
            objPayrollCalendarEAL.PayrollCalendarCode = txtSearchPayrollCalendarCode.Text;
            objPayrollCalendarEAL.PayrollCalendarName = txtSearchPayrollCalendarName.Text;
            // Steps back one page at a time while the requested page is empty, stopping at page 1.
            // With 20 records and PageSize 10, a request for page 3 falls back to page 2.
            while (true)
            {
                dsPayrollCalendar = objPayrollCalendarDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvPayrollCalendarSortExpression, gvPayrollCalendarSortDirection.ToString(), objPayrollCalendarEAL);
                dtPayrollCalendar = dsPayrollCalendar.Tables[0];
                if (dtPayrollCalendar.Rows.Count > 0 || ucPager.CurrentPageNumber <= 1)
                    break;
                ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
            }
            clsCommon.DisposeOf(objPayrollCalendarEAL);
            clsCommon.DisposeOf(objPayrollCalendarDAL);
            if (PageMode == "Add")
            {
                DataRow dr = dtPayrollCalendar.NewRow();
                dr["PayrollCalendarCode"] = string.Empty;
                dr["PayrollCalendarName"] = string.Empty;
                // The type and dates of the blank row are DBNull, so they show empty and the type
                // dropdown lands on its placeholder.
                dr["PayrollCalendarType"] = DBNull.Value;
                dr["StartDate"] = DBNull.Value;
                dr["EndDate"] = DBNull.Value;
                
                // The blank row goes at offset (CurrentPageNumber - 1) * PageSize. On page 1 that
                // is 0, which matches EditIndex 0.
                dtPayrollCalendar.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvPayrollCalendar.EditIndex = 0;
            }
            // The first cell of the second result table is the total record count used by the
            // pager.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(dsPayrollCalendar.Tables[1].Rows[0][0]);

        }
        else
        {
            // Without view rights, an empty table with the same six columns lets the grid bind and
            // still show the Add row.
            dtPayrollCalendar = new DataTable();
            dtPayrollCalendar.Columns.Add("PayrollCalendarId");
            dtPayrollCalendar.Columns.Add("PayrollCalendarCode");
            dtPayrollCalendar.Columns.Add("PayrollCalendarName");
            dtPayrollCalendar.Columns.Add("PayrollCalendarType");
            dtPayrollCalendar.Columns.Add("StartDate");
            dtPayrollCalendar.Columns.Add("EndDate");

            if (PageMode == "Add")
            {
                DataRow dr = dtPayrollCalendar.NewRow();
                dr["PayrollCalendarCode"] = string.Empty;
                dr["PayrollCalendarName"] = string.Empty;
                dr["PayrollCalendarType"] = DBNull.Value;
                dr["StartDate"] = DBNull.Value;
                dr["EndDate"] = DBNull.Value;
                dtPayrollCalendar.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvPayrollCalendar.EditIndex = 0;
            }
            // When nothing can be viewed, the pager is held at page 1 with zero records.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }
        // The table is bound through clsCommon.BindGridPaging together with the page size and page
        // number.
        clsCommon.BindGridPaging(dtPayrollCalendar, ref gvPayrollCalendar, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(dsPayrollCalendar);
    }
    #endregion
}
