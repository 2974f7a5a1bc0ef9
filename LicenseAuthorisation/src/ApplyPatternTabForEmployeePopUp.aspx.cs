/*
 * Applies a schedule pattern to one employee over a date range and gathers the overtime or
 * normal-time targets that go with each shift in that range. All inputs come from the encoded
 * "Data" query string. On first load the page clears its session tables, shows the tab that
 * matches the overtime option and lists the pattern's shifts. In overtime mode each shift row
 * shows its targets from the session table and opens a child popup to add more, and the grid is
 * rebound when that window closes. Either finish button validates the entries, then ApplyPattern
 * checks that one working rule covers the whole range before saving, and the parent page is
 * refreshed on success.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EAL;
using DAL;
using TAClientCommon;

public partial class Admin_ApplyPatternTabForEmployeePopUp : AdminBaseClass
{
    #region Properties
    

    /// <summary>
    /// Like the other query-string properties below, this one decodes and converts the value again
    /// on every read and never caches it. The result is compared with
    /// clsEnum.WorkingRuleOvertimeOptions values to choose the tab, the grid and the child popup's
    /// mode.
    /// </summary>
    private decimal OvertimeOption
    {

        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "OvertimeOption")); }

    }

    private decimal EmployeeIdRef
    {

        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EmployeeIdRef")); }

    }

    private decimal SchedulePatternID
    {

        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "SchedulePatternID")); }

    }

    public decimal WorkingRuleIdRef
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "WorkingRuleIdRef")); }
    }

    /// <summary>
    /// ApplyFromDate is used for the lock-date check, the working-rule lookup and the pattern
    /// start. ApplyToDate is compared with DateTime.MinValue in ApplyPattern to tell whether the
    /// range has an end.
    /// </summary>
    private DateTime ApplyFromDate
    {

        get { return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ApplyFromDate")); }

    }

    private DateTime ApplyToDate
    {

        get { return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ApplyToDate")); }

    }


    /// <summary>
    /// The table is created lazily, so assigning null (as Page_Load does) makes the next read
    /// return a fresh empty table. It lives in SessionUtility rather than ViewState, so it survives
    /// across requests in the same session, and the grid shows whatever it holds when rows bind.
    /// </summary>
    private DataTable dtOvertimeTarget
    {
        get
        {
            if (SessionUtility.dtOvertimeTargetAppliedPattern == null)
            {
                SessionUtility.dtOvertimeTargetAppliedPattern = CreateOvertimeTargetTable();
            }
            return (DataTable)SessionUtility.dtOvertimeTargetAppliedPattern;
        }
        set
        {
            SessionUtility.dtOvertimeTargetAppliedPattern = value;
        }
    }

    /// <summary>
    /// This per-shift table is kept in ViewState and created lazily with the same columns as the
    /// session table. RemoveAllEmptyRows prunes it.
    /// </summary>
    private DataTable dtShiftWiseOverTimeTarget
    {
        get
        {
            if (ViewState["dtShiftWiseOverTimeTarget"] == null)
            {
                ViewState["dtShiftWiseOverTimeTarget"] = CreateOvertimeTargetTableForSelectedShift();
            }
            return (DataTable)ViewState["dtShiftWiseOverTimeTarget"];
        }
        set
        {
            ViewState["dtShiftWiseOverTimeTarget"] = value;
        }
    }

    public DateTime SchedulePatternStartDate
    {
        get { return clsCheckDBNull.ToDateTime(ViewState["SchedulePatternStartDate"]); }
        set { ViewState["SchedulePatternStartDate"] = value; }
    }

    public DateTime SchedulePatternEndDate
    {
        get { return clsCheckDBNull.ToDateTime(ViewState["SchedulePatternEndDate"]); }
        set { ViewState["SchedulePatternEndDate"] = value; }
    }

    public decimal SchedulePatternEmployeeIdRef
    {
        get { return clsCheckDBNull.ToDecimal(ViewState["SchedulePatternEmployeeIdRef"]); }
        set { ViewState["SchedulePatternEmployeeIdRef"] = value; }
    }

    /// <summary>
    /// The getter returns DateTime.MinValue until SetWorkingRuleEndDate stores a value, so MinValue
    /// reads as "not known".
    /// </summary>
    private DateTime WorkingRuleStartDate
    {
        get
        {
            if (ViewState["WorkingRuleStartDate"] == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                return clsCheckDBNull.ToDateTime(ViewState["WorkingRuleStartDate"]);
            }
        }
        set
        {
            ViewState["WorkingRuleStartDate"] = value;
        }
    }

    /// <summary>
    /// This value stays at DateTime.MinValue when the working rule's EffectiveEndDate is blank. In
    /// that case ApplyPattern does not use it as the pattern end.
    /// </summary>
    private DateTime WorkingRuleEndDate
    {
        get
        {
            if (ViewState["WorkingRuleEndDate"] == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                return clsCheckDBNull.ToDateTime(ViewState["WorkingRuleEndDate"]);
            }
        }
        set
        {
            ViewState["WorkingRuleEndDate"] = value;
        }
    }
    #endregion

    #region  Variable Declaration

    private string gvTargetHourCategoryNormalMode
    {
        get
        {
            if (ViewState["gvTargetHourCategoryNormalMode"] == null)
            {
                return string.Empty;
            }
            else
            {
                return clsCheckDBNull.ToStr(ViewState["gvTargetHourCategoryNormalMode"]);
            }
        }
        set
        {
            ViewState["gvTargetHourCategoryNormalMode"] = value;
        }
    }

    /// <summary>
    /// While the session slot is null, each read returns a new empty table without storing it. Rows
    /// added to that returned table are kept only if the table is assigned back.
    /// </summary>
    private DataTable dtExpectedNormalCategory
    {
        get
        {
            if (Session["dtExpectedNormalCategory"] == null)
            {
                return CreateNormalTimeTarble();
            }
            else
            {
                return (DataTable)Session["dtExpectedNormalCategory"];
            }
        }
        set
        {
            Session["dtExpectedNormalCategory"] = value;
        }
    }

    /// <summary>
    /// Same read pattern as dtExpectedNormalCategory: a new empty day table is returned each time
    /// until one is assigned into ViewState.
    /// </summary>
    private DataTable dtEffectiveDays
    {
        get
        {
            if (ViewState["dtEffectiveDays"] == null)
            {
                return CrateDayTable();
            }
            else
            {
                return (DataTable)ViewState["dtEffectiveDays"];
            }
        }
        set
        {
            ViewState["dtEffectiveDays"] = value;
        }
    }
    #endregion

    #region Events

    /// <summary>
    /// The rights check runs first on every request, so users without insert rights are redirected
    /// before anything else happens.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {

        SetPageAccessRights();

        if (!IsPostBack)
        {

            // Clearing both shared tables on first load stops targets from an earlier use of this
            // popup in the same session from leaking into this pattern.
            dtOvertimeTarget = null;
            dtExpectedNormalCategory = null;
            tpShiftDetail.Visible = false;
            tpShiftDetailForNormalTime.Visible = false;
            BindShiftGrid();
        }

        // This runs on postbacks too, so the working-rule dates in ViewState are refreshed on
        // every request before any finish handler reads them.
        SetWorkingRuleEndDate();
        // The lock-date check only shows a message. It does not disable the finish buttons.
        if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(TAClientCommon.clsCheckDBNull.ToDateTime(ApplyFromDate)))
        {
            lblErrorMsg.Text = "You can not copy/paste or apply shift for date before current lock date.";
        }
    }

    /// <summary>
    /// Rebinding makes each shift's child grid re-read the session table, so targets added in the
    /// overtime window appear.
    /// </summary>
    protected void lnkCloseOverTimeWindow_Click(object sender, EventArgs e)
    {
        BindShiftGrid();
    }

    protected void lnkCloseNormalTimeWindiow_Click(object sender, EventArgs e)
    {
        BindShiftGrid();
    }

    /// <summary>
    /// The checks run in order: every shift has targets, then the timesheet check, then a working
    /// rule exists, and only then is the pattern applied. The first failure sets a message and
    /// stops.
    /// </summary>
    protected void btnFinishAll_Click(object sender, EventArgs e)
    {
        foreach (GridViewRow gvr in gvShift.Rows)
        {
            GridView gvTargetHourCategory = (GridView)gvr.FindControl("gvTargetHourCategory");
            // Row counts come from the child grids as last bound. A shift whose filtered view was
            // empty fails here.
            if (gvTargetHourCategory.Rows.Count == 0)
            {
                lblMessage.Text =
                    "Each shift must have overtime target entry";
                return;
            }

        }
        clsShiftSchedulesDAL objShiftSchedulesDAL = new clsShiftSchedulesDAL();

        if (!objShiftSchedulesDAL.IsTimesheetApproved(EmployeeIdRef, ApplyFromDate, ApplyToDate))
        {
            lblErrorMsg.Text = "You can not paste/apply shift, because shift schedule for selected date is approved.";
            return;
        }

        // The parent page is refreshed only when ApplyPattern returns true. Otherwise its error
        // message stays on this page.
        if (WorkingRuleIdRef > 0)
        {
            bool flag = true;
            flag = ApplyPattern();

            if (flag)
            {
                RefreshParentPage();
            }
        }
        else
        {
            lblErrorMsg.Text = "Working rule not assigned to selected date.";
        }
    }

    protected void btnCancelAll_Click(object sender, EventArgs e)
    {
        RefreshParentPage();
    }

    /// <summary>
    /// Normal-time entries are turned into overtime-target rows, so one ApplyPattern call saves
    /// both kinds through dtShiftDayWiseOvertimeTargets.
    /// </summary>
    protected void btnFinishNormaltimeEntry_Click(object sender, EventArgs e)
    {

        if (WorkingRuleIdRef > 0)
        {
            // Any row with TimeCategoryID 0 stops the whole save before dtOvertimeTarget is
            // touched.
            foreach (DataRow dr in dtExpectedNormalCategory.Rows)
            {
                if (TAClientCommon.clsCheckDBNull.ToInt(dr["TimeCategoryID"]) == 0)
                {
                    Label1.Text = "Please select time category for each shift";
                    return;
                }
            }

            bool flag = true;
            // The snapshot lets a failed apply restore the table. Without the restore, a second
            // click would append the normal-time rows again and duplicate them.
            DataTable dtOvertimeTargetBeforeNormal = dtOvertimeTarget.Copy();
            foreach (DataRow dr in dtExpectedNormalCategory.Rows)
            {
                // Each normal-time row becomes one target row with OvertimeTargetID 0 and Day 1,
                // keyed by its ShiftScheduleID under the column name ShiftShceduleID.
                DataRow drNew = dtOvertimeTarget.NewRow();
                drNew["ShiftShceduleID"] = dr["ShiftScheduleID"];
                drNew["OvertimeTargetID"] = 0;
                drNew["TargetHours"] = dr["TargetHours"];
                drNew["Day"] = 1;
                drNew["TimeCategoryIDref"] = dr["TimeCategoryID"];
                drNew["TimeCategoryCode"] = dr["TimeCategoryCode"];
                drNew["ShiftTime"] = dr["ShiftTime"];
                dtOvertimeTarget.Rows.Add(drNew);
                dtOvertimeTarget.AcceptChanges();
            }

            flag = ApplyPattern();
            if (flag)
            {
                RefreshParentPage();
            }
            else
            {
                dtOvertimeTarget = dtOvertimeTargetBeforeNormal;
            }
        }
        else
        {
            lblErrorMsg.Text = "Working rule not assigned to selected date.";
        }
    }

    /// <summary>
    /// For each data row, this wires the expand and collapse buttons, builds the child-popup link,
    /// fills the time label and binds that shift's targets.
    /// </summary>
    protected void gvShift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            var ibOpenChildGrid = (ImageButton)e.Row.FindControl("ibOpenChildGrid");
            var ibClosechild = (ImageButton)e.Row.FindControl("ibClosechildGrid");
            var ChildGrid = (HtmlTableRow)e.Row.FindControl("ChildGrid");
            var hd = (HiddenField)e.Row.FindControl("hdchidlGridState");

            ImageButton ibAddNewTarget = (ImageButton)e.Row.FindControl("btnAddNewTarget");
            // Both buttons call ShowHideChildGrid with the same four client IDs, including the
            // hidden field, so one script toggles between them.
            ibOpenChildGrid.Attributes.Add("onclick", "javascript:return " +
                     "ShowHideChildGrid('" + ibOpenChildGrid.ClientID + "','" + ibClosechild.ClientID + "','" + ChildGrid.ClientID + "','" + hd.ClientID + "');");

            ibClosechild.Attributes.Add("onclick", "javascript:return " +
                        "ShowHideChildGrid('" + ibOpenChildGrid.ClientID + "','" + ibClosechild.ClientID + "','" + ChildGrid.ClientID + "','" + hd.ClientID + "');");
       
            string QueryString = string.Empty;

            // The parameters are encoded into one string that the add-target button passes to
            // OpenOverTimePopUp in a 700 by 500 window. The dates are formatted yyyy-MM-dd, and
            // ShiftTime is the row's StartTime key.
            QueryString = clsQueryString.QueryStringEncode("OverTimeOption=" + OvertimeOption.ToString() + "&ShiftScheduleID=" + gvShift.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString() +
                                                            "&IsAppliedPattern=true" + "&SchedulePatternID=" + SchedulePatternID +
                                                            "&PatternStartDate=" + ApplyFromDate.ToString("yyyy-MM-dd") +
                                                            "&PatternEndDate=" + ApplyToDate.ToString("yyyy-MM-dd") +
                                                            "&EmployeeIDRef=" + EmployeeIdRef.ToString() +
                                                            "&ShiftTime=" + gvShift.DataKeys[e.Row.RowIndex]["StartTime"].ToString()
                                                            );
            ibAddNewTarget.Attributes.Add("onclick", "javascript:return " +
                                                    "OpenOverTimePopUp('" + QueryString + "',700,500);");

            Label lblTime = (Label)e.Row.FindControl("lblTime");

            // The label joins the StartTime and EndTime data keys with " - ", for example "08:00 -
            // 16:00" when those keys hold those strings.
            lblTime.Text = (TAClientCommon.clsCheckDBNull.ToStr(gvShift.DataKeys[e.Row.RowIndex]["StartTime"]) + " - " + TAClientCommon.clsCheckDBNull.ToStr(gvShift.DataKeys[e.Row.RowIndex]["EndTime"]));

            GridView gvTargetHourCategory = (GridView)e.Row.FindControl("gvTargetHourCategory");

            if (gvTargetHourCategory != null)
            {
                // When the session table is empty, the unfiltered empty view is bound so the child
                // grid shows no rows. Otherwise it is filtered to this shift. For example, a
                // DataKey ShiftScheduleID of 12 gives the filter "ShiftShceduleID=12", and any
                // matches are sorted by Day.
                var dv = new DataView(dtOvertimeTarget);
                if (dv.Count > 0)
                {
                    dv.RowFilter = "ShiftShceduleID=" + gvShift.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString();
                    if (dv.Count > 0)
                    {
                        dv.Sort = "Day Asc";

                    }

                    gvTargetHourCategory.DataSource = dv;
                    gvTargetHourCategory.DataBind();
                }
                else
                {
                    gvTargetHourCategory.DataSource = dv;
                    gvTargetHourCategory.DataBind();
                }
            }
        }
    }

    protected void gvShiftNormaltime_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    protected void btnFinishNormalTimeEdit_Click(object sender, EventArgs e)
    {

    }

    #endregion       

    #region Methods

    /// <summary>
    /// Only the first returned row is used. The end date is stored only when EffectiveEndDate
    /// converts to a non-empty string.
    /// </summary>
    private void SetWorkingRuleEndDate()
    {

        clsWorkingRuleDAL objWorkingRuleDAL = new clsWorkingRuleDAL();

        DataTable dt = objWorkingRuleDAL.GetWorkingRuleEnddate(EmployeeIdRef, ApplyFromDate);

        if (dt != null && dt.Rows.Count > 0)
        {
            WorkingRuleStartDate = clsCommon.ToFormatedDate(dt.Rows[0]["EffectiveStartDate"]);
            if (TAClientCommon.clsCheckDBNull.ToStr(dt.Rows[0]["EffectiveEndDate"]) != string.Empty)
            {
                WorkingRuleEndDate = clsCommon.ToFormatedDate(dt.Rows[0]["EffectiveEndDate"]);
            }
        }
    }

    /// <summary>
    /// The Targets_of_Hours_per_Day option shows tab 1 and fills gvShift. The
    /// Daily_Overtime_Targets_for_each_Day_Schedule option fills gvShiftNormaltime on tab 2. Any
    /// other option value shows tab 2 but binds neither grid.
    /// </summary>
    private void BindShiftGrid()
    {
        if (OvertimeOption == (decimal)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
        {
            tpShiftDetail.Visible = true;
            tpShiftDetailForNormalTime.Visible = false;
            tbCopyPasteApplyPattern.ActiveTabIndex = 1;
        }
        else
        {
            tpShiftDetailForNormalTime.Visible = true;
            tpShiftDetail.Visible = false;
            tbCopyPasteApplyPattern.ActiveTabIndex = 2;
        }


        clsSchedulePatternsEAL objSchedulePatternsEAL = new clsSchedulePatternsEAL();
        clsSchedulePatternsDAL objSchedulePatternsDAL = new clsSchedulePatternsDAL();

        objSchedulePatternsEAL.SchedulePatternID = SchedulePatternID;
        objSchedulePatternsEAL.PatternStartDate = ApplyFromDate;
        objSchedulePatternsEAL.EmployeeIDref = EmployeeIdRef;
        objSchedulePatternsEAL.PatternEndDate = ApplyToDate;

        // The same effective-days query feeds both grids. A null data set or one with no tables
        // leaves the grids as they were.
        DataSet Ds = objSchedulePatternsDAL.GetAllEffectiveDaysBySchedule(objSchedulePatternsEAL);

        if (OvertimeOption == (decimal)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
        {
            if (Ds != null && Ds.Tables.Count > 0)
            {
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    gvShift.DataSource = Ds.Tables[0];
                    gvShift.DataBind();
                }
                else
                {
                    // Binding null clears rows from an earlier bind before the no-shift message is
                    // shown.
                    gvShift.DataSource = null;
                    gvShift.DataBind();
                    lblMessage.Text = "There is no shift for selected date range.";
                }


            }
        }
        else
            if (OvertimeOption == (decimal)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
            {

                if (Ds != null && Ds.Tables.Count > 0)
                {
                    if (Ds.Tables[0].Rows.Count > 0)
                    {
                        gvShiftNormaltime.DataSource = Ds.Tables[0];
                        gvShiftNormaltime.DataBind();
                    }
                    else
                    {
                        gvShiftNormaltime.DataSource = null;
                        gvShiftNormaltime.DataBind();
                        lblMessage.Text = "There is no shift for selected date range.";
                    }
                }

            }

    }


    /// <summary>
    /// Columns added by name only get type string. Copy returns a separate empty table with the
    /// same schema.
    /// </summary>
    private DataTable CrateDayTable()
    {
        var dt = new DataTable()
        {
            Columns =
                {
                    "DayName", "DayNo", "ShiftScheduleID"
                }
        };

        return dt.Copy();

    }

    /// <summary>
    /// Deletes rows whose TargetHours is blank or whose TimeCategoryIDref converts to 0.
    /// AcceptChanges then commits those deletions.
    /// </summary>
    private void RemoveAllEmptyRows()
    {
        for (int i = 0; i < dtShiftWiseOverTimeTarget.Rows.Count; i++)
        {
            if (TAClientCommon.clsCheckDBNull.ToStr(dtShiftWiseOverTimeTarget.Rows[i]["TargetHours"]) == ""
                || TAClientCommon.clsCheckDBNull.ToDecimal(dtShiftWiseOverTimeTarget.Rows[i]["TimeCategoryIDref"]) == 0)
            {
                dtShiftWiseOverTimeTarget.Rows[i].Delete();
            }
        }
        dtShiftWiseOverTimeTarget.AcceptChanges();
    }

    /// <summary>
    /// The master page must implement IMasterPage, or the cast throws. Without insert rights the
    /// user is sent to the error page titled after this page.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)this.Page.Master).HasInsertRights)
            clsCommon.RedirectToErrorPage(this.Page.Title);
    }

    /// <summary>
    /// The nine string columns here are the schema that gvShift_RowDataBound filters and sorts and
    /// that btnFinishNormaltimeEntry fills.
    /// </summary>
    private DataTable CreateOvertimeTargetTable()
    {
        var dt = new DataTable()
        {
            Columns =
                {
                    "RowID","ShiftShceduleID","OvertimeTargetID","TargetHours",
                    "Day","DayName","TimeCategoryIDref","TimeCategoryCode","ShiftTime"
                }
        };

        return dt.Copy();

    }

    private DataTable CreateOvertimeTargetTableForSelectedShift()
    {
        var dt = new DataTable()
        {
            Columns =
                {
                    "RowID","ShiftShceduleID","OvertimeTargetID","TargetHours",
                    "Day","DayName","TimeCategoryIDref","TimeCategoryCode","ShiftTime"
                }
        };

        return dt.Copy();

    }

    /// <summary>
    /// These column names are the ones btnFinishNormaltimeEntry reads when it converts each row
    /// into an overtime-target row.
    /// </summary>
    private DataTable CreateNormalTimeTarble()
    {
        var dt = new DataTable()
        {
            Columns =
                               {
                                   "ShiftScheduleID","TargetHours", "TimeCategoryID",
                                   "TimeCategoryCode","ShiftTime"
                               }
        };
        return dt.Copy();
    }

    /// <summary>
    /// Returns true only when the range passes the working-rule check and the data layer returns
    /// none of -1, -2 or -3. Every failure sets lblErrorMsg.
    /// </summary>
    private bool ApplyPattern()
    {
        var objShiftSchedulesDAL = new clsShiftSchedulesDAL();
        //Check employee working rule when apply date range is not open ended
        if (ApplyToDate != DateTime.MinValue)
        {
            var dt = objShiftSchedulesDAL.SelectWorkingRuleListByDateRangeAndEmployeeId(EmployeeIdRef, ApplyFromDate, ApplyToDate);
            decimal workingRuleID = 0;
            // Any change of WorkingRuleID between rows sets -1. For example, IDs 5,5 leave 5 and
            // pass, while 5,7 give -1 and fail. An empty result leaves 0 and fails.
            foreach (DataRow dr in dt.Rows)
            {
                if (workingRuleID > 0 && workingRuleID != clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]))
                {
                    workingRuleID = -1;
                    break;
                }

                workingRuleID = clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]);

            }

            // The Select catches a zero ID that the loop can miss. For example, rows 0 then 5 end
            // the loop at 5 but still fail here.
            if (workingRuleID <= 0 || dt.Select("WorkingRuleID = 0").Length > 0)
            {
                lblErrorMsg.Text = "Working rule for applicable date range are not same.";
                return false;
            }
        }

        var objSchedulePatternsEAL = new clsSchedulePatternsEAL();

        objSchedulePatternsEAL.SchedulePatternID = SchedulePatternID;
        objSchedulePatternsEAL.EmployeeIDref = EmployeeIdRef;
        objSchedulePatternsEAL.PatternStartDate = ApplyFromDate;
        // The end date is ApplyToDate if set, else the working rule's end date. If neither is
        // known, PatternEndDate is not assigned.
        if (ApplyToDate != DateTime.MinValue)
        {
            objSchedulePatternsEAL.PatternEndDate = ApplyToDate;
        }
        else
            if (WorkingRuleEndDate != DateTime.MinValue)
            {
                objSchedulePatternsEAL.PatternEndDate = WorkingRuleEndDate;
            }
        objSchedulePatternsEAL.WorkingRuleIDref = WorkingRuleIdRef;

        objSchedulePatternsEAL.IsActive = true;
        objSchedulePatternsEAL.CreatedBy = SessionUtility.UserID;
        objSchedulePatternsEAL.CreatedDate = DateTime.Now;

        // The data layer gets a copy, so nothing it does to the table can change the session
        // table.
        objSchedulePatternsEAL.dtShiftDayWiseOvertimeTargets = dtOvertimeTarget.Copy();

        // Each of -1, -2 and -3 maps to its own message. Any other value counts as success.
        decimal result = objShiftSchedulesDAL.ApplyPattern(objSchedulePatternsEAL);

        if (result == -1)
        {
            lblErrorMsg.Text = "Pattern already exists for any date in selected date range, which is approved. So you can not overwrite or change.";
            return false;
        }
        if (result == -2)
        {
            lblErrorMsg.Text = "Applying pattern date range cannot overwrite selected pattern date, Please change applying pattern date range.";
            return false;
        }
        if (result == -3)
        {
            lblErrorMsg.Text = "Applying pattern date range cannot overwrite parent pattern or other pattern date, Please change applying pattern date range or delete existing pattern.";
            return false;
        }

        return true;
    }

    #endregion

    #region Events

    protected void btnCancel_OnClick(object sender, System.EventArgs e)
    {

        RefreshParentPage();
    }

    #endregion


    #region Refresh Page

    /// <summary>
    /// After 500 ms this calls window.parent.Refresh(), so the hosting page must define Refresh.
    /// Both finish and cancel paths use it.
    /// </summary>
    private void RefreshParentPage()
    {
        ClientScript.RegisterStartupScript(GetType(), "RefreshParent", "setTimeout('window.parent.Refresh();', 500);", true);
    }

    #endregion

 

}
