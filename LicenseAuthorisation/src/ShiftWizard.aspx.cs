/*
 * Runs a four-step tab wizard that assigns a shift schedule to one or more employees on one date
 * under their working rule, or edits or deletes a saved one. The query-string Data value picks the
 * mode: an ID above zero loads a saved schedule, otherwise an EID prefills that employee. Step 1
 * searches for and ticks employees. Step 2 takes shift times, an optional second split shift,
 * roles and breaks. Step 3 edits overtime targets when the working rule's option calls for it, and
 * step 4 shows a summary and saves. The employee, target and break tables are kept in ViewState
 * between postbacks and rebound to their grids as the steps change.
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
using EAL;
using System.Drawing;
using AjaxControlToolkit;

public partial class Admin_ShiftWizard : AdminBaseClass, System.Web.SessionState.IRequiresSessionState
{
    #region Properties...
    /// <summary>
    /// IsPopup switches the master page in Page_PreInit and decides whether save, cancel and remove
    /// refresh the parent window or redirect back here. This and the other query-string properties
    /// parse the Data parameter again on every read. Type is lowercased, and any non-empty value
    /// makes FillControlForEditMode skip loading the saved times, targets and breaks.
    /// </summary>
    private bool IsPopup { get { return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup")); } }
    //If Edit Mode then id parameter will be present in query string else id will be zero.
    private decimal ShiftScheduleId { get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID")); } }
    /// <summary>
    /// Picks the default display colour in SetDefaultDisplayColor and is passed to the save call as
    /// is.
    /// </summary>
    private bool IsMainShift { get { return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsMain")); } }    
    //When user nevigates to add mode employeeId, shift date passed as query string.
    //This property is used to get employee Id passed in query string
    private decimal EmployeeIdRef { get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EID")); } }    
    //This property is used to get Type passed in query string
    private string Type { get { return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "TYPE")).ToLower(); } }
    //This property is used to get employee passed in query string
    private DateTime Date { get { return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ADT")); } }
    //Get, Set Selected Employee
    private DataTable SelectedEmployee
    {
        // The table is created lazily with EmployeeId, EmployeeCode and EmployeeName columns and
        // kept in ViewState, so the same table survives postbacks. FillResultSummary clears and
        // refills it from the ticked grid rows before btnSaveShift_Click copies it into the save
        // call.
        get
        {
            if (ViewState["SelectedEmployee"] == null)
            {
                ViewState["SelectedEmployee"] = CreateSelectedEmployee();
            }
            return (DataTable)ViewState["SelectedEmployee"];
        }
        set { ViewState["SelectedEmployee"] = value; }
    }
    /// <summary>
    /// Holds the overtime target grid's rows between postbacks. Its columns are untyped, which lets
    /// a new blank row carry an empty TargetHours and a 0 category until RemoveAllEmptyRows deletes
    /// it.
    /// </summary>
    private DataTable dtOvertimeTarget
    {
        get
        {
            if (ViewState["dtOvertimeTarget"] == null)
            {
                ViewState["dtOvertimeTarget"] = CreateOvertimeTargetTable();
            }
            return (DataTable)ViewState["dtOvertimeTarget"];
        }
        set { ViewState["dtOvertimeTarget"] = value; }
    }
    /// <summary>
    /// Working rule of the schedule, zero until FillControlForAddMode or FillControlForEditMode
    /// reads it from the database. ValidateStep2 refuses to go on while it is zero or less.
    /// EnableDisable, CheckAndSetOvertimeOption and FillResultSummary query the working rule with
    /// it.
    /// </summary>
    private decimal WorkingRuleIDref
    {
        get { return clsCheckDBNull.ToDecimal(ViewState["WorkingRuleIDref"]); }
        set { ViewState["WorkingRuleIDref"] = value; }
    }
    /// <summary>
    /// Holds "add" while a blank target row inserted by the Add button is open, so that cancelling
    /// removes it. The other paths reset it to an empty string.
    /// </summary>
    public string OvertimeTargetGridMode
    {
        get { return clsCheckDBNull.ToStr(ViewState["OvertimeTargetGridMode"]); }
        set { ViewState["OvertimeTargetGridMode"] = value; }
    }
    /// <summary>
    /// The clsEnum.WorkingRuleOvertimeOptions value of the working rule, or 0 when it has none.
    /// CheckAndSetOvertimeOption sets it, or edit mode takes it from the saved schedule. It decides
    /// whether step 3 is shown and which checks btnNext4_Click applies.
    /// </summary>
    public int OvertimeOption
    {
        get { return clsCheckDBNull.ToInt(ViewState["OvertimeOption"]); }
        set { ViewState["OvertimeOption"] = value; }
    }
    /// <summary>
    /// When above zero, BindGrid searches by this employee id alone and ignores the radio-button
    /// filters. The add and edit loaders set it to pin the grid to one employee, and
    /// btnSearch_Click clears it.
    /// </summary>
    public decimal SearchByEmployeeIdRef
    {
        get { return clsCheckDBNull.ToDecimal(ViewState["SearchByEmployeeIdRef"]); }
        set { ViewState["SearchByEmployeeIdRef"] = value; }
    }
    /// <summary>
    /// Get working rule break details table 
    /// </summary>
    private DataSet dsBreakDetails
    {
        // When the session holds no set, each read builds a fresh empty two-table set and does not
        // store it back. Only the setter puts a set into the session.
        get
        {
            if (SessionUtility.tmpWorkingRuleBreakDetailsTable == null)
            {
                return CreateWorkingRuleBreakDetailSet();
            }
            return SessionUtility.tmpWorkingRuleBreakDetailsTable;
        }
        set { SessionUtility.tmpWorkingRuleBreakDetailsTable = value; }
    }
    /// <summary>
    /// Caches the first table of dsBreakDetails in ViewState on the first read. Later reads return
    /// that cached table even if the session set changes.
    /// </summary>
    private DataTable dtBreak
    {
        get
        {
            if (ViewState["dtBreak"] == null)
            {
                this.ViewState["dtBreak"] = dsBreakDetails.Tables[0];
            }
            return (DataTable)ViewState["dtBreak"];
        }
        set { this.ViewState["dtBreak"] = value; }
    }
    /// <summary>
    /// Break rows of the schedule, kept in ViewState. gvBreaks is bound straight from this table,
    /// so row i of the grid and row i of the table describe the same break. btnNext3_Click relies
    /// on this to write validated times back by index, and BindMultipleBreaksTable resizes the
    /// table to the chosen break count.
    /// </summary>
    private DataTable dtShiftScheduleBreakDetails
    {
        get
        {
            if (ViewState["dtShiftScheduleBreakDetails"] == null)
            {
                ViewState["dtShiftScheduleBreakDetails"] = CreateShiftScheduleBreakDetailTable();
            }
            return (DataTable)ViewState["dtShiftScheduleBreakDetails"];
        }
        set { ViewState["dtShiftScheduleBreakDetails"] = value; }
    }
    /// <summary>
    /// Read from ViewState and 0 when nothing has been stored. It is written into ParentRowIndex of
    /// each break that passes validation.
    /// </summary>
    private int RowIndex
    {
        get { return clsCheckDBNull.ToInt(ViewState["RowIndex"]); }
        set { ViewState["RowIndex"] = value; }
    }
    #endregion
    #region Page Events ...


    /// <summary>
    /// The master page can only be changed in PreInit, so a popup request gets the popup master
    /// here, before the controls are built.
    /// </summary>
    protected void Page_PreInit(Object sender, EventArgs e)
    {
        if (IsPopup)
            this.MasterPageFile = "../Masterpage/PopupMaster.master";
    }
    /// <summary>
    /// SetPageAccessRights runs on every request, postbacks included, before any state is touched.
    /// EnableDisable and the roster-to-roll display toggles also run on every request, after the
    /// first-load setup, so they see the working rule that the fill methods load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SetPageAccessRights();
        if (!IsPostBack)
        {
            //Blank existing if any
            WorkingRuleIDref = 0;
            OvertimeOption = 0;
            BindDropdownlist();

            //Set Mask for Time Controls
            clsCommon.SetHourMasking(meeStartTime);
            clsCommon.SetHourMasking(meeEndTime);
            clsCommon.SetHourMasking(meeShift2StartTime);
            clsCommon.SetHourMasking(meeShift2EndTime);

            //Set View 
            SetView(1);                      
           
            //Fill controls from backend if in edit Mode other wise in case of new entry fill control from query string
            if (ShiftScheduleId > 0)
            {
                // An id in the query string is checked before an employee id, so edit mode is
                // chosen whenever both are present.
                FillControlForEditMode();
            }
            else if (EmployeeIdRef > 0)
            {
                FillControlForAddMode();
            }

            //Set focus to first control in the view
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + rdoEmployeeCode.ClientID + "');", true);
            
            // The split-shift label and checkbox are shown only when the session setting enables
            // split scheduling, and only on the first load.
            if (SessionUtility.IsEnableSplitScheduleShifts)
            {
                lblSplitShift.Style.Add("display", "inline");
                chkSplitShift.Style.Add("display", "inline");
            }

            // Set Tabindex 
            chkIgnoreBreakRule.TabIndex = 1;
            // Tab order runs through the step 2 inputs, from the ignore-break checkbox to the
            // first role list.
            chkSplitShift.TabIndex = 2;
            txtStartTime.TabIndex = 3;
            txtEndTime.TabIndex = 4;
            txtShift2StartTime.TabIndex = 5;
            txtShift2EndTime.TabIndex = 6;
            ddlRole.TabIndex = 7;
           
        }
        EnableDisable();
        //Enable/disable role control if roster to roll functionality enable/disable
        if (SessionUtility.IsEnableRosterToRoll)
        {
            // The hidden field passes the roster-to-roll setting to client script. The role inputs
            // and their summary labels are shown or hidden together on every request.
            hdnIsEnableRosterToRoll.Value = "true";
            lblRole1.Style.Add("display", "inline");
            ddlRole.Style.Add("display", "inline");

            lblRole2.Style.Add("display", "inline");
            ddlShift2Role.Style.Add("display", "inline");

            lblRoles.Style.Add("display", "inline");
            lblShift1RoleValue.Style.Add("display", "inline");

            lblShift2Role.Style.Add("display", "inline");
            lblShift2RoleValue.Style.Add("display", "inline");
        }
        else
        {
            hdnIsEnableRosterToRoll.Value = "false";
            lblRole1.Style.Add("display", "none");
            ddlRole.Style.Add("display", "none");

            lblRole2.Style.Add("display", "none");
            ddlShift2Role.Style.Add("display", "none");

            lblRoles.Style.Add("display", "none");
            lblShift1RoleValue.Style.Add("display", "none");

            lblShift2Role.Style.Add("display", "none");
            lblShift2RoleValue.Style.Add("display", "none");
        }
    }
    /// <summary>
    /// Clearing the pinned employee id lets BindGrid fall through to the radio-button filters.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        SearchByEmployeeIdRef = 0;
        BindGrid();
    }
    /// <summary>
    /// BreakSchedule fills the break-count list before validation runs. The client SplitShift call
    /// is queued whether or not validation passes. The hour masks are applied again before step 2
    /// is shown.
    /// </summary>
    protected void btnNext2_Click(object sender, EventArgs e)
    {
        BreakSchedule();
        ClientScript.RegisterStartupScript(GetType(), "javascript", "SplitShift();", true);
        if (ValidateStep2())
        {
            //Set Mask for Time Controls
            clsCommon.SetHourMasking(meeStartTime);
            clsCommon.SetHourMasking(meeEndTime);
            clsCommon.SetHourMasking(meeShift2StartTime);
            clsCommon.SetHourMasking(meeShift2EndTime);

            SetView(2);
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtStartTime.ClientID + "');", true);
        }
    }
    protected void btnPrevious3_Click(object sender, EventArgs e)
    {
        SetView(1);
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + rdoEmployeeCode.ClientID + "');", true);
    }
    /// <summary>
    /// Handles Next on step 2. After the step 1 checks and the time-format checks, it builds the
    /// four shift times as full date-times on the shift date. It then checks every break against
    /// the shift windows and against the other breaks, writes accepted times into
    /// dtShiftScheduleBreakDetails, and moves to step 3 or step 4 according to the overtime option.
    /// It stops at the first failing break, turns that row red and shows a message.
    /// </summary>
    protected void btnNext3_Click(object sender, EventArgs e)
    {
        if (ValidateAllInput())
        {
            // The text boxes are rewritten in the system's display format before they are parsed,
            // so the summary and a later save read the same text.
            txtStartTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtStartTime.Text);
            txtEndTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtEndTime.Text);
            txtShift2StartTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtShift2StartTime.Text);
            txtShift2EndTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtShift2EndTime.Text);

            if (!ValidBreakTimes())
            {
                lblErrmsg.Text = "Please enter valid break times.";
                return;
            }

            // lblShiftDate holds the date set by the loaders. Each shift time becomes that date
            // plus the typed hour and minute in 24-hour form.
            DateTime Starttime = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtStartTime.Text));
            DateTime EndTime = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtEndTime.Text));
            DateTime Shift2Starttime = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtShift2StartTime.Text));
            DateTime Shift2EndTime = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtShift2EndTime.Text));

            // All four times start on the shift date and are moved forward a day in order. If
            // shift 1 ends before it starts, e.g. 22:00 to 06:00, its end and both shift 2 times
            // move to the next day. Otherwise, if shift 2 starts before shift 1 ends, e.g.
            // 08:00-12:00 then 02:00, both shift 2 times move. Otherwise, if only shift 2 ends
            // before it starts, its end moves. btnSaveShift_Click repeats these rules, so the
            // saved times match the ones checked here.
            if (EndTime < Starttime)
            {
                EndTime = EndTime.AddDays(1);
                Shift2Starttime = Shift2Starttime.AddDays(1);
                Shift2EndTime = Shift2EndTime.AddDays(1);
            }
            else if (Shift2Starttime < EndTime)
            {
                Shift2Starttime = Shift2Starttime.AddDays(1);
                Shift2EndTime = Shift2EndTime.AddDays(1);
            }
            else if (Shift2EndTime < Shift2Starttime)
            {
                Shift2EndTime = Shift2EndTime.AddDays(1);
            }

            // Break times are read from the grid's text boxes, not from the table. Grid row i
            // matches table row i because the grid is bound from that table.
            for (int i = 0; i < gvBreaks.Rows.Count; i++)
            {                
                //STORES BREAK START AND END TIME
                DateTime BreakStartTimes = clsCheckDBNull.ToDateTime(lblShiftDate.Text+" "+((TextBox)gvBreaks.Rows[i].FindControl("txtBreakStartTime")).Text);
                DateTime BreakEndTimes = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + ((TextBox)gvBreaks.Rows[i].FindControl("txtBreakEndTime")).Text);

                //USED TO HIGHLIGHT TEXTBOXES WITH VALIDATION FAILED
                TextBox txtBreakStartTime = (TextBox)gvBreaks.Rows[i].FindControl("txtBreakStartTime");
                TextBox txtBreakEndTime = (TextBox)gvBreaks.Rows[i].FindControl("txtBreakEndTime");
                // Colours are cleared at the start of each row, so only the row that fails is left
                // red. lblErrmsg is reset to a single space for the same reason.
                txtBreakStartTime.ForeColor= ColorTranslator.FromHtml("");
                txtBreakEndTime.ForeColor= ColorTranslator.FromHtml("");

                lblErrmsg.Text = " ";
                // A time that comes back as DateTime.MinValue is treated as unparsed and ends the
                // whole check.
                if (BreakStartTimes == DateTime.MinValue || BreakEndTimes == DateTime.MinValue)
                {
                    lblErrmsg.Text = "Enter time in proper formate.";
                    txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                    txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                    return;
                }
                // Without a split shift, a break is accepted in one of two shapes. In the first,
                // it lies strictly inside the shift, or it ends before it starts and so crosses
                // midnight. For example, on a 20:00-04:00 shift a 23:30-00:30 break gets its end
                // moved to the next day and then passes. The comparisons are strict, so
                // 09:00-09:30 on a 09:00-17:00 shift is rejected.
                if (!chkSplitShift.Checked)
                {
                    if((BreakStartTimes > Starttime && BreakStartTimes < EndTime 
                        && BreakEndTimes > Starttime && BreakEndTimes < EndTime)
                        || BreakEndTimes < BreakStartTimes)
                    {
                        if (BreakEndTimes < BreakStartTimes)
                            BreakEndTimes = BreakEndTimes.AddDays(1);

                        if (BreakStartTimes > Starttime && BreakStartTimes < EndTime
                            && BreakEndTimes > Starttime && BreakEndTimes < EndTime)
                        {
                            dtShiftScheduleBreakDetails.Rows[i]["BreakStartTime"] = BreakStartTimes;
                            dtShiftScheduleBreakDetails.Rows[i]["BreakEndTime"] = BreakEndTimes;
                        }
                        else
                        {
                            lblErrmsg.Text = "Break Start Time and End time should be between shift Start Time and End Time.";
                            txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            return;
                        }
                    }
                    else if (BreakStartTimes < Starttime && BreakEndTimes < Starttime && BreakEndTimes < EndTime)
                    {
                        // In the second shape, a break wholly before the shift start on the shift
                        // date is read as falling after midnight. Both its times move a day and
                        // must then end before the shift end. For example, 01:00-01:30 on a
                        // 20:00-04:00 shift becomes next-day 01:00-01:30 and passes.
                        BreakStartTimes = BreakStartTimes.AddDays(1);
                        BreakEndTimes = BreakEndTimes.AddDays(1);
                        if (BreakStartTimes < EndTime && BreakEndTimes < EndTime)
                        {
                            dtShiftScheduleBreakDetails.Rows[i]["BreakStartTime"] = BreakStartTimes;
                            dtShiftScheduleBreakDetails.Rows[i]["BreakEndTime"] = BreakEndTimes;
                        }
                        else
                        {
                            lblErrmsg.Text = "Break Start Time and End time should be between shift Start Time and End Time.";
                            txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            return;
                        }
                    }
                    else
                    {
                        lblErrmsg.Text = "Break End time should be between shift Start Time and End Time.";
                        txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                        txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                        return;
                    }
                    // Only breaks that passed reach this point. Rows written here keep their new
                    // times in the ViewState table even when a later row fails and the method
                    // returns.
                    dtShiftScheduleBreakDetails.Rows[i]["ParentRowIndex"] = RowIndex;
                    dtShiftScheduleBreakDetails.Rows[i]["IsPaidBreak"] = clsCheckDBNull.ToBool(((System.Web.UI.WebControls.CheckBox)gvBreaks.Rows[i].FindControl("chkIsPaidBreak")).Checked);
                }
                else
                {
                    // With a split shift the same two shapes apply, but a break may lie inside
                    // either shift window. A break that lies before every start moves a day and
                    // must end before shift 2 ends.
                    if ((BreakStartTimes > Starttime && BreakStartTimes < EndTime 
                        && BreakEndTimes > Starttime && BreakEndTimes < EndTime)
                        || (BreakStartTimes > Shift2Starttime && BreakStartTimes < Shift2EndTime && BreakEndTimes > Shift2Starttime && BreakEndTimes < Shift2EndTime) 
                        || BreakEndTimes < BreakStartTimes)
                    {
                        if (BreakEndTimes < BreakStartTimes)
                            BreakEndTimes = BreakEndTimes.AddDays(1);

                        if (BreakStartTimes > Starttime && BreakStartTimes < EndTime 
                            && BreakEndTimes > Starttime && BreakEndTimes < EndTime
                            || BreakStartTimes > Shift2Starttime && BreakStartTimes < Shift2EndTime && BreakEndTimes > Shift2Starttime && BreakEndTimes < Shift2EndTime)
                        {
                            dtShiftScheduleBreakDetails.Rows[i]["BreakStartTime"] = BreakStartTimes;
                            dtShiftScheduleBreakDetails.Rows[i]["BreakEndTime"] = BreakEndTimes;
                        }
                        else
                        {
                            lblErrmsg.Text = "Break Start Time and End time should be between shift Start Time and End Time.";
                            txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            return;
                        }
                    }
                    else if (BreakStartTimes < Starttime && BreakEndTimes < Starttime && BreakEndTimes < EndTime
                        && BreakStartTimes < Shift2Starttime && BreakEndTimes < Shift2Starttime && BreakEndTimes < Shift2EndTime)
                    {
                        
                        BreakStartTimes = BreakStartTimes.AddDays(1);
                        BreakEndTimes = BreakEndTimes.AddDays(1);
                        if (BreakStartTimes < Shift2EndTime && BreakEndTimes < Shift2EndTime)
                        {
                            dtShiftScheduleBreakDetails.Rows[i]["BreakStartTime"] = BreakStartTimes;
                            dtShiftScheduleBreakDetails.Rows[i]["BreakEndTime"] = BreakEndTimes;
                        }
                        else
                        {
                            lblErrmsg.Text = "Break Start Time and End time should be between shift Start Time and End Time.";
                            txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                            return;
                        }
                    }
                    else
                    {
                        lblErrmsg.Text = "Break End time should be between shift Start Time and End Time.";
                        txtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                        txtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                        return;
                    }
                    dtShiftScheduleBreakDetails.Rows[i]["ParentRowIndex"] = RowIndex;
                    dtShiftScheduleBreakDetails.Rows[i]["IsPaidBreak"] = clsCheckDBNull.ToBool(((System.Web.UI.WebControls.CheckBox)gvBreaks.Rows[i].FindControl("chkIsPaidBreak")).Checked);
                }
                if (i != gvBreaks.Rows.Count)
                {
                        if (gvBreaks.Rows.Count > 1)
                        {
                            // The inner loop starts at 0, so every other row, row 0 included, is
                            // taken as the "other" break. Row 0 is also compared against the
                            // others when it is the outer row.
                            for (int j = 0; j < gvBreaks.Rows.Count; j++)
                            {
                                // Each other row is parsed the same way. It is moved to the next
                                // day when its start is before shift 1's start and end and before
                                // shift 2's end, and its end is before shift 2's start. This puts
                                // both breaks on the same timeline.
                                if (i != j)
                                {
                                    DateTime otherBreakStart = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + ((TextBox)gvBreaks.Rows[j].FindControl("txtBreakStartTime")).Text);
                                    DateTime otherBreakEnd = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + ((TextBox)gvBreaks.Rows[j].FindControl("txtBreakEndTime")).Text);

                                    TextBox obNewtxtBreakStartTime = (TextBox)gvBreaks.Rows[j].FindControl("txtBreakStartTime");
                                    TextBox objNewtxtBreakEndTime = (TextBox)gvBreaks.Rows[j].FindControl("txtBreakEndTime");

                                    // The other row's colour is cleared too, so a red mark left by
                                    // an earlier pass disappears when the check is run again.
                                    obNewtxtBreakStartTime.ForeColor = ColorTranslator.FromHtml("");
                                    objNewtxtBreakEndTime.ForeColor = ColorTranslator.FromHtml("");
                                    if (otherBreakStart < Starttime && otherBreakEnd < Shift2Starttime && otherBreakStart < EndTime && otherBreakStart < Shift2EndTime)
                                    {
                                        otherBreakStart = otherBreakStart.AddDays(1);
                                        otherBreakEnd = otherBreakEnd.AddDays(1);
                                    }
                                    // Overlap is only tested when both breaks fall inside the same
                                    // shift window. The test is inclusive, so 12:00-12:30 and
                                    // 12:30-13:00 count as overlapping. A break that wholly
                                    // contains this one, e.g. 11:00-13:00 around 12:00-12:30, is
                                    // caught on the pass where the larger break is the current
                                    // row, because the smaller one's start then falls inside it.
                                    if (Starttime <= BreakStartTimes && Starttime <= otherBreakStart && EndTime >= BreakEndTimes && EndTime >= otherBreakEnd
                                        || (Shift2Starttime <= BreakStartTimes && Shift2Starttime <= otherBreakStart && Shift2EndTime >= BreakEndTimes && Shift2EndTime >= otherBreakEnd))
                                    {
                                        if ((otherBreakStart >= BreakStartTimes && otherBreakStart <= BreakEndTimes) || (otherBreakEnd >= BreakStartTimes && otherBreakEnd <= BreakEndTimes))
                                        {
                                            lblErrmsg.Text = "Break Start Time and End Time should not overlap the other break.";
                                            obNewtxtBreakStartTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                                            objNewtxtBreakEndTime.ForeColor = ColorTranslator.FromHtml("#FF0000");
                                            return;
                                        }
                                    }
                                    
                                    
                                }
                            }
                        }
                        
                    
                }
            }

            // The overtime option is read again from the working rule on every pass. The two
            // hour-target options show the target grid in step 3, each with its own hint text. Any
            // other option goes straight to the summary.
            CheckAndSetOvertimeOption();
            
            if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day ||
                OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule)
            {
                if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day)
                {
                    tdMessage.InnerText = "Set Category for Hour wise, e.q. First 08.45 hours as normal category, Second 4 hours as overtime category, else as overtime category2";
                    lblGridHeader.Text = "Overtime Targets";
                }
                else
                {
                    tdMessage.InnerText = "Please set the normal time target to be applied. Categories for overtime targets will be based on the working hours defined in working rule.";
                    lblGridHeader.Text = "Normal Time Target";
                }

                BindOvertimeTargetGrid();
                SetView(3);
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnAddNewTarget.ClientID + "');", true);
            }
            else
            {
                FillResultSummary();
                SetView(4);
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnPrevious5.ClientID + "');", true);
            }
        }
        // These lines run whether or not validation passed. The break grid is rebuilt from the
        // table, so a row that was not written back shows its previous table value again. More
        // than six breaks give the grid container a fixed 200px height; otherwise it takes its
        // full height.
        BindMultipleBreaksTable();
        BindBreakGrid();

        if (clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) > 6)
            divBreak.Style.Add("height", "200px");
        else
            divBreak.Style.Add("height", "100%");
    }
    /// <summary>
    /// Goes back from step 3 to step 2 and queues the SplitShift client call, as the forward path
    /// does.
    /// </summary>
    protected void btnPrevious4_Click(object sender, EventArgs e)
    {
        ClientScript.RegisterStartupScript(GetType(), "javascript", "SplitShift();", true);
        SetView(2);
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtStartTime.ClientID + "');", true);
    }
    /// <summary>
    /// For the two daily options, at most one target row is allowed, counted as the table stands
    /// without removing blank rows. Every other option goes through IsOvertimeTargetValid, which
    /// also drops blank rows. Either path then builds the summary and shows step 4.
    /// </summary>
    protected void btnNext4_Click(object sender, EventArgs e)
    {
        lblOvertimeErrorMessage.Text = "";
        if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule
           || OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_set_by_Expected_Hours)
        {
            if (dtOvertimeTarget.Rows.Count > 1)
            {
                lblOvertimeErrorMessage.Text = "You can not specify more than one category for normal time target.";
                return; //Show message for single row only.
            }
        }
        else
        {
            if (!IsOvertimeTargetValid())
                return;
        }

        FillResultSummary();
        SetView(4);
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnPrevious5.ClientID + "');", true);
    }    
    /// <summary>
    /// Blank rows are removed and editing is closed before the check, so a half-entered row is
    /// neither validated nor saved. clsCommon.ValidateTotalTargetHours gets the TargetHours column
    /// and 24 as the limit. An empty string back means the targets are accepted; any other text is
    /// shown as the error.
    /// </summary>
    private bool IsOvertimeTargetValid()
    {
        RemoveAllEmptyRows();
        CancelGridEditRows();

        string sMessage = clsCommon.ValidateTotalTargetHours(dtOvertimeTarget, "TargetHours", 24);
        if (sMessage != string.Empty)
        {
            lblOvertimeErrorMessage.Text = sMessage;
            return false;
        }
        return true;
    }
    /// <summary>
    /// The summary labels are cleared here because FillResultSummary writes the shift 2 and role 2
    /// labels only for a split shift. Without this, old text would stay after split is switched
    /// off. Only Targets_of_Hours_per_Day returns to the target grid; every other option returns to
    /// step 2.
    /// </summary>
    protected void btnPrevious5_Click(object sender, EventArgs e)
    {
        ClientScript.RegisterStartupScript(GetType(), "javascript", "SplitShift();", true);
        lblShiftTimes.Text = "Shift Times:";
        lblShiftStartTimeSummary.Text = "";
        lblShiftEndTimeSummary.Text = "";
        lblShift2.Text = "";
        lblShift2StartTimeSummary.Text = "";
        lblShift2EndTimeSummary.Text = "";

        lblRoles.Text = "Roles:";
        lblShift2Role.Text = "";
        lblShift1RoleValue.Text = "";
        lblShift2RoleValue.Text = "";

        lblErrmsg.Text = "";

        BindMultipleBreaksTable();
        BindBreakGrid();
        if (clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) > 6)
            divBreak.Style.Add("height", "200px");
        else
            divBreak.Style.Add("height", "100%");

        if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day)
        {
            SetView(3);
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnAddNewTarget.ClientID + "');", true);
        }
        else
        {
            SetView(2);
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtStartTime.ClientID + "');", true);
        }
    }
    
    /// <summary>
    /// Stored DateTime values are written back into the text boxes as hour and minute only. The day
    /// that btnNext3_Click may have added is dropped, so a break after midnight shows again as,
    /// e.g., 00:30.
    /// </summary>
    protected void gvBreaks_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;
            TextBox txtBreakStartTime = (TextBox)e.Row.FindControl("txtBreakStartTime");
            TextBox txtBreakEndTime = (TextBox)e.Row.FindControl("txtBreakEndTime");
            txtBreakStartTime.Text = clsCommon.ConvertToTime24Fix_Hours_and_Minutes(clsCheckDBNull.ToTime24(drv["BreakStartTime"]));
            txtBreakEndTime.Text = clsCommon.ConvertToTime24Fix_Hours_and_Minutes(clsCheckDBNull.ToTime24(drv["BreakEndTime"]));
            ((System.Web.UI.WebControls.CheckBox)e.Row.FindControl("chkIsPaidBreak")).Checked = clsCheckDBNull.ToBool(drv["IsPaidBreak"]);
        }
    }
    
    /// <summary>
    /// The insert right is checked again on the server before anything is built. The save object
    /// takes its shift times from the text boxes, not from the values btnNext3_Click computed, and
    /// applies the same next-day rules to them. The target, employee and break tables come from
    /// ViewState as the wizard steps last left them.
    /// </summary>
    protected void btnSaveShift_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Master).HasInsertRights)
        {
            lblMessageStep4.Text = "You do not have sufficient rights to assign shift.";
            return;
        }
        if (Page.IsValid && ValidateControl())
        {
            //Set object for save
            clsShiftSchedulesDAL objClsShiftSchedulesDAL = new clsShiftSchedulesDAL();
            clsShiftSchedulesEAL objClsShiftSchedulesEAL = new clsShiftSchedulesEAL();
            objClsShiftSchedulesEAL.EmployeeIDref = EmployeeIdRef;
            objClsShiftSchedulesEAL.WorkingRuleIDref = WorkingRuleIDref;

            objClsShiftSchedulesEAL.StartTime = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtStartTime.Text));
            objClsShiftSchedulesEAL.EndTime = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtEndTime.Text));

            objClsShiftSchedulesEAL.Role = clsCheckDBNull.ToDecimal(ddlRole.SelectedValue);

            objClsShiftSchedulesEAL.StartTime2 = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtShift2StartTime.Text));
            objClsShiftSchedulesEAL.EndTime2 = clsCheckDBNull.ToDateTime(lblShiftDate.Text + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtShift2EndTime.Text));

            objClsShiftSchedulesEAL.Role2 = clsCheckDBNull.ToDecimal(ddlShift2Role.SelectedValue);

            if (objClsShiftSchedulesEAL.EndTime < objClsShiftSchedulesEAL.StartTime)
            {
                objClsShiftSchedulesEAL.EndTime = objClsShiftSchedulesEAL.EndTime.AddDays(1);
                objClsShiftSchedulesEAL.StartTime2 = objClsShiftSchedulesEAL.StartTime2.AddDays(1);
                objClsShiftSchedulesEAL.EndTime2 = objClsShiftSchedulesEAL.EndTime2.AddDays(1);
            }
            else if (objClsShiftSchedulesEAL.StartTime2 < objClsShiftSchedulesEAL.EndTime)
            {
                objClsShiftSchedulesEAL.StartTime2 = objClsShiftSchedulesEAL.StartTime2.AddDays(1);
                objClsShiftSchedulesEAL.EndTime2 = objClsShiftSchedulesEAL.EndTime2.AddDays(1);
            }
            else if (objClsShiftSchedulesEAL.EndTime2 < objClsShiftSchedulesEAL.StartTime2)
            {
                objClsShiftSchedulesEAL.EndTime2 = objClsShiftSchedulesEAL.EndTime2.AddDays(1);
            }
            objClsShiftSchedulesEAL.CreatedBy = SessionUtility.UserID;
            objClsShiftSchedulesEAL.CreatedDate = DateTime.Now;

            objClsShiftSchedulesEAL.DailyOverTimeTargetsTable = dtOvertimeTarget.Copy();        
            objClsShiftSchedulesEAL.EmployeeList = SelectedEmployee.Copy();

            objClsShiftSchedulesEAL.IsMainShift = IsMainShift;
            objClsShiftSchedulesEAL.IsSplitShift = chkSplitShift.Checked;
            // The picker text is stripped of any # and one is put back, so both "ff8800" and
            // "#ff8800" save as "#ff8800".
            objClsShiftSchedulesEAL.DisplayColor = "#" + txtDisplauColourPicker.Text.Replace("#", "").Trim();
            objClsShiftSchedulesEAL.IsIgnoreBreakRule = chkIgnoreBreakRule.Checked;
            objClsShiftSchedulesEAL.NoOfBreaks = clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue);
            objClsShiftSchedulesEAL.dtShiftScheduleBreaks = dtShiftScheduleBreakDetails;
            //Save shift
            DataTable dt = objClsShiftSchedulesDAL.SaveShift(objClsShiftSchedulesEAL);
            // SaveShift returns a table whose first row carries RecordId. When there is no row, or
            // the value is 0 or less, the result is reported as a date outside the working rule's
            // range and the page stays on step 4.
            decimal RecordId = 0;
            if (dt.Rows.Count > 0)
            {
                RecordId = clsCheckDBNull.ToDecimal(dt.Rows[0]["RecordId"]);
            }
            if (RecordId <= 0)
            {
                lblMessageStep4.Text = "Selected date time does not match with working rule's date range.";
                return;
            }
            // A popup asks its parent window to refresh. A full page redirects to this wizard with
            // no query string, so it starts again empty.
            if (IsPopup)
            {
                RefreshParentPage();
            }
            else
            {
                Response.Redirect("ShiftWizard.aspx");
            }
        }
    }
    private bool ValidateControl()
    {
        return true;
    }
    protected void btnCancelShift_Click(object sender, EventArgs e)
    {
        if (IsPopup)
            RefreshParentPage();
        else
            Response.Redirect("ShiftWizard.aspx");
    }
    /// <summary>
    /// Deleting needs the same insert right as saving and uses the query-string id, so it acts on
    /// the schedule loaded in edit mode. When Delete returns false, the schedule is reported as in
    /// use and nothing else happens.
    /// </summary>
    protected void btnRemoveShift_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Master).HasInsertRights)
        {
            lblMessageStep4.Text = "You do not have sufficient rights to assign shift.";
            return;
        }
        if (Page.IsValid)
        {
            //Remove Shift
            clsShiftSchedulesDAL objClsShiftSchedulesDAL = new clsShiftSchedulesDAL();
            if (!objClsShiftSchedulesDAL.Delete(ShiftScheduleId))
            {
                lblMessageStep4.Text = "Shift schedule is in use, you can not delete this shift schedule.";
                return;
            }
            if (IsPopup)
            {
                RefreshParentPage();
            }
            else
            {
                Response.Redirect("ShiftWizard.aspx");
            }
        }
    }
    /// <summary>
    /// Each search radio button posts back here. EnableDisable has already run in Page_Load, and
    /// this call applies the same clearing again.
    /// </summary>
    protected void rdoEmployeeCode_OnCheckedChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }
    protected void rdoCompany_OnCheckedChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }
    protected void rdoDepartment_OnCheckedChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }
    /// <summary>
    /// Each row's tick box gets a client onclick that passes the header's select-all box id and the
    /// row box to chkSelectDeselectInGrid. HeaderRow already exists when the data rows bind.
    /// </summary>
    protected void gvEmployeeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ((System.Web.UI.WebControls.CheckBox)e.Row.FindControl("chkEmployeeSelect")).Attributes.Add("onclick", "javascript:chkSelectDeselectInGrid('" + ((System.Web.UI.WebControls.CheckBox)gvEmployeeList.HeaderRow.FindControl("chkEmployeeAll")).ClientID + "',this,'chkEmployeeSelect')");
        }
    }
    /// <summary>
    /// 1)This event is called for adding new row to 'dtOvertimeTarget' datatable.
    /// 2)On clicking the 'AddNew' button, the function 'RemoveAllEmptyRows()' is called where all the problem of
    ///   edit rows remaining in dtOvertimeTarget datatable is solved, by deleting all unnecessary edit rows.
    /// 3)'CancelGridEditRows()' is called where the gridmode is set to blank and the 'Add new' button to be disabled is again enable.        
    /// </summary>
        protected void btnAddNewTarget_Click(object sender, EventArgs e)
    {
        RemoveAllEmptyRows();
        CancelGridEditRows();

        // The new row is blank, with empty hours and category 0, which is exactly what
        // RemoveAllEmptyRows deletes if it is left unsaved.
        DataRow drNew = dtOvertimeTarget.NewRow();
        drNew["OvertimeTargetID"] = 0;
        drNew["TargetHours"] = "";
        drNew["TimeCategoryIDref"] = 0;
        drNew["TimeCategoryCode"] = "";
        drNew["ShiftScheduleIDref"] = 0;
        // The row is inserted at the grid's current row count; DataRowCollection.InsertAt appends
        // when that position is past the end. The same index becomes the edit index, so the row
        // renders in edit mode. AcceptChanges leaves the row Unchanged, so a later Delete only
        // marks it.
        dtOvertimeTarget.Rows.InsertAt(drNew, gvTargetHourCategory.Rows.Count);
        dtOvertimeTarget.AcceptChanges();

        OvertimeTargetGridMode = "add";
        AddButtonEnableDisable(false);
        gvTargetHourCategory.EditIndex = gvTargetHourCategory.Rows.Count;
        BindOvertimeTargetGrid();
    }
    private DataTable CreateOvertimeTargetTable()
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("OvertimeTargetID");
        dt.Columns.Add("TargetHours");
        dt.Columns.Add("TimeCategoryIDref");
        dt.Columns.Add("TimeCategoryCode");
        dt.Columns.Add("ShiftScheduleIDref");

        return dt.Copy();
    }
    /// <summary>
    /// An empty table is bound as null so the grid renders its empty state, with cell spacing set
    /// to 0. The break and summary grids below follow the same pattern.
    /// </summary>
    private void BindOvertimeTargetGrid()
    {
        if (dtOvertimeTarget != null && dtOvertimeTarget.Rows.Count > 0)
        {
            gvTargetHourCategory.DataSource = dtOvertimeTarget;
            gvTargetHourCategory.DataBind();
            gvTargetHourCategory.CellSpacing = 1;
        }
        else
        {
            gvTargetHourCategory.DataSource = null;
            gvTargetHourCategory.DataBind();
            gvTargetHourCategory.CellSpacing = 0;
        }
    }
    /// <summary>
    /// A row counts as blank when TargetHours is empty or the category is 0, so a row with hours
    /// but no category is dropped too. Delete on an Unchanged row only marks it, which keeps the
    /// loop's indexes stable until AcceptChanges removes the marked rows. The method also clears
    /// the grid mode and enables the Add button again.
    /// </summary>
    private void RemoveAllEmptyRows()
    {
        for (int i = 0; i < dtOvertimeTarget.Rows.Count; i++)
        {
            
            //Delete add rows or edit rows which do not have any data ie blank rows
            if(clsCheckDBNull.ToStr(dtOvertimeTarget.Rows[i]["TargetHours"]) == "" ||
                clsCheckDBNull.ToDecimal(dtOvertimeTarget.Rows[i]["TimeCategoryIDref"]) == 0)
            {
                dtOvertimeTarget.Rows[i].Delete();
            }
        }
        dtOvertimeTarget.AcceptChanges();
        OvertimeTargetGridMode = string.Empty;
        AddButtonEnableDisable(true);
    }
    /// <summary>
    /// Closes edit mode without saving anything. Callers rebind the grid themselves.
    /// </summary>
    private void CancelGridEditRows()
    {
        gvTargetHourCategory.EditIndex = -1;
        OvertimeTargetGridMode = string.Empty;
        AddButtonEnableDisable(true);
    }
    /// <summary>
    /// Resizes the break table to the chosen count and rebinds it. On this postback the shift 2
    /// inputs are shown or hidden again according to the split checkbox. With no split, the shift 2
    /// role is reset to its first item.
    /// </summary>
    protected void drpNoOfBreaks_SelectedIndexChanged(object sender, EventArgs e)
    {
        lblErrmsg.Text = " ";
        BindMultipleBreaksTable();
        BindBreakGrid();
        if (clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) > 6)
            divBreak.Style.Add("height", "200px");
        else
            divBreak.Style.Add("height", "100%");

        if (!chkSplitShift.Checked)
        {
            txtShift2StartTime.Style.Add("display", "none");
            txtShift2EndTime.Style.Add("display", "none");
            lblStartTime2.Style.Add("display", "none");
            lblEndTime2.Style.Add("display", "none");
            lblRole2.Style.Add("display", "none");
            ddlShift2Role.Style.Add("display", "none");
            ddlShift2Role.SelectedIndex = 0;
        }
        else
        {
            txtShift2StartTime.Style.Add("display", "inline");
            txtShift2EndTime.Style.Add("display", "inline");
            lblStartTime2.Style.Add("display", "inline");
            lblEndTime2.Style.Add("display", "inline");
            ddlShift2Role.Style.Add("display", "inline");
            lblRole2.Style.Add("display", "inline");
        }
    }
    
    private void AddButtonEnableDisable(bool isEnabled)
    {
        btnAddNewTarget.Enabled = isEnabled;
    }
    /// <summary>
    /// RemoveAllEmptyRows and CancelGridEditRows both reset OvertimeTargetGridMode to empty. So
    /// after this handler the mode is empty, and cancelling this edit keeps the row. The Add button
    /// stays disabled while the row is open.
    /// </summary>
    protected void gvTargetHourCategory_RowEditing(object sender, GridViewEditEventArgs e)
    {
        OvertimeTargetGridMode = "edit";
        RemoveAllEmptyRows();
        CancelGridEditRows();
        AddButtonEnableDisable(false);

        gvTargetHourCategory.EditIndex = e.NewEditIndex;
        BindOvertimeTargetGrid();
    }
    /// <summary>
    /// Only a row opened by the Add button is thrown away on cancel. An existing row just leaves
    /// edit mode with its values kept.
    /// </summary>
    protected void gvTargetHourCategory_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        if (OvertimeTargetGridMode == "add")
        {
            dtOvertimeTarget.Rows.RemoveAt(e.RowIndex);
            dtOvertimeTarget.AcceptChanges();
        }
        OvertimeTargetGridMode = string.Empty;
        AddButtonEnableDisable(true);
        gvTargetHourCategory.EditIndex = -1;
        BindOvertimeTargetGrid();
    }
    /// <summary>
    /// The page validators must pass before the edited values are copied into the table.
    /// </summary>
    protected void gvTargetHourCategory_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!Page.IsValid)
            return; //Exit if validation fails

        bool isSuccess = UpdateTargetHourCategoryRecord(e.RowIndex);
        if (isSuccess)
            e.Cancel = true;//For the purpose of this example, do not allow the Framework to update the DataRow directly.
        else
            AddButtonEnableDisable(true);
    }
    /// <summary>
    /// Copies the edited row's hours, converted by clsCommon.ConvertToTime24, and the chosen
    /// category id and text into the table row with the same index. The indexes match because the
    /// grid is bound straight from the table. A row added through the Add button keeps
    /// OvertimeTargetID 0. Editing is then closed and the grid rebound.
    /// </summary>
    private bool UpdateTargetHourCategoryRecord(int rowIndex)
    {
        bool isSuccess = false;
        dtOvertimeTarget.Rows[rowIndex]["TargetHours"] = clsCommon.ConvertToTime24(((TextBox)gvTargetHourCategory.Rows[rowIndex].FindControl("txtTargetHours")).Text);
        dtOvertimeTarget.Rows[rowIndex]["TimeCategoryIDref"] = clsCheckDBNull.ToDecimal(((DropDownList)gvTargetHourCategory.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedValue);
        dtOvertimeTarget.Rows[rowIndex]["TimeCategoryCode"] = clsCheckDBNull.ToStr(((DropDownList)gvTargetHourCategory.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedItem.Text);

        if (OvertimeTargetGridMode == "add")
        {
            dtOvertimeTarget.Rows[rowIndex]["OvertimeTargetID"] = 0; //Being new rows generate empty record id, used to save the record.
        }
        dtOvertimeTarget.AcceptChanges();
        OvertimeTargetGridMode = string.Empty;

        gvTargetHourCategory.EditIndex = -1;
        BindOvertimeTargetGrid();
        return isSuccess;
    }
    /// <summary>
    /// The row is removed from the table by index. Blank rows and any open edit are then cleared
    /// before the grid is rebound.
    /// </summary>
    protected void gvTargetHourCategory_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        OvertimeTargetGridMode = string.Empty;
        AddButtonEnableDisable(true);
        dtOvertimeTarget.Rows.RemoveAt(e.RowIndex);
        RemoveAllEmptyRows();
        CancelGridEditRows();
        BindOvertimeTargetGrid();
    }
    /// <summary>
    /// Only a row in edit state, plain or alternating, gets its controls filled. The hours are
    /// shown through DisplayHoursBasedOnSystemSettings with both extra flags off, the hour mask is
    /// applied, and the category list is loaded. A category of "0" keeps the first item.
    /// DataRowView column lookup ignores case, so TimeCategoryIdRef finds the TimeCategoryIDref
    /// column.
    /// </summary>
    protected void gvTargetHourCategory_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowState == (DataControlRowState.Edit | DataControlRowState.Alternate) || e.Row.RowState == DataControlRowState.Edit)
            {
                DropDownList drpCategory = (DropDownList)e.Row.FindControl("drpTimeCategory");
                DataRowView drv = (DataRowView)e.Row.DataItem;
                TextBox txtTargetTime = (TextBox)e.Row.FindControl("txtTargetHours");
                txtTargetTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drv["TargetHours"]), false, false);

                MaskedEditExtender meeTargetTime = (MaskedEditExtender)e.Row.FindControl("meeTargetHours");
                clsCommon.SetHourMasking(meeTargetTime, null, false);


                if (drpCategory != null)
                {
                    clsCommon.FillTimeCategoryDropdown(drpCategory, "Select Category", "", true);
                    if (clsCheckDBNull.ToStr(drv["TimeCategoryIdRef"]) != "0")
                    {
                        drpCategory.SelectedValue = clsCheckDBNull.ToStr(drv["TimeCategoryIdRef"]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// To create rows to the gvBreaks gridview.
    /// </summary>
    private DataTable BindMultipleBreaksTable()
    {
        int cnt = 0;
        int ShiftCnt = dtShiftScheduleBreakDetails.Rows.Count;
        // Grows or shrinks dtShiftScheduleBreakDetails to the chosen break count without touching
        // the rows that stay. For example, with 2 rows a choice of 5 adds 3 empty rows, and a
        // choice of 1 drops the last row. Inserting at ShiftCnt+1, which is past the end, appends
        // each new row.
        if (clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) >= dtShiftScheduleBreakDetails.Rows.Count)
        {
            //Shifts to be added
            cnt = clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) - dtShiftScheduleBreakDetails.Rows.Count;
            for (int i = 0; i < cnt; i++)
            {
                DataRow drNew;
                drNew = dtShiftScheduleBreakDetails.NewRow();
                dtShiftScheduleBreakDetails.Rows.InsertAt(drNew, ShiftCnt+1);
            }
        }
        else
        {
            //Shifts to be removed
            cnt = dtShiftScheduleBreakDetails.Rows.Count - clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue);
            for (int i = 0; i < cnt; i++)
            {
                dtShiftScheduleBreakDetails.Rows.RemoveAt(dtShiftScheduleBreakDetails.Rows.Count - 1);
            }
        }
        dtShiftScheduleBreakDetails.AcceptChanges();
        return dtShiftScheduleBreakDetails;
    }

    /// <summary>
    /// To bind gvBreaks gridview with the records.
    /// </summary>
    private void BindBreakGrid()
    {
        if (dtShiftScheduleBreakDetails != null && dtShiftScheduleBreakDetails.Rows.Count > 0)
        {
            gvBreaks.DataSource = dtShiftScheduleBreakDetails;
            gvBreaks.DataBind();
            gvBreaks.CellSpacing = 1;
        }
        else
        {
            gvBreaks.DataSource = null;
            gvBreaks.DataBind();
            gvBreaks.CellSpacing = 0;
        }
    }

    /// <summary>
    /// Break times validation.
    /// </summary>
    private bool ValidBreakTimes()
    {
        // The start and end of every break row must pass clsCommon.ValidateTime24BySystemSettings.
        // The first failing box ends the scan with false. With no rows the result is true.
        bool isValidTimes;
        isValidTimes = true;
        for (int i = 0; i < gvBreaks.Rows.Count; i++)
        {
            TextBox txtBreakStartTime = (TextBox)(gvBreaks.Rows[i].FindControl("txtBreakStartTime"));
            TextBox txtBreakEndTime = (TextBox)(gvBreaks.Rows[i].FindControl("txtBreakEndTime"));
            if (clsCommon.ValidateTime24BySystemSettings(txtBreakStartTime.Text.Trim(), true) == false || clsCommon.ValidateTime24BySystemSettings(txtBreakEndTime.Text.Trim(), true) == false)
            {
                isValidTimes = false;
                break;
            }
        }
        return isValidTimes;
    }
    /// <summary>
    /// Empty set used when the session holds none. It contains a working-rule break table and a
    /// second table shaped like the one from CreateShiftScheduleBreakDetailTable.
    /// </summary>
    private DataSet CreateWorkingRuleBreakDetailSet()
    {
        DataSet ds = new DataSet();
        DataTable dt = new DataTable();
        dt.TableName = "dtBreak";
        dt.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleBreakID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleBreakName", System.Type.GetType("System.String"));
        dt.Columns.Add("HoursAfterBreaks", System.Type.GetType("System.DateTime"));
        dt.Columns.Add("NoOfBreaks", System.Type.GetType("System.Int32"));
        dt.Columns.Add("RoundingMinutes", System.Type.GetType("System.Int32"));
        dt.Columns.Add("GraceMinutes", System.Type.GetType("System.Int32"));
        dt.Columns.Add("IsScheduled", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Monday", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Tuesday", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Wednesday", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Thursday", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Friday", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Saturday", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("IsBreakApplied_Sunday", System.Type.GetType("System.Boolean"));
        
        ds.Tables.Add(dt);
        ds.Tables.Add(CreateShiftScheduleBreakDetailTable());
        return ds;
    }

    /// <summary>
    /// Create Shift Schedule Break Detail Table structure which is used to store break timings of shift 1 and shift 2[ if applicable ] of a shift.
    /// </summary>
    private DataTable CreateShiftScheduleBreakDetailTable()
    {
        // The break times are typed as DateTime. This is why btnNext3_Click stores parsed DateTime
        // values and gvBreaks_RowDataBound formats them back to text.
        DataTable dt = new DataTable();
        dt.TableName = "dtShiftScheduleBreakDetails";
        dt.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("ShiftScheduleBreakDetailID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("ShiftScheduleIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("BreakStartTime", System.Type.GetType("System.DateTime"));
        dt.Columns.Add("BreakEndTime", System.Type.GetType("System.DateTime"));
        dt.Columns.Add("IsPaidBreak", System.Type.GetType("System.Boolean"));

        return dt.Copy();
    }

    /// <summary>
    /// Runs on the first load only. FillControlForEditMode runs after it, so the role lists are
    /// already filled when the saved roles are selected.
    /// </summary>
    private void BindDropdownlist()
    {
        clsCommon.FillRoleDropdown(ddlRole);
        clsCommon.FillRoleDropdown(ddlShift2Role);
        clsCommon.FillCompanyDropdown(ddlCompanySearch, "Select Company");
        clsCommon.FillDepartmentDropdown(ddlDepartmentSearch);
    }
    /// <summary>
    /// Refresh Parent Page.
    /// </summary>
    private void RefreshParentPage()
    {
        // The parent refresh is delayed by 500 ms through setTimeout. It calls
        // window.parent.Refresh in the hosting page.
        ClientScript.RegisterStartupScript(GetType(), "RefreshParent", "setTimeout('window.parent.Refresh();', 500);", true);
    }
    /// <summary>
    /// Create blank datatable for selected employee.
    /// </summary>
    private Object CreateSelectedEmployee()
    {
        DataTable table = new DataTable();
        table.Columns.Add("EmployeeId");
        table.Columns.Add("EmployeeCode");
        table.Columns.Add("EmployeeName");

        return table;
    }
    /// <summary>
    /// Employee code and department and company is mutualy exclusive in search process.
    /// This function control that logic.
    /// </summary>
    private void EnableDisable()
    {
        // The radio buttons are checked in the order code, company, department, and the first one
        // found checked wins. The other two are unchecked and their inputs cleared.
        if (rdoEmployeeCode.Checked == true)
        {
            rdoCompany.Checked = false;
            rdoDepartment.Checked = false;

            ddlCompanySearch.SelectedIndex = -1;
            ddlDepartmentSearch.SelectedIndex = -1;

            // ScriptManager emits only the first startup script registered under a given type and
            // key. Every focus call on this page uses the key SetFocusToEditControl, so whichever
            // call runs first in a request decides the focus.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtEmployeeCode.ClientID + "');", true);
        }
        else if (rdoCompany.Checked == true)
        {
            rdoEmployeeCode.Checked = false;
            rdoDepartment.Checked = false;

            txtEmployeeCode.Text = string.Empty;
            ddlDepartmentSearch.SelectedIndex = -1;

            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlCompanySearch.ClientID + "');", true);
        }
        else if (rdoDepartment.Checked == true)
        {
            rdoEmployeeCode.Checked = false;
            rdoCompany.Checked = false;

            txtEmployeeCode.Text = string.Empty;
            ddlCompanySearch.SelectedIndex = -1;


            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlDepartmentSearch.ClientID + "');", true);
        }

        // This query runs on every request. The break panel follows the IsScheduled flag on the
        // first row of the working rule's second result table. When that table is empty, the panel
        // keeps its previous visibility.
        clsWorkingRuleDAL objBAL = new clsWorkingRuleDAL();
       
        clsWorkingRuleEAL objEmpEAL = new clsWorkingRuleEAL();

        DataSet dsEmployee = objBAL.SelectById(WorkingRuleIDref);
        DataTable dt = dsEmployee.Tables[1];
        if ((dt != null) && (dt.Rows.Count > 0))
        {
            bool isScheduled = clsCheckDBNull.ToBool(dt.Rows[0]["IsScheduled"]);
            if (isScheduled == true)
            {
                pnlBreakSchedule.Visible = true;
            }
            else
            {
                pnlBreakSchedule.Visible = false;
            }
        }
    }


    /// <summary>
    /// To get no of breaks.
    /// </summary>
    private void BreakSchedule()
    {
        // The list is kept in view state, so the item count stops it from being filled twice. The
        // list ends up with the values 0 to 12.
        if (drpNoOfBreaks.Items.Count > 0)
            return; //Process this fuction only once

        for (int i = 0; i <= 60; i++)
        {
            if (i<13)
                drpNoOfBreaks.Items.Insert(i, new System.Web.UI.WebControls.ListItem(i.ToString(), i.ToString()));
        }
    }
    /// <summary>
    /// Runs with WorkingRuleIDref still 0 from Page_Load and looks up the query-string employee on
    /// the query-string date. It then takes the working rule id and name from the result, searches
    /// the grid by that employee id alone and ticks its first row. With no result, only the error
    /// message is set and the working rule stays 0, so ValidateStep2 blocks the next step.
    /// </summary>
    private void FillControlForAddMode()
    {
        clsEmployeeDAL objBAL = new clsEmployeeDAL();
        clsEmployeeEAL objEmpEAL = new clsEmployeeEAL();
        objEmpEAL.WorkingRuleIDref = WorkingRuleIDref;
        objEmpEAL.ShiftDate = Date;
        objEmpEAL.EmployeeId = EmployeeIdRef;
        DataTable dtEmployee = objBAL.SelectCustomRecordsByWorkingRuleAndDate(objEmpEAL, SessionUtility.UserID);

        if (dtEmployee != null && dtEmployee.Rows.Count > 0)
        {
            rdoEmployeeCode.Checked = true;
            txtEmployeeCode.Text = clsCheckDBNull.ToStr(dtEmployee.Rows[0]["EmployeeCode"]);
            lblShiftDate.Text = clsCommon.ToFormatedDate(Date).ToShortDateString();
            lblWorkingRuleName.Text = clsCheckDBNull.ToStr(dtEmployee.Rows[0]["WorkingRuleName"]);
            WorkingRuleIDref = clsCheckDBNull.ToDecimal(dtEmployee.Rows[0]["WorkingRuleIDref"]);

            SearchByEmployeeIdRef = EmployeeIdRef;
            BindGrid();
            if (gvEmployeeList.Rows.Count > 0)
            {
                ((System.Web.UI.WebControls.CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect")).Checked = true;
            }


            // For Input 24 hours Time 
            txtStartTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtStartTime.Text);
            txtEndTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtEndTime.Text);
            txtShift2StartTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtShift2StartTime.Text);
            txtShift2EndTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtShift2EndTime.Text);

        }
        else
        {
            lblMessageStep2.Text = "Employee is not assigned working rule for selected date.";
        }

        SetDefaultDisplayColor();
        clsCommon.DisposeOf(dtEmployee);
        clsCommon.DisposeOf(objBAL);
        /*THIS PAGE IS CALLED IN POPUP STATUS, 
         *SO THIS CHANGE TO SET THE LABEL CONTROLS'S VISIBLE PROPERTY TO FALSE TO SHOW THE RESULT PROPERLY 
         *HERE THE SETVIEW(1) CALL IS USED TO SET ACTIVEVIEW TO VIEWSTEP1(0)*/

        SetView(1);
    }
    /// <summary>
    /// Loads the saved schedule by the query-string id. Table 0 fills the shift fields through
    /// clsShiftSchedulesEAL, table 1 gives the overtime targets and table 2 the break rows. When
    /// Type is non-empty, only the employee, working rule, date and option are loaded, and the
    /// times, targets and breaks stay blank.
    /// </summary>
    private void FillControlForEditMode()
    {
        clsShiftSchedulesDAL objDAL = new clsShiftSchedulesDAL();
        DataSet ds = objDAL.SelectShiftScheduleDetailsById(ShiftScheduleId);
        if(ds.Tables.Count > 0)
        {
            clsShiftSchedulesEAL objEAL = new clsShiftSchedulesEAL(ds.Tables[0]);
            
            rdoEmployeeCode.Checked = true;
            txtEmployeeCode.Text = clsCheckDBNull.ToStr(objEAL.EmployeeCode);
            
            WorkingRuleIDref = objEAL.WorkingRuleIDref;

            lblShiftDate.Text = clsCommon.ToFormatedDate(objEAL.StartTime).ToShortDateString();
            lblWorkingRuleName.Text = objEAL.WorkingRuleName;
            OvertimeOption = objEAL.OvertimeOptions;
            SearchByEmployeeIdRef = objEAL.EmployeeIDref;
            BindGrid();
            if (gvEmployeeList.Rows.Count > 0)
            {
                ((System.Web.UI.WebControls.CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect")).Checked = true;
            }

            

            if (Type == "")
            {
                // For Input 24 hours Time 
                txtStartTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(objEAL.StartTime.ToShortTimeString());
                txtEndTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(objEAL.EndTime.ToShortTimeString());

                if (ds.Tables.Count > 1)
                {
                    dtOvertimeTarget = ds.Tables[1].Copy();
                }
                BindOvertimeTargetGrid();

                // The rest of what the shift was saved with, so that saving the edit keeps it.
                chkSplitShift.Checked = objEAL.IsSplitShift;
                if (objEAL.IsSplitShift)
                {
                    txtShift2StartTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(objEAL.StartTime2.ToShortTimeString());
                    txtShift2EndTime.Text = clsCommon.DisplayHoursBasedOnSystemSettings(objEAL.EndTime2.ToShortTimeString());
                }
                // For a role that is not in the list, FindByValue yields null, IndexOf then
                // returns -1, and the selection is cleared.
                ddlRole.SelectedIndex = ddlRole.Items.IndexOf(ddlRole.Items.FindByValue(objEAL.Role.ToString()));
                ddlShift2Role.SelectedIndex = ddlShift2Role.Items.IndexOf(ddlShift2Role.Items.FindByValue(objEAL.Role2.ToString()));
                chkIgnoreBreakRule.Checked = objEAL.IsIgnoreBreakRule;
                if (!string.IsNullOrEmpty(objEAL.DisplayColor))
                {
                    txtDisplauColourPicker.Text = objEAL.DisplayColor.Replace("#", "").Trim();
                    cpDisplayColourPicker.SelectedColor = txtDisplauColourPicker.Text;
                }
                // BreakSchedule must fill the list first so the saved count exists in it. A saved
                // count above 12 is not in the list, and setting SelectedValue to it throws.
                BreakSchedule();
                drpNoOfBreaks.SelectedValue = objEAL.NoOfBreaks.ToString();
                dtShiftScheduleBreakDetails = ds.Tables[2].Copy();
                BindBreakGrid();
                FillResultSummary();
            }
            clsCommon.DisposeOf(objEAL);

        }
        // The shift's own colour when it was loaded, else the default of a main or optional shift.
        SetDefaultDisplayColor(txtDisplauColourPicker.Text != "" ? txtDisplauColourPicker.Text : null);
        clsCommon.DisposeOf(ds);
        clsCommon.DisposeOf(objDAL);
        /*THIS PAGE IS CALLED IN POPUP STATUS, 
        *SO THIS CHANGE TO SET THE LABEL CONTROLS'S VISIBLE PROPERTY TO FALSE TO SHOW THE RESULT PROPERLY 
        *HERE THE SETVIEW(1) CALL IS USED TO SET ACTIVEVIEW TO VIEWSTEP1(0)*/
        SetView(1);

    }

    /// <summary>
    /// With no argument, the main or optional default colour replaces the picker text. With any
    /// non-null argument, the current picker text is kept. In both cases the preview div is painted
    /// from the picker text with one leading #.
    /// </summary>
    private void SetDefaultDisplayColor(string DisplayColor = null)
    {

        if (DisplayColor == null)
        {
            if (IsMainShift)
            {
                txtDisplauColourPicker.Text = clsCommon.MainShiftBgColor.Replace("#", "").Trim();
                cpDisplayColourPicker.SelectedColor = clsCommon.MainShiftBgColor.Replace("#", "").Trim();
            }
            else
            {
                txtDisplauColourPicker.Text = clsCommon.OptionalShiftBgColor.Replace("#", "").Trim();
                cpDisplayColourPicker.SelectedColor = clsCommon.OptionalShiftBgColor.Replace("#", "").Trim();
            }
        }

        divDisplayColor.Style.Add("background-color", "#" + txtDisplauColourPicker.Text.Replace("#", "").Trim());
    }
    /// <summary>
    /// Sets view
    /// </summary>
    /// <param name="iActiveViewIndex"></param>
    private void SetView(int iActiveViewIndex)
    {
        // Takes a 1-based step from 1 to 4. All four tabs are disabled, and only the requested one
        // is enabled and made active, so the steps can only be changed through the wizard buttons.
        // A value outside 1 to 4 indexes past the tab list.
        tcShiftWizard.Tabs[0].Enabled = false;
        tcShiftWizard.Tabs[1].Enabled = false;
        tcShiftWizard.Tabs[2].Enabled = false;
        tcShiftWizard.Tabs[3].Enabled = false;

        tcShiftWizard.Tabs[iActiveViewIndex - 1].Enabled = true;

        tcShiftWizard.ActiveTabIndex = iActiveViewIndex - 1;
    }
    /// <summary>
    /// Validated basic inf
    /// </summary>
    private bool ValidateStep2()
    {
        // The checks run in order, and the first failure sets lblMessageStep2. They are the date
        // against the lock date, the timesheet check from the data layer, a working rule being
        // present, and at least one ticked employee row. The date and employee for the first two
        // checks come from the query string, not from the ticked rows.
        clsShiftSchedulesDAL objClsShiftSchedulesDAL = new clsShiftSchedulesDAL();
        if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(Date))
        {
            lblMessageStep2.Text = "You can not add shift for date before current lock date.";
            return false;
        }
        if (!objClsShiftSchedulesDAL.IsTimesheetApproved(EmployeeIdRef, Date, Date))
        {
            lblMessageStep2.Text = "You can not add shift, because shift schedule for selected date is approved.";
            return false;
        }
        if (WorkingRuleIDref <= 0)
        {
            lblMessageStep2.Text = "Employee is not assigned working rule for selected date, kindly first assign working rule and then add shift.";
            return false;
        }
        for (int i = 0; i < gvEmployeeList.Rows.Count; i++)
        {
            if (((System.Web.UI.WebControls.CheckBox)gvEmployeeList.Rows[i].FindControl("chkEmployeeSelect")).Checked == true)
            {
                return true;
            }
        }
        lblMessageStep2.Text = "Please select atleast one employee.";
        return false;
    }
    /// <summary>
    /// This is called when user does any modification
    /// </summary>
    private void BindGrid()
    {
        // Only users with view rights get results. The filter is chosen in this order: the pinned
        // employee id, then the employee code, department or company by the checked radio button;
        // with none of these, the id -1 is sent. The working rule label takes the rule name from
        // the first returned row.
        if (((IMasterPage)Master).HasViewRights)
        {
            clsEmployeeDAL objBAL = new clsEmployeeDAL();
            clsEmployeeEAL objEmpEAL = new clsEmployeeEAL();
            objEmpEAL.WorkingRuleIDref = WorkingRuleIDref;
            objEmpEAL.ShiftDate = clsCheckDBNull.ToDateTime(lblShiftDate.Text);

            if (SearchByEmployeeIdRef > 0)
            {
                objEmpEAL.EmployeeId = SearchByEmployeeIdRef;
            }
            else if (rdoEmployeeCode.Checked)
            {
                objEmpEAL.EmployeeCode = txtEmployeeCode.Text.Trim();
            }
            else if (rdoDepartment.Checked)
            {
                objEmpEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartmentSearch.SelectedValue);
            }
            else if (rdoCompany.Checked)
            {
                objEmpEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompanySearch.SelectedValue);
            }
            else
            {
                objEmpEAL.EmployeeId = -1; //To avoid all records while page loads for the first time
            }
            DataTable dtEmployee = objBAL.SelectCustomRecordsByWorkingRuleAndDate(objEmpEAL, SessionUtility.UserID);

            gvEmployeeList.DataSource = dtEmployee;
            gvEmployeeList.DataBind();
            if (dtEmployee.Rows.Count > 0)
            {
                lblWorkingRuleName.Text = clsCheckDBNull.ToStr(dtEmployee.Rows[0]["WorkingRuleName"]);
            }
            clsCommon.DisposeOf(objBAL);
            clsCommon.DisposeOf(objEmpEAL);
        }
    }
    /// <summary>
    /// Check whether all required control has been filled or not
    /// </summary>
    private bool ValidateAllInput()
    {
       
        // Runs the step 1 checks again at step 2 and copies any message to the step 4 label.
        if (!ValidateStep2())
        {
            lblMessageStep4.Text = lblMessageStep2.Text;
            return false;
        }

        if (!ValidateStep3())
        {
            lblMessageStep4.Text = lblMessageStep3.Text;
            return false;
        }
        return true;
    }
    /// <summary>
    /// Validated shift info
    /// </summary>
    private bool ValidateStep3()
    {
        lblMessageStep3.Text = string.Empty;
        return true;
    }
    /// <summary>
    /// The id comes from the grid's DataKeys, and the code and name from cells 1 and 2. The
    /// employee grid's column order must keep those positions.
    /// </summary>
    private void AddSelectedEmployee(int RowIndex)
    {
        DataRow drNew = SelectedEmployee.NewRow();
        drNew["EmployeeId"] = gvEmployeeList.DataKeys[RowIndex].Value;
        drNew["EmployeeCode"] = gvEmployeeList.Rows[RowIndex].Cells[1].Text;
        drNew["EmployeeName"] = gvEmployeeList.Rows[RowIndex].Cells[2].Text;
        SelectedEmployee.Rows.Add(drNew);
    }

    private void FillResultSummary()
    {
        // SelectedEmployee is cleared first so that repeated visits to the summary do not
        // duplicate employees. It is then rebuilt from every ticked grid row.
        SelectedEmployee.Rows.Clear();
        for (int i = 0; i < gvEmployeeList.Rows.Count; i++)
        {
            if (((System.Web.UI.WebControls.CheckBox)gvEmployeeList.Rows[i].FindControl("chkEmployeeSelect")).Checked == true)
            {
                AddSelectedEmployee(i);
            }
        }
        gvEmployeeSummary.DataSource = SelectedEmployee;
        gvEmployeeSummary.DataBind();


        lblShiftDateSummary.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(lblShiftDate.Text));
        lblWorkingRuleSummary.Text = lblWorkingRuleName.Text;

        lblShiftStartTimeSummary.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtStartTime.Text);
        lblShiftEndTimeSummary.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtEndTime.Text);

        // Index 0 is taken as no role chosen and is shown as a dash.
        if (ddlRole.SelectedIndex == 0)
        {
            lblShift1RoleValue.Text = " - ";
        }
        else
        {
            lblShift1RoleValue.Text = clsCheckDBNull.ToStr(ddlRole.SelectedItem);
        }

        // The shift 2 labels are written only for a split shift. btnPrevious5_Click clears them,
        // so switching split off leaves them empty.
        if (chkSplitShift.Checked)
        {
            lblShiftTimes.Text = "Shift1:";
            lblShift2.Text = "Shift2:";

            lblShift2StartTimeSummary.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtShift2StartTime.Text) + " to ";
            lblShift2EndTimeSummary.Text = clsCommon.DisplayHoursBasedOnSystemSettings(txtShift2EndTime.Text);

            lblRoles.Text = "Role1:";
            lblShift2Role.Text = "Role2:";
            if (ddlShift2Role.SelectedIndex == 0)
            {
                lblShift2RoleValue.Text = " - ";
            }
            else
            {
                lblShift2RoleValue.Text = clsCheckDBNull.ToStr(ddlShift2Role.SelectedItem);
            }
        }

        lblNoOfEmployeeSelected.Text = string.Format("{0} Employee(s) selected.", SelectedEmployee.Rows.Count);

        // Only Targets_of_Hours_per_Day shows the target grid in the summary.
        if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day)
        {
            if (dtOvertimeTarget != null && dtOvertimeTarget.Rows.Count > 0)
            {
                gvOvertimeTargetsSummary.DataSource = dtOvertimeTarget;
                gvOvertimeTargetsSummary.DataBind();
                gvOvertimeTargetsSummary.CellSpacing = 1;
            }
            else
            {
                gvOvertimeTargetsSummary.DataSource = null;
                gvOvertimeTargetsSummary.DataBind();
                gvOvertimeTargetsSummary.CellSpacing = 0;
            }
            trOvertimeTargets.Visible = true;
        }
        else
        {
            trOvertimeTargets.Visible = false;
        }

        //Check Break display in enabled or not.
        clsWorkingRuleDAL OBJworkingDAL = new clsWorkingRuleDAL();
        clsWorkingRuleEAL objworkingEAL = new clsWorkingRuleEAL();
        // The break rows are listed only when the working rule's IsScheduled flag is set, read the
        // same way as in EnableDisable.
        DataSet dsEmployee = OBJworkingDAL.SelectById(WorkingRuleIDref);
        DataTable dt = dsEmployee.Tables[1];
        if ((dt != null) && (dt.Rows.Count > 0))
        {
            bool isScheduled = clsCheckDBNull.ToBool(dt.Rows[0]["IsScheduled"]);
            if (isScheduled == true)
            {
                trNoOfBreaks.Visible = true;
                BindNoOfBreakGrid();
            }
            else
            {
                trNoOfBreaks.Visible = false;
            }
        }
        // The value passed is non-null, so the chosen picker colour is kept and only the preview
        // is repainted.
        SetDefaultDisplayColor("#" + txtDisplauColourPicker.Text.Replace("#", "").Trim());
    }




    /// <summary>
    /// Binds the break table to the summary grid, with the same empty-table handling as the other
    /// grids.
    /// </summary>
    private void BindNoOfBreakGrid()
    {
        if (dtShiftScheduleBreakDetails != null && dtShiftScheduleBreakDetails.Rows.Count > 0)
        {
            gvNoOfBreaks.DataSource = dtShiftScheduleBreakDetails;
            gvNoOfBreaks.DataBind();
            gvNoOfBreaks.CellSpacing = 1;
        }
        else
        {
            gvNoOfBreaks.DataSource = null;
            gvNoOfBreaks.DataBind();
            gvNoOfBreaks.CellSpacing = 0;
        }
    }
    
    /// <summary>
    /// Checks and set the 'OvertimeOption' field's value which is required for some purpose.
    /// Overtime option is used to assign the overtime target to the timecategory decleared in "TargetHours field" of dtOvertimetarget datatable
    /// </summary>
    private void CheckAndSetOvertimeOption()
    {
        // The working rule's detail rows may carry different options. If any row has
        // Targets_of_Hours_per_Day, that option wins; otherwise the first row's option is used,
        // and with no rows the value stays 0. The target grid is rebound at the end so that step 3
        // shows the current table.
        clsWorkingRuleDAL objWorkingRuleDAL = new clsWorkingRuleDAL();
        clsWorkingRuleEAL objWorkingRuleEAL = new clsWorkingRuleEAL();
        objWorkingRuleEAL.WorkingRuleID = WorkingRuleIDref;
        DataTable dtOvertimeOptions = objWorkingRuleDAL.SelectWorkingRuleDetails(objWorkingRuleEAL);

        OvertimeOption = 0;
        if (dtOvertimeOptions.Rows.Count > 0)
        {
            // The filter string is built from the enum's integer value, as "OvertimeOptions = n",
            // and DataTable.Select returns every matching row.
            DataRow[] drWeeklyEmployeeOvertimeTarget = dtOvertimeOptions.Select("OvertimeOptions = " + (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day);
            if (drWeeklyEmployeeOvertimeTarget.Length > 0)
            {
                OvertimeOption = clsCheckDBNull.ToInt(drWeeklyEmployeeOvertimeTarget[0]["OvertimeOptions"]);
            }
            else
            {
                OvertimeOption = clsCheckDBNull.ToInt(dtOvertimeOptions.Rows[0]["OvertimeOptions"]);
            }
        }

        clsCommon.DisposeOf(objWorkingRuleEAL);
        clsCommon.DisposeOf(objWorkingRuleDAL);
        clsCommon.DisposeOf(dtOvertimeOptions);
        BindOvertimeTargetGrid();
    }
    /// <summary>
    /// Check page access rights, if not exit redirect to error page.
    /// </summary>
    private void SetPageAccessRights()
    {
        // A missing insert right sends the request to clsCommon.RedirectToErrorPage with the page
        // title.
        if (((IMasterPage)this.Page.Master).HasInsertRights == false)
        {
            clsCommon.RedirectToErrorPage(this.Page.Title);
        }
    }
    #endregion
}
