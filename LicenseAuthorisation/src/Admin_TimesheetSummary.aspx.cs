/*
 * Lists employees' timesheet totals for a chosen working rule and pay period, and lets users
 * approve or unapprove each timesheet. BindGrid reads the filter controls and query-string values
 * into an employee entity and pages through SelectTimesheetSummary. It also stores payroll export
 * data in session and rebuilds the grid columns from whatever columns the result has. RowDataBound
 * then totals each row's hour columns and wires the view, approve and unapprove buttons, whose
 * commands return through RowCommand to the data layer and trigger a rebind. In popup mode the
 * page swaps its master page and preselects the rule and period from the query string.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Web.Util;
using TimeAttendanceClient;
using TAClientCommon;

public partial class Admin_TimesheetSummary : AdminBaseClass
{
    #region Properties

    /// <summary>
    /// The sort direction is kept in ViewState across postbacks, and nothing stored yet reads as
    /// Asc.
    /// </summary>
    public clsEnum.SortDirectionType gvSummarySortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvSummarySortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvSummarySortDirection"];
            }

            return clsEnum.SortDirectionType.Asc;
        }
        set { ViewState["gvSummarySortDirection"] = value; }
    }
    /// <summary>
    /// The sort column is kept in ViewState; the first read stores and returns EmmployeeCode as the
    /// default.
    /// </summary>
    public string gvSummarySortExpression
    {
        get
        {
            if (ViewState["gvSummarySortExpression"] == null)
            {
                ViewState["gvSummarySortExpression"] = "EmmployeeCode";
            }
            return clsCheckDBNull.ToStr(ViewState["gvSummarySortExpression"]);
        }
        set { ViewState["gvSummarySortExpression"] = value; }
    }

    /// <summary>
    /// Each query-string property decodes the Data value and converts the named entry on every
    /// read; none of them is cached.
    /// </summary>
    private bool IsPopup
    {
        get
        {
            return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], QueryStringEnum.IsPopup.ToString()));
        }
    }

    private decimal WorkingRuleIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], QueryStringEnum.WID.ToString()));
        }
    }

    private DateTime PayPeriodClockingDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], QueryStringEnum.Period.ToString()));
        }
    }

    public int ClassificationId
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], QueryStringEnum.ClassificationID.ToString()));
        }
    }

    public int ClassificationValueIdRef
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], QueryStringEnum.ClassificationValueIdRef.ToString()));
        }
    }
    #endregion

    #region Page Events
    /// <summary>
    /// The master page can only be changed in PreInit, before the control tree is built, so popup
    /// mode selects the popup master here.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (IsPopup)
        {
            this.MasterPageFile = "../Masterpage/PopupMaster.master";
        }
    }

    /// <summary>
    /// Load Page Events - Page 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        SetPageAccessRights();
        this.Title = "InfoTime :: Timesheet Summary";
        // Messages are cleared on every request so that a notice from an earlier postback does not
        // linger.
        lblErrmsg.Text = string.Empty;
        lblsuccessMail.Text = string.Empty;
        if (!IsPostBack)
        {
            // Filter lists are filled only on the first request, and ViewState keeps their items
            // and selections afterwards. The company list gets an All Company entry with an empty
            // value, which ResetSearchControls selects.
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "",true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            clsCommon.FillFilterWorkingRulesDropdown(drpWorkingRules);
            drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));

            // The rule is selected and the change handler is called directly to load its periods
            // before the period is selected. SelectedValue needs a matching item already in the
            // list, and a value with no match raises an exception.
            if (IsPopup)
            {
                this.drpWorkingRules.SelectedValue = this.WorkingRuleIdRef.ToString();
                this.drpWorkingRules_SelectedIndexChanged(null, null);
                this.drpWorkingPeriod.SelectedValue = this.PayPeriodClockingDate.ToString();
            }
         }
        // The grid and its dynamic columns are rebuilt on every request, postbacks included;
        // handlers such as btnSearch_Click then bind again with the same filters.
        BindGrid();
        this.txtEmployee.Focus();
    }

    /// <summary>
    /// Search Employee
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Binding is gated on view rights; without them the grid keeps the empty result already
        // bound in Page_Load.
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            BindGrid();
        }
    }

    /// <summary>
    /// Search Reset
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
    }

    protected void drpWorkingRules_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Index 0 is treated as no rule chosen, and any other selection loads that rule's pay
        // periods. With no rule, the period list is emptied down to its placeholder so that a
        // stale period cannot stay selected.
        if (this.drpWorkingRules.SelectedIndex > 0)
        {
            clsCommon.FillWorkingRuleDatePeriodDropdown(this.drpWorkingPeriod, clsCheckDBNull.ToDecimal(this.drpWorkingRules.SelectedValue), "", "", false, true);
        }
        else
        {
            if (this.drpWorkingPeriod.Items.Count > 0)
            {
                this.drpWorkingPeriod.Items.Clear();
            }
            drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));
        }
    }

    /// <summary>
    /// Export rebinds the same grid with up to 10000 rows on one page so that the sheet is not
    /// limited to the current page. The file name carries today's date as month, day and year
    /// digits.
    /// </summary>
    protected void imgBtnExport_Click(object sender, EventArgs e)
    {
        BindGridForExport();

        if (gvTimesheetSummary.Rows.Count > 0)
        {
            string strFileName = "TimesheetSummary_" + DateTime.Today.ToString("MMddyyyy") + ".xls";

            clsGridViewExportUtil.Export(strFileName, gvTimesheetSummary);
        }
        else
        {
            lblErrmsg.Text = "No record found to export";
        }
    }

    #endregion

    #region Other Methods

    /// <summary>
    /// Reset Controls
    /// </summary>
    private void ResetSearchControls()
    {
        // Every filter is cleared and the grid is rebound on its current pager page. The period
        // list is rebuilt with only its placeholder, as the rule change handler does when no rule
        // is chosen.
        drpWorkingRules.SelectedIndex = 0;

        if (drpWorkingPeriod.Items.Count > 0)
        {
            drpWorkingPeriod.Items.Clear();
        }
        drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));

        ddlCompany.SelectedValue = "";
         ddlDepartment.SelectedValue = "";
        txtEmployee.Text = "";
        BindGrid();
    }
    
    /// <summary>
    /// Bind grid view with employee list
    /// </summary>
    private void BindGrid()
    {
        // Columns are cleared first because AddTemplatesFieldsToGrid inserts and appends columns,
        // and without this each bind would add another full set.
        this.gvTimesheetSummary.Columns.Clear();

        // Without view rights no query runs and the grid shows its empty row.
        if (((IMasterPage)Master).HasViewRights)
        {
            DAL.clsEmployeeDAL objEmployee = new DAL.clsEmployeeDAL();
            EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();

            // Paging comes from the pager and the filters from the current selections; the sort is
            // fixed here to EmployeeName ascending.
            objEmployeeEAL.PageIndex = ucPager.CurrentPageNumber;
            objEmployeeEAL.PageRecord = ucPager.PageSize;
            objEmployeeEAL.SortDirection = "Asc";
            objEmployeeEAL.SortExpression = "EmployeeName";

            objEmployeeEAL.EmployeeSearchString = clsCheckDBNull.ToStr(txtEmployee.Text);
            objEmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            objEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            objEmployeeEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
            objEmployeeEAL.WorkingRulePeriodDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);
            int intClassificationValueIdRef = this.ClassificationValueIdRef;
            int intClassificationId = this.ClassificationId;

            bool IsPopupLevel;
            string strUrl;
            DataSet ds;
            DataTable dtbl = null;

            // While the requested page comes back empty and is beyond page 1, the loop steps back
            // one page and keeps the entity's PageIndex in step, because the query reads it. For
            // example, with 21 records at 10 per page viewed on page 3, removing one record leaves
            // page 3 empty, so page 2 is fetched and shown. The loop also ends when no tables are
            // returned.
            while (true)
            {
                IsPopupLevel = this.IsPopup;
                ds = objEmployee.SelectTimesheetSummary(objEmployeeEAL, SessionUtility.UserID, IsPopupLevel, intClassificationId, intClassificationValueIdRef);
                if (ds.Tables.Count > 0)
                {
                    dtbl = ds.Tables[0];
                    if (dtbl.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                    {
                        ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                        objEmployeeEAL.PageIndex = ucPager.CurrentPageNumber;
                    }
                    else
                        break;
                }
                else
                {
                    break;
                }
            } 
            // The payroll export (Reports/SagePayrollWizard.aspx) exports the period shown here.
            Session["dtSagePayroll"] = objEmployee.SelectPayrollExportData(objEmployeeEAL, SessionUtility.UserID);

            // Table 0 holds the page of rows and table 1 a single cell with the total record count
            // for the pager. Table 1 is read whenever any table comes back.
            if (ds.Tables.Count > 0)
            {
                ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);

                // Export is enabled only when the current page has rows.
                if (dtbl.Rows.Count > 0)
                {
                    imgBtnExport.Enabled = true;
                }
                else
                {
                    imgBtnExport.Enabled = false;
                }

                // Columns are built from this result's schema before binding, so the grid follows
                // whatever columns the query returns.
                AddTemplatesFieldsToGrid(dtbl);
                clsCommon.BindGridPaging(dtbl, ref gvTimesheetSummary, ucPager.PageSize, ucPager.CurrentPageNumber);
            }
            else
            {
                // A result with no tables is treated like an empty result: the pager is reset and
                // export is disabled.
                BindEmptyGrid();
            }
            clsCommon.DisposeOf(objEmployee);
            clsCommon.DisposeOf(objEmployeeEAL);
        }
        else
        {
            BindEmptyGrid();
        }
    }

    /// <summary>
    /// Bind grid view with employee list
    /// </summary>
    private void BindGridForExport()
    {
        // Runs the same query as BindGrid but fixed to page 1 with 10000 rows per page. It skips
        // the empty-page back-off, the pager count and the session payroll data, and rows beyond
        // the first 10000 are not included.
        this.gvTimesheetSummary.Columns.Clear();
        if (((IMasterPage)Master).HasViewRights)
        {
            DAL.clsEmployeeDAL objEmployee = new DAL.clsEmployeeDAL();
            EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();

            objEmployeeEAL.PageIndex = 1;
            objEmployeeEAL.PageRecord = 10000;
            objEmployeeEAL.SortDirection = "Asc";
            objEmployeeEAL.SortExpression = "EmployeeName";

            objEmployeeEAL.EmployeeSearchString = clsCheckDBNull.ToStr(txtEmployee.Text);
            objEmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            objEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            objEmployeeEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
            objEmployeeEAL.WorkingRulePeriodDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);
            int intClassificationValueIdRef = this.ClassificationValueIdRef;
            int intClassificationId = this.ClassificationId;

            bool IsPopupLevel = this.IsPopup;

            DataSet ds = objEmployee.SelectTimesheetSummary(objEmployeeEAL, SessionUtility.UserID, IsPopupLevel, intClassificationId, intClassificationValueIdRef);

            if (ds.Tables.Count > 0)
            {
                DataTable dtbl = ds.Tables[0];

                if (dtbl.Rows.Count > 0)
                {
                    imgBtnExport.Enabled = true;
                }
                else
                {
                    imgBtnExport.Enabled = false;
                }

                AddTemplatesFieldsToGrid(dtbl);
                clsCommon.BindGridPaging(dtbl, ref gvTimesheetSummary, 10000, 1);
            }
            else
            {
                BindEmptyGrid();
            }

            clsCommon.DisposeOf(objEmployee);
            clsCommon.DisposeOf(objEmployeeEAL);
        }
        else
        {
            BindEmptyGrid();
        }
    }

    /// <summary>
    /// Add Gridview template(Header and item in gridview depends on the DataTable)
    /// </summary>
    /// <param name="dtBinder">Data Table</param>
    private void AddTemplatesFieldsToGrid(DataTable dtBinder)
    {
        //Add the columns of the DataSource (table or query)
        string notAllowedColumns = ",RowIndex,EmployeeTimeSheetID,IsApproved,EmployeeId,";

        int index = 0;
        foreach (DataColumn column in dtBinder.Columns)
        {
            // Each name is wrapped in commas before searching the exclusion list, so only whole
            // names match. For example, EmployeeId is skipped, but a column named Employee would
            // not match inside ,EmployeeId,.
            if ((notAllowedColumns.IndexOf("," + column.ColumnName + ",") < 0))
            {
                TemplateField tfield = new TemplateField();
                tfield.HeaderTemplate = new GridViewTemplate(ListItemType.Header, GetFormatedName(column.ColumnName));
                tfield.ItemTemplate = new GridViewTemplate(ListItemType.Item, column.ColumnName);

                // Name, card-number and code columns stay left-aligned, and every other kept
                // column is centred.
                if (column.ColumnName != "EmployeeName" && column.ColumnName != "ClockingNumber" && column.ColumnName != "EmployeeCode")
                {
                    tfield.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
                }
                // index counts only the kept columns, so they are inserted in result order at the
                // front of the collection.
                gvTimesheetSummary.Columns.Insert(index++, tfield);
            }
        }
        // Three fixed columns are appended after the data columns for TotalHours, View and
        // EditAction. RowDataBound looks up lblTotalHours, ibView, ibApprove and ibUnApprove in
        // every data row, so these templates must keep supplying those controls.
        TemplateField totalHours = new TemplateField();
        totalHours.HeaderTemplate = new GridViewTemplate(ListItemType.Header, GetFormatedName("TotalHours"));
        totalHours.ItemTemplate = new GridViewTemplate(ListItemType.Item, "TotalHours");
        totalHours.ItemStyle.HorizontalAlign = HorizontalAlign.Center;
        gvTimesheetSummary.Columns.Add(totalHours);

        TemplateField ViewActionTemplate = new TemplateField();
        ViewActionTemplate.HeaderTemplate = new GridViewTemplate(ListItemType.Header, "Edit");
        ViewActionTemplate.ItemTemplate = new GridViewTemplate(ListItemType.Item, "View");
        gvTimesheetSummary.Columns.Add(ViewActionTemplate);

        TemplateField ApproveActionTemplate = new TemplateField();
        ApproveActionTemplate.HeaderTemplate = new GridViewTemplate(ListItemType.Header, "Status");
        ApproveActionTemplate.ItemTemplate = new GridViewTemplate(ListItemType.Item, "EditAction");
        gvTimesheetSummary.Columns.Add(ApproveActionTemplate);
    }

    /// <summary>
    /// Get Formated Name
    /// </summary>
    /// <param name="strColumnName">string</param>
    /// <returns>string</returns>
    private string GetFormatedName(string strColumnName)
    {
        string strReturnValue = "";

        // Known column names get readable headers, with ClockingNumber shown as Card Number; any
        // other name is used unchanged.
        switch (strColumnName)
        {
            case "EmployeeCode":
                strReturnValue = "Employee Code";
                break;
            case "ClockingNumber":
                strReturnValue = "Card Number";
                break;
            case "EmployeeName":
                strReturnValue = "Employee Name";
                break;
            case "ExpectedHours":
                strReturnValue = "Expected Hours";
                break;
            case "TotalHours":
                strReturnValue = "Total Hours";
                break;
            default:
                strReturnValue = strColumnName;
                break;
        }
        return strReturnValue;
    }

    /// <summary>
    /// Bind grid with empty row
    /// </summary>
    private void BindEmptyGrid()
    {
        // Resets paging to page 1 with no records and binds null, so the grid renders its
        // empty-data row, where RowDataBound can place the no-rights message.
        ucPager.CurrentPageNumber = 1;
        ucPager.TotalRecordsCount = 0;
        gvTimesheetSummary.DataSource = null;
        gvTimesheetSummary.DataBind();
        gvTimesheetSummary.CellSpacing = 0;
        imgBtnExport.Enabled = false;
    }

    /// <summary>
    /// Set Page access rights
    /// </summary>
    private void SetPageAccessRights()
    {
    }

    #endregion

    /// <summary>
    /// Row Data Bound for Grid View
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvTimesheetSummary_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
    {
        // The empty row gets a message only when view rights are missing; otherwise it keeps the
        // text from the markup.
        if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Master).HasViewRights)
            {
                ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view timesheet summary records.";
            }
        }
        else if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow)
        {
            System.Data.DataRowView drv = (System.Data.DataRowView)e.Row.DataItem;

            Label lblDefault = (Label)e.Row.FindControl("lblTotalHours");
            int totalHours = 0;

            // Every column from position 8 onward is summed as whole minutes, so the first eight
            // result columns must stay non-hour fields in their current order. For example, values
            // 480, 450 and 0 give 930 minutes, which is converted to hours and formatted by the
            // system settings.
            for (int i = 8; i < drv.Row.ItemArray.Length; i++)
            {
                totalHours = totalHours + clsCheckDBNull.ToInt(drv[i]);
            }

            lblDefault.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(totalHours),false);
            lblDefault.Style.Add("text-align", "center");
            clsCommon.DisposeOf(lblDefault);


            ImageButton ibEdit = (ImageButton)e.Row.FindControl("ibView");
            ibEdit.CommandName = "View";

            // The view link carries the employee ID and code plus the selected rule and period in
            // an encoded query string, and it opens the popup in the browser; returning false
            // stops the postback.
            string strQueryString = clsCommon.QueryStringEncode(QueryStringEnum.IsPopup.ToString() + "=true&EID=" + clsCheckDBNull.ToStr(drv["EmployeeId"]) + "&ECODE=" + clsCheckDBNull.ToStr(drv["EmployeeCode"]) + "&WID=" + drpWorkingRules.SelectedValue + "&Period=" + drpWorkingPeriod.SelectedValue);

            ibEdit.Attributes.Add("onclick", "ShowViewAmendDataPopup('" + strQueryString + "');return false;");
            clsCommon.DisposeOf(ibEdit);

            ImageButton ibApprove = (ImageButton)e.Row.FindControl("ibApprove");
            ImageButton ibUnApprove = (ImageButton)e.Row.FindControl("ibUnApprove");
            // Both buttons start hidden, and exactly one is then shown: unapprove for approved
            // timesheets and approve otherwise, each carrying EmployeeTimeSheetID as its argument.
            ibApprove.Visible = false;
            ibUnApprove.Visible = false;

            if (clsCheckDBNull.ToBool(drv["IsApproved"]))
            {
                ibUnApprove.Visible = true;
                ibUnApprove.CommandArgument = clsCheckDBNull.ToStr(drv["EmployeeTimeSheetID"]);
                // With edit rights the click asks for confirmation and posts the UnApprove
                // command. Without them the button shows a disabled image, has no command and its
                // click is cancelled.
                if (((IMasterPage)Master).HasEditRights)
                {
                    ibUnApprove.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to unapprove this record?')");
                    ibUnApprove.CommandName = "UnApprove";
                }
                else
                {
                    ibUnApprove.ImageUrl = "~/App_Themes/AdminTheme/images/disable_delete.png";
                    ibUnApprove.CommandName = "";
                    ibUnApprove.ToolTip = "You do not have sufficient rights to unapprove timesheet";
                    ibUnApprove.Attributes.Add("onclick", "javascript:return false;");
                }
            }
            else
            {
                ibApprove.Visible = true;
                ibApprove.CommandArgument = clsCheckDBNull.ToStr(drv["EmployeeTimeSheetID"]);
                ibApprove.CommandName = "Approve";
                // Approving follows the same rights split, and the command name set just above is
                // cleared again when rights are missing.
                if (((IMasterPage)Master).HasEditRights)
                {
                    ibApprove.Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to approve this record?')");
                }
                else
                {
                    ibApprove.ImageUrl = "~/App_Themes/AdminTheme/images/disable_correct.png";
                    ibApprove.CommandName = "";
                    ibApprove.ToolTip = "You do not have sufficient rights to approve timesheet";
                    ibApprove.Attributes.Add("onclick", "javascript:return false;");
                }
            }
            clsCommon.DisposeOf(ibApprove);
            clsCommon.DisposeOf(ibUnApprove);
        }
    }

    protected void gvTimesheetSummary_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Edit rights are checked again here as well as in RowDataBound, and without them a
        // command does nothing.
        if (e.CommandName.ToString() == "Approve")
        {
            if (((IMasterPage)Master).HasEditRights)
            {
                // Approval passes the selected rule and period to the data layer, while unapproval
                // passes DateTime.MinValue and 0 in their place.
                decimal EmployeeTimeSheetID = clsCheckDBNull.ToDecimal(e.CommandArgument);
                decimal WorkngRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
                DateTime WorkingRulePeriodDate = DateTime.MinValue;
                WorkingRulePeriodDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);

                ApproveUnApproveEmployeeTimesheet(EmployeeTimeSheetID, true, WorkingRulePeriodDate, WorkngRuleIDref);
                BindGrid();
            }
        }
        else if (e.CommandName.ToString() == "UnApprove")
        {
            if (((IMasterPage)Master).HasEditRights)
            {
                decimal EmployeeTimeSheetID = clsCheckDBNull.ToDecimal(e.CommandArgument);

                ApproveUnApproveEmployeeTimesheet(EmployeeTimeSheetID, false, DateTime.MinValue, 0);
                BindGrid();
            }

        }
    }

    /// <summary>
    /// Method to save update the timesheet status(Approve / Unapprove)
    /// </summary>
    /// <param name="EmployeeTimeSheetID"></param>
    /// <param name="IsApproved"></param>
    /// <param name="WorkingRulePeriodDate"></param>
    /// <param name="WorkingRuleIDref"></param>
    private void ApproveUnApproveEmployeeTimesheet(decimal EmployeeTimeSheetID, bool IsApproved, DateTime WorkingRulePeriodDate, decimal WorkingRuleIDref)
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL ();
        // Any returned row is reported with the current-pay-period alert, and an empty table shows
        // no alert.
        DataTable dt = objEmployeeDAL.ApproveUnApproveEmployeeTimesheet(EmployeeTimeSheetID, IsApproved, WorkingRulePeriodDate, WorkingRuleIDref);

        if (dt.Rows.Count > 0)
        {
            ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('You cannot approve the current pay period.');", true);
        }

        clsCommon.DisposeOf(objEmployeeDAL);
    }

    /// <summary>
    /// Rebinds for the page the pager now holds; Page_Load has already bound once in this request.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindGrid();
    }
}
