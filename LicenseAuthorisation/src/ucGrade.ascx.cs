/*
 * Maintains the list of grades in an inline-editing grid with search by code and name, sorting,
 * paging, add, edit and delete, each gated by rights from an IMasterPage master. PageMode in
 * ViewState records whether a blank row for a new grade is being shown. BindGradeGrid queries one
 * page through clsGradeDAL and, in Add mode, inserts that blank row at the top in edit mode. Most
 * handlers clear PageMode and the edit index before rebinding, which drops any pending add or
 * edit, and RowUpdating inserts or updates depending on PageMode.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DAL;
using EAL;
using System.Data.SqlClient;
using TAClientCommon;

public partial class UserControl_ucGrade : System.Web.UI.UserControl
{

    #region "Properties"

    /// <summary>
    /// Sort column kept in ViewState; an unset value reads back as GradeId.
    /// </summary>
    public string gvGradeSortExpression
    {
        get
        {
            return (string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvGradeSortExpression"])) ? "GradeId" : clsCheckDBNull.ToStr(ViewState["gvGradeSortExpression"]));
        }
        set
        {
            ViewState["gvGradeSortExpression"] = value;
        }
    }

    /// <summary>
    /// Defaults to Desc, so together with GradeId the default order is GradeId descending.
    /// </summary>
    public clsEnum.SortDirectionType gvGradeSortDirection
    {
        get
        {
            return (string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvGradeSortDirection"])) ? clsEnum.SortDirectionType.Desc : (clsEnum.SortDirectionType)ViewState["gvGradeSortDirection"]);
        }
        set
        {
            ViewState["gvGradeSortDirection"] = value;
        }
    }

    /// <summary>
    /// Holds "Add" while the blank new row is shown and is empty otherwise; it stays null until the
    /// first request sets it.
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

    #region "Page Events"

    /// <summary>
    /// The message label is cleared on every request, so a message lasts for one response only;
    /// insert rights are applied to the Add button on every request as well.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        SetPageAccessRights();
        if (!IsPostBack)
        {
            PageMode = string.Empty;
            BindGradeGrid();
            txtSearchGradeCode.Focus();
        }
    }

    #endregion

    #region "Control Events"

    /// <summary>
    /// Add mode always starts on page 1, which makes the blank row's insert offset in BindGradeGrid
    /// zero.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasInsertRights)
            return;
        PageMode = "Add";
        ucPager.CurrentPageNumber = 1;
        BindGradeGrid();
    }

    /// <summary>
    /// The search text is read inside BindGradeGrid, so rebinding is what applies the filter; any
    /// open edit is dropped first.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        BindGradeGrid();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        txtSearchGradeName.Text = string.Empty;
        txtSearchGradeCode.Text = string.Empty;
        BindGradeGrid();
    }

    #endregion

    #region GridEvents
    /// <summary>
    /// In Add mode the blank row sits at index 0 and pushes the data rows down by one. The rebind
    /// below drops that row, so the index is shifted back; for example, clicking edit on the row
    /// shown at index 3 edits the grade that sits at index 2 after rebinding.
    /// </summary>
    protected void gvGrade_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvGrade.EditIndex = -1;
            return;
        }

        if (PageMode == "Add")
            e.NewEditIndex = e.NewEditIndex - 1;
        PageMode = string.Empty;
        gvGrade.EditIndex = e.NewEditIndex;

        BindGradeGrid();

        // Focus goes to the code textbox of the row now in edit mode, both server-side and through
        // the page's SetControlFocus script, which receives the textbox's client ID.
        TextBox txtID = (TextBox)gvGrade.Rows[e.NewEditIndex].FindControl("txtGradeCode");
        if (gvGrade.Rows.Count > 0)
        {
            txtID.Focus();
            ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtID.ClientID + "');", true);
        }
    }

    protected void gvGrade_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        BindGradeGrid();
    }

    /// <summary>
    /// Runs only when the page validators pass. Add mode inserts; otherwise the grade ID comes from
    /// the row's data key and the row is updated. A result of 0 from either call is reported as an
    /// existing grade, and the method returns before clearing the edit state, so the row stays open
    /// for correction.
    /// </summary>
    protected void gvGrade_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!Page.IsValid)
            return;
        clsGradeDAL objGradeDAL = new clsGradeDAL();
        clsGradeEAL objGradeEAL = new clsGradeEAL();
        objGradeEAL.GradeCode = ((TextBox)gvGrade.Rows[e.RowIndex].FindControl("txtGradeCode")).Text;
        objGradeEAL.GradeName = ((TextBox)gvGrade.Rows[e.RowIndex].FindControl("txtGradeName")).Text;
        objGradeEAL.ModifiedBy = SessionUtility.UserID;
        objGradeEAL.ModifiedDate = DateTime.Now;
        objGradeEAL.CreatedBy = SessionUtility.UserID;
        objGradeEAL.CreatedDate = DateTime.Now;

        if (PageMode == "Add")
        {
            decimal i = objGradeDAL.Insert(objGradeEAL);
            if (i == 0)
            {
                clsCommon.DisposeOf(objGradeEAL);
                clsCommon.DisposeOf(objGradeDAL);
                lblMessage.Text = "Grade is already exist.";
                return;
            }

            // After a successful insert the grid returns to its default order, GradeId descending,
            // on page 1.
            gvGradeSortExpression = "GradeId";
            gvGradeSortDirection = clsEnum.SortDirectionType.Desc;
            ucPager.CurrentPageNumber = 1;
        }
        else
        {
            objGradeEAL.GradeId = clsCheckDBNull.ToDecimal(gvGrade.DataKeys[e.RowIndex].Value);
            decimal i = objGradeDAL.Update(objGradeEAL);
            if (i == 0)
            {
                clsCommon.DisposeOf(objGradeEAL);
                clsCommon.DisposeOf(objGradeDAL);
                lblMessage.Text = "Grade is already exist.";
                return;
            }
        }

        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        clsCommon.DisposeOf(objGradeEAL);
        clsCommon.DisposeOf(objGradeDAL);
        BindGradeGrid();
    }

    /// <summary>
    /// Any exception from Delete is shown in the message label instead of propagating, and the grid
    /// is rebound either way.
    /// </summary>
    protected void gvGrade_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            e.Cancel = true;
            PageMode = string.Empty;
            gvGrade.EditIndex = -1;
            return;
        }

        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        clsGradeDAL objGradeDAL = new clsGradeDAL();
        clsGradeEAL objGradeEAL = new clsGradeEAL(clsCheckDBNull.ToDecimal(gvGrade.DataKeys[e.RowIndex].Value));
        try
        {
            objGradeDAL.Delete(objGradeEAL);

        }
        catch (Exception ex)
        {
            lblMessage.Text = ex.Message;
        }
        clsCommon.DisposeOf(objGradeEAL);
        clsCommon.DisposeOf(objGradeDAL);
        BindGradeGrid();
    }

    /// <summary>
    /// In Add mode row 0 is the blank new row, so its delete button is hidden and focus goes to its
    /// code box. Outside Add mode, edit and delete are disabled for users without those rights.
    /// Otherwise the delete button gets a browser confirm prompt.
    /// </summary>
    protected void gvGrade_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Page.Master).HasViewRights)
                ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view records.";
        }
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (PageMode == "Add")
            {
                if (e.Row.RowIndex == 0)
                {
                    ImageButton ibtnDelete1 = (ImageButton)e.Row.FindControl("ibDelete");
                    ibtnDelete1.Visible = false;
                    TextBox txtID1 = (TextBox)e.Row.FindControl("txtGradeCode");
                    txtID1.Focus();
                    ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtID1.ClientID + "');", true);
                }
            }

            if (!((IMasterPage)Page.Master).HasEditRights && PageMode != "Add")
            {
                ImageButton ibtnEdit1 = (ImageButton)e.Row.FindControl("ibEdit");
                ibtnEdit1.ImageUrl = "~/Images/disable_edit.gif";
                ibtnEdit1.Enabled = false;
                ibtnEdit1.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf(ibtnEdit1);
            }
            if (!((IMasterPage)Page.Master).HasDeleteRights && PageMode != "Add")
            {
                ImageButton ibtnDelete1 = (ImageButton)e.Row.FindControl("ibDelete");
                ibtnDelete1.ImageUrl = "~/Images/disable_delete.png";
                ibtnDelete1.Enabled = false;
                ibtnDelete1.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibtnDelete1);
            }
            else
            {
                ImageButton ibtnDelete1 = (ImageButton)e.Row.FindControl("ibDelete");
                ibtnDelete1.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to delete this record?')");
            }
        }

    }

    /// <summary>
    /// Drops any open add or edit, then flips the direction when the same column is clicked again,
    /// compared case-insensitively, and starts ascending for a new column.
    /// </summary>
    protected void gvGrade_Sorting(object sender, GridViewSortEventArgs e)
    {
        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        if (string.Empty != gvGradeSortExpression)
        {
            if (string.Compare(e.SortExpression, gvGradeSortExpression, true) == 0)
            {
                gvGradeSortDirection = (gvGradeSortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvGradeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvGradeSortExpression = e.SortExpression;
        BindGradeGrid();
    }

    /// <summary>
    /// Paging also clears Add mode, so the blank row never appears on a page other than 1.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        PageMode = string.Empty;
        gvGrade.EditIndex = -1;
        BindGradeGrid();
    }

    #endregion

    #region "Functions"

    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert grade.";
        }
    }

    /// <summary>
    /// With view rights it queries the current page, filtered by the search boxes and the session
    /// user; table 0 holds the page's rows and table 1 the total count. Without view rights it
    /// builds an empty table with the grid's three columns, so Add mode can still show its blank
    /// row.
    /// </summary>
    private void BindGradeGrid()
    {
        DataSet ds = null;
        DataTable dt = null;
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsGradeDAL objGradeDAL = new clsGradeDAL();
            clsGradeEAL objGradeEAL = new clsGradeEAL();
            objGradeEAL.GradeCode = txtSearchGradeCode.Text;
            objGradeEAL.GradeName = txtSearchGradeName.Text;
            objGradeEAL.UserIdRef = SessionUtility.UserID;
            while (true)
            {
                ds = objGradeDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvGradeSortExpression, gvGradeSortDirection.ToString(), objGradeEAL);
                dt = ds.Tables[0];
                // Steps back while the page is empty and above 1; for example, after deleting the
                // last grade on page 4 the grid shows page 3.
                if (dt.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber -= 1;
                }
                else
                    break;
            }
            clsCommon.DisposeOf(objGradeEAL);
            clsCommon.DisposeOf(objGradeDAL);
            if (PageMode == "Add")
            {
                DataRow dr = dt.NewRow();
                dr["GradeCode"] = string.Empty;
                dr["GradeName"] = string.Empty;
                // The offset is (page - 1) * page size. Add mode runs on page 1, so with a page
                // size of 10 the offset is (1 - 1) * 10 = 0, the blank row goes first, and it
                // matches EditIndex 0.
                dt.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvGrade.EditIndex = 0;
            }
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);

        }
        else
        {
            dt = new DataTable();
            dt.Columns.Add("GradeId");
            dt.Columns.Add("GradeCode");
            dt.Columns.Add("GradeName");
            if (PageMode == "Add")
            {
                DataRow dr = dt.NewRow();
                dr["GradeId"] = 0;
                dr["GradeCode"] = string.Empty;
                dr["GradeName"] = string.Empty;
                dt.Rows.InsertAt(dr, (ucPager.CurrentPageNumber - 1) * ucPager.PageSize);
                gvGrade.EditIndex = 0;
            }
            // The pager is reset because no stored rows are shown.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }

        clsCommon.BindGridPaging(dt, ref gvGrade, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(ds);
    }
    #endregion
}
