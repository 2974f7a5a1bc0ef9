/*
 * Shows a read-only, paged and sortable list of schedule patterns for the date range taken from
 * the "Data" query-string value. Sort column and direction persist in ViewState, and the sort and
 * pager handlers both rebind through BindSchedulePatternGrid. That method queries only when the
 * master page grants view rights, and RowDataBound turns each row's IsActive value into an active
 * or inactive icon.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TAClientCommon;
using DAL;

public partial class UserControl_ucSchedulePatterns : System.Web.UI.UserControl
{
    #region Variables
    //Store Grid Sort Expression
    public string gvSortExpression
    {
        get
        {
            // Defaults to sorting by PatternName when nothing is stored.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvSortExpression"]);
            else
                return "PatternName";
        }
        set { ViewState["gvSortExpression"] = value; }
    }

    //Store Grid Sort Direction
    public clsEnum.SortDirectionType gvSortDirection
    {
        get
        {
            // Defaults to Asc when no direction has been stored.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvSortDirection"];
            else
                return clsEnum.SortDirectionType.Asc;
        }
        set { ViewState["gvSortDirection"] = value; }
    }
    
    //Store Start Date
    public DateTime StartDate
    {
        // Re-read from the query string on each access, not cached, so every bind parses the
        // "Data" value again.
        get { return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "StartDate")); }
    }

    //Store End Date
    public DateTime EndDate
    {
        get { return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EndDate")); }
    }
    #endregion
    #region Events

    
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindSchedulePatternGrid();
        }
    }

    #region Grid Event

    protected void gvScheduledPatterns_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The getter never returns an empty string, so clicking the current column flips direction
        // and a new column starts ascending.
        if (string.Empty != gvSortExpression)
        {
            if (string.Compare(e.SortExpression, gvSortExpression, true) == 0)
            {
                gvSortDirection = (gvSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
                gvSortDirection = clsEnum.SortDirectionType.Asc;
        }
        gvSortExpression = e.SortExpression;
        BindSchedulePatternGrid();
    }

    protected void gvScheduledPatterns_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Page.Master).HasViewRights)
            {
                Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
                lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            Image img = (Image)(e.Row.FindControl("imgActive") as Image);
            // IsActive is converted with ToBool, so any value it does not read as true gets the
            // inactive icon.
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
        }
    }
    #endregion

  

    #region Pager Event
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindSchedulePatternGrid();
    }
    #endregion
  #endregion
    #region Functions

    /// <summary>
    /// This method binds the schedule pattern grid
    /// </summary>
    private void BindSchedulePatternGrid()
    {
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsSchedulePatternsDAL objDAL = new clsSchedulePatternsDAL();
            DataSet ds;
            DataTable dt;

            // Steps back one page while the requested page is empty and not the first, so the grid
            // lands on the last page that still has rows.
            do
            {
                // To fetch records of Patterns
                ds = objDAL.SchedulePatternSelectByDateRange_PagingData(ucPager.CurrentPageNumber, ucPager.PageSize,
                    gvSortExpression, gvSortDirection.ToString(), this.StartDate, this.EndDate);
                dt = ds.Tables[0];
                if (dt.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                else
                    break;
            } while (true);

            // The second result table's first cell holds the total record count for the pager.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
            clsCommon.BindGridPaging(dt, ref gvScheduledPatterns, ucPager.PageSize, ucPager.CurrentPageNumber);
            clsCommon.DisposeOf(objDAL);
        }
        else
        {
            // Without view rights the grid is bound to nothing, showing its empty-data row, and
            // the pager resets to one empty page.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
            gvScheduledPatterns.DataSource = null;
            gvScheduledPatterns.DataBind();
            gvScheduledPatterns.CellSpacing = 0;
        }
    }

    
    #endregion
}
