/*
 * Runs a pop-up page that either applies a saved schedule pattern to one employee from a start
 * date, or pastes a span of shifts copied from another employee, and gathers per-shift overtime or
 * expected normal-time targets on the way. The mode, the target employee, the dates and the copied
 * source all come from the encoded "Data" query-string value. The working rule id and overtime
 * option are looked up once on first load and kept in ViewState. Each request checks access, then
 * EnableDisableControls re-validates the dates and chooses the visible tab and buttons, then
 * ShowHideChildGrid restores expanded child rows. Targets build up in the session tables
 * dtOvertimeTarget and dtExpectedNormalCategory and the ViewState table dtEffectiveDays as the
 * shift grids bind. The finish handlers then pass them to ApplyPattern or CopyPattern, which save
 * through the data-access classes before the parent window is refreshed.
 */
using System;
using System.Data;
using DAL;
using EAL;
using TimeAttendanceManager;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Web;
using System.Web.Security;
using System.Linq;
using AjaxControlToolkit;
using System.Management;
using Microsoft.Reporting.WebForms;
using Microsoft.Win32;
using TAClientCommon;

public partial class Admin_CopyPasteAndApplyPatternPopUp : AdminBaseClass, System.Web.SessionState.IRequiresSessionState
{
    #region Property

    /// <summary>
    /// Picks the mode for the whole page: true applies a saved pattern, false pastes a copied span.
    /// It is read from the "IsAppliedPattern" key inside the encoded "Data" query-string value on
    /// every access, so it stays the same across postbacks.
    /// </summary>
    private bool IsAppliedPattern
    {
        get
        {
            return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsAppliedPattern")); ;
        }
    }
    /// <summary>
    /// Target employee, read from the "NEID" key of the same "Data" value. Every lookup, validation
    /// and save on this page is made for this employee.
    /// </summary>
    private decimal EmployeeIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "NEID"));
        }
    }
    /// <summary>
    /// First date the pattern or pasted span lands on, from the "FDT" key. It is shown in
    /// lblStartDate and is the start of every range check and save.
    /// </summary>
    private DateTime ApplyFromDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "FDT"));
        }
    }
    /// <summary>
    /// The "CPD" key holds three comma-separated parts in this order: copied start date, copied end
    /// date, source employee id. This property reads index 2. A value with fewer than three parts
    /// makes the array indexing throw, so paste mode needs all three parts.
    /// </summary>
    private decimal CopiedFromEmployeeIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CPD")).Split(',')[2]);
        }
    }
    /// <summary>
    /// Index 0 of the "CPD" parts.
    /// </summary>
    private DateTime CopiedStartDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CPD")).Split(',')[0]);
        }
    }
    /// <summary>
    /// Index 1 of the "CPD" parts. Callers treat it as the day after the last copied day and
    /// subtract one day before using it as an inclusive end.
    /// </summary>
    private DateTime CopiedEndDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CPD")).Split(',')[1]);
        }
    }

    /// <summary>
    /// Overtime target rows for all shifts, kept in Session so they survive the round trips to the
    /// overtime pop-up. The getter creates and stores an empty table on first read. Page_Load
    /// assigns null on first load so each new pop-up starts empty. The rows name their shift
    /// through the column "ShiftShceduleID".
    /// </summary>
    private DataTable dtOvertimeTarget
    {
        get
        {
            if (Session["dtOvertimeTarget"] == null)
            {
                Session["dtOvertimeTarget"] = CreateOvertimeTargetTable();
            }
            return (DataTable)Session["dtOvertimeTarget"];
        }
        set
        {
            Session["dtOvertimeTarget"] = value;
        }
    }

    /// <summary>
    /// Uses the same schema as dtOvertimeTarget but lives in ViewState and is created on first
    /// read. Only RemoveAllEmptyRows works on it.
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

    /// <summary>
    /// The one working rule covering the whole target range, set by SetWorkingRule on first load. A
    /// value of 0 means no rule or more than one rule, and it blocks every finish path.
    /// </summary>
    public decimal WorkingRuleIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(ViewState["WorkingRuleIdRef"]);
        }
        set
        {
            ViewState["WorkingRuleIdRef"] = value;
        }
    }

    /// <summary>
    /// Overtime option of that working rule. It decides whether the overtime grid on tab 1 or the
    /// normal-time grid on tab 2 is used. It is 0 when no single rule was found.
    /// </summary>
    public int OvertimeOption
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["OvertimeOption"]);
        }
        set
        {
            ViewState["OvertimeOption"] = value;
        }
    }

    /// <summary>
    /// Read with SchedulePatternEndDate and SchedulePatternEmployeeIdRef by EnableDisableControls
    /// to refuse applying a pattern to the same employee inside this saved range.
    /// </summary>
    public DateTime SchedulePatternStartDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(ViewState["SchedulePatternStartDate"]);
        }
        set
        {
            ViewState["SchedulePatternStartDate"] = value;
        }
    }

    public DateTime SchedulePatternEndDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(ViewState["SchedulePatternEndDate"]);
        }
        set
        {
            ViewState["SchedulePatternEndDate"] = value;
        }
    }

    public decimal SchedulePatternEmployeeIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(ViewState["SchedulePatternEmployeeIdRef"]);
        }
        set
        {
            ViewState["SchedulePatternEmployeeIdRef"] = value;
        }
    }

    /// <summary>
    /// Start of the working rule in force on ApplyFromDate, refreshed by EnableDisableControls on
    /// each request. It returns DateTime.MinValue when unset.
    /// </summary>
    private DateTime WorkingRuleStartDate
    {
        get
        {
            if (ViewState["WorkingRuleStartDate"] == null) return DateTime.MinValue;
            return clsCheckDBNull.ToDateTime(ViewState["WorkingRuleStartDate"]);
        }
        set
        {
            ViewState["WorkingRuleStartDate"] = value;
        }
    }

    /// <summary>
    /// End of that working rule. DateTime.MinValue stands for a rule with no end date, and the
    /// end-date limit in the Next and Finish handlers is then skipped.
    /// </summary>
    private DateTime WorkingRuleEndDate
    {
        get
        {
            if (ViewState["WorkingRuleEndDate"] == null) return DateTime.MinValue;
            return clsCheckDBNull.ToDateTime(ViewState["WorkingRuleEndDate"]);
        }
        set
        {
            ViewState["WorkingRuleEndDate"] = value;
        }
    }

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
    /// Expected normal-time category per shift, kept in Session. When the slot is empty the getter
    /// returns a new empty table without storing it, so rows added to that returned table are lost.
    /// Code that adds rows therefore copies the table, adds the rows and assigns the result back
    /// through the setter.
    /// </summary>
    private DataTable dtExpectedNormalCategory
    {
        get
        {
            if (Session["dtExpectedNormalCategory"] == null)
                return CreateNormalTimeTarble();
            return (DataTable)Session["dtExpectedNormalCategory"];
        }
        set
        {
            Session["dtExpectedNormalCategory"] = value;
        }
    }

    /// <summary>
    /// Days on which each copied shift takes effect, with the columns DayName, DayNo and
    /// ShiftScheduleID, held in ViewState. Its getter has the same unstored empty-table behaviour
    /// as dtExpectedNormalCategory. It is filled in paste mode while the normal-time grid binds.
    /// </summary>
    private DataTable dtEffectiveDays
    {
        get
        {
            if (ViewState["dtEffectiveDays"] == null)
                return CrateDayTable();
            return (DataTable)ViewState["dtEffectiveDays"];
        }
        set
        {
            ViewState["dtEffectiveDays"] = value;
        }
    }

    #endregion

    #region Event Handler
    protected void Page_Load(object sender, EventArgs e)
    {
        // The access check runs first, so a user without insert rights is redirected before any
        // data is read.
        SetPageAccessRights();
        // Marks the end date box read-only in the browser on every request. Its posted text is
        // still parsed as the pattern end date throughout the page.
        txtEndDate.Attributes.Add("readOnly", "readOnly");

        if (!IsPostBack)
        {
            // Clearing both session tables on first load drops targets left by an earlier pop-up
            // in the same session. The next read recreates them empty.
            dtOvertimeTarget = null;
            dtExpectedNormalCategory = null;
            tpShiftDetail.Visible = false;
            tpShiftDetailForNormalTime.Visible = false;
            btnFinish.Visible = false;
            // SetWorkingRule must run before EnableDisableControls below, which reads
            // WorkingRuleIdRef and OvertimeOption from ViewState.
            SetWorkingRule();
            FillPattternNameDropdown();
        }
        // This runs on postbacks too, so the error label is cleared and the date checks and panel
        // visibility are redone on every request.
        EnableDisableControls();
        // Restores which child grids were expanded, using the hidden fields that the client toggle
        // script posts back.
        ShowHideChildGrid();
    }

    protected void btnNext1_Click(object sender, EventArgs e)
    {
        
        // DateTime.MinValue means the working rule is open-ended, so no upper limit applies. For
        // example, with a rule ending on the 30th and an end date of the 2nd of the next month,
        // the click stops here and shows the allowed range.
        if (WorkingRuleEndDate != DateTime.MinValue)
        {
            if (clsCheckDBNull.ToDateTime(txtEndDate.Text) > WorkingRuleEndDate)
            {
                lblErrorMsg.Text = "<br />You can apply pattern between " + clsCommon.GetDateString(clsCommon.ToFormatedDate(WorkingRuleStartDate))
                    + " and " + clsCommon.GetDateString(clsCommon.ToFormatedDate(WorkingRuleEndDate)) + " only.";
                return;
            }
        }
        // Moves to the shift tab for the selected pattern and date range so targets can be entered
        // per shift.
        BindShiftGrid();
    }

    protected void btnFinish_Click(object sender, EventArgs e)
    {

        // Applies the same end-date limit as btnNext1_Click before anything is saved.
        if (WorkingRuleEndDate != DateTime.MinValue)
        {
            if (clsCheckDBNull.ToDateTime(txtEndDate.Text) > WorkingRuleEndDate)
            {
                lblErrorMsg.Text = "<br />You can apply pattern between " + clsCommon.GetDateString(clsCommon.ToFormatedDate(WorkingRuleStartDate))
                    + " and " + clsCommon.GetDateString(clsCommon.ToFormatedDate(WorkingRuleEndDate)) + " only.";
                return;
            }
        }

        clsShiftSchedulesDAL clsShiftScheduleDAL = new clsShiftSchedulesDAL();
        // Saving continues only when IsTimesheetApproved returns true. A false result stops with
        // the approved-schedule message.
        if (!clsShiftScheduleDAL.IsTimesheetApproved(EmployeeIdRef, ApplyFromDate, clsCheckDBNull.ToDateTime(txtEndDate.Text)))
        {
            lblErrorMsg.Text = "You can not paste/apply shift, because shift schedule for selected date is approved.";
            return;
        }

        // ApplyPattern can refuse and write its own message. CopyPattern always returns true, so
        // in paste mode the parent refreshes once its save returns.
        if (WorkingRuleIdRef > 0)
        {

            bool IsSuccess = true;
            if (IsAppliedPattern)
                IsSuccess = ApplyPattern();
            else
                IsSuccess = CopyPattern();

            if (IsSuccess)
                RefreshParentPage();
        }
        else
        {
            lblErrorMsg.Text = "Working rule not assigned to selected date.";
        }
        return;
    }

    /// <summary>
    /// Closes without saving; the only action is the parent refresh.
    /// </summary>
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        RefreshParentPage();
    }

    /// <summary>
    /// Both close links rebind the shift grid for the current mode. The nested target grids are
    /// then rebuilt from the current session tables.
    /// </summary>
    protected void lnkCloseOverTimeWindow_Click(object sender, EventArgs e)
    {
        
        if (IsAppliedPattern)
            BindShiftGrid();
        else
            BindShiftGridForPastePattern();
    }

    /// <summary>
    /// Behaves the same as lnkCloseOverTimeWindow_Click.
    /// </summary>
    protected void lnkCloseNormalTimeWindiow_Click(object sender, EventArgs e)
    {
        if (IsAppliedPattern)
            BindShiftGrid();
        else
            BindShiftGridForPastePattern();
    }

    protected void btnFinishAll_Click(object sender, EventArgs e)
    {

        // Each shift row must have at least one overtime target in its nested grid. The first row
        // with an empty nested grid stops the save with a message in lblMessage.
        foreach (GridViewRow gvr in gvShift.Rows)
        {
            GridView gvTargetHourCategory = (GridView)gvr.FindControl("gvTargetHourCategory");
            if (gvTargetHourCategory.Rows.Count == 0)
            {
                lblMessage.Text = "Each shift must have overtime target entry";
                return;
            }
        }
        clsShiftSchedulesDAL clsShiftScheduleDAL = new clsShiftSchedulesDAL();
        // Unlike btnFinish_Click, this handler has no working rule end-date check. The approval
        // check and the save path are the same.
        if (!clsShiftScheduleDAL.IsTimesheetApproved(EmployeeIdRef, ApplyFromDate, clsCheckDBNull.ToDateTime(txtEndDate.Text)))
        {
            lblErrorMsg.Text = "You can not paste/apply shift, because shift schedule for selected date is approved.";
            return;
        }
        if (WorkingRuleIdRef > 0)
        {

            bool IsSuccess = true;
            if (IsAppliedPattern)
                IsSuccess = ApplyPattern();
            else
                IsSuccess = CopyPattern();

            if (IsSuccess)
                RefreshParentPage();
        }
        else
        {
            lblErrorMsg.Text = "Working rule not assigned to selected date.";
        }
        return;


    }

    protected void btnCancelAll_Click(object sender, EventArgs e)
    {
        RefreshParentPage();
    }

    protected void btnFinishNormaltimeEntry_Click(object sender, EventArgs e)
    {
        // Normal-time rows are merged into dtOvertimeTarget here, so both the apply save and the
        // paste save receive them as overtime targets.
        if (WorkingRuleIdRef > 0)
        {
            // Each cached normal-time row needs a time category; an ID of 0 means none was chosen.
            foreach (DataRow dr in dtExpectedNormalCategory.Rows)
            {
                if (clsCheckDBNull.ToInt(dr["TimeCategoryID"]) == 0)
                {
                    Label1.Text = "Please select time category for each shift";
                    return;
                }
            }
            bool IsSuccess = true;
            if (IsAppliedPattern)
            {
                // The snapshot is taken before the normal-time rows are merged in. A failed
                // ApplyPattern then restores dtOvertimeTarget, so a second try does not add the
                // same rows twice.
                DataTable dtOvertimeTargetBeforeNormal = dtOvertimeTarget.Copy();
                foreach (DataRow dr in dtExpectedNormalCategory.Rows)
                {
                    // In apply mode each normal-time row becomes one overtime target row, with Day
                    // fixed at 1 and OvertimeTargetID at 0.
                    DataRow drTarget = dtOvertimeTarget.NewRow();
                    drTarget["ShiftShceduleID"] = dr["ShiftScheduleID"];
                    drTarget["OvertimeTargetID"] = 0;
                    drTarget["TargetHours"] = dr["TargetHours"];
                    drTarget["Day"] = 1;
                    drTarget["TimeCategoryIDref"] = dr["TimeCategoryID"];
                    drTarget["TimeCategoryCode"] = dr["TimeCategoryCode"];
                    drTarget["ShiftTime"] = dr["ShiftTime"];
                    dtOvertimeTarget.Rows.Add(drTarget);
                    dtOvertimeTarget.AcceptChanges();
                }
                IsSuccess = ApplyPattern();
                if (!IsSuccess)
                    dtOvertimeTarget = dtOvertimeTargetBeforeNormal;
            }
            else
            {

                // In paste mode each normal-time row is spread over every effective day of its
                // shift. For example, shift 12 effective on DayNo 2 and 5 gives two target rows,
                // Day 2 and Day 5, with the same hours and category. A shift with no effective
                // days adds nothing.
                DataTable dtEffectiveDaysCopy = dtEffectiveDays.Copy();
                foreach (DataRow dr in dtExpectedNormalCategory.Rows)
                {
                    DataView dv = dtEffectiveDaysCopy.DefaultView;
                    // ShiftScheduleID is a string column, hence the quoted value in the filter.
                    // The same view is refiltered for each normal-time row.
                    dv.RowFilter = "ShiftScheduleID='" + dr["ShiftScheduleID"] + "'";
                    if (dv != null && dv.Count > 0)
                    {
                        foreach (DataRowView drView in dv)
                        {
                            DataRow drTarget = dtOvertimeTarget.NewRow();
                            drTarget["ShiftShceduleID"] = dr["ShiftScheduleID"];
                            drTarget["OvertimeTargetID"] = 0;
                            drTarget["TargetHours"] = dr["TargetHours"];
                            drTarget["Day"] = drView["DayNo"];
                            drTarget["TimeCategoryIDref"] = dr["TimeCategoryID"];
                            drTarget["TimeCategoryCode"] = dr["TimeCategoryCode"];
                            drTarget["ShiftTime"] = dr["ShiftTime"];
                            dtOvertimeTarget.Rows.Add(drTarget);
                            dtOvertimeTarget.AcceptChanges();
                        }
                    }
                }
                IsSuccess = CopyPattern();
            }
            if (IsSuccess)
                RefreshParentPage();
        }
        else
        {
            lblErrorMsg.Text = "Working rule not assigned to selected date.";
        }
        return;
    }

    protected void gvShift_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibOpenChildGrid = (ImageButton)e.Row.FindControl("ibOpenChildGrid");
            ImageButton ibClosechildGrid = (ImageButton)e.Row.FindControl("ibClosechildGrid");
            HtmlTableRow ChildGrid = (HtmlTableRow)e.Row.FindControl("ChildGrid");
            HiddenField hdchidlGridState = (HiddenField)e.Row.FindControl("hdchidlGridState");
            ImageButton btnAddNewTarget = (ImageButton)e.Row.FindControl("btnAddNewTarget");
            // Both buttons call the same client function ShowHideChildGrid with the two buttons,
            // the child row and the hidden state field, so toggling needs no postback. The
            // server-side ShowHideChildGrid later reads that hidden field.
            ibOpenChildGrid.Attributes.Add("onclick", "javascript:return ShowHideChildGrid('" +
                ibOpenChildGrid.ClientID + "','" + ibClosechildGrid.ClientID + "','" +
                ChildGrid.ClientID + "','" + hdchidlGridState.ClientID + "');");
            ibClosechildGrid.Attributes.Add("onclick", "javascript:return ShowHideChildGrid('" +
                ibOpenChildGrid.ClientID + "','" + ibClosechildGrid.ClientID + "','" +
                ChildGrid.ClientID + "','" + hdchidlGridState.ClientID + "');");
            // The end date passed to the pop-up is the typed end date, then the working rule end,
            // and otherwise null.
            DateTime? PatternEndDate = null;
            if (txtEndDate.Text != string.Empty)
                PatternEndDate = clsCheckDBNull.ToDateTime(txtEndDate.Text);
            else if (WorkingRuleEndDate != DateTime.MinValue)
                PatternEndDate = WorkingRuleEndDate;
            string sShowOverTimeEntryView = string.Empty;

            // Builds the query string for the overtime pop-up and encodes it with clsQueryString.
            // Apply mode passes the selected pattern, its date range and the shift start time.
            // Paste mode passes the source employee and the copied dates instead.
            if (IsAppliedPattern)
                sShowOverTimeEntryView = clsQueryString.QueryStringEncode("OverTimeOption=" + OvertimeOption.ToString() + "&ShiftScheduleID=" + gvShift.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString() + "&IsAppliedPattern=" + IsAppliedPattern.ToString() + "&SchedulePatternID=" + ddlPatternList.SelectedValue + "&PatternStartDate=" + clsCheckDBNull.ToStr(ApplyFromDate) + "&PatternEndDate=" + clsCheckDBNull.ToStr(PatternEndDate) + "&EmployeeIDRef=" + EmployeeIdRef.ToString() + "&ShiftTime=" + gvShift.DataKeys[e.Row.RowIndex]["StartTime"].ToString());
            else
                sShowOverTimeEntryView = clsQueryString.QueryStringEncode("OverTimeOption=" + OvertimeOption.ToString() + "&ShiftScheduleID=" + gvShift.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString() + "&IsAppliedPattern=" + IsAppliedPattern.ToString()
                    + "&EmployeeIDRef=" + EmployeeIdRef.ToString() + "&PatternStartDate=" + clsCheckDBNull.ToStr(ApplyFromDate) + "&CopiedFromEmployeeIdRef=" + CopiedFromEmployeeIdRef.ToString()
                    + "&CopiedStartDate=" + clsCheckDBNull.ToStr(CopiedStartDate) + "&CopiedEndDate=" + clsCheckDBNull.ToStr(CopiedEndDate));
            // The pop-up opens at 700 by 500.
            btnAddNewTarget.Attributes.Add("onclick", "javascript:return OpenOverTimePopUp('" + sShowOverTimeEntryView + "',700,500);");
            Label lblTime = (Label)e.Row.FindControl("lblTime");
            // The time label joins the shift start and end with " - ".
            lblTime.Text = clsCheckDBNull.ToStr(gvShift.DataKeys[e.Row.RowIndex]["StartTime"]) + " - " + clsCheckDBNull.ToStr(gvShift.DataKeys[e.Row.RowIndex]["EndTime"]);
            GridView gvTargetHourCategory = (GridView)e.Row.FindControl("gvTargetHourCategory");

            if (gvTargetHourCategory != null)
            {

                // The child grid shows this shift's rows from the session overtime table, filtered
                // on the "ShiftShceduleID" column without quotes. When the table is empty, the
                // unfiltered empty view is bound.
                DataView dvt = new DataView(dtOvertimeTarget);
                if (dvt.Count > 0)
                {
                    dvt.RowFilter = "ShiftShceduleID=" + gvShift.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString();
                    // Day is an untyped string column, so this sort is textual and "10" comes
                    // before "2".
                    if (dvt.Count > 0)
                        dvt.Sort = "Day Asc";
                    gvTargetHourCategory.DataSource = dvt;
                    gvTargetHourCategory.DataBind();
                }
                else
                {
                    gvTargetHourCategory.DataSource = dvt;
                    gvTargetHourCategory.DataBind();
                }
            }
        }
    }

    protected void gvShiftNormaltime_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibOpenChildGrid = (ImageButton)e.Row.FindControl("ibOpenChildGridNormal");
            ImageButton ibClosechildGrid = (ImageButton)e.Row.FindControl("ibClosechildGridNormal");
            HtmlTableRow ChildGrid = (HtmlTableRow)e.Row.FindControl("childGridNormal");
            HiddenField hdchidlGridState = (HiddenField)e.Row.FindControl("hdchidlGridStateNormal");
            // The child row starts hidden every time this grid binds. This overrides any state
            // that ShowHideChildGrid restored earlier in the same request.
            ChildGrid.Attributes.Add("style", "display:none");

            ImageButton btnEditNormalTime = (ImageButton)e.Row.FindControl("btnEditNormalTime");
            ibOpenChildGrid.Attributes.Add("onclick", "javascript:return ShowHideChildGrid('" +
                ibOpenChildGrid.ClientID + "','" + ibClosechildGrid.ClientID + "','" +
                ChildGrid.ClientID + "','" + hdchidlGridState.ClientID + "');");
            ibClosechildGrid.Attributes.Add("onclick", "javascript:return ShowHideChildGrid('" +
                ibOpenChildGrid.ClientID + "','" + ibClosechildGrid.ClientID + "','" +
                ChildGrid.ClientID + "','" + hdchidlGridState.ClientID + "');");
            Label lblTime = (Label)e.Row.FindControl("lblTime");
            lblTime.Text = clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["StartTime"]) + " - " + clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["EndTime"]);
            GridView gvTargetHourCategoryNormal = (GridView)e.Row.FindControl("gvTargetHourCategoryNormal");
            // Unlike gvShift_RowDataBound there is no null case here. With no end date typed, it
            // falls back to WorkingRuleEndDate, which may be DateTime.MinValue.
            DateTime PatternEndDate;
            if (txtEndDate.Text != string.Empty)
                PatternEndDate = clsCheckDBNull.ToDateTime(txtEndDate.Text);
            else
                PatternEndDate = WorkingRuleEndDate;
            // for show pop up of shift flexible entry
            string sShowOverTimeEntryView = string.Empty;
            if (IsAppliedPattern)
            {
                // Apply mode sends the same fields as the overtime pop-up link in
                // gvShift_RowDataBound.
                sShowOverTimeEntryView = clsQueryString.QueryStringEncode("OverTimeOption=" + OvertimeOption.ToString() + "&ShiftScheduleID=" + gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString() + "&IsAppliedPattern=" + IsAppliedPattern.ToString() + "&SchedulePatternID=" + ddlPatternList.SelectedValue + "&PatternStartDate=" + clsCheckDBNull.ToStr(ApplyFromDate) + "&PatternEndDate=" + clsCheckDBNull.ToStr(PatternEndDate) + "&EmployeeIDRef=" + EmployeeIdRef.ToString()
                    + "&ShiftTime=" + gvShiftNormaltime.DataKeys[e.Row.RowIndex]["StartTime"].ToString());
            }
            else
            {
                // Paste mode also sends the pattern id and end date, plus the source employee and
                // the copied dates.
                sShowOverTimeEntryView = clsQueryString.QueryStringEncode("OverTimeOption=" + OvertimeOption.ToString() + "&ShiftScheduleID=" + gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"].ToString() + "&IsAppliedPattern=" + IsAppliedPattern.ToString()
                    + "&SchedulePatternID=" + ddlPatternList.SelectedValue + "&PatternStartDate=" + clsCheckDBNull.ToStr(ApplyFromDate)
                    + "&PatternEndDate=" + clsCheckDBNull.ToStr(PatternEndDate) + "&EmployeeIDRef=" + EmployeeIdRef.ToString()
                    + "&CopiedFromEmployeeIdRef=" + CopiedFromEmployeeIdRef.ToString() + "&CopiedStartDate=" + clsCheckDBNull.ToStr(CopiedStartDate)
                    + "&CopiedEndDate=" + clsCheckDBNull.ToStr(CopiedEndDate));
            }

            // Opens the same pop-up script at 700 by 300.
            btnEditNormalTime.Attributes.Add("onclick", "javascript:return OpenOverTimePopUp('" + sShowOverTimeEntryView + "',700,300);");

            // for getting expected normal time from database
            if (dtExpectedNormalCategory != null && dtExpectedNormalCategory.Rows.Count > 0)
            {
                // Shifts that already have a cached row are shown from a filtered copy. Only a
                // shift with no cached row goes to GetNormalTimeData, which reads the database and
                // appends one row, so each shift is fetched once until the session table is
                // cleared.
                dtExpectedNormalCategory.AcceptChanges();
                DataTable dtCopy = new DataTable();
                dtCopy = dtExpectedNormalCategory.Copy();
                DataView dvt = dtCopy.DefaultView;
                dvt.RowFilter = "ShiftScheduleID='" + clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"]) + "'";
                if (dvt != null && dvt.Count > 0)
                {
                    gvTargetHourCategoryNormal.DataSource = dvt;
                    gvTargetHourCategoryNormal.DataBind();
                }
                else
                {
                    GetNormalTimeData(ref gvTargetHourCategoryNormal, clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"]),
                        clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["StartTime"]));
                }
                dvt.Dispose();
                dtCopy.Dispose();
            }
            else
            {
                // With an empty cache, every shift row is read from the database.
                GetNormalTimeData(ref gvTargetHourCategoryNormal, clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"]),
                    clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["StartTime"]));
            }


            // for getting those days which will be effective while coping as well as maintaining dtEffectiveDays table
            if (!IsAppliedPattern)
            {
                // Effective days come from the same data-layer call that
                // BindShiftGridForPastePattern uses, narrowed here to this row's shift.
                clsSchedulePatternsEAL clsSchedulePatternEAL = new clsSchedulePatternsEAL();
                clsSchedulePatternsDAL clsSchedulePatternDAL = new clsSchedulePatternsDAL();

                DataSet ds = null;
                clsSchedulePatternEAL.CopiedFromEmployeeIdRef = CopiedFromEmployeeIdRef;
                clsSchedulePatternEAL.CopiedStartDate = CopiedStartDate;
                DateTime dtTempDate = clsCheckDBNull.ToDateTime(CopiedEndDate);
                // CopiedEndDate is the day after the span, so one day is taken off and the result
                // is clamped to CopiedStartDate. Copying the 1st to the 7th arrives with the 8th
                // and is sent as the 7th. A start and end both on the 5th give the 4th, which is
                // clamped back to the 5th.
                DateTime dtToDateBeforeAdjust = dtTempDate.AddDays(-1);
                if (dtToDateBeforeAdjust < CopiedStartDate)
                    dtToDateBeforeAdjust = CopiedStartDate;
                clsSchedulePatternEAL.CopiedEndDate = dtToDateBeforeAdjust;
                clsSchedulePatternEAL.PatternStartDate = ApplyFromDate;
                clsSchedulePatternEAL.ShiftScheduleIDref = clsCheckDBNull.ToInt(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"]);
                ds = clsSchedulePatternDAL.GetEffectiveDaysAndShiftForCopyPattern(clsSchedulePatternEAL);

                if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
                {
                    DataTable dtCopy = new DataTable();
                    dtCopy = dtEffectiveDays.Copy();
                    dtCopy.AcceptChanges();
                    // Days are added for a shift only when dtEffectiveDays has none for it yet, so
                    // rebinding the grid does not duplicate them.
                    DataRow[] drs = dtCopy.Select("ShiftScheduleID='" + clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"]) + "'");
                    if (drs.Length == 0)
                    {
                        foreach (DataRow dr in ds.Tables[0].Rows)
                        {
                            DataRow drInsert = dtCopy.NewRow();
                            drInsert["DayName"] = dr["DayName"];
                            drInsert["DayNo"] = dr["DayNo"];
                            drInsert["ShiftScheduleID"] = clsCheckDBNull.ToStr(gvShiftNormaltime.DataKeys[e.Row.RowIndex]["ShiftScheduleID"]);
                            dtCopy.Rows.Add(drInsert);
                            dtCopy.AcceptChanges();
                        }
                    }
                    // The result is written back through the setter because the getter may have
                    // returned an unstored empty table.
                    dtEffectiveDays = dtCopy.Copy();
                    dtCopy.Dispose();
                }
                clsSchedulePatternDAL.Dispose();
                ds.Dispose();
            }
        }
    }

    protected void btnFinishNormalTimeEdit_Click(object sender, EventArgs e)
    {
        // Rebinds the grid for the current mode so edits made in the normal-time pop-up appear.
        if (IsAppliedPattern)
            BindShiftGrid();
        else
            BindShiftGridForPastePattern();
        // Registers a startup script so the client-side UpdateNormalTimeGrid function runs after
        // the page reloads.
        ScriptManager.RegisterStartupScript(this, this.GetType(), "UpdateData", "<script>UpdateNormalTimeGrid();</script>", false);
    }

    #endregion

    #region Normal Function
    private void GetNormalTimeData(ref GridView gvTargetHourCategoryNormal, string ShiftScheduleID, string StartTime)
    {
        clsSchedulePatternsDAL clsSchedulePatternDAL = new clsSchedulePatternsDAL();
        // Looks up the expected time for this shift over the working rule dates and the selected
        // pattern. The whole result is bound to the grid, but only its first row is cached for the
        // shift.
        DataTable dt = clsSchedulePatternDAL.GetShiftExpectedTime(EmployeeIdRef, WorkingRuleStartDate,
            WorkingRuleEndDate, clsCheckDBNull.ToInt(ShiftScheduleID), clsCheckDBNull.ToInt(ddlPatternList.SelectedValue));
        if (dt != null && dt.Rows.Count > 0)
        {
            // The table is copied, extended and assigned back because its getter returns an
            // unstored table when the session slot is empty.
            dtExpectedNormalCategory.AcceptChanges();
            DataTable dtTemp = new DataTable();
            dtTemp = dtExpectedNormalCategory.Copy();
            DataRow dr = dtTemp.NewRow();
            dr["ShiftScheduleID"] = ShiftScheduleID;
            dr["TargetHours"] = clsCheckDBNull.ToStr(dt.Rows[0]["TargetHours"]);
            dr["TimeCategoryID"] = clsCheckDBNull.ToStr(dt.Rows[0]["TimeCategoryID"]);
            dr["TimeCategoryCode"] = clsCheckDBNull.ToStr(dt.Rows[0]["TimeCategoryCode"]);
            dr["ShiftTime"] = StartTime;
            dtTemp.Rows.Add(dr);
            dtTemp.AcceptChanges();
            dtExpectedNormalCategory = dtTemp.Copy();
            dtExpectedNormalCategory.AcceptChanges();
            dtTemp.Dispose();
            gvTargetHourCategoryNormal.DataSource = dt;
            gvTargetHourCategoryNormal.DataBind();
        }
        else
        {
            // With no expected time, the grid binds empty and nothing is cached, so the next bind
            // queries the database again.
            gvTargetHourCategoryNormal.DataSource = null;
            gvTargetHourCategoryNormal.DataBind();
        }
    }

    private DataTable CrateDayTable()
    {
        // Columns are added without a type, so every value is held as a string.
        DataTable dt = new DataTable();
        dt.Columns.Add("DayName");
        dt.Columns.Add("DayNo");
        dt.Columns.Add("ShiftScheduleID");
        return dt.Copy();
    }
    private void RemoveAllEmptyRows()
    {
        for (int i = 0; i < dtShiftWiseOverTimeTarget.Rows.Count; i++)
        {
            if (clsCheckDBNull.ToStr(dtShiftWiseOverTimeTarget.Rows[i]["TargetHours"]) == "" || clsCheckDBNull.ToDecimal(dtShiftWiseOverTimeTarget.Rows[i]["TimeCategoryIDref"]) == 0)
                dtShiftWiseOverTimeTarget.Rows[i].Delete();
        }
        dtShiftWiseOverTimeTarget.AcceptChanges();
        AddButtonEnableDisable(true);
    }

    private void SetPageAccessRights()
    {
        // Page.Master must implement IMasterPage for this cast. Without insert rights the user is
        // sent to the error page for this page's title.
        IMasterPage m = (IMasterPage)Page.Master;
        if (m.HasInsertRights == false)
        {
            clsCommon.RedirectToErrorPage(Page.Title);
        }
    }

    private void SetWorkingRule()
    {
        // WorkingRuleToDate is widened to the copied span in paste mode. The lookup below runs
        // from ApplyFromDate to WorkingRuleToDate.
        DateTime WorkingRuleToDate = ApplyFromDate;


        // for include those days while checking overtime target will be same or exists
        if (!IsAppliedPattern)
        {
            WorkingRuleToDate = ApplyFromDate;
            // This covers the copied span; CopiedEndDate is the day after the last copied day. For
            // example, copying the 1st to the 7th onto the 10th gives the 16th.
            WorkingRuleToDate = WorkingRuleToDate.AddDays(Math.Max(0, clsCheckDBNull.ToDateTime(CopiedEndDate).Subtract(CopiedStartDate).Days - 1));
        }

        clsShiftSchedulesDAL clsShiftScheduleDAL = new clsShiftSchedulesDAL();
        // Returns one row per working rule assignment found in the range, each with WorkingRuleID
        // and OvertimeOptions.
        DataTable dtWorkingRuleList = clsShiftScheduleDAL.SelectWorkingRuleListByDateRangeAndEmployeeId(EmployeeIdRef, ApplyFromDate, WorkingRuleToDate);

        decimal WorkingRuleID = 0;
        // Keeps the first working rule id and turns it into -1 as soon as a different id follows a
        // positive one. Ids 5,5 give 5; 5,7 give -1 and stop; 5,0 give -1; 0,5 give 5, which the
        // zero check below then rejects.
        foreach (DataRow dr in dtWorkingRuleList.Rows)
        {
            if (WorkingRuleID > 0 && WorkingRuleID != clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]))
            {
                WorkingRuleID = -1;
                break;
            }
            else
            {
                WorkingRuleID = clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]);
            }
        }

        // No rows, mixed or non-positive ids, or any row with id 0 set both values to 0, and later
        // checks then report that no working rule is assigned.
        if ((dtWorkingRuleList.Rows.Count <= 0) || (WorkingRuleID <= 0) || (dtWorkingRuleList.Select("WorkingRuleID = 0").Length > 0))
        {
            WorkingRuleIdRef = 0;
            OvertimeOption = 0;
        }
        else if (dtWorkingRuleList.Rows.Count > 0)
        {
            // At this point every row carries the same id, so the first row is used.
            WorkingRuleIdRef = clsCheckDBNull.ToInt(dtWorkingRuleList.Rows[0]["WorkingRuleID"]);
            // If any row uses per-day hour targets, that option wins; otherwise the first row's
            // option is used. Options are compared through the enum member's GetHashCode value.
            DataRow[] drs = dtWorkingRuleList.Select("OvertimeOptions = " + clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode());
            if (drs.Length > 0)
            {
                OvertimeOption = clsCheckDBNull.ToInt(drs[0]["OvertimeOptions"]);
            }
            else
            {
                OvertimeOption = clsCheckDBNull.ToInt(dtWorkingRuleList.Rows[0]["OvertimeOptions"]);
            }
        }
        clsCommon.DisposeOf(dtWorkingRuleList);
        clsCommon.DisposeOf(clsShiftScheduleDAL);
    }

    private void FillPattternNameDropdown()
    {
        clsSchedulePatternsDAL clsSchedulePatternDAL = new clsSchedulePatternsDAL();
        clsSchedulePatternsEAL clsSchedulePatternEAL = new clsSchedulePatternsEAL();
        DataTable dtPatternNameRecords = clsSchedulePatternDAL.SelectCustomRecords(clsSchedulePatternEAL);
        // Lists every pattern returned for an empty criteria object, with PatternName as the text,
        // SchedulePatternID as the value and "Select Pattern" as the prompt entry.
        clsCommon.FillDropDownList(ddlPatternList, dtPatternNameRecords, "PatternName", "SchedulePatternID", "Select Pattern", "", true);
        clsCommon.DisposeOf(clsSchedulePatternDAL);
        clsCommon.DisposeOf(dtPatternNameRecords);
    }

    private void EnableDisableControls()
    {

        // Each check below that fails writes lblErrorMsg and returns at once, so panels and
        // buttons keep their earlier settings and the paste grid is not bound.
        lblStartDate.Text = clsCommon.GetDateString(clsCommon.ToFormatedDate(ApplyFromDate));
        lblErrorMsg.Text = "";

        // for getting working rule end date istead of passing end date from parent page
        clsWorkingRuleDAL clsWorkingRuleDALObj = new clsWorkingRuleDAL();
        DataTable dtworkingRule = clsWorkingRuleDALObj.GetWorkingRuleEnddate(EmployeeIdRef, ApplyFromDate);
        if (dtworkingRule != null && dtworkingRule.Rows.Count > 0)
        {
            // The start date is set whenever a rule row exists. The end date is set only when the
            // stored value is not empty, so an open-ended rule leaves it at its previous ViewState
            // value.
            WorkingRuleStartDate = clsCommon.ToFormatedDate(dtworkingRule.Rows[0]["EffectiveStartDate"]);
            if (clsCheckDBNull.ToStr(dtworkingRule.Rows[0]["EffectiveEndDate"]) != string.Empty)
            {
                WorkingRuleEndDate = clsCommon.ToFormatedDate(dtworkingRule.Rows[0]["EffectiveEndDate"]);
            }
            if (WorkingRuleEndDate != DateTime.MinValue)
            {
                // Shows the rule's end date as the last date a pattern may reach.
                lblWorkingRuleNote.Text = "Note: You can apply pattern up to " + clsCommon.GetDateString(clsCommon.ToFormatedDate(clsCheckDBNull.ToDateTime(dtworkingRule.Rows[0]["EffectiveEndDate"]))) + " only.";
            }
        }
        if (IsAppliedPattern)
        {
            // Blocks applying within the saved pattern range for the same employee, inclusive at
            // both ends.
            if ((EmployeeIdRef == SchedulePatternEmployeeIdRef) && (ApplyFromDate >= SchedulePatternStartDate) && (ApplyFromDate <= SchedulePatternEndDate))
            {
                lblErrorMsg.Text = "You can not apply pattern of same employee within saved pattern range.";
                return;
            }
        }

        // for check is there any applied pattern already in same date range, If so pattern don't applied
        clsShiftSchedulesDAL clsShiftSchedulesDALObj = new clsShiftSchedulesDAL();
        // A false result from ValidateAppliedPattern stops with the saved-range message. The end
        // date and pattern id come from the posted control values, so the outcome follows the
        // current selection.
        bool IsAppliedPatternExists = clsShiftSchedulesDALObj.ValidateAppliedPattern(EmployeeIdRef, ApplyFromDate, clsCheckDBNull.ToDateTime(txtEndDate.Text), clsCheckDBNull.ToDecimal(ddlPatternList.SelectedValue));
        clsCommon.DisposeOf(clsShiftSchedulesDALObj);
        if (!IsAppliedPatternExists)
        {
            lblErrorMsg.Text = "You can not apply pattern of same employee within saved pattern range.";
            return;
        }

        // Dates before the current lock date are refused for both apply and paste.
        if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(ApplyFromDate)))
        {
            lblErrorMsg.Text = "You can not copy/paste or apply shift for date before current lock date.";
            return;
        }


        if (IsAppliedPattern)
        {
            pnlApplyPattern.Visible = true;
            // Without a single working rule, both apply buttons are disabled.
            if (WorkingRuleIdRef <= 0)
            {
                btnNext1.Enabled = false;
                btnFinish.Enabled = false;
                lblErrorMsg.Text = "Working rule not assigned to selected date.";
                return;
            }
            // Per-day overtime options need targets for each shift, so Next leads to the shift
            // tab. Other options save directly through Finish.
            if ((OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode()) ||
                (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode()))
            {
                btnFinish.Visible = false;
                btnNext1.Visible = true;
            }
            else
            {
                btnFinish.Visible = true;
                btnNext1.Visible = false;
            }
        }
        else
        {
            // Paste mode hides the pattern picker and opens the tab that matches the overtime
            // option.
            pnlApplyPattern.Visible = false;
            tpPattern.Visible = false;
           
            if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
            {
                tpShiftDetail.Visible = true;
                tpShiftDetailForNormalTime.Visible = false;
                
                tbCopyPasteApplyPattern.ActiveTabIndex = 1;
            }
            else if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
            {
                tpShiftDetailForNormalTime.Visible = true;
                tpShiftDetail.Visible = false;
                tbCopyPasteApplyPattern.ActiveTabIndex = 2;
            }
            // The paste-mode grid binds on first load only. Later rebinds come from the close
            // links and the normal-time edit button.
            if (!IsPostBack)
                BindShiftGridForPastePattern();
        }
    }

    private void BindShiftGridForPastePattern()
    {
        clsSchedulePatternsEAL cls_SchedulePatternEAL = new clsSchedulePatternsEAL();
        clsSchedulePatternsDAL cls_SchedulePatternDAL = new clsSchedulePatternsDAL();
        cls_SchedulePatternEAL.CopiedFromEmployeeIdRef = CopiedFromEmployeeIdRef;
        cls_SchedulePatternEAL.CopiedStartDate = CopiedStartDate;
        // Applies the same end-date adjustment as gvShiftNormaltime_RowDataBound before the copied
        // span is sent.
        DateTime dtTempDate = clsCheckDBNull.ToDateTime(CopiedEndDate);
        DateTime dtToDateBeforeAdjust = dtTempDate.AddDays(-1);
        if (dtToDateBeforeAdjust < CopiedStartDate)
            dtToDateBeforeAdjust = CopiedStartDate;
        cls_SchedulePatternEAL.CopiedEndDate = dtToDateBeforeAdjust;
        cls_SchedulePatternEAL.PatternStartDate = ApplyFromDate;
        DataSet ds = cls_SchedulePatternDAL.GetEffectiveDaysAndShiftForCopyPattern(cls_SchedulePatternEAL);
        // The shift list is the second table, at index 1; index 0 holds the effective days that
        // gvShiftNormaltime_RowDataBound reads. If tables are present but hold no shift rows, the
        // grid keeps whatever it last showed.
        if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[1].Rows.Count > 0)
                {
                    gvShift.DataSource = ds.Tables[1];
                    gvShift.DataBind();
                }
            }
            else
            {
                gvShift.DataSource = null;
                gvShift.DataBind();
            }
        }
        else if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[1].Rows.Count > 0)
                {
                    gvShiftNormaltime.DataSource = ds.Tables[1];
                    gvShiftNormaltime.DataBind();
                }
            }
            else
            {
                gvShiftNormaltime.DataSource = null;
                gvShiftNormaltime.DataBind();
            }
        }
    }
    private DataTable CreateOvertimeTargetTable()
    {
        // All columns are untyped strings. "ShiftShceduleID" is the key that gvShift_RowDataBound
        // filters on and that btnFinishNormaltimeEntry_Click fills.
        DataTable dt = new DataTable();
        dt.Columns.Add("RowID");
        dt.Columns.Add("ShiftShceduleID");
        dt.Columns.Add("OvertimeTargetID");
        dt.Columns.Add("TargetHours");
        dt.Columns.Add("Day");
        dt.Columns.Add("DayName");
        dt.Columns.Add("TimeCategoryIDref");
        dt.Columns.Add("TimeCategoryCode");
        dt.Columns.Add("ShiftTime");
        return dt.Copy();
    }
    private DataTable CreateOvertimeTargetTableForSelectedShift()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("RowID");
        dt.Columns.Add("ShiftShceduleID");
        dt.Columns.Add("OvertimeTargetID");
        dt.Columns.Add("TargetHours");
        dt.Columns.Add("Day");
        dt.Columns.Add("DayName");
        dt.Columns.Add("TimeCategoryIDref");
        dt.Columns.Add("TimeCategoryCode");
        dt.Columns.Add("ShiftTime");
        return dt.Copy();
    }
    private DataTable CreateNormalTimeTarble()
    {
        // Schema of the normal-time cache: one row per shift with its target hours, time category
        // and shift start time.
        DataTable dt = new DataTable();
        dt.Columns.Add("ShiftScheduleID");
        dt.Columns.Add("TargetHours");
        dt.Columns.Add("TimeCategoryID");
        dt.Columns.Add("TimeCategoryCode");
        dt.Columns.Add("ShiftTime");
        return dt.Copy();
    }

    /// <summary>
    /// This function is used to apply pattern
    /// </summary>
    private bool ApplyPattern()
    {
        // NOTE: To saving only single working rule id - when date range selected then check for multiple working rule id 
        #region Multiple Working Rule Check
        clsShiftSchedulesDAL clsShiftScheduleDAL = new clsShiftSchedulesDAL();
        // The single-rule check runs only when an end date parses. Without one, the pattern is
        // saved against the WorkingRuleIdRef found on first load.
        if (clsCheckDBNull.ToDateTime(txtEndDate.Text) != DateTime.MinValue)
        {
            DataTable dtWorkingRuleList = clsShiftScheduleDAL.SelectWorkingRuleListByDateRangeAndEmployeeId(EmployeeIdRef, ApplyFromDate, clsCheckDBNull.ToDateTime(txtEndDate.Text));

            decimal WorkingRuleID = 0;
            // Uses the same id-collapsing loop as SetWorkingRule, here over the typed end date.
            foreach (DataRow dr in dtWorkingRuleList.Rows)
            {
                if ((WorkingRuleID > 0) && (WorkingRuleID != clsCheckDBNull.ToDecimal(dr["WorkingRuleID"])))
                {
                    WorkingRuleID = -1;
                    break;
                }
                else
                {
                    WorkingRuleID = clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]);
                }
            }

            // Mixed rules, a non-positive result or any row with id 0 refuse the save. An empty
            // list leaves the id at 0, which is refused too.
            if (WorkingRuleID <= 0 || dtWorkingRuleList.Select("WorkingRuleID = 0").Length > 0)
            {
                lblErrorMsg.Text = "Working rule for applicable date range are not same.";
                return false;
            }
        }


        #endregion Multiple Working Rule Check

        clsSchedulePatternsEAL clsSchedulePatternEAL = new clsSchedulePatternsEAL();
        clsSchedulePatternEAL.SchedulePatternID = clsCheckDBNull.ToDecimal(ddlPatternList.SelectedValue);
        clsSchedulePatternEAL.EmployeeIDref = EmployeeIdRef;
        clsSchedulePatternEAL.PatternStartDate = ApplyFromDate;
        // The end date is the typed value, then the working rule end, and otherwise the EAL's
        // default.
        if (txtEndDate.Text != string.Empty)
            clsSchedulePatternEAL.PatternEndDate = clsCheckDBNull.ToDateTime(txtEndDate.Text);
        else if (WorkingRuleEndDate != DateTime.MinValue)
            clsSchedulePatternEAL.PatternEndDate = WorkingRuleEndDate;
        clsSchedulePatternEAL.WorkingRuleIDref = WorkingRuleIdRef;
        clsSchedulePatternEAL.IsActive = true;
        clsSchedulePatternEAL.CreatedBy = SessionUtility.UserID;
        clsSchedulePatternEAL.CreatedDate = DateTime.Now;
        // Passes a copy of the session table, so the data layer receives a snapshot of the
        // targets.
        clsSchedulePatternEAL.dtShiftDayWiseOvertimeTargets = dtOvertimeTarget.Copy();

        // for replacing old pattern list window functionality
        decimal returnCode = clsShiftScheduleDAL.ApplyPattern(clsSchedulePatternEAL);
        // The negative codes -1, -2 and -3 are refusals with their own messages; any other code
        // counts as success.
        if (returnCode == -1)
        {
            lblErrorMsg.Text = "Pattern already exists for any date in selected date range, which is approved. So you can not overwrite or change.";
            return false;
        }
        else if (returnCode == -2)
        {
            lblErrorMsg.Text = "Applying pattern date range cannot overwrite selected pattern '" + clsCheckDBNull.ToStr(ddlPatternList.SelectedItem.Text) + "' date, Please change applying pattern date range.";
            return false;
        }
        else if (returnCode == -3)
        {
            lblErrorMsg.Text = "Applying pattern date range cannot overwrite parent pattern or other pattern date, Please change applying pattern date range or delete existing pattern.";
            return false;
        }

        return true;
    }

    /// <summary>
    /// For Copy Pattern
    /// </summary>
    private bool CopyPattern()
    {
        clsShiftSchedulesDAL clsShiftScheduleDAL = new clsShiftSchedulesDAL();
        clsSchedulePatternsEAL clsSchedulePatternEAL = new clsSchedulePatternsEAL();
        clsSchedulePatternEAL.CopiedFromEmployeeIdRef = CopiedFromEmployeeIdRef;
        clsSchedulePatternEAL.CopiedStartDate = CopiedStartDate;
        DateTime dtTempDate = clsCheckDBNull.ToDateTime(CopiedEndDate);
        // Uses the same exclusive-to-inclusive end-date adjustment, clamped to CopiedStartDate, as
        // the grid binding.
        DateTime dtToDateBeforeAdjust = dtTempDate.AddDays(-1);
        if (dtToDateBeforeAdjust < CopiedStartDate)
            dtToDateBeforeAdjust = CopiedStartDate;
        clsSchedulePatternEAL.CopiedEndDate = dtToDateBeforeAdjust;
        clsSchedulePatternEAL.EmployeeIDref = EmployeeIdRef;
        clsSchedulePatternEAL.PatternStartDate = ApplyFromDate;
        clsSchedulePatternEAL.CreatedBy = SessionUtility.UserID;
        clsSchedulePatternEAL.WorkingRuleIDref = WorkingRuleIdRef;
        clsSchedulePatternEAL.CreatedDate = DateTime.Now;
        // Every call from this page happens in paste mode, so PatternEndDate is sent as
        // DateTime.MinValue.
        if (!IsAppliedPattern)
            clsSchedulePatternEAL.PatternEndDate = DateTime.MinValue;
        clsSchedulePatternEAL.dtShiftDayWiseOvertimeTargets = dtOvertimeTarget.Copy();
        // The call's result is not read; this method reports true whenever the call returns
        // without throwing.
        clsShiftScheduleDAL.CopyPattern(clsSchedulePatternEAL);

        return true;
    }

    protected void btnCancel_OnClick(object sender, EventArgs e)
    {
        RefreshParentPage();
    }

    private void RefreshParentPage()
    {
        // After a 500 ms delay, the script calls Refresh on the parent window, so the page relies
        // on its parent defining that function.
        ClientScript.RegisterStartupScript(this.GetType(), "RefreshParent", "setTimeout('window.parent.Refresh();', 500);", true);
    }
    private void AddButtonEnableDisable(bool isEnabled)
    {
    }

    private void BindShiftGrid()
    {
        #region Enable Disable tab

        // Any option other than per-day hour targets shows the normal-time tab. Grids below bind
        // only for the two known options.
        if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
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
        #endregion

        #region Get Dataset From Database
        clsSchedulePatternsEAL clsSchedulePatternEAL = new clsSchedulePatternsEAL();
        clsSchedulePatternsDAL clsSchedulePatternDAL = new clsSchedulePatternsDAL();
        clsSchedulePatternEAL.SchedulePatternID = clsCheckDBNull.ToInt(ddlPatternList.SelectedValue);
        clsSchedulePatternEAL.PatternStartDate = ApplyFromDate;
        clsSchedulePatternEAL.EmployeeIDref = EmployeeIdRef;
        if (txtEndDate.Text != string.Empty)
            clsSchedulePatternEAL.PatternEndDate = clsCheckDBNull.ToDateTime(txtEndDate.Text);
        else if (WorkingRuleEndDate != DateTime.MinValue)
            clsSchedulePatternEAL.PatternEndDate = WorkingRuleEndDate;

        // The apply path reads its shift list from table 0, unlike paste mode, which uses table 1.
        DataSet ds = clsSchedulePatternDAL.GetAllEffectiveDaysBySchedule(clsSchedulePatternEAL);
        #endregion

        #region Bind Data Grid
        if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    gvShift.DataSource = ds.Tables[0];
                    gvShift.DataBind();
                }
                else
                {
                    gvShift.DataSource = null;
                    gvShift.DataBind();
                    // An empty result clears the grid and stops with a message before any targets
                    // can be entered.
                    lblMessage.Text = "There is no shift for selected date range.";
                    return;
                }
            }
        }
        else if (OvertimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
        {
            if (ds != null && ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count > 0)
                {
                    gvShiftNormaltime.DataSource = ds.Tables[0];
                    gvShiftNormaltime.DataBind();
                }
                else
                {
                    gvShiftNormaltime.DataSource = null;
                    gvShiftNormaltime.DataBind();
                    // This empty case is handled the same way for the normal-time grid.
                    lblMessage.Text = "There is no shift for selected date range.";
                    return;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// This function is used to show shift day wise over time target grid if selected by admin
    /// </summary>
    private void ShowHideChildGrid()
    {
        // The hidden field value "1" marks a row as expanded; anything else, or a missing field,
        // collapses it. Only the grid on the active tab is restored.
        if (tbCopyPasteApplyPattern.ActiveTabIndex == 1)
        {
            foreach (GridViewRow gvr in gvShift.Rows)
            {
                HtmlTableRow ChildGrid = (HtmlTableRow)gvr.FindControl("ChildGrid");
                ImageButton ibOpenChildGrid = (ImageButton)gvr.FindControl("ibOpenChildGrid");
                ImageButton ibClosechildGrid = (ImageButton)gvr.FindControl("ibClosechildGrid");
                HiddenField hdchidlGridState = (HiddenField)gvr.FindControl("hdchidlGridState");
                if (hdchidlGridState != null && hdchidlGridState.Value == "1")
                {
                    // Shows the child row and the close button and hides the open button, matching
                    // what the client toggle last displayed.
                    ChildGrid.Attributes.Add("style", "display:''");
                    ibOpenChildGrid.Attributes.Add("style", "display:none");
                    ibClosechildGrid.Attributes.Add("style", "display:''");
                }
                else
                {
                    ChildGrid.Attributes.Add("style", "display:none");
                    ibOpenChildGrid.Attributes.Add("style", "display:''");
                    ibClosechildGrid.Attributes.Add("style", "display:none");
                }
            }
        }
        else if (tbCopyPasteApplyPattern.ActiveTabIndex == 2)
        {
            foreach (GridViewRow gvr in gvShiftNormaltime.Rows)
            {
                // Uses the normal-time control ids, which differ in name and casing from those in
                // gvShift.
                HtmlTableRow ChildGrid = (HtmlTableRow)gvr.FindControl("childGridNormal");
                ImageButton ibOpenChildGrid = (ImageButton)gvr.FindControl("ibOpenChildGridNormal");
                ImageButton ibClosechildGrid = (ImageButton)gvr.FindControl("ibClosechildGridNormal");
                HiddenField hdchidlGridState = (HiddenField)gvr.FindControl("hdchidlGridStateNormal");
                if (hdchidlGridState != null && hdchidlGridState.Value == "1")
                {
                    ChildGrid.Attributes.Add("style", "display:''");
                    ibOpenChildGrid.Attributes.Add("style", "display:none");
                    ibClosechildGrid.Attributes.Add("style", "display:''");
                }
                else
                {
                    ChildGrid.Attributes.Add("style", "display:none");
                    ibOpenChildGrid.Attributes.Add("style", "display:''");
                    ibClosechildGrid.Attributes.Add("style", "display:none");
                }
            }
        }
    }
    #endregion
}
