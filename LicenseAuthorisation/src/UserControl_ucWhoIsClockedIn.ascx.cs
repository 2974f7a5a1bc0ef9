/*
 * Grid of currently clocked-in employees, filtered by department and sortable, loaded as one page
 * of up to 10000 rows. The grid is bound on every Page_Load, postbacks included. Event handlers
 * (timer tick, department change, sort, page change, export) then bind again with their updated
 * state, so one postback can query twice. Sort column and direction live in ViewState. Export
 * rebinds the grid and writes it out as an .xls file.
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
using System.Data.SqlClient;
public partial class UserControl_ucWhoIsClockedIn : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The department list is filled only on the first request so the user's selection survives
        // postbacks.
        if (!IsPostBack)

        {
            clsCommon.FillFilterDepartmentDropdown(ddlDepartmentSearch);
        }
        // Runs on every request, before any event handler, which then rebinds with its own
        // changes.
        BindGrid();

    }


    #region "Properties"

    #region "gvEmployeeSortExpression Property"
    /// <summary>
    /// Defaults to "ClockingDateTime" the first time it is read, and stores that default in
    /// ViewState.
    /// </summary>
    public string gvEmployeeSortExpression
    {
        get
        {
            if (ViewState["gvEmployeeSortExpression"] == null)
                ViewState["gvEmployeeSortExpression"] = "ClockingDateTime";
            return clsCheckDBNull.ToStr(ViewState["gvEmployeeSortExpression"]);

        }
        set
        {
            ViewState["gvEmployeeSortExpression"] = value;
        }
    }
    #endregion

    #region "gvEmployeeSortDirection Property"
    /// <summary>
    /// Falls back to Asc when nothing usable is stored.
    /// </summary>
    public clsEnum.SortDirectionType gvEmployeeSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvEmployeeSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvEmployeeSortDirection"];
            }

            return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            ViewState["gvEmployeeSortDirection"] = value;
        }
    }
    #endregion

    #endregion
    #region "Events"
    #region "Pager Events"
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Resets EditIndex to -1 so no row stays in edit mode after the page changes.
        gvEmployeeList.EditIndex = -1;

        BindGrid();
    }
    #endregion


    protected void imgBtnExport_Click(object sender, ImageClickEventArgs e)
    {
        GetWhoIsClockedInDataForExport();

        // The file name ends in the current date as month, day and four-digit year digits; nothing
        // is exported when the grid is empty.
        if (gvEmployeeList.Rows.Count > 0)
        {
            string strFileName = "Timesheet_WhoIsIn_" + System.DateTime.Today.ToString("MMddyyyy") + ".xls";
            clsGridViewExportUtil.Export(strFileName, gvEmployeeList);

        }
        BindGrid();
    }

    /// <summary>
    /// Each timer tick refreshes the grid so the list stays current.
    /// </summary>
    protected void tkwhoclockedin_Tick(object sender, EventArgs e)
    {
        BindGrid();
    }

    protected void ddlDepartmentSearch_SelectedIndexChanged(object sender, EventArgs e)
    {
        BindGrid();

    }

    protected void gvEmployeeList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Same toggle rule as the company list: same column flips the direction, a new column
        // starts at Asc.
        if (string.Empty != gvEmployeeSortExpression)
        {
            if (string.Compare(e.SortExpression, gvEmployeeSortExpression, true) == 0)
            {
                gvEmployeeSortDirection =
                ((gvEmployeeSortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                gvEmployeeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvEmployeeSortExpression = e.SortExpression;
        BindGrid();
    }

    #endregion
    #region "Methods"

    private void BindGrid()
    {
        clsEmployeeDAL objclsEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objclsEmployeeEAL = new clsEmployeeEAL();

        // The department filter is set only when the selected value converts to a number above 0;
        // otherwise DepartmentIdRef keeps its default.
        if (clsCheckDBNull.ToDecimal(ddlDepartmentSearch.SelectedValue) > 0)
            objclsEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartmentSearch.SelectedValue);

        // Page 1 with size 10000 puts every returned row, up to 10000, on a single grid page.
        DataSet ds = objclsEmployeeDAL.SelectWhoIsClockedIn(1, 10000, gvEmployeeSortExpression, gvEmployeeSortDirection.ToString(), objclsEmployeeEAL, SessionUtility.UserID);

        DataTable dt = ds.Tables[0];

        if (dt.Rows.Count == 0)
        {
            lnkViewMap.Visible = false;

        }
        else
        {
            lnkViewMap.Visible = true;
        }

        // Export enablement follows the total count in the second table, not the rows of the
        // first.
        if (clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]) <= 0)
        {
            imgBtnExport.Enabled = false;
        }
        else
        {
            imgBtnExport.Enabled = true;
        }

        clsCommon.BindGridPaging(dt, ref gvEmployeeList, 10000, 1);

        clsCommon.DisposeOf(objclsEmployeeDAL);
    }

    /// <summary>
    /// Repeats BindGrid step for step, so the export uses the grid freshly bound with the current
    /// department filter and sort.
    /// </summary>
    private void GetWhoIsClockedInDataForExport()
    {
        clsEmployeeDAL objclsEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objclsEmployeeEAL = new clsEmployeeEAL();

        if (clsCheckDBNull.ToDecimal(ddlDepartmentSearch.SelectedValue) > 0)
            objclsEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartmentSearch.SelectedValue);

        DataSet ds = objclsEmployeeDAL.SelectWhoIsClockedIn(1, 10000, gvEmployeeSortExpression, gvEmployeeSortDirection.ToString(), objclsEmployeeEAL, SessionUtility.UserID);

        DataTable dt = ds.Tables[0];

        if (dt.Rows.Count == 0)
        {
            lnkViewMap.Visible = false;

        }
        else
        {
            lnkViewMap.Visible = true;
        }

        if (clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]) <= 0)
        {
            imgBtnExport.Enabled = false;
        }
        else
        {
            imgBtnExport.Enabled = true;
        }

        clsCommon.BindGridPaging(dt, ref gvEmployeeList, 10000, 1);


        clsCommon.DisposeOf(objclsEmployeeDAL);
    }

    #endregion

}
