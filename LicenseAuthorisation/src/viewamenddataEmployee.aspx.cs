/*
 * Shows one employee's clocking data for a chosen working rule and pay period, with one employee
 * per pager page. Page_Load fills the working-rule and period dropdowns, and in popup mode it
 * preselects both from the encoded "Data" query string and binds. BindEmployeeTable calls
 * GetEmployeeData, which loads a multi-table DataSet, fills the header labels and summaries, and
 * stores the per-day tables in the page properties. When gvViewAmendData then binds, its
 * RowDataBound handler filters those shared tables by each row's date into nested lists and grids.
 * Search, paging, radio, checkbox, refresh and export events all end by rebinding, so the
 * properties are refilled on every postback that displays data.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Drawing;
using System.Linq;
using System.Drawing.Printing;
using System.Drawing.Drawing2D;

using AjaxControlToolkit;

using DAL;
using EAL;

using TAClientCommon;

public partial class Maintenance_viewamenddataEmployee :
    AdminBaseClass, System.Web.SessionState.IRequiresSessionState
{

        #region " Properties "

        /// <summary>
        /// Actual clockings, taken from table index 2 of the DataSet loaded in GetEmployeeData and
        /// filtered per day in gvViewAmendData_RowDataBound; like all these auto-properties, it
        /// lives only for the current request and is null until GetEmployeeData fills it.
        /// </summary>
        public DataTable dtClockingData { get; set; }

        /// <summary>
        /// Category hour rows from table index 4; each grid row shows only the rows whose
        /// ClockingDate and EmployeeIDref match it.
        /// </summary>
        public DataTable dtCategoryHourData { get; set; }

        /// <summary>
        /// Booked absences from table index 8, filtered per grid row by AbsenceDate and EmployeeId.
        /// </summary>
        public DataTable dtBookedAbsences { get; set; }

        /// <summary>
        /// Warning rows from table index 5, filtered per row by ClockingDate and EmployeeIDref.
        /// </summary>
        public DataTable dtWarnings { get; set; }

        /// <summary>
        /// Role hour rows from table index 6, filtered per row the same way as the category hours.
        /// </summary>
        public DataTable dtRoleHours { get; set; }

        /// <summary>
        /// Schedule rows from SelectScheduleInfo, covering the period start through 31 days later;
        /// rows are filtered by ClockingDate only.
        /// </summary>
        public DataTable dtEmployeeSchedule { get; set; }

        /// <summary>
        /// Rounded clockings from table index 3; dlClockingData_ItemDataBound looks up each item
        /// here by RoundedClockingID, so it must be filled in the same request as the grid binding.
        /// </summary>
        public DataTable dtRoundedClockingData { get; set; }

        /// <summary>
        /// Rows of dtRoundedClockingData whose ShiftNumber is anything other than 2, with the same
        /// schema as the source table.
        /// </summary>
        public DataTable dtRoundedClockingData_Shift1 { get; set; }

        /// <summary>
        /// Rows of dtRoundedClockingData whose ShiftNumber is 2; the second-shift list is shown
        /// only when a day has rows here.
        /// </summary>
        public DataTable dtRoundedClockingData_Shift2 { get; set; }

        /// <summary>
        /// True only while imgBtnExport_Click runs, so that BindEmployeeTable drops column 0 and
        /// leaves no rounding or actual columns unhidden in the exported panel.
        /// </summary>
        public bool IsExportToExcel { get; set; }

        /// <summary>
        /// Each of these properties decodes the "Data" query string again on every read and
        /// converts the named entry with clsCheckDBNull.
        /// </summary>
        private decimal EmployeeIdRef
        {
            get
            {
                return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EID"));
            }
        }

        private string EmployeeCode
        {
            get
            {
                return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ECODE"));
            }
        }

        private decimal WorkingRuleIdRef
        {
            get
            {
                return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "WID"));
            }
        }

        /// <summary>
        /// In popup mode this value is written into the period dropdown with DateTime.ToString(),
        /// so its string form has to match one of the dropdown's item values.
        /// </summary>
        private DateTime PayPeriodClockingDate
        {
            get
            {
                return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "Period"));
            }
        }

        private bool IsPopup
        {
            get
            {
                return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup"));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Builds the initial state only on the first request; on postbacks the dropdown contents
        /// come back from view state and each event rebinds the grid itself.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {

                DateTime dtlastclockingdate = DateTime.MinValue;
                DateTime dtlastsaveddate = DateTime.MinValue;
                Boolean bisAddMode = true;
                //bind working Rule  
                clsCommon.CalculateLastClockingDate(ref dtlastclockingdate, ref dtlastsaveddate, ref bisAddMode);
                clsCommon.FillFilterWorkingRulesDropdownForEmployeePortal(drpWorkingRules, "", "", false);
                // Adds a placeholder with an empty value at the top of the period list.
                drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));
                // Loads the periods for whichever working rule the dropdown holds after it was
                // filled.
                WorkingRulesChangedEvent();

                // Popup mode preselects the rule and period from the query string and binds at
                // once; the normal page stays hidden until the user searches.
                if (IsPopup)
                {
                    drpWorkingRules.SelectedValue = WorkingRuleIdRef.ToString();
                    // The handler is called directly with null arguments to reload the period list
                    // for the chosen rule; this has to happen before the period value is set on
                    // the next line.
                    drpWorkingRules_SelectedIndexChanged(null, null);

                    drpWorkingPeriod.SelectedValue = PayPeriodClockingDate.ToString();
                    // Binding runs only when the master page grants view rights; the panels are
                    // still shown, so without rights the user sees them empty.
                    if (((IMasterPage)this.Page.Master).HasViewRights)
                    {
                        BindEmployeeTable();
                    }
                    this.tdViewAmendData.Visible = true;
                    this.pnlViewCriteria.Visible = true;
                }
                else
                {
                    this.tdViewAmendData.Visible = false;
                    this.pnlViewCriteria.Visible = false;
                }
            }
        }

        /// <summary>
        /// Binds the main grid from GetEmployeeData, then shows columns 3 to 8 according to the
        /// clocking radio choice. The panels are shown only when a row came back and an employee
        /// was found; otherwise "No record found." is shown and both panels are hidden.
        /// </summary>
        private void BindEmployeeTable()
        {
            bool isEmployeeExists = false;
            // GetEmployeeData sets this flag to true only when the clocking table for the current
            // page holds at least one row.
            DataTable dt = GetEmployeeData(ref isEmployeeExists);
            
            if ((dt != null) && (dt.Rows.Count > 0) && (isEmployeeExists!=false))
            {
                gvViewAmendData.DataSource = dt;
                gvViewAmendData.DataBind();

                gvViewAmendData.CellSpacing = 1;

                // Columns 3 to 8 start with the gvHide class on both header and items; they are
                // still rendered, and the branches below take the class off the ones that apply.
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

                // During export column 0 is removed from the output; on screen it is kept but
                // styled with gvHide.
                if (IsExportToExcel)
                {
                    gvViewAmendData.Columns[0].Visible = false;
                }
                else
                {
                    gvViewAmendData.Columns[0].Visible = true;
                    gvViewAmendData.Columns[0].ItemStyle.CssClass = "gvHide";
                }

                // Actual clocking unhides column 3 and rounded clocking unhides columns 4 to 8;
                // during export neither branch runs, so all six keep gvHide.
                if (rdoActualClocking.Checked == true && IsExportToExcel == false)
                {
                    gvViewAmendData.Columns[3].HeaderStyle.CssClass = "";
                    gvViewAmendData.Columns[3].ItemStyle.CssClass = "";
                }
                else if (rdoRoundedClocking.Checked == true && IsExportToExcel == false)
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

                this.tdViewAmendData.Visible = true;
                this.pnlViewCriteria.Visible = true;
                
            }
            else
            {
                lblErrorMsg.Text = "No record found.";

                this.tdViewAmendData.Visible = false;
                this.pnlViewCriteria.Visible = false;
            }


            // Runs after both branches, so it overrides the rounded branch: with rounded clocking
            // selected and roster-to-roll off, columns 4 to 7 show and column 8 is hidden again.
            if (SessionUtility.IsEnableRosterToRoll == false)
            {

                gvViewAmendData.Columns[8].HeaderStyle.CssClass = "gvHide";
                gvViewAmendData.Columns[8].ItemStyle.CssClass = "gvHide";
            }

        }

        /// <summary>
        /// Returns table index 7 of the DataSet as the grid source, or an empty table when no
        /// working rule is selected or fewer than eight tables come back. It also fills the
        /// employee labels, hdnEmployeeId, both summary lists, both pagers and the dt* properties.
        /// </summary>
        private DataTable GetEmployeeData(ref bool isEmployeeExists)
        {
            DataSet dsActual = new DataSet();
            DataTable dtClockingDataTable = new DataTable();
            DataTable dt = new DataTable();

            // With no working rule selected nothing is queried; the properties stay as they are
            // and an empty table is returned.
            if (drpWorkingRules.SelectedValue != "")
            {
                clsEmployeeDAL objDAL = new clsEmployeeDAL();
                clsEmployeeEAL objEAL = new clsEmployeeEAL();

                objEAL.PageIndex = ucPager.CurrentPageNumber;
                // One record per page, sorted by EmployeeName ascending, so the pager steps
                // through employees one at a time.
                objEAL.PageRecord = 1;
                objEAL.SortDirection = "Asc";
                objEAL.SortExpression = "EmployeeName";
                objEAL.EmployeeSearchString = "";
                objEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
                objEAL.WorkingRulePeriodDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);
                objEAL.EmployeeId = SessionUtility.EmployeeId;
                // If neither radio is checked, ClockingVersion keeps whatever value a new
                // clsEmployeeEAL starts with.
                if (rdoActualClocking.Checked == true)
                    objEAL.ClockingVersion = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                else if (rdoRoundedClocking.Checked == true)
                    objEAL.ClockingVersion = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.RoundedClocking);

                // Retries on earlier pages when the requested page comes back empty. For example,
                // if page 5 is requested but only three employees match, it queries 5, 4 and 3 and
                // stops at 3. It also stops at page 1, empty or not, and both pagers are moved
                // together.
                while (true)
                {
                    dsActual = objDAL.SelectClockingDataWithEmployee(objEAL, SessionUtility.AdminUserID);

                    if (dsActual.Tables.Count > 0)
                    {
                        dtClockingDataTable = dsActual.Tables[0];

                        if (dtClockingDataTable.Rows.Count > 0)
                        {
                            // The header labels and hdnEmployeeId come from the first clocking
                            // row. The hidden field is later read by the row filters and by the
                            // popup query string in gvViewAmendData_RowDataBound.
                            isEmployeeExists = true;
                            lblEmployeeCode.Text = clsCheckDBNull.ToStr(dsActual.Tables[0].Rows[0]["EmployeeCode"]);
                            hdnEmployeeId.Value = clsCheckDBNull.ToStr(dsActual.Tables[0].Rows[0]["EmployeeId"]);
                            lblEmployeeName.Text = clsCheckDBNull.ToStr(dsActual.Tables[0].Rows[0]["EmployeeName"]);
                            lblClockingNumber.Text = clsCheckDBNull.ToStr(dsActual.Tables[0].Rows[0]["ClockingNumber"]);
                            lblDepartment.Text = clsCheckDBNull.ToStr(dsActual.Tables[0].Rows[0]["DepartmentName"]);

                            // Switches the request from the session employee to the employee found
                            // on this page, so the summaries and schedule are for that employee.
                            objEAL.EmployeeId = clsCheckDBNull.ToDecimal(hdnEmployeeId.Value);
                            bool snagdetectperemployee = SessionUtility.IsEnableRosterToRoll;
                            DataTable dt1 = objDAL.SelectSummary(objEAL, snagdetectperemployee);
                            DataTable dt2 = objDAL.RoleHours_SelectSummary(objEAL, snagdetectperemployee);
                            // Each summary list is bound and shown only when its query returns
                            // rows; otherwise its table is hidden.
                            if ((dt1 != null) && (dt1.Rows.Count > 0))
                            {
                                dlEmployeeSummary.DataSource = dt1;
                                dlEmployeeSummary.DataBind();
                                tblEmployeeSummary.Visible = true;
                            }
                            else
                            {
                                tblEmployeeSummary.Visible = false;
                            }
                            if ((dt2 != null) && (dt2.Rows.Count > 0))
                            {
                                dlEmployeeSummary_RoleHours.DataSource = dt2;
                                dlEmployeeSummary_RoleHours.DataBind();
                                tblEmployeeSummary_RoleHours.Visible = true;
                            }
                            else
                            {
                                tblEmployeeSummary_RoleHours.Visible = false;
                            }

                            // Schedule window: from the period start to the same date plus 31
                            // days, whatever the period's real length.
                            objEAL.FromDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue);
                            objEAL.ToDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue).AddDays(31);

                            dtEmployeeSchedule = objDAL.SelectScheduleInfo(objEAL);
                        }
                    }

                    if ((dtClockingDataTable.Rows.Count > 0) || (ucPager.CurrentPageNumber <= 1))
                        break;
                    if (ucPager.CurrentPageNumber > 1)
                    {
                        ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                        ucPager1.CurrentPageNumber = ucPager1.CurrentPageNumber - 1;
                        objEAL.PageIndex = ucPager.CurrentPageNumber;
                    }
                }
                // The total count is read from the first cell of table index 1 after the loop
                // ends, and both pagers receive it.
                ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(dsActual.Tables[1].Rows[0][0]);
                ucPager1.TotalRecordsCount = clsCheckDBNull.ToInt(dsActual.Tables[1].Rows[0][0]);

                // The remaining tables are taken by position. A table that is absent leaves its
                // property unset, which on a fresh request means null.
                if (dsActual.Tables.Count > 2)
                {
                    dtClockingData = dsActual.Tables[2];
                }
                if (dsActual.Tables.Count > 3)
                {
                    dtRoundedClockingData = dsActual.Tables[3];  
                    
                    // Clone copies only the schema; the loop then puts each rounded row into
                    // exactly one of the two shift tables.
                    dtRoundedClockingData_Shift1 = dtRoundedClockingData.Clone();
                    dtRoundedClockingData_Shift2 = dtRoundedClockingData.Clone();

                    foreach (DataRow rowImport in dtRoundedClockingData.Rows)
                    {
                        if (clsCheckDBNull.ToInt(rowImport["ShiftNumber"]) == 2)
                            dtRoundedClockingData_Shift2.ImportRow(rowImport);
                        else
                            dtRoundedClockingData_Shift1.ImportRow(rowImport);
                    }                    
                }
                if (dsActual.Tables.Count > 4)
                    dtCategoryHourData = dsActual.Tables[4];
                if (dsActual.Tables.Count > 5)
                    dtWarnings = dsActual.Tables[5];
                if (dsActual.Tables.Count > 6)
                    dtRoleHours = dsActual.Tables[6];
                if (dsActual.Tables.Count > 7)
                    dt = dsActual.Tables[7];
                if (dsActual.Tables.Count > 8)
                    dtBookedAbsences = dsActual.Tables[8];

            }
            return dt;
        }


        /// <summary>
        /// Converts a time value to a 24-hour string using the en-US culture, then formats it
        /// through the system display setting.
        /// </summary>
        public string GetTimeFormat(object TimeValue)
        {
            string Time = string.Empty;
            Time = clsCheckDBNull.ToTime24(TimeValue, "en-US");
            Time = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(Time, true);
            return Time;
        }

        /// <summary>
        /// Days take precedence: a non-blank AbsentDays above 0 gives "code days Day(s)". Otherwise
        /// a non-blank AbsentHours gives "code hours Hour(s)", and if both are empty the result is
        /// empty. For example, days 1.5 gives "X 1.5 Day(s)", while days 0 with hours 4 gives "X 4
        /// Hour(s)".
        /// </summary>
        public string GetAbsenceName(object AbsenceCode, object AbsentHours, object AbsentDays)
        {
            string Name = string.Empty;            
            if (clsCheckDBNull.ToStr(AbsentDays).Trim() != string.Empty && clsCheckDBNull.ToDecimal(AbsentDays) > 0)
            {
                Name = clsCheckDBNull.ToStr(AbsenceCode) + " " + clsCheckDBNull.ToStr(AbsentDays) + " Day(s)";
            }
            else if (clsCheckDBNull.ToStr(AbsentHours).Trim() != string.Empty )
            {
                Name = clsCheckDBNull.ToStr(AbsenceCode) + " " + clsCheckDBNull.ToStr(AbsentHours) + " Hour(s)";
            }
            return Name;
        }

        /// <summary>
        /// Puts the rule dropdown back to its first item and leaves the period list with only the
        /// placeholder, without reloading periods for that rule.
        /// </summary>
        private void ResetSearchControls()
        {
            drpWorkingRules.SelectedIndex = 0;
            if (drpWorkingPeriod.Items.Count > 0)
            {
                drpWorkingPeriod.Items.Clear();
            }
            drpWorkingPeriod.Items.Insert(0, new ListItem("Select Working rule", ""));
        }

        /// <summary>
        /// Refills the period dropdown for the currently selected rule value, converted to decimal.
        /// </summary>
        private void WorkingRulesChangedEvent()
        {
            clsCommon.FillWorkingRuleDatePeriodDropdown(
                drpWorkingPeriod,
                clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue),
                "", "", false, true);
        }

        protected void drpWorkingRules_SelectedIndexChanged(object sender, EventArgs e)
        {
            WorkingRulesChangedEvent();
        }

        /// <summary>
        /// Rebinding applies the changed checkbox to the IsDeleted filter on actual clockings in
        /// gvViewAmendData_RowDataBound.
        /// </summary>
        protected void chkShowDeletedClockings_CheckedChanged(object sender, EventArgs e)
        {
            BindEmployeeTable();
        }

        #region Main Grid Events

        /// <summary>
        /// Rewrites the bound hours text of each summary item. The label arrives holding minutes,
        /// which are converted to an hour string, formatted through the system setting and followed
        /// by " Hours".
        /// </summary>
        protected void dlEmployeeSummary_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lblHours = (Label)e.Item.FindControl("lblHours");
                // When AbsentDays is non-zero, the day count replaces the bound hours text.
                decimal decAbsentHours = clsCheckDBNull.ToDecimal(((DataRowView)e.Item.DataItem)["AbsentDays"].ToString());
                if (decAbsentHours == 0)
                {
                    lblHours.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(lblHours.Text)),false) + " Hours";
                }
                else
                {
                    lblHours.Text = clsCheckDBNull.ToStr(decAbsentHours) + " Day(s)";                   
                }
            }
        }

        /// <summary>
        /// Same conversion as dlEmployeeSummary_ItemDataBound, applied to the lblRoleHours label of
        /// the role-hours summary; a non-zero AbsentDays replaces it with a day count.
        /// </summary>
        protected void dlEmployeeSummary_RoleHours_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lblHours = (Label)e.Item.FindControl("lblRoleHours");
                decimal decAbsentHours = clsCheckDBNull.ToDecimal(((DataRowView)e.Item.DataItem)["AbsentDays"].ToString());
                if (decAbsentHours == 0)
                {
                    lblHours.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(lblHours.Text)),false) + " Hours";
                }
                else
                {
                    lblHours.Text = clsCheckDBNull.ToStr(decAbsentHours) + " Day(s)";
                }
            }
        }

        /// <summary>
        /// Colours each warning label from its DisplayColor name; Color.FromName with an unknown
        /// name yields a colour whose ARGB value is 0.
        /// </summary>
        protected void dlWarnings_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lblWarning = (Label)e.Item.FindControl("lblWarning");

                string strDisplayColor;

                strDisplayColor = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString());

                if (lblWarning != null)
                {
                    
                    lblWarning.ForeColor = Color.FromName(strDisplayColor);
                }

            }
        }

        /// <summary>
        /// The flag has to be true while BindEmployeeTable runs, so that the grid is rebuilt in
        /// export layout before the panel is written out; it is cleared afterwards.
        /// </summary>
        protected void imgBtnExport_Click(object sender, ImageClickEventArgs e)
        {
            IsExportToExcel = true;
            BindEmployeeTable();
            clsCommon.ExportPanelToExcel(pnlExportToExcel, "View_Timesheet_summary.xls");
            IsExportToExcel = false;
        }

        /// <summary>
        /// Both pagers go back to page 1 so that a new search starts with the first employee.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
                ucPager.CurrentPageNumber = 1;
                ucPager1.CurrentPageNumber = 1;
                BindEmployeeTable();
        }

        /// <summary>
        /// Only clears the criteria and hides the panels; the grid is not rebound.
        /// </summary>
        protected void btnReset_Click(object sender, EventArgs e)
        {
            ResetSearchControls();

            this.tdViewAmendData.Visible = false;
            this.pnlViewCriteria.Visible = false;
        }

        /// <summary>
        /// Whichever pager raised the event, its page number is copied to both pagers so the top
        /// and bottom ones stay in step before the rebind.
        /// </summary>
        public void ucPager_OnPageIndexChange(object sender, EmployeePagerCommandEventArgs e)
        {
            Control ucEmployeePager = (Control)sender;
            int PageNumber = ((UserControl_ucEmployeePager)ucEmployeePager).CurrentPageNumber;
            ucPager.CurrentPageNumber = PageNumber;
            ucPager1.CurrentPageNumber = PageNumber;
            BindEmployeeTable();
        }


        /// <summary>
        /// Runs for each data row of the main grid. Cells[0] holds the row's date, and every nested
        /// list is filtered on that date and on hdnEmployeeId. It needs the dt* tables filled in
        /// this same request. Each view is the shared DefaultView of its table, so each row sets
        /// the filter again before binding.
        /// </summary>
        protected void gvViewAmendData_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {   
                DataList dlDeleteClockingData = (DataList)e.Row.FindControl("dlDeleteClockingData");
                DataList dlOriginalClockingData = (DataList)e.Row.FindControl("dlOriginalClockingData");
                DataList dlActualClockingData = (DataList)e.Row.FindControl("dlActualClockingData");
                DataList dlRoundedClockingData = (DataList)e.Row.FindControl("dlRoundedClockingData");
                DataList dlRoundedClockingData_Shift1 = (DataList)e.Row.FindControl("dlRoundedClockingData_Shift1");
                DataList dlRoundedClockingData_Shift2 = (DataList)e.Row.FindControl("dlRoundedClockingData_Shift2");
                DataView dvActualClockingData = dtClockingData.DefaultView;
                DataView dvRoundedClockingData = dtRoundedClockingData.DefaultView;
                DataView dvRoundedClockingData_Shift1 = dtRoundedClockingData_Shift1.DefaultView;
                DataView dvRoundedClockingData_Shift2 = dtRoundedClockingData_Shift2.DefaultView;

                HtmlImage imgUpdateData = (HtmlImage)e.Row.FindControl("imgUpdateData");
                HtmlImage imgUpdateDataDisabled = (HtmlImage)e.Row.FindControl("imgUpdateDataDisabled");

                // Dates before the current lock date get the disabled image with an explanatory
                // alt text and tooltip in place of the update image.
                if (clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(e.Row.Cells[0].Text)) == false)
                {
                    imgUpdateData.Visible = false;
                    imgUpdateDataDisabled.Visible = true;
                    imgUpdateDataDisabled.Alt = "You can not update clocking data for date before current lock date.";
                    imgUpdateDataDisabled.Attributes.Add("title", "You can not update clocking data for date before current lock date.");
                }


                // The update image opens ShowClockingDataPage with an encoded string. It carries
                // the date, the employee, the clocking type and the client IDs of the two refresh
                // links.
                if (imgUpdateData != null)
                {
                    imgUpdateData.Attributes.Add("style", "cursor:pointer");
                    
                    string EncryptQueryString="";

                    // Starts as actual clocking and is changed only when the rounded radio is
                    // checked.
                    int clockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                    if (rdoActualClocking.Checked == true)
                        clockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.ActualClocking);
                    else if (rdoRoundedClocking.Checked == true)
                        clockingType = clsCheckDBNull.ToInt(clsEnum.ClockingVersion.RoundedClocking);

                    EncryptQueryString = clsQueryString.QueryStringEncode(
                                                                string.Concat("Date=", e.Row.Cells[0].Text,
                                                                            "&EId=", this.hdnEmployeeId.Value,
                                                                            "&cType=", clockingType,
                                                                            "&btn=", lnkRefreshData.ClientID,
                                                                            "&btn2=", lnkCalculation_Refresh.ClientID));
                    imgUpdateData.Attributes.Add("onclick", "javascript:ShowClockingDataPage('" + EncryptQueryString + "');");
                }

                // The date is written as yyyy-MM-dd inside quotes for the DataView filter. When
                // deleted clockings are not shown, an IsDeleted=0 condition is added; the checkbox
                // affects only the actual-clocking list.
                string strSearchExpression = "";
                if (chkShowDeletedClockings.Checked == true)
                    strSearchExpression = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + clsCheckDBNull.ToInt(this.hdnEmployeeId.Value).ToString();
                else
                    strSearchExpression = "IsDeleted=0 and ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + clsCheckDBNull.ToInt(this.hdnEmployeeId.Value).ToString();

                dvActualClockingData.RowFilter = strSearchExpression;
                
                dlActualClockingData.DataSource = dvActualClockingData;
                dlActualClockingData.DataBind();

                // Rounded rows are filtered by date and employee in all three views; the main
                // rounded list is bound to the shift-one view.
                dvRoundedClockingData.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + this.hdnEmployeeId.Value;
                dvRoundedClockingData_Shift1.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + this.hdnEmployeeId.Value;
                dvRoundedClockingData_Shift2.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + this.hdnEmployeeId.Value;
                dlRoundedClockingData.DataSource = dvRoundedClockingData_Shift1;
                dlRoundedClockingData.DataBind();
                // The second-shift list is shown only when this date has shift-two rows.
                if (dvRoundedClockingData_Shift2.Count > 0)
                {
                    dlRoundedClockingData_Shift2.Visible = true;
                    dlRoundedClockingData_Shift2.DataSource = dvRoundedClockingData_Shift2;
                    dlRoundedClockingData_Shift2.DataBind();
                }
                else
                {
                    dlRoundedClockingData_Shift2.Visible = false;
                }

                // Clears the actual-clocking filter so the shared view does not carry this row's
                // filter into other code.
                dvActualClockingData.RowFilter = "";

                DataList dlBookedAbsences = (DataList)e.Row.FindControl("dlBookedAbsences");


                // With no booked absences at all, the list is bound to null so it renders empty.
                // With absences but an empty hdnEmployeeId, the list is left unbound.
                if ((dtBookedAbsences != null) && (dtBookedAbsences.Rows.Count > 0))
                {
                    DataView dvBookedAbsences = dtBookedAbsences.DefaultView;
                    if (this.hdnEmployeeId.Value != string.Empty)
                    {
                        dvBookedAbsences.RowFilter = "AbsenceDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeId=" + this.hdnEmployeeId.Value;
                        dlBookedAbsences.DataSource = dvBookedAbsences;
                        dlBookedAbsences.DataBind();
                    }
                    dvBookedAbsences.RowFilter = "";
                }
                else
                {
                    dlBookedAbsences.DataSource = null;
                    dlBookedAbsences.DataBind();
                }

                DataList dlWarnings = (DataList)e.Row.FindControl("dlWarnings");
                string strClockingDate = Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd");

                if (dtWarnings != null && dtWarnings.Rows.Count > 0)
                {
                    DataView dvWarnings = dtWarnings.DefaultView;
                    dvWarnings.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + this.hdnEmployeeId.Value;
                    dlWarnings.DataSource = dvWarnings;
                    dlWarnings.DataBind();
                    dvWarnings.RowFilter = "";
                }
                else
                {
                    dlWarnings.DataSource = null;
                    dlWarnings.DataBind();
                }

                // The category grid starts hidden and is shown only when this date has matching
                // rows; its filter is then cleared.
                GridView gvCategoryHours = (GridView)e.Row.FindControl("gvCategoryHours");
                if (gvCategoryHours != null)
                {
                    gvCategoryHours.Visible = false;
                    if ((dtCategoryHourData != null) && (dtCategoryHourData.Rows.Count > 0))
                    {
                        DataView dvCategoryHourData = dtCategoryHourData.DefaultView;
                        dvCategoryHourData.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + this.hdnEmployeeId.Value;
                        if (dvCategoryHourData.Count > 0)
                        {
                            gvCategoryHours.Visible = true;
                            gvCategoryHours.DataSource = dvCategoryHourData;
                            gvCategoryHours.DataBind();
                        }
                        dvCategoryHourData.RowFilter = "";
                    }
                }


                // Role hours follow the same pattern as the category hours: hidden unless this
                // date has rows, and the filter is cleared afterwards.
                GridView gvRoleHours = (GridView)e.Row.FindControl("gvRoleHours");
                if (gvRoleHours != null)
                {
                    gvRoleHours.Visible = false;
                    if ((dtRoleHours != null) && (dtRoleHours.Rows.Count > 0))
                    {
                        DataView dvRoleHours = dtRoleHours.DefaultView;
                        dvRoleHours.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "' and EmployeeIDref=" + this.hdnEmployeeId.Value;
                        if (dvRoleHours.Count > 0)
                        {
                            gvRoleHours.Visible = true;
                            gvRoleHours.DataSource = dvRoleHours;
                            gvRoleHours.DataBind();
                        }
                        dvRoleHours.RowFilter = "";
                    }
                }

                // Schedule rows are filtered by date only, since the table was loaded for one
                // employee; only the first matching row is used.
                if ((dtEmployeeSchedule != null) && (dtEmployeeSchedule.Rows.Count > 0))
                {
                    DataView dvEmployeeSchedule = dtEmployeeSchedule.DefaultView;
                    dvEmployeeSchedule.RowFilter = "ClockingDate='" + Convert.ToDateTime(e.Row.Cells[0].Text).ToString("yyyy-MM-dd") + "'";
                    if (dvEmployeeSchedule.Count > 0)
                    {
                        Label lblPaidBreaks = (Label)e.Row.FindControl("lblPaidBreaks");
                        if (lblPaidBreaks != null)
                        {
                            lblPaidBreaks.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["PaidBreaks"]),false);                            
                        }

                        string strExpectedHours = string.Empty;
                        string strTotalHours = string.Empty;

                        strTotalHours = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["TotalHours"]),false);
                        // Expected hours are ShiftTime minus UnPaidBreaks, in minutes, converted
                        // to an hour string. For example, ShiftTime 480 with UnPaidBreaks 30
                        // passes 450 minutes to ConvertMinuteToHour. A ShiftTime of 0 or less
                        // gives the converted value of 0.
                        if ((strExpectedHours == string.Empty) || (strExpectedHours == "00:00"))
                        {
                            if (clsCheckDBNull.ToInt(dvEmployeeSchedule[0]["ShiftTime"]) > 0)
                                strExpectedHours = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(dvEmployeeSchedule[0]["ShiftTime"]) - clsCheckDBNull.ToInt(dvEmployeeSchedule[0]["UnPaidBreaks"])),false);
                            else
                                strExpectedHours = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(0),false);
                        }

                        Label lblTotalWorkHours = (Label)e.Row.FindControl("lblTotalWorkHours");
                        if (lblTotalWorkHours != null)
                        {
                            lblTotalWorkHours.Text = strTotalHours;
                        }

                        Label lblExpectedHours2 = (Label)e.Row.FindControl("lblExpectedHours2");
                        if (lblExpectedHours2 != null)
                        {
                            lblExpectedHours2.Text = strExpectedHours;
                        }
                        // Both expected-hours labels show the same text.
                        Label lblExpectedHours1 = (Label)e.Row.FindControl("lblExpectedHours1");
                        if (lblExpectedHours1 != null)
                            lblExpectedHours1.Text = strExpectedHours;

                        Label lblExpectedShift = (Label)e.Row.FindControl("lblExpectedShift");
                        if (lblExpectedShift != null)
                        {
                            // With both second-shift times blank the label reads "start-end".
                            // Otherwise a second "start2-end2" span is appended after a space.
                            // Each time is parsed, formatted as HH:mm and passed through the
                            // system display setting.
                            if ((clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleStartTime2"]) == "") && (clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleEndTime2"]) == ""))
                                lblExpectedShift.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleStartTime"])).ToString("HH:mm"), true) +
                                                        "-" +
                                                        clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleEndTime"])).ToString("HH:mm"), true);
                            else
                                lblExpectedShift.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleStartTime"])).ToString("HH:mm"), true) +
                                                        "-" +
                                                        clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleEndTime"])).ToString("HH:mm"), true) +
                                                        " " +
                                                        clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleStartTime2"])).ToString("HH:mm"), true) +
                                                        "-" +
                                                        clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(dvEmployeeSchedule[0]["ScheduleEndTime2"])).ToString("HH:mm"), true);
                        }
                    }
                    // Cleared even when no schedule row matched, so the shared view is unfiltered
                    // for the next use.
                    dvEmployeeSchedule.RowFilter = "";
                }
            }
        }

        /// <summary>
        /// Styles each item of the rounded shift-one list and wires its location link. The item's
        /// data key is the RoundedClockingID, which is looked up in dtRoundedClockingData. Indexing
        /// [0] requires a matching row, so the table must be filled in the same request.
        /// </summary>
        protected void dlClockingData_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataList dl = sender as DataList;
            GridViewRow gvr = (GridViewRow)dl.NamingContainer;

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lblClockingData = (Label)e.Item.FindControl("lblClockingData");
                Label lblIsChanged = (Label)e.Item.FindControl("lblIsChanged");


                // A non-blank DisplayColor marks the item as flagged: it gets the Flaggeddatalabel
                // class, that colour as background and ClockingDataStatus as tooltip.
                if (lblClockingData != null && clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim()!=string.Empty)
                {
                    lblClockingData.CssClass = "Flaggeddatalabel";
                    lblClockingData.BackColor = Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                    lblClockingData.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
                }

                // The changed marker label is shown only when IsChanged converts to true.
                if (lblIsChanged != null && clsCheckDBNull.ToBool(((DataRowView)e.Item.DataItem)["IsChanged"].ToString()))
                {
                    lblIsChanged.Visible = true;
                }

                LinkButton lnkClockingLocation = (LinkButton)e.Item.FindControl("lnkClockingLocation");
                if (lnkClockingLocation != null)
                {
                    if (clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty)
                    {
                        lnkClockingLocation.CssClass = "Flaggeddatalabel";
                        lnkClockingLocation.BackColor = Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                        lnkClockingLocation.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
                    }
                    
                    string EncryptQueryString = string.Empty;

                    string strRoundedClockingID = dl.DataKeys[e.Item.ItemIndex].ToString();
                    DataRow dr = dtRoundedClockingData.Select("RoundedClockingID = '" + strRoundedClockingID + "'")[0];

                    GridView gvDate = (GridView)e.Item.FindControl("ClockingDate");
                    // The rounded clocking id is encoded under the key ActualClockingID for the
                    // location viewer.
                    EncryptQueryString = clsQueryString.QueryStringEncode("ActualClockingID=" + strRoundedClockingID);

                    // The link works only when IsLocationFound is true. Its onclick returns the
                    // script's result, which decides whether the link's postback goes ahead.
                    // Otherwise the link is disabled and styled as plain black text.
                    if (clsCheckDBNull.ToBool(dr["IsLocationFound"]))
                    {
                        lnkClockingLocation.Attributes.Add("onclick", "javascript:return ViewEmployeeLocation('" + EncryptQueryString + "');");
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
        /// Same logic as dlClockingData_ItemDataBound for the second-shift list. The controls carry
        /// the _Shift2 suffix, and rows are still looked up in the full dtRoundedClockingData.
        /// </summary>
        protected void dlClockingData_Shift2_ItemDataBound(object sender, DataListItemEventArgs e)
        {
            DataList dl = sender as DataList;
            GridViewRow gvr = (GridViewRow)dl.NamingContainer;

            if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
            {
                Label lblClockingData = (Label)e.Item.FindControl("lblClockingData_Shift2");
                Label lblIsChanged = (Label)e.Item.FindControl("lblIsChanged_Shift2");


                if (lblClockingData != null && clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty)
                {
                    lblClockingData.CssClass = "Flaggeddatalabel";
                    lblClockingData.BackColor = Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                    lblClockingData.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
                }

                if (lblIsChanged != null && clsCheckDBNull.ToBool(((DataRowView)e.Item.DataItem)["IsChanged"].ToString()))
                {
                    lblIsChanged.Visible = true;
                }

                LinkButton lnkClockingLocation = (LinkButton)e.Item.FindControl("lnkClockingLocation_Shift2");
                if (lnkClockingLocation != null)
                {
                    if (clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()).Trim() != string.Empty)
                    {
                        lnkClockingLocation.CssClass = "Flaggeddatalabel";
                        lnkClockingLocation.BackColor = Color.FromName(clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["DisplayColor"].ToString()));
                        lnkClockingLocation.ToolTip = clsCheckDBNull.ToStr(((DataRowView)e.Item.DataItem)["ClockingDataStatus"].ToString());
                    }
                    
                    string EncryptQueryString = string.Empty;

                    string strRoundedClockingID = dl.DataKeys[e.Item.ItemIndex].ToString();
                    DataRow dr = dtRoundedClockingData.Select("RoundedClockingID = '" + strRoundedClockingID + "'")[0];

                    GridView gvDate = (GridView)e.Item.FindControl("ClockingDate");
                    EncryptQueryString = clsQueryString.QueryStringEncode("ActualClockingID=" + strRoundedClockingID);

                    if (clsCheckDBNull.ToBool(dr["IsLocationFound"]))
                    {
                        lnkClockingLocation.Attributes.Add("onclick", "javascript:return ViewEmployeeLocation('" + EncryptQueryString + "');");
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
        /// The deleted-clockings checkbox only filters actual clockings, so it is unchecked and
        /// disabled for the rounded view and enabled again for the actual view before rebinding.
        /// </summary>
        protected void rdoClockingVersion_CheckedChanged(object sender, EventArgs e)
        {
            if (rdoRoundedClocking.Checked == true)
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
        /// Its client ID is passed in the popup query string, which lets the popup's
        /// ShowClockingDataPage script trigger this postback and refresh the grid.
        /// </summary>
        protected void lnkRefreshData_Click(object sender, EventArgs e)
        {
            BindEmployeeTable();
        }

        /// <summary>
        /// Switches the view to rounded clocking and recalculates clocking data for the session
        /// employee under the selected rule. The calculation starts at the period date, sent as a
        /// dd-MMM-yyyy string, and then the grid is rebound.
        /// </summary>
        protected void lnkCalculation_Refresh_Click(object sender, EventArgs e)
        {
            rdoActualClocking.Checked = false;
            rdoRoundedClocking.Checked = true;

            clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
            clsEmployeeEAL oclsEmployeeEAL = new clsEmployeeEAL();
            DataTable dt;

            oclsEmployeeEAL.EmployeeId = SessionUtility.EmployeeId;
            oclsEmployeeEAL.WorkingRuleIDref = clsCheckDBNull.ToDecimal(drpWorkingRules.SelectedValue);
            oclsEmployeeEAL.CalculationStartDate = clsCheckDBNull.ToDateTime(drpWorkingPeriod.SelectedValue).ToString("dd-MMM-yyyy");
            oclsEmployeeEAL.IsSingleWorkingRule = true;

            try
            {
                dt = objEmployeeDAL.CalculateClockingData(oclsEmployeeEAL);

                // A non-empty Result in the first row is logged as an error, and an empty one as
                // success; nothing is logged when no rows come back.
                if ((dt != null) && (dt.Rows.Count > 0))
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
            catch (Exception ex)
            {
                lblErrorMsg.Text = ex.Message;
            }
            BindEmployeeTable();
        }

       #endregion


        #endregion


}
