/*
 * Shows one employee's patterns in two paged, sortable grids, scheduled and applied, for the date
 * range read from the request's Data query value, and lets users with delete rights remove rows
 * from either grid. Each grid keeps its own sort column and direction in ViewState and has its own
 * pager. Sorting, page changes and row deletes all end by calling that grid's bind method, which
 * queries clsSchedulePatternsDAL with the pager position, sort, employee ID and dates. The first
 * request binds both grids and fills the header labels. View and delete rights come from the
 * master page, which must implement IMasterPage.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using DAL;
using System.Data.SqlClient;
using TAClientCommon;

public partial class UserControl_ucEmployeePatterns : System.Web.UI.UserControl
{
    #region "Properties"

    /// <summary>
    /// Sort column for the scheduled grid, kept in ViewState across postbacks; an unset or empty
    /// value reads back as PatternName.
    /// </summary>
    public string gvScheduledSortExpression
    {
        get
        {
            return string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvScheduledSortExpression"])) ? "PatternName" : clsCheckDBNull.ToStr(ViewState["gvScheduledSortExpression"]);
        }
        set
        {
            ViewState["gvScheduledSortExpression"] = value;
        }
    }

    /// <summary>
    /// Falls back to Asc when nothing is stored; otherwise the stored boxed enum is cast back.
    /// </summary>
    public clsEnum.SortDirectionType gvScheduledSortDirection
    {
        get
        {
            return string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvScheduledSortDirection"])) ? clsEnum.SortDirectionType.Asc : (clsEnum.SortDirectionType)ViewState["gvScheduledSortDirection"];
        }
        set
        {
            ViewState["gvScheduledSortDirection"] = value;
        }
    }

    /// <summary>
    /// Sort column for the applied grid, stored under its own ViewState key so the two grids sort
    /// independently; defaults to PatternName.
    /// </summary>
    public string gvAppliedSortExpression
    {
        get
        {
            return string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvAppliedSortExpression"])) ? "PatternName" : clsCheckDBNull.ToStr(ViewState["gvAppliedSortExpression"]);
        }
        set
        {
            ViewState["gvAppliedSortExpression"] = value;
        }
    }

    /// <summary>
    /// Defaults to Asc when unset, like the scheduled grid's direction.
    /// </summary>
    public clsEnum.SortDirectionType gvAppliedSortDirection
    {
        get
        {
            return string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvAppliedSortDirection"])) ? clsEnum.SortDirectionType.Asc : (clsEnum.SortDirectionType)ViewState["gvAppliedSortDirection"];
        }
        set
        {
            ViewState["gvAppliedSortDirection"] = value;
        }
    }

    /// <summary>
    /// Parsed from the Data query value on every read, not cached; StartDate, EndDate, EmployeeID
    /// and EmployeeName all come from that same value through clsQueryString.
    /// </summary>
    public DateTime StartDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "StartDate"));
        }
    }

    public DateTime EndDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EndDate"));
        }
    }

    public decimal EmployeeID
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EmployeeID"));
        }
    }

    public string EmployeeName
    {
        get
        {
            return clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EmpName");
        }
    }

    #endregion
    #region "Page Events"

    /// <summary>
    /// Binding happens only on the first request; on postbacks the grids come back from ViewState,
    /// and the event handlers rebind them after changing sort, page or data.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindSchedulePatternGridForEmployee();
            BindApplyPatternGrid();
            lblFromDate.Text = clsCommon.GetDateString(StartDate);
            lblToDate.Text = clsCommon.GetDateString(EndDate);
            lblEmployeeName.Text = EmployeeName;
        }
    }

    #endregion

    /// <summary>
    /// Sets the active or inactive icon on each row and disables the delete button for users
    /// without delete rights. In the empty row it replaces the no-records text when the user lacks
    /// view rights, which is the case the bind method produces by binding a null data source.
    /// </summary>
    protected void gvScheduledPatterns_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Page.Master).HasViewRights)
                ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view records.";
        }
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Image img = (e.Row.FindControl("imgActive") as Image);
            if (clsCheckDBNull.ToBool(DataBinder.Eval(e.Row.DataItem, "IsActive")))
            {
                img.ImageUrl = "~/Images/ic_correct.gif";
                img.ToolTip = "Active";
            }
            else
            {
                img.ImageUrl = "~/Images/del.gif";
                img.ToolTip = "InActive";
            }
            if (!((IMasterPage)Page.Master).HasDeleteRights)
            {
                ImageButton ibtnDelete1 = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                ibtnDelete1.ImageUrl = "~/Images/disable_delete.png";
                ibtnDelete1.Enabled = false;
                ibtnDelete1.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibtnDelete1);
            }
        }
    }

    /// <summary>
    /// Clicking the current sort column again, compared case-insensitively, flips the direction,
    /// and any other column starts ascending; for example PatternName Asc clicked on PatternName
    /// becomes Desc, and then clicking another column sorts that column Asc.
    /// </summary>
    protected void gvScheduledPatterns_Sorting(object sender, GridViewSortEventArgs e)
    {
        if (string.Empty != gvScheduledSortExpression)
        {
            if (string.Compare(e.SortExpression, gvScheduledSortExpression, true) == 0)
            {
                gvScheduledSortDirection = (gvScheduledSortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvScheduledSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvScheduledSortExpression = e.SortExpression;
        BindSchedulePatternGridForEmployee();
    }

    /// <summary>
    /// The pager has already changed its page number, so rebinding is enough.
    /// </summary>
    public void ucPagerScheduled_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindSchedulePatternGridForEmployee();
    }

    /// <summary>
    /// Delete rights are checked here as well, not only through the disabled button. The DAL
    /// returns "0" for success, and any other string is shown as the message. The grid is rebound
    /// for every command, whatever its name.
    /// </summary>
    protected void gvScheduledPatterns_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "deleteItem" && ((IMasterPage)Page.Master).HasDeleteRights)
        {
            clsSchedulePatternsDAL objSchedulePatternDAL = new clsSchedulePatternsDAL();
            string strResult = objSchedulePatternDAL.SchedulePatterns_Delete(EmployeeID, clsCheckDBNull.ToDecimal(e.CommandArgument));
            if (strResult == "0")
            {
                lblMessage.Text = "Scheduled Pattern deleted successfully.";
                lblMessage.ForeColor = System.Drawing.Color.Green;
            }
            else
            {
                lblMessage.Text = strResult;
            }
        }
        BindSchedulePatternGridForEmployee();
    }

    private void BindSchedulePatternGridForEmployee()
    {
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsSchedulePatternsDAL objSchedulePatternDAL = new clsSchedulePatternsDAL();
            DataSet ds;
            DataTable dt;
            while (true)
            {
                // Table 0 holds the rows of the requested page, and table 1 holds a single cell
                // with the total row count for the pager.
                ds = objSchedulePatternDAL.ScheduledPatternSelectByEmployeeIDAndDateRange_PagingData(ucPagerScheduled.CurrentPageNumber, ucPagerScheduled.PageSize, gvScheduledSortExpression, gvScheduledSortDirection.ToString(), EmployeeID, StartDate, EndDate);
                dt = ds.Tables[0];
                // Steps back one page while the requested page is empty and above page 1; for
                // example, after deleting the only row on page 3 the loop queries page 2 and shows
                // that page.
                if (dt.Rows.Count == 0 && ucPagerScheduled.CurrentPageNumber > 1)
                {
                    ucPagerScheduled.CurrentPageNumber -= 1;
                }
                else
                    break;
            }
            ucPagerScheduled.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
            clsCommon.BindGridPaging(dt, ref gvScheduledPatterns, ucPagerScheduled.PageSize, ucPagerScheduled.CurrentPageNumber);
            clsCommon.DisposeOf(objSchedulePatternDAL);
        }
        else
        {
            // Without view rights the pager is reset and a null data source is bound, so the grid
            // renders its empty row with the rights message set in RowDataBound.
            ucPagerScheduled.CurrentPageNumber = 1;
            ucPagerScheduled.TotalRecordsCount = 0;
            gvScheduledPatterns.DataSource = null;
            gvScheduledPatterns.DataBind();
            gvScheduledPatterns.CellSpacing = 0;
        }
    }

    /// <summary>
    /// Same handling as the scheduled grid: an active icon per row, delete disabled without rights,
    /// and the rights message in the empty row.
    /// </summary>
    protected void gvAppliedPattern_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Page.Master).HasViewRights)
                ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view records.";
        }
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Image img = (e.Row.FindControl("imgActive") as Image);
            if (clsCheckDBNull.ToBool(DataBinder.Eval(e.Row.DataItem, "IsActive")))
            {
                img.ImageUrl = "~/Images/ic_correct.gif";
                img.ToolTip = "Active";
            }
            else
            {
                img.ImageUrl = "~/Images/del.gif";
                img.ToolTip = "InActive";
            }
            if (!((IMasterPage)Page.Master).HasDeleteRights)
            {
                ImageButton ibtnDelete1 = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                ibtnDelete1.ImageUrl = "~/Images/disable_delete.png";
                ibtnDelete1.Enabled = false;
                ibtnDelete1.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibtnDelete1);
            }
        }
    }

    /// <summary>
    /// Same toggle rule as the scheduled grid, applied to the applied grid's own ViewState keys.
    /// </summary>
    protected void gvAppliedPattern_Sorting(object sender, GridViewSortEventArgs e)
    {
        if (string.Empty != gvAppliedSortExpression)
        {
            if (string.Compare(e.SortExpression, gvAppliedSortExpression, true) == 0)
            {
                gvAppliedSortDirection = (gvAppliedSortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvAppliedSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvAppliedSortExpression = e.SortExpression;
        BindApplyPatternGrid();
    }

    public void ucPagerApplied_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindApplyPatternGrid();
    }

    /// <summary>
    /// Calls AppliedPatterns_Delete with the employee and the row's command argument. "0" means
    /// success and anything else is shown as the message; the grid is rebound afterwards in every
    /// case.
    /// </summary>
    protected void gvAppliedPattern_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "deleteItem" && ((IMasterPage)Page.Master).HasDeleteRights)
        {
            clsSchedulePatternsDAL objSchedulePatternDAL = new clsSchedulePatternsDAL();
            string strResult = objSchedulePatternDAL.AppliedPatterns_Delete(EmployeeID, clsCheckDBNull.ToDecimal(e.CommandArgument));
            if (strResult == "0")
            {
                lblMessage.Text = "Applied Pattern deleted successfully.";
                lblMessage.ForeColor = System.Drawing.Color.Green;
            }
            else
            {
                lblMessage.Text = strResult;
            }
        }
        BindApplyPatternGrid();
    }

    /// <summary>
    /// Mirror of the scheduled bind for applied patterns, using ucPagerApplied and the applied sort
    /// state. The loop steps back past empty pages above 1, table 1 supplies the total count, and
    /// without view rights an empty grid is bound.
    /// </summary>
    private void BindApplyPatternGrid()
    {
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsSchedulePatternsDAL objSchedulePatternDAL = new clsSchedulePatternsDAL();
            DataSet ds;
            DataTable dt;
            while (true)
            {
                ds = objSchedulePatternDAL.AppliedPatternsSelectByEmployeeIDAndDateRange_PagingData(ucPagerApplied.CurrentPageNumber, ucPagerApplied.PageSize, gvAppliedSortExpression, gvAppliedSortDirection.ToString(), EmployeeID, StartDate, EndDate);
                dt = ds.Tables[0];
                if (dt.Rows.Count == 0 && ucPagerApplied.CurrentPageNumber > 1)
                {
                    ucPagerApplied.CurrentPageNumber -= 1;
                }
                else
                    break;
            }
            ucPagerApplied.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
            clsCommon.BindGridPaging(dt, ref gvAppliedPattern, ucPagerApplied.PageSize, ucPagerApplied.CurrentPageNumber);
            clsCommon.DisposeOf(objSchedulePatternDAL);
        }
        else
        {
            ucPagerApplied.CurrentPageNumber = 1;
            ucPagerApplied.TotalRecordsCount = 0;
            gvAppliedPattern.DataSource = null;
            gvAppliedPattern.DataBind();
            gvAppliedPattern.CellSpacing = 0;
        }
    }
}
