/*
 * Shows one employee at a time with that employee's clocking data for a chosen working rule and
 * pay period, and lets the user recalculate it, open per-day edit popups and export the view. A
 * search, page change or refresh calls BindEmployeeTable. That calls GetEmployeeData, which runs
 * one paged data-access query and fills the header labels, the summary lists and the public
 * DataTable properties from the result set. The grid is then bound, and
 * gvViewAmendData_RowDataBound filters those tables by each row's date and the employee id in
 * hdnEmployeeId to fill the nested lists. The tables are plain properties set during the current
 * request, so every handler rebinds through BindEmployeeTable rather than reusing earlier results.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Drawing;

using DAL;
using EAL;
using TAClientCommon;

public partial class UserControl_ucViewAmendData : System.Web.UI.UserControl
{
    #region Page Controls

    /// <summary>
    /// Filled from table index 2 of the result set. Each grid row filters its DefaultView by date
    /// and employee, and by IsDeleted=0 unless deleted clockings are shown, then binds it to
    /// dlActualClockingData.
    /// </summary>
    public DataTable dtClockingData { get; set; }
    /// <summary>
    /// Filled from table index 4. Each grid row filters it by date and employee for the nested
    /// gvCategoryHours grid.
    /// </summary>
    public DataTable dtCategoryHourData { get; set; }
    /// <summary>
    /// Filled from table index 8. Grid rows filter it on AbsenceDate and EmployeeId, which are
    /// different column names from those the other tables use.
    /// </summary>
    public DataTable dtBookedAbsences { get; set; }
    /// <summary>
    /// Filled from table index 5. Rows are filtered by ClockingDate and EmployeeIDref into
    /// dlWarnings.
    /// </summary>
    public DataTable dtWarnings { get; set; }
    /// <summary>
    /// Filled from table index 6 and filtered per grid row for the nested gvRoleHours grid. The
    /// summary list in GetEmployeeData is fed by a separate RoleHours_SelectSummary call.
    /// </summary>
    public DataTable dtRoleHours { get; set; }
    /// <summary>
    /// Filled by SelectScheduleInfo for the found employee over the period start plus 31 days. For
    /// that reason grid rows filter it by ClockingDate alone.
    /// </summary>
    public DataTable dtEmployeeSchedule { get; set; }
    /// <summary>
    /// Filled from table index 3. Besides being split into the two shift tables, it is searched by
    /// RoundedClockingID when location links are built in the ItemDataBound handlers.
    /// </summary>
    public DataTable dtRoundedClockingData { get; set; }
    /// <summary>
    /// Same schema as dtRoundedClockingData. It holds every row whose ShiftNumber does not convert
    /// to 2, including rows with other or missing shift numbers.
    /// </summary>
    public DataTable dtRoundedClockingData_Shift1 { get; set; }
    /// <summary>
    /// Holds only the rows whose ShiftNumber converts to 2. The second-shift list in a grid row is
    /// shown only when this table has rows for that date.
    /// </summary>
    public DataTable dtRoundedClockingData_Shift2 { get; set; }
    /// <summary>
    /// Set true only for the duration of the rebind in imgBtnExport_Click. While it is set,
    /// BindEmployeeTable removes column 0 and leaves columns 3 to 8 carrying the gvHide class.
    /// </summary>
    public bool IsExportToExcel { get; set; }
    #endregion

    #region "Page Properties"
    /// <summary>
    /// this property contains the employee id ref and is get only
    /// </summary>
    private Decimal EmployeeIdRef
    {
        // Re-parses the encoded "Data" query string on every read. Nothing is cached.
        get
        {
            // The "EID" value seeds employeeEAL.EmployeeId in GetEmployeeData before the search.
            // That value is replaced by the found employee's id once a row comes back.
            return clsCheckDBNull.ToDecimal(
              clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EID")
             );
        }
    }

    private string EmployeeCode
    {
        get
        {
            // In popup mode this "ECODE" value is copied into txtEmployee, so the popup's first
            // search uses it as the employee search string.
            return clsCheckDBNull.ToStr(
              clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ECODE")
             );
        }
    }

    private Decimal WorkingRuleIdRef
    {
        get
        {
            // The "WID" value is used in popup mode to preselect drpWorkingRules before the period
            // list is loaded.
            return clsCheckDBNull.ToDecimal(
              clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "WID")
             );
        }
    }



        private DateTime PayPeriodClockingDate
    {
        get
        {
            // In popup mode this value's ToString() becomes the selected value of
            // drpWorkingPeriod. Selection therefore depends on an item value having exactly that
            // text.
            return clsCheckDBNull.ToDateTime(
              clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "Period")
             );
        }
    }

    private bool IsPopup
    {
        get
        {
            // Chooses between opening with criteria prefilled and results already shown, and
            // opening with an empty form and the results area hidden.
            return clsCheckDBNull.ToBool(
              clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup")
             );
        }
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
       
        // Runs on every request, postbacks included, and before any data is loaded. A user without
        // view rights is redirected before any handler runs.
        SetPageAccessRights();

        if (!IsPostBack)  //if this is the first time when we are comming to this page then we want to setup a situation
        {

            // These start values are only placeholders. CalculateLastClockingDate overwrites all
            // three through its ref parameters.
            DateTime LastClockingDate = DateTime.MinValue;
            DateTime NewCalculationDate = DateTime.MinValue;
            Boolean isClockingDataCalculated = true;

            clsCommon.CalculateLastClockingDate(ref LastClockingDate, ref NewCalculationDate, ref isClockingDataCalculated);

            // The last calculation date is shown as text. The new date and the done flag are
            // stored in Value properties for use elsewhere on the page.
            txtCalculationDate.Text = clsCheckDBNull.ToDateTime(LastClockingDate).ToShortDateString();
            txtNewCalculationDate.Value = clsCheckDBNull.ToDateTime(NewCalculationDate).ToShortDateString();
            txtisCalculationDone.Value = clsCheckDBNull.ToStr(isClockingDataCalculated);

            // readOnly is added as an HTML attribute, so the box is locked in the browser.
            txtCalculationDate.Attributes.Add("readOnly", "readOnly");

            // The "All Company" entry carries an empty value. GetEmployeeData passes whatever
            // ToDecimal makes of that as the company filter.
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            clsCommon.FillFilterWorkingRulesDropdown(drpWorkingRules);
            
            // The period list holds only this empty placeholder until a working rule is picked.
            // drpWorkingRules_SelectedIndexChanged then refills it.
            drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));
            
            

            // The order of these steps matters. The rule must be selected and its periods loaded
            // by calling the change handler directly, with null arguments it does not read, before
            // the period value can be selected.
            if (IsPopup)
            {
                drpWorkingRules.SelectedValue = WorkingRuleIdRef.ToString();
                drpWorkingRules_SelectedIndexChanged(null, null);
                drpWorkingPeriod.SelectedValue = PayPeriodClockingDate.ToString();
                txtEmployee.Text = EmployeeCode;

                // A second rights check guards the immediate search. SetPageAccessRights has
                // already redirected users who lack rights.
                if (((IMasterPage)this.Page.Master).HasViewRights)
                {
                    BindEmployeeTable();
                }
                // These run after BindEmployeeTable. In popup mode they leave the results area
                // visible even when that search found no record.
                tdViewAmendData.Visible = true;
                pnlViewCriteria.Visible = true;
            }
            else
            {
                // On a normal first load, the results area stays hidden until a search is made.
                tdViewAmendData.Visible = false;
                pnlViewCriteria.Visible = false;
            }
        }
        // Runs on every request, so the employee box gets focus again after each postback.
        txtEmployee.Focus();
    }

    /// <summary>
    /// This function redirects to the error page when the user has no view rights
    /// </summary>
    private void SetPageAccessRights()
    {
        // Casts the master page to IMasterPage. Every page hosting this control must use a master
        // that implements it.
        if (!((IMasterPage)this.Page.Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(this.Page.Title);
        }
    }

    /// <summary>
    /// This function used for Binding Employee table
    /// </summary>
    private void BindEmployeeTable()
    {
        #region Access Rights
        // Repeats the rights check because handlers call this method directly. Without rights it
        // writes the message and leaves the grid and panels unchanged.
        if (!((IMasterPage)this.Page.Master).HasViewRights)
        {
            lblMessage.Text = "You do not have sufficient rights to view Holiday planning data.";
            return;
        }
        #endregion

        bool isEmployeeExists = false;

        // Besides returning the grid rows, this call sets isEmployeeExists and fills the header
        // labels and every DataTable property. RowDataBound reads those properties, so they must
        // be filled before the grid binds below.
        DataTable dt = GetEmployeeData(ref isEmployeeExists);

        // All three conditions must hold: a table, at least one row, and an employee found in
        // table 0. Otherwise the "No record found." branch runs.
        if ((dt != null) && (dt.Rows.Count > 0) && (isEmployeeExists != false))
        {
            gvViewAmendData.DataSource = dt;
            gvViewAmendData.DataBind();
            gvViewAmendData.CellSpacing = 1;

            // Columns 3 to 8 are first marked hidden on both header and item. The radio checks
            // below then clear the class on either column 3 for actual clocking or columns 4 to 8
            // for rounded clocking.
            gvViewAmendData.Columns[3].HeaderStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[4].HeaderStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[5].HeaderStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[6].HeaderStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[7].HeaderStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[8].HeaderStyle.CssClass = "gvHide";

            gvViewAmendData.Columns[3].ItemStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[4].ItemStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[5].ItemStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[6].ItemStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[7].ItemStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[8].ItemStyle.CssClass = "gvHide";

            // Column 0 holds the row date that RowDataBound reads from Cells[0].Text. On screen it
            // is kept but hidden by class; for export it is dropped from the output.
            if (IsExportToExcel)
            {
                gvViewAmendData.Columns[0].Visible = false;//for update
            }
            else
            {
                gvViewAmendData.Columns[0].Visible = true;
                gvViewAmendData.Columns[0].ItemStyle.CssClass = "gvHide";
            }

            // If neither radio button is checked, none of columns 3 to 8 is unhidden.
            if (rdoActualClocking.Checked && !IsExportToExcel)
            {
                gvViewAmendData.Columns[3].HeaderStyle.CssClass = "";
                gvViewAmendData.Columns[3].ItemStyle.CssClass = "";
            }
            else if (rdoRoundedClocking.Checked && !IsExportToExcel)
            {
                gvViewAmendData.Columns[4].HeaderStyle.CssClass = "";
                gvViewAmendData.Columns[5].HeaderStyle.CssClass = "";
                gvViewAmendData.Columns[6].HeaderStyle.CssClass = "";
                gvViewAmendData.Columns[7].HeaderStyle.CssClass = "";
                gvViewAmendData.Columns[8].HeaderStyle.CssClass = "";


                gvViewAmendData.Columns[4].ItemStyle.CssClass = "";
                gvViewAmendData.Columns[5].ItemStyle.CssClass = "";
                gvViewAmendData.Columns[6].ItemStyle.CssClass = "";
                gvViewAmendData.Columns[7].ItemStyle.CssClass = "";
                gvViewAmendData.Columns[8].ItemStyle.CssClass = "";
            }

            tdViewAmendData.Visible = true;
            pnlViewCriteria.Visible = true;
        }
        else
        {
            // With no record, the message goes to lblErrorMsg and both result containers are
            // hidden.
            lblErrorMsg.Text = "No record found.";
            tdViewAmendData.Visible = false;
            pnlViewCriteria.Visible = false;
        }

        // Runs after the branches above, so it overrides the rounded view's unhiding. For example,
        // with rounded clocking checked and roster-to-roll off, columns 4 to 7 show and column 8
        // stays hidden.
        if (!SessionUtility.IsEnableRosterToRoll)
        {
            gvViewAmendData.Columns[8].HeaderStyle.CssClass = "gvHide";
            gvViewAmendData.Columns[8].ItemStyle.CssClass = "gvHide";
        }
    }

    /// <summary>
    /// we call this function inside BindEmployeeTable to get the clocking data of the matched employee.
    /// </summary>
    /// <param name="isEmployeeExists"></param>
    /// <returns></returns>
    private DataTable GetEmployeeData(ref bool isEmployeeExists)
    {
        // Returns table index 7 of the result set, which holds the grid rows. A fresh empty table
        // is returned when no working rule is selected or fewer than eight tables come back.
        DataSet dsClockingData = new DataSet();
        DataTable dtTemp = new DataTable();
        DataTable dt1 = new DataTable();

        // With no working rule selected, nothing is queried and isEmployeeExists stays false. The
        // caller then reports no record.
        if (drpWorkingRules.SelectedValue != "")
        {
            clsEmployeeDAL employeeDAL = new clsEmployeeDAL();
            clsEmployeeEAL employeeEAL = new clsEmployeeEAL();

            // PageRecord is 1, so each pager page is one employee, ordered by EmployeeName
            // ascending.
            employeeEAL.PageIndex = ucPager.CurrentPageNumber;
            employeeEAL.PageRecord = 1;
            employeeEAL.SortDirection = "Asc";
            employeeEAL.SortExpression = "EmployeeName";
            employeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            employeeEAL.EmployeeSearchString = clsCheckDBNull.ToStr(txtEmployee.Text);
            employeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);

            employeeEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
            employeeEAL.WorkingRulePeriodDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);
            employeeEAL.EmployeeId = EmployeeIdRef;
            // ClockingVersion is set only when one of the radio buttons is checked. Otherwise it
            // keeps clsEmployeeEAL's default.
            if (rdoActualClocking.Checked)
            {
                employeeEAL.ClockingVersion = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
            }
            else if (rdoRoundedClocking.Checked)
            {
                employeeEAL.ClockingVersion = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.RoundedClocking); ;
            }

            // The status filter is sent only when a status is chosen.
            if (ddlStatus.SelectedValue != string.Empty)
            {
                employeeEAL.EmployeeStatus = clsCheckDBNull.ToStr(ddlStatus.SelectedValue);
            }

            // Retries on the page before when the current page comes back empty. For example, on
            // page 5 after the matching set shrank to 4 employees, page 5 returns no rows, both
            // pagers step to 4 and the query repeats. The loop stops on any non-empty page or at
            // page 1.
            while (true)
            {
                // Later code takes the result tables by position. Table 0 is the employee header,
                // 1 the total count, and 2 to 8 the tables stored into the properties and dtTemp.
                dsClockingData = employeeDAL.SelectClockingDataWithEmployee(employeeEAL, SessionUtility.UserID);

                if (dsClockingData.Tables.Count > 0)
                {
                    dt1 = dsClockingData.Tables[0];
                    if (dt1.Rows.Count > 0)
                    {

                        // The header labels take their values from the first row of table 0.
                        isEmployeeExists = true;

                        lblEmployeeCode.Text = clsCheckDBNull.ToStr(dsClockingData.Tables[0].Rows[0]["EmployeeCode"]);
                        hdnEmployeeId.Value = clsCheckDBNull.ToStr(dsClockingData.Tables[0].Rows[0]["EmployeeId"]);
                        lblEmployeeName.Text = clsCheckDBNull.ToStr(dsClockingData.Tables[0].Rows[0]["EmployeeName"]);
                        lblClockingNumber.Text = clsCheckDBNull.ToStr(dsClockingData.Tables[0].Rows[0]["ClockingNumber"]);
                        lblDepartment.Text = clsCheckDBNull.ToStr(dsClockingData.Tables[0].Rows[0]["DepartmentName"]);


                        // Replaces the query-string id with the found employee's id from
                        // hdnEmployeeId. The summary and schedule calls below use it, and
                        // RowDataBound and the calculate handlers later read the same hidden
                        // value.
                        employeeEAL.EmployeeId = clsCheckDBNull.ToDecimal(hdnEmployeeId.Value);

                        Boolean IsEnableRosterToRoll = SessionUtility.IsEnableRosterToRoll;
                        // Both summary lists are hidden when their query returns null or no rows.
                        DataTable dtWeekWork = employeeDAL.SelectSummary(employeeEAL, IsEnableRosterToRoll);
                        DataTable dtRoleHours = employeeDAL.RoleHours_SelectSummary(employeeEAL, IsEnableRosterToRoll);

                        if (dtWeekWork != null && dtWeekWork.Rows.Count > 0)
                        {
                            dlEmployeeSummary.DataSource = dtWeekWork;
                            dlEmployeeSummary.DataBind();
                            tblEmployeeSummary.Visible = true;
                        }
                        else
                        {
                            tblEmployeeSummary.Visible = false;
                        }

                        if (dtRoleHours != null && dtRoleHours.Rows.Count > 0)
                        {
                            dlEmployeeSummary_RoleHours.DataSource = dtRoleHours;
                            dlEmployeeSummary_RoleHours.DataBind();
                            tblEmployeeSummary_RoleHours.Visible = true;
                        }
                        else
                        {
                            tblEmployeeSummary_RoleHours.Visible = false;
                        }

                        employeeEAL.FromDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);
                        // The schedule range starts at the period's start date and ends 31 days
                        // later, so a start date D covers D to D+31.
                        employeeEAL.ToDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue).AddDays(31);
                        dtEmployeeSchedule = employeeDAL.SelectScheduleInfo(employeeEAL);
                    }
                }

                // The loop exits on a page with rows or once page 1 or below is reached.
                if ((dt1.Rows.Count != 0) || (ucPager.CurrentPageNumber <= 1))
                {
                    break;
                }

                ucPager.CurrentPageNumber -= 1;
                ucPager1.CurrentPageNumber -= 1;
                employeeEAL.PageIndex = ucPager.CurrentPageNumber;
            }

            // The total comes from row 0, column 0 of table 1 in the last data set fetched. Both
            // pagers get the same count so they stay in step.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(dsClockingData.Tables[1].Rows[0][0]);
            ucPager1.TotalRecordsCount = clsCheckDBNull.ToInt(dsClockingData.Tables[1].Rows[0][0]);

            // Each table is taken only when the data set reaches its index. A missing table leaves
            // its property as it was, which is null on a fresh request.
            if (dsClockingData.Tables.Count > 2)
            {
                dtClockingData = dsClockingData.Tables[2];
            }

            if (dsClockingData.Tables.Count > 3)
            {
                dtRoundedClockingData = dsClockingData.Tables[3];

                // Clone copies only the schema. The loop then imports each row into exactly one of
                // the two shift tables.
                dtRoundedClockingData_Shift1 = dtRoundedClockingData.Clone();
                dtRoundedClockingData_Shift2 = dtRoundedClockingData.Clone();

                foreach (DataRow row in dtRoundedClockingData.Rows)
                {
                    if (clsCheckDBNull.ToInt(row["ShiftNumber"]) == 2)
                    {
                        dtRoundedClockingData_Shift2.ImportRow(row);
                    }
                    else
                    {
                        dtRoundedClockingData_Shift1.ImportRow(row);
                    }
                }
            }

            if (dsClockingData.Tables.Count > 4)
            {
                dtCategoryHourData = dsClockingData.Tables[4];
            }
            if (dsClockingData.Tables.Count > 5)
            {
                dtWarnings = dsClockingData.Tables[5];
            }
            if (dsClockingData.Tables.Count > 6)
            {
                dtRoleHours = dsClockingData.Tables[6];
            }
            if (dsClockingData.Tables.Count > 7)
            {
                dtTemp = dsClockingData.Tables[7];
            }
            if (dsClockingData.Tables.Count > 8)
            {
                dtBookedAbsences = dsClockingData.Tables[8];
            }

        }

        return dtTemp;
    }

    public string GetTimeFormat(object TimeValue)
    {
        string Time = string.Empty;
        // Formats the value as 24-hour time text using the en-US culture, then passes it through
        // the system display setting.
        Time = clsCheckDBNull.ToTime24(TimeValue, "en-US");
        Time = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(Time, true);
        return Time;
    }

    public string GetAbsenceName(object AbsenceCode, object AbsentHours, object AbsentDays)
    {
        string Hours = string.Empty;

        // Days take priority when non-blank and above zero; otherwise non-blank hours are used;
        // otherwise the result is empty. For example, code SICK with days 1 gives "SICK 1 Day(s)",
        // and days 0 with hours 4 gives "SICK 4 Hour(s)".
        if (clsCheckDBNull.ToStr(AbsentDays).Trim() != string.Empty && clsCheckDBNull.ToDecimal(AbsentDays) > 0)
        {
            Hours = clsCheckDBNull.ToStr(AbsenceCode) + " " + clsCheckDBNull.ToStr(AbsentDays) + " Day(s)";
        }
        else if (clsCheckDBNull.ToStr(AbsentHours).Trim() != string.Empty)
        {
            Hours = clsCheckDBNull.ToStr(AbsenceCode) + " " + clsCheckDBNull.ToStr(AbsentHours) + " Hour(s)";
        }
        return Hours;
    }

    #region Reset
    /// <summary>
    /// Clears the rule, period, company, department and employee criteria. Status, the clocking
    /// radios and the show-deleted checkbox keep their state.
    /// </summary>
    private void ResetSearchControls()
    {
        drpWorkingRules.SelectedIndex = 0;
        if (drpWorkingPeriod.Items.Count > 0)
        {
            // The list is emptied and the placeholder reinserted, so the periods of the previously
            // chosen rule cannot stay selectable.
            drpWorkingPeriod.Items.Clear();
        }
        drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));

        ddlCompany.SelectedValue = "";
        ddlDepartment.SelectedValue = "";
        txtEmployee.Text = "";
    }

    #endregion

    #region Search
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)this.Page.Master).HasViewRights)
        {
            // Both pagers go back to page 1 so that a new search starts at its first employee.
            ucPager.CurrentPageNumber = 1;
            ucPager1.CurrentPageNumber = 1;
            BindEmployeeTable();
        }
    }
    #endregion

    #region Reset

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Only resets the criteria and hides the results. Nothing is re-queried.
        ResetSearchControls();

        tdViewAmendData.Visible = false;
        pnlViewCriteria.Visible = false;
    }
    #endregion

    #region Page Pager Event Handler
    public void ucPager_OnPageIndexChange(object sender, EmployeePagerCommandEventArgs e)
    {
        // The sender must be a UserControl_ucEmployeePager. Its page number is copied to both
        // pagers so the two stay in step before the rebind.
        Control ctrl = (Control)sender;

        int currentPageNumber = ((UserControl_ucEmployeePager)ctrl).CurrentPageNumber;
        ucPager.CurrentPageNumber = currentPageNumber;
        ucPager1.CurrentPageNumber = currentPageNumber;
        BindEmployeeTable();
    }
    #endregion
    protected void btnCalculate_Click(object sender, EventArgs e)
    {
        // Switches the view to rounded clocking before recalculating, so the rebind at the end
        // shows the recalculated data.
        rdoActualClocking.Checked = false;
        rdoRoundedClocking.Checked = true;
        clsEmployeeDAL employeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL employeeEAL = new clsEmployeeEAL();

        // Uses the employee found by the last search, the selected rule and the period start
        // formatted as dd-MMM-yyyy text, limited to this single working rule.
        employeeEAL.EmployeeId = clsCheckDBNull.ToDecimal(hdnEmployeeId.Value);
        employeeEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
        employeeEAL.CalculationStartDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue).ToString("dd-MMM-yyyy");
        employeeEAL.IsSingleWorkingRule = true;

        try
        {
            // A non-empty Result value in the first returned row is logged as an error. Failures
            // while reading that row are logged by the inner catch; failures of the call itself
            // are shown in lblErrorMsg. The grid is rebound in every case.
            DataTable dt = employeeDAL.CalculateClockingData(employeeEAL);

            if (dt != null)
            {
                if ((dt.Rows.Count > 0))
                {
                    try
                    {

                        if (clsCheckDBNull.ToStr(dt.Rows[0]["Result"]) != string.Empty)
                        {
                            clsCommon.UpdateLog("View Amend Data : Error Occured", clsCheckDBNull.ToStr(dt.Rows[0]["Result"]));
                        }
                    }
                    catch (Exception ex)
                    {
                        clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.Message);
                        if (ex.InnerException != null)
                        {
                            clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.InnerException.Message);
                            clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.InnerException.StackTrace);
                        }
                    }
                }
            }
        }
        catch (Exception  ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
        BindEmployeeTable();
    }

    /// <summary>
    /// Each data row uses its date from Cells[0].Text to filter the shared tables' DefaultViews and
    /// bind the row's nested lists. Because every row reuses the same views, each filter is set
    /// again for every row.
    /// </summary>
    protected void gvViewAmendData_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if ((e.Row.RowType == DataControlRowType.DataRow))
        {
            DataList dlActualClockingData = (DataList)e.Row.FindControl("dlActualClockingData");
            DataList dlRoundedClockingData = (DataList)e.Row.FindControl("dlRoundedClockingData");
            DataList dlRoundedClockingData_Shift2 = (DataList)e.Row.FindControl("dlRoundedClockingData_Shift2");

            // These four tables are used without a null check. GetEmployeeData must therefore have
            // received at least tables 2 and 3 in this request before the grid binds.
            DataView dlDeleteClockingDataDv = dtClockingData.DefaultView;
            DataView dlActualClockingData2Dv = dtRoundedClockingData.DefaultView;
            DataView dlActualClockingData2_Shift1Dv = dtRoundedClockingData_Shift1.DefaultView;
            DataView dlActualClockingData2_Shift2Dv = dtRoundedClockingData_Shift2.DefaultView;

            HtmlImage imgUpdateData = (HtmlImage)e.Row.FindControl("imgUpdateData");
            HtmlImage imgUpdateDataDisabled = (HtmlImage)e.Row.FindControl("imgUpdateDataDisabled");

            // For a date before the current lock date, the active update icon is swapped for the
            // disabled one, which explains the reason in its alt text and tooltip.
            if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(e.Row.Cells[0].Text)))
            {
                imgUpdateData.Visible = false;
                imgUpdateDataDisabled.Visible = true;
                imgUpdateDataDisabled.Alt = "You can not update clocking data for date before current lock date.";
                imgUpdateDataDisabled.Attributes.Add("title", "You can not update clocking data for date before current lock date.");
            }

            if (imgUpdateData != null)
            {
                imgUpdateData.Attributes.Add("style", "cursor:pointer");
                string queryString = string.Empty;

                // Defaults to actual clocking and becomes rounded only when that radio button is
                // checked.
                int ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                if (rdoActualClocking.Checked)
                {
                    ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                }
                else if (rdoRoundedClocking.Checked)
                {
                    ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.RoundedClocking);
                }

                // The popup's query string carries the date, the employee id, the clocking type
                // and the client ids of lnkRefreshData and lnkCalculation_Refresh. It is encoded
                // and handed to the client function ShowClockingDataPage.
                queryString = clsQueryString.QueryStringEncode("Date=" + e.Row.Cells[0].Text + "&EId=" + hdnEmployeeId.Value + "&cType=" + ClockingType + "&btn=" + lnkRefreshData.ClientID + "&btn2=" + lnkCalculation_Refresh.ClientID);
                imgUpdateData.Attributes.Add("onclick", "javascript:ShowClockingDataPage('" + queryString + "');");
            }

            // The second update icon follows the same lock-date and onclick pattern as the first.
            HtmlImage imgUpdateData1 = (HtmlImage)e.Row.FindControl("imgUpdateData1");
            HtmlImage imgUpdateDataDisabled1 = (HtmlImage)e.Row.FindControl("imgUpdateDataDisabled1");

            if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(e.Row.Cells[0].Text)))
            {
                imgUpdateData1.Visible = false;
                imgUpdateDataDisabled1.Visible = true;
                imgUpdateDataDisabled1.Alt = "You can not update clocking data for date before current lock date.";
                imgUpdateDataDisabled1.Attributes.Add("title", "You can not update clocking data for date before current lock date.");
            }

            if (imgUpdateData1 != null)
            {
                imgUpdateData1.Attributes.Add("style", "cursor:pointer");
                string queryString = string.Empty;

                int ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                if (rdoActualClocking.Checked)
                {
                    ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                }
                else if (rdoRoundedClocking.Checked)
                {
                    ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.RoundedClocking);
                }

                ClockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                queryString = clsQueryString.QueryStringEncode("Date=" + e.Row.Cells[0].Text + "&EId=" + hdnEmployeeId.Value + "&cType=" + ClockingType + "&btn=" + lnkRefreshData.ClientID + "&btn2=" + lnkCalculation_Refresh.ClientID);
                imgUpdateData1.Attributes.Add("onclick", "javascript:ShowClockingDataPage('" + queryString + "');");
            }

            #region Start 26 Sep 2014
            string strFilter = string.Empty;
            // Showing deleted clockings only drops the IsDeleted=0 condition. The date is always
            // compared as yyyy-MM-dd text together with the employee id.
            if (chkShowDeletedClockings.Checked)
            {
                strFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + clsCheckDBNull.ToInt(hdnEmployeeId.Value);
            }
            else
            {
                strFilter = "IsDeleted=0 and ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + clsCheckDBNull.ToInt(hdnEmployeeId.Value);
            }

            // This is the DefaultView of dtClockingData. The filter is cleared after binding so
            // the view is left unfiltered.
            dlDeleteClockingDataDv.RowFilter = strFilter;

            dlActualClockingData.DataSource = dlDeleteClockingDataDv;
            dlActualClockingData.DataBind();

            string strFilter2 = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + hdnEmployeeId.Value;

            dlActualClockingData2Dv.RowFilter = strFilter2;

            string strFilter1_Shift1 = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + hdnEmployeeId.Value;
            dlActualClockingData2_Shift1Dv.RowFilter = strFilter1_Shift1;

            string strFilter1_Shift2 = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + hdnEmployeeId.Value;
            dlActualClockingData2_Shift2Dv.RowFilter = strFilter1_Shift2;

            // The first-shift list is always bound, even when empty. The second-shift list is
            // bound and shown only when it has rows for this date.
            dlRoundedClockingData.DataSource = dlActualClockingData2_Shift1Dv;
            dlRoundedClockingData.DataBind();

            if (dlActualClockingData2_Shift2Dv.Count > 0)
            {
                dlRoundedClockingData_Shift2.Visible = true;
                dlRoundedClockingData_Shift2.DataSource = dlActualClockingData2_Shift2Dv;
                dlRoundedClockingData_Shift2.DataBind();
            }
            else
            {
                dlRoundedClockingData_Shift2.Visible = false;
            }

            dlDeleteClockingDataDv.RowFilter = "";
            #endregion


            DataList PayablBreaksData = (DataList)e.Row.FindControl("dlBookedAbsences");
            if (dtBookedAbsences != null && dtBookedAbsences.Rows.Count > 0)
            {
                // The filter is applied and bound only when an employee id is present. Either way
                // the filter is cleared afterwards.
                DataView PaybleReakssDv = dtBookedAbsences.DefaultView;

                if (hdnEmployeeId.Value != string.Empty)
                {
                    PaybleReakssDv.RowFilter = "AbsenceDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeId=" + hdnEmployeeId.Value;
                    PayablBreaksData.DataSource = PaybleReakssDv;
                    PayablBreaksData.DataBind();
                }
                PaybleReakssDv.RowFilter = "";
            }
            else
            {
                // With no absence data the list is bound to null, so it renders empty rather than
                // keeping earlier items.
                PayablBreaksData.DataSource = null;
                PayablBreaksData.DataBind();
            }

            DataList WarningData = (DataList)e.Row.FindControl("dlWarnings");
            if (dtWarnings != null && dtWarnings.Rows.Count > 0)
            {
                // Warnings use the same date-and-employee filter, which is cleared after binding.
                DataView Warningdv = dtWarnings.DefaultView;
                Warningdv.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + hdnEmployeeId.Value;
                WarningData.DataSource = Warningdv;
                WarningData.DataBind();
                Warningdv.RowFilter = "";
            }
            else
            {
                WarningData.DataSource = null;
                WarningData.DataBind();
            }

            GridView gvCategoryHours = (GridView)e.Row.FindControl("gvCategoryHours");

            DataView dvCategoryHourData;
            if (gvCategoryHours != null)
            {
                // The grid starts hidden and becomes visible only when the filter matches at least
                // one row.
                gvCategoryHours.Visible = false;

                if (dtCategoryHourData != null && dtCategoryHourData.Rows.Count > 0)
                {
                    dvCategoryHourData = dtCategoryHourData.DefaultView;
                    dvCategoryHourData.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd")
                        + "' and EmployeeIDref=" + hdnEmployeeId.Value;
                    if (dvCategoryHourData.Count > 0)
                    {
                        gvCategoryHours.Visible = true;
                        gvCategoryHours.DataSource = dvCategoryHourData;
                        gvCategoryHours.DataBind();
                    }
                    dvCategoryHourData.RowFilter = "";
                }
            }

            GridView gvRoleHours = (GridView)e.Row.FindControl("gvRoleHours");

            if (gvRoleHours != null)
            {
                // The role hours grid follows the same hide-then-show-on-match pattern as the
                // category hours grid.
                gvRoleHours.Visible = false;

                if (dtRoleHours != null && dtRoleHours.Rows.Count > 0)
                {
                    DataView dvRoleHours = dtRoleHours.DefaultView;
                    dvRoleHours.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd")
                        + "' and EmployeeIDref=" + hdnEmployeeId.Value;
                    if (dvRoleHours.Count > 0)
                    {
                        gvRoleHours.Visible = true;
                        gvRoleHours.DataSource = dvRoleHours;
                        gvRoleHours.DataBind();
                    }
                    dvRoleHours.RowFilter = "";
                }
            }

            #region

            if (dtEmployeeSchedule != null && dtEmployeeSchedule.Rows.Count > 0)
            {
                DataView dv = dtEmployeeSchedule.DefaultView;
                // Filtered on date alone because the schedule was queried for the found employee
                // only. Only the first matching row, dv[0], is used.
                dv.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "'";

                if (dv.Count > 0)
                {
                    Label lblPaidBreaks = (Label)e.Row.FindControl("lblPaidBreaks");
                    if (lblPaidBreaks != null)
                    {
                        lblPaidBreaks.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(dv[0]["PaidBreaks"]), false);
                    }
                    string strExpectedHours = string.Empty;
                    string strTotalWorkHours = string.Empty;
                    strTotalWorkHours = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(dv[0]["TotalHours"]), false);

                    if (strExpectedHours == string.Empty || strExpectedHours == "00:00")
                    {
                        // Expected hours are ShiftTime minus UnPaidBreaks in minutes. For example,
                        // 510 and 30 give 480 minutes before conversion and formatting. A
                        // ShiftTime of 0 or less gives a zero value.
                        if (clsCheckDBNull.ToInt(dv[0]["ShiftTime"]) > 0)
                        {
                            strExpectedHours = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(dv[0]["ShiftTime"]) - clsCheckDBNull.ToInt(dv[0]["UnPaidBreaks"])), false);
                        }
                        else
                        {
                            strExpectedHours = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(0), false);
                        }
                    }
                    Label lblTotalWorkHours = (Label)e.Row.FindControl("lblTotalWorkHours");
                    if (lblTotalWorkHours != null)
                    {
                        lblTotalWorkHours.Text = strTotalWorkHours;
                    }
                    // The same expected-hours text goes to both labels, whichever of them exists
                    // in the row template.
                    Label lblExpectedHours2 = (Label)e.Row.FindControl("lblExpectedHours2");
                    if (lblExpectedHours2 != null)
                    {
                        lblExpectedHours2.Text = strExpectedHours;
                    }

                    Label lblExpectedHours1 = (Label)e.Row.FindControl("lblExpectedHours1");
                    if (lblExpectedHours1 != null)
                    {
                        lblExpectedHours1.Text = strExpectedHours;
                    }
                    
                    Label lblExpectedShift = (Label)e.Row.FindControl("lblExpectedShift");
                    if (lblExpectedShift != null)
                    {
                        // When both second-shift times are blank, the text is "start-end".
                        // Otherwise the second pair is added after a space, for example
                        // 09:00-17:00 18:00-22:00, with each time passed through the display
                        // setting.
                        if (clsCheckDBNull.ToStr(dv[0]["ScheduleStartTime2"]) == "" && clsCheckDBNull.ToStr(dv[0]["ScheduleEndTime2"]) == "")
                        {
                            lblExpectedShift.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dv[0]["ScheduleStartTime"])).ToString("HH:mm"), true) + "-" +
                            clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dv[0]["ScheduleEndTime"])).ToString("HH:mm"), true);
                        }
                        else
                        {
                            lblExpectedShift.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dv[0]["ScheduleStartTime"])).ToString("HH:mm"), true) + "-" +
                            clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dv[0]["ScheduleEndTime"])).ToString("HH:mm"), true) + " " +
                            
                            clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dv[0]["ScheduleStartTime2"])).ToString("HH:mm"), true) + "-" +
                            clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dv[0]["ScheduleEndTime2"])).ToString("HH:mm"), true);
                        }
                    }
                }

                // Clears the schedule view's filter for the next row.
                dv.RowFilter = "";
            }

            #endregion
        }
    }

    /// <summary>
    /// The DataList raising this event must use RoundedClockingID values from dtRoundedClockingData
    /// as its data keys. Otherwise the lookup below finds no row.
    /// </summary>
    protected void dlClockingData_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        DataList d1 = sender as DataList;
        if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
        {
            Label lblClockingData = (Label)e.Item.FindControl("lblClockingData");
            // A non-blank DisplayColor flags the label: the colour name becomes its background and
            // ClockingDataStatus becomes its tooltip.
            if ((lblClockingData != null) && (clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty))
            {    
                    lblClockingData.CssClass = "Flaggeddatalabel";

                    lblClockingData.BackColor = System.Drawing.Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                    lblClockingData.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
            }



            Label lblIsChanged = (Label)e.Item.FindControl("lblIsChanged");
            // The changed marker is shown only when IsChanged converts to true. Otherwise it keeps
            // its markup visibility.
            if ((lblIsChanged != null) && (clsCheckDBNull.ToBool(((DataRowView)e.Item.DataItem)["IsChanged"].ToString())))
            {
                lblIsChanged.Visible = true;
            }


            LinkButton lnkClockingLocation = (LinkButton)e.Item.FindControl("lnkClockingLocation");
            if (lnkClockingLocation != null)
            {
                if (clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty)
                {
                    lnkClockingLocation.CssClass = "Flaggeddatalabel";

                    lnkClockingLocation.BackColor = System.Drawing.Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                    lnkClockingLocation.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
                }

                string ClockingLocationParam = string.Empty;
                // The key of this item gives the id used to find the full rounded clocking row.
                string empLocId = d1.DataKeys[e.Item.ItemIndex].ToString();
                // DataTable.Select searches the whole table and ignores the DefaultView filter
                // that RowDataBound set.
                DataRow arrDrEmp = dtRoundedClockingData.Select("RoundedClockingID = '" + empLocId + "'")[0];
                ClockingLocationParam = clsQueryString.QueryStringEncode("ActualClockingID=" + empLocId);
                // When a location is recorded, the link opens ViewEmployeeLocation with the
                // encoded id. Otherwise it is disabled and styled as plain black text.
                if (clsCheckDBNull.ToBool(arrDrEmp["IsLocationFound"]))
                {
                    lnkClockingLocation.Attributes.Add("onclick", "javascript:return ViewEmployeeLocation('" + ClockingLocationParam + "');");
                    lnkClockingLocation.Enabled = true;
                }
                else
                {
                    lnkClockingLocation.Enabled = false;
                    lnkClockingLocation.Style.Add("color", "Black");
                    lnkClockingLocation.Style.Add("text-decoration", "none");
                }
            }
        }
    }

    /// <summary>
    /// Mirrors dlClockingData_ItemDataBound for the second-shift controls. The lookup still uses
    /// the full dtRoundedClockingData, which holds the shift-2 rows as well.
    /// </summary>
    protected void dlClockingData_Shift2_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        DataList d1 = sender as DataList;
        if ((e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem))
        {
            Label lblClockingData_Shift2 = (Label)e.Item.FindControl("lblClockingData_Shift2");
            if ((lblClockingData_Shift2 != null) && (clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty))
            {
                lblClockingData_Shift2.CssClass = "Flaggeddatalabel";

                lblClockingData_Shift2.BackColor = System.Drawing.Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                lblClockingData_Shift2.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
            }

            Label lblIsChanged_Shift2 = (Label)e.Item.FindControl("lblIsChanged_Shift2");
            if ((lblIsChanged_Shift2 != null) && (clsCheckDBNull.ToBool(((DataRowView)e.Item.DataItem)["IsChanged"].ToString())))
            {
                lblIsChanged_Shift2.Visible = true;
            }

            LinkButton lnkClockingLocation_Shift2 = (LinkButton)e.Item.FindControl("lnkClockingLocation_Shift2");
            if (lnkClockingLocation_Shift2 != null)
            {
                if (clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty)
                {
                    lnkClockingLocation_Shift2.CssClass = "Flaggeddatalabel";

                    lnkClockingLocation_Shift2.BackColor = System.Drawing.Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                    lnkClockingLocation_Shift2.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
                }

                string ClockingLocationParam = string.Empty;
                string empLocId = d1.DataKeys[e.Item.ItemIndex].ToString();
                DataRow arrDrEmp = dtRoundedClockingData.Select("RoundedClockingID = '" + empLocId + "'")[0];
                ClockingLocationParam = clsQueryString.QueryStringEncode("ActualClockingID=" + empLocId);
                if (clsCheckDBNull.ToBool(arrDrEmp["IsLocationFound"]))
                {
                    lnkClockingLocation_Shift2.Attributes.Add("onclick", "javascript:return ViewEmployeeLocation('" + ClockingLocationParam + "');");
                    lnkClockingLocation_Shift2.Enabled = true;
                }
                else
                {
                    lnkClockingLocation_Shift2.Enabled = false;
                    lnkClockingLocation_Shift2.Style.Add("color", "Black");
                    lnkClockingLocation_Shift2.Style.Add("text-decoration", "none");
                }
            }
        }
    }

    protected void rdoClockingVersion_CheckedChanged(object sender, EventArgs e)
    {
        // The show-deleted filter affects only the actual clocking view. Choosing rounded clocking
        // therefore clears and disables the checkbox before rebinding.
        if (rdoRoundedClocking.Checked)
        {
            chkShowDeletedClockings.Checked = false;
            chkShowDeletedClockings.Enabled = false;
        }
        else
        {
            chkShowDeletedClockings.Enabled = true;
        }
        BindEmployeeTable();
    }
    /// <summary>
    /// Its client id is sent to the update popup as btn. The handler simply re-queries and rebinds.
    /// </summary>
    protected void lnkRefreshData_Click(object sender, EventArgs e)
    {
        BindEmployeeTable();
    }

    /// <summary>
    /// Does the same recalculation as btnCalculate_Click but also logs a success entry when Result
    /// is empty. Its client id is sent to the update popup as btn2.
    /// </summary>
    protected void lnkCalculation_Refresh_Click(object sender, EventArgs e)
    {

        rdoActualClocking.Checked = false;
        rdoRoundedClocking.Checked = true;
        clsEmployeeDAL employeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL employeeEAL = new clsEmployeeEAL();

        employeeEAL.EmployeeId = clsCheckDBNull.ToDecimal(hdnEmployeeId.Value);
        employeeEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
        employeeEAL.CalculationStartDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue).ToString("dd-MMM-yyyy");
        employeeEAL.IsSingleWorkingRule = true;

        try
        {
            DataTable dt = employeeDAL.CalculateClockingData(employeeEAL);

            if (dt != null)
            {
                if ((dt.Rows.Count > 0))
                {
                    try
                    {

                        if (clsCheckDBNull.ToStr(dt.Rows[0]["Result"]) != string.Empty)
                        {
                            clsCommon.UpdateLog("View Amend Data : Error Occured", clsCheckDBNull.ToStr(dt.Rows[0]["Result"]));
                        }
                            else
                        {
                            clsCommon.UpdateLog("View Amend Data : Successfully done", clsCheckDBNull.ToStr(dt.Rows[0]["Result"]));
                        }
                    }
                    catch (Exception ex)
                    {
                        clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.Message);
                        if (ex.InnerException != null)
                        {
                            clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.InnerException.Message);
                            clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.InnerException.StackTrace);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
        BindEmployeeTable();
    }


    protected void drpWorkingRules_SelectedIndexChanged(object sender, EventArgs e)
    {
       // Reloads the period list for the selected rule. Page_Load calls it directly with null
       // arguments, which it does not read.
       clsCommon.FillWorkingRuleDatePeriodDropdown(drpWorkingPeriod, clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue),"", "",false, true);
    }

    protected void chkShowDeletedClockings_CheckedChanged(object sender, EventArgs e)
    {
        // Rebinding re-runs RowDataBound, which applies or drops the IsDeleted=0 filter from the
        // checkbox's new state.
        BindEmployeeTable();
    }

    protected void dlEmployeeSummary_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            // lblHours arrives holding a minute count from the item template and is rewritten
            // here. For example, 450 with zero AbsentDays becomes the converted hours followed by
            // " Hours", and AbsentDays 1.5 gives "1.5 Day(s)".
            Label lblHours = (Label)e.Item.FindControl("lblHours");

            decimal intAbsentDays = clsCheckDBNull.ToDecimal(((DataRowView)e.Item.DataItem)["AbsentDays"].ToString());

            if (intAbsentDays == 0)
            {
                lblHours.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(lblHours.Text)), false) + " Hours";
            }
            else
            {
                lblHours.Text = clsCheckDBNull.ToStr(intAbsentDays) + " Day(s)";
            }
        }
    }

    protected void dlEmployeeSummary_RoleHours_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            // Uses the same minutes-or-days rule as the weekly summary, applied to lblRoleHours.
            Label lblRoleHours = (Label)e.Item.FindControl("lblRoleHours");

            decimal intAbsentDays = clsCheckDBNull.ToDecimal(((DataRowView)e.Item.DataItem)["AbsentDays"].ToString());

            if (intAbsentDays == 0)
            {
                lblRoleHours.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(lblRoleHours.Text)), false) + " Hours";
            }
            else
            {
                lblRoleHours.Text = clsCheckDBNull.ToStr(intAbsentDays) + " Day(s)";
            }
        }
    }

    protected void dlWarnings_ItemDataBound(object sender, DataListItemEventArgs e)
    {
        if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
        {
            Label lblWarning = (Label)e.Item.FindControl("lblWarning");
            string strColor = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString());
            if (lblWarning != null)
            {
                // The warning text is coloured with the row's DisplayColor name through
                // Color.FromName.
                lblWarning.ForeColor = Color.FromName(strColor);
            }
        }
    }

    protected void imgBtnExport_Click(object sender, ImageClickEventArgs e)
    {
        // The flag must be set before the rebind so that BindEmployeeTable builds the export
        // layout. It is cleared only after ExportPanelToExcel returns.
        IsExportToExcel = true;
        BindEmployeeTable();
        clsCommon.ExportPanelToExcel(pnlExportToExcel, "View_Timesheet_summary.xls");
        IsExportToExcel = false;
    }
}
