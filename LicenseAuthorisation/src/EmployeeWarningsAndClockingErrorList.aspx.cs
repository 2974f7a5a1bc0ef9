/*
 * Shows a paged, sortable list of employees with clocking warnings or, when the query string asks
 * for it, clocking errors, and can export that list to Excel. Every filter (popup flag, employee,
 * working rule, period, classification) is decoded from the single encoded "Data" query-string
 * value each time it is read. Sort column, sort direction and the previous row count are kept in
 * ViewState so they survive postbacks. BindGrid is the one path to the data: load, export,
 * refresh, sort and page change all call it. Each bound row gets a link that opens a popup for
 * that employee, rule and period.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Resources;
using DAL;
using EAL;
using System.Data;
using TAClientCommon;


public partial class Admin_EmployeeWarningsAndClockingErrorList :AdminBaseClass
{
    /// <summary>
    /// Read from the "IsPopup" key of the decoded Data value; Page_PreInit uses it to pick the
    /// popup master page.
    /// </summary>
    private bool IsPopup
    {

        get
        {
            return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup"));
        }

    }

    /// <summary>
    /// The "DisplayErrors" key chooses errors over warnings. It sets the header text and the export
    /// file name, and it is passed as the flag to the data query.
    /// </summary>
    private bool DisplayOnlyClockingErrors
    {

        get
        {
            return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "DisplayErrors"));
        }

    }

    private decimal EmployeeIdref
    {

        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EID"));
        }
    }


    /// <summary>
    /// Row binding treats a value of 0 as a page opened without a rule, and then takes each row's
    /// own rule and period instead.
    /// </summary>
    private decimal WorkingRuleIdRef
    {

        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "WID"));
        }
    }



    private DateTime PayPeriodClockingDate
    {

        get
        {

            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "Period"));
        }
    }


    /// <summary>
    /// Gets/Sets Gridview sort direction.
    /// </summary>
    public clsEnum.SortDirectionType gvSortDirection
    {
        get
        {
            // The string check covers a missing entry, so the first read before any sort returns
            // Asc.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvSortDirection"];
            }
            return clsEnum.SortDirectionType.Asc;
        }
        set { ViewState["gvSortDirection"] = value; }
    }


    /// <summary>
    /// Gets/Sets Gridview sort expression.
    /// </summary>
    public string gvSortExpression
    {
        get
        {
            // The EmployeeCode default is stored back into ViewState, so the first header click on
            // EmployeeCode toggles the direction instead of resetting it.
            if (ViewState["gvSortExpression"] == null)
            {
                ViewState["gvSortExpression"] = "EmployeeCode";
            }
            return clsCheckDBNull.ToStr(ViewState["gvSortExpression"]);
        }
        set { ViewState["gvSortExpression"] = value; }
    }



    /// <summary>
    /// Gets/Sets previous grid rows count.
    /// </summary>
    private int PrevRowsCount
    {
        // Row count of the page last bound. It is the baseline the refresh link compares against,
        // and it reads 0 before it is first set.
        get
        {
            if (ViewState["PrevRowsCount"] == null)
            {
                return 0;
            }
            return clsCheckDBNull.ToInt(ViewState["PrevRowsCount"]);
        }
        set { ViewState["PrevRowsCount"] = value; }
    }

    /// <summary>
    /// Gets Classification Id.
    /// </summary>
    public int ClassificationId
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ClassificationID"));
        }
    }

    public int ClassificationValueIdRef
    {
        get{
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ClassificationValueIdRef"));
        }
    }

    #region Event Handling

    /// <summary>
    /// The master page can only be switched this early in the page lifecycle, so the popup check
    /// sits in PreInit rather than Page_Load.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (IsPopup)
        {
            MasterPageFile = "../Masterpage/PopupMaster.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (DisplayOnlyClockingErrors)
        {
            lblHeader.Text = "Employee Clocking Error List";
        }
        else
        {
            lblHeader.Text = "Employee Clocking Warning List";
        }

        // Only the first request binds here. On postbacks each handler rebinds for itself, so
        // binding here as well would query twice.
        if (!IsPostBack)
        {
            BindGrid();
            PrevRowsCount = gvEmployeeList.Rows.Count;
        }

    }

    protected void imgBtnExport_Click(object sender, ImageClickEventArgs e)
    {
        string strFileName = "Employee_warnings.xls";

        if (DisplayOnlyClockingErrors)
            strFileName = "Employee_clocking_errors.xls";

        // Rebinds first so the export holds the current page, sort and filters.
        BindGrid();
        clsCommon.ExportGridToExcel(gvEmployeeList, strFileName);
    }

    protected void lnkBtnRefreshPage_Click(object sender, EventArgs e)
    {
        BindGrid();
        // Fewer rows than before means records were fixed in the popup. For example, with 10 rows
        // before and 8 after, the message is shown and the baseline becomes 8. If the row count
        // stays the same or grows, neither the message nor the baseline changes.
        if (PrevRowsCount > gvEmployeeList.Rows.Count)
        {
            lblSuccess.Text = "Error/Warning has been fixed successfully.";
            PrevRowsCount = gvEmployeeList.Rows.Count;
        }
    }
    #endregion Event Handling

    #region User Define Function

    /// <summary>
    /// Binds employee data to the grid.
    /// </summary>
    private void BindGrid()
    {
        clsEmployeeDAL objclsEmployeeDAL = new clsEmployeeDAL();

        clsEmployeeEAL objclsEmployeeEAL;

        DataSet DsEmployee = new DataSet();

        DataTable objDtEmployee;
        // Retries on the previous page while the current page comes back empty and is past page 1.
        // For example, if page 3 is emptied by fixes, the page moves to 2, and if page 2 is also
        // empty it moves to 1. The loop stops at page 1 or at the first page with rows.
        while (true)
        {
            objclsEmployeeEAL = new clsEmployeeEAL();
            objclsEmployeeEAL.PageIndex = ucPager.CurrentPageNumber;
            objclsEmployeeEAL.PageRecord = ucPager.PageSize;
            objclsEmployeeEAL.SortExpression = gvSortExpression;
            objclsEmployeeEAL.SortDirection = gvSortDirection.ToString();
            objclsEmployeeEAL.EmployeeId = EmployeeIdref;
            objclsEmployeeEAL.WorkingRuleIDref = WorkingRuleIdRef;
            objclsEmployeeEAL.WorkingRulePeriodDate = PayPeriodClockingDate;

            // Locals with the same names as the properties hold one decode of each value for this
            // query.
            int ClassificationValueIdRef = this.ClassificationValueIdRef;
            int ClassificationId = this.ClassificationId;

            DsEmployee = objclsEmployeeDAL.SelectEmployeeWarningsCustomRecords
                                  (objclsEmployeeEAL,
                                    DisplayOnlyClockingErrors,
                                    SessionUtility.UserID, ClassificationId, ClassificationValueIdRef);

            objDtEmployee = DsEmployee.Tables[0];
            if (objDtEmployee.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1; //if records are fixed, navigate to previous page.
            else
                break;
        }
        // The second result table carries the total record count in its first cell, and the pager
        // uses it to size its page list.
        ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(DsEmployee.Tables[1].Rows[0][0]);
        clsCommon.BindGridPaging(objDtEmployee, ref gvEmployeeList, ucPager.PageSize, ucPager.CurrentPageNumber);


        // The DAL is released only after both result tables have been read.
        clsCommon.DisposeOf(objclsEmployeeDAL);
    }


    /// <summary>
    /// Builds the client-side popup call for each data row's view link.
    /// </summary>
    protected void gvEmployeeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (System.Data.DataRowView)e.Row.DataItem;
            LinkButton lbView = (LinkButton)e.Row.FindControl("lbView");
            if (lbView != null)
            {
                decimal WorkingRuleId = WorkingRuleIdRef;
                DateTime Period = PayPeriodClockingDate;
                // Opened from the menu, without a rule and period: the row's day's rule and the pay
                // period holding the day (the periods come newest first).
                if (WorkingRuleId == 0)
                {
                    WorkingRuleId = clsCheckDBNull.ToDecimal(drv["WorkingRuleIDref"]);
                    foreach (DataRow drPeriod in new clsWorkingRuleDAL().SelectDatePeriods(new clsWorkingRuleEAL { WorkingRuleID = WorkingRuleId }).Rows)
                    {
                        Period = clsCheckDBNull.ToDateTime(drPeriod["ClockingDate"]);
                        // For example, with periods starting on days 60, 30 and 0 and a row on day
                        // 45, the loop stops at day 30. If the row is earlier than every period,
                        // the oldest period is left. If no periods come back, the query-string
                        // period stays.
                        if (Period <= clsCheckDBNull.ToDateTime(drv["ClockingDate"])) break;
                    }
                }
                // The row's employee id and code, plus the rule and period, are encoded
                // into one value for the popup.
                string QueryString = clsCommon.QueryStringEncode("IsPopup=true&EID=" + clsCheckDBNull.ToStr(drv["EmployeeIDref"]) +
                                    "&ECODE=" + clsCheckDBNull.ToStr(drv["EmployeeCode"]) + "&WID="
                                    + WorkingRuleId.ToString() + "&Period=" + Period.ToShortDateString());

                // Returning false keeps the link from posting back, so only the client-side popup
                // runs.
                lbView.Attributes.Add("onclick", "ShowViewAmendDataPopup('" + QueryString + "');return false;");
            }
        }
    }

    protected void gvEmployeeList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // A click on the current column, compared without case, flips the direction. A click on a
        // different column starts at Asc.
        if (String.Empty != gvSortExpression)
        {
            if (String.Compare(e.SortExpression, gvSortExpression, true) == 0)
            {
                gvSortDirection = (gvSortDirection == clsEnum.SortDirectionType.Asc) ?
                                  clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvSortExpression = e.SortExpression;

        BindGrid();
    }

    /// <summary>
    /// Resets the baseline to the new page's rows so a later refresh compares against this page.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindGrid();
        PrevRowsCount = gvEmployeeList.Rows.Count;
    }

    #endregion User Define Function
    /// <summary>
    /// Left empty so ASP.NET's check that a control renders inside a server form is skipped, which
    /// lets the grid be rendered on its own.
    /// </summary>
    public override void VerifyRenderingInServerForm(Control control)
    {

    }
}
