/*
 * Drives a popup that edits time targets for one shift schedule, with every input parameter parsed
 * again from the Data query-string value on each property read. When OverTimeOption equals
 * Targets_of_Hours_per_Day it shows the overtime panel. In that panel the day list comes from the
 * schedule-pattern DAL, and the shift's rows are copied from the session table dtOvertimeTarget
 * into the ViewState working table dtShiftWiseOverTimeTarget. The grid handlers then add, edit,
 * delete or replicate rows in that working table for the selected day. A finish handler validates
 * the working rows and merges them back into the session table, replacing that shift's earlier
 * rows. Otherwise the normal-time panel edits rows of the session table dtExpectedNormalCategory
 * in place, and btnFinishDayAdd_Click and btnFinishNormalTimeEdit_Click close the popup through a
 * parent-window script.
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
using System.Linq;

public partial class Admin_NormalTimeOverTimePopUp : AdminBaseClass
{
    #region Properties

    ///<summary>
    /// To hold the reference of the Profile Object
    /// </summary>
    protected new System.Web.Profile.DefaultProfile Profile
    {
        // Exposes the request's profile as the default profile type; the new modifier hides the
        // inherited member.
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    ///<summary>
    /// To hold the reference of the Global class
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        // Casts the running application object to the site's global class type.
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    /// <summary>
    /// To Specify the current OverTimeOption
    /// </summary>
    private int OverTimeOption
    {
        get
        {
            // Parsed from the Data query-string value on every read. Page_Load and IsValidTargets
            // compare it with the integer of the Targets_of_Hours_per_Day enum member.
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "OverTimeOption"));
        }
    }

    /// <summary>
    /// To Specify the current ShiftScheduleId
    /// </summary>
    private int ShiftScheduleID
    {
        get
        {
            // Keys every filter and merge on this page: session and working rows are matched to it
            // through the ShiftShceduleID column, and it is written onto new and updated rows.
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ShiftScheduleID"));
        }
    }

    /// <summary>
    /// To Specify Is Apply Pattern
    /// </summary>
    private bool IsAppliedPattern
    {
        get
        {
            // Chooses the day lookup in Page_Load and the close script in RefreshParentPage.
            // Together with OverTimeOption it decides whether IsValidTargets skips its check.
            return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsAppliedPattern"));
        }
    }


    /// <summary>
    /// To Specify the current SchedulePatternID
    /// </summary>
    private int SchedulePatternID
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "SchedulePatternID"));
        }
    }
    /// <summary>
    /// To Specify the current ApplyFromDate
    /// </summary>
    private DateTime ApplyFromDate
    {
        get 
        {
            // Read from the PatternStartDate key rather than a key named after the property, and
            // passed as PatternStartDate to both day lookups in Page_Load.
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "PatternStartDate"));
        }
    }

   /// <summary>
   /// To Specify the current ApplyFromDate End
   /// </summary>
    private DateTime dtPatternEndDate
    {
        get
        {
            // Sent to the DAL as the pattern end date only when days are loaded for an applied
            // pattern.
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "PatternEndDate"));
        }
    }

    /// <summary>
    /// To Specify the current CopiedStartDate
    /// </summary>
    private DateTime CopiedStartDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CopiedStartDate"));
        }
    }
    /// <summary>
    /// To Specify the current CopiedEndDate
    /// </summary>
    private DateTime CopiedEndDate
    {
        get
        {
            // Only the copy-pattern lookup uses this; Page_Load passes one day less than this
            // value, clamped to CopiedStartDate.
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CopiedEndDate"));
        }
    }

    /// <summary>
    /// To Specify the current EmployeeIdRef
    /// </summary>
    private decimal EmployeeIdRef
    {
        get
        {
            // Sent to the DAL only for an applied pattern.
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EmployeeIDRef"));
        }
    }
    /// <summary>
    /// To Specify the current CopiedFromEmployeeIdRef
    /// </summary>
    private decimal CopiedFromEmployeeIdRef
    {
        get
        {
            // Sent to the DAL only for a copied pattern.
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CopiedFromEmployeeIdRef"));
        }
    }

    /// <summary>
    /// To Specify the current dtOvertimeTarget
    /// </summary>
    private DataTable dtOvertimeTarget
    {
        get
        {
            // Holds every shift's overtime targets in session, so the rows outlive this popup and
            // any page in the same session can read them under this key. The value is null until
            // something is stored.
            if (Session["dtOvertimeTarget"] == null) { return null; }
            return (DataTable)Session["dtOvertimeTarget"];
        }
        set
        {
            Session["dtOvertimeTarget"] = value;
        }
    }

    /// <summary>
    /// To Specify the current AddTargetHoursGridMode
    /// </summary>
    private string AddTargetHoursGridMode
    {
        get
        {
            // Holds empty, add or edit. The add value marks that the row in edit was created by
            // btnAddDays_Click, which lets cancel remove that row and lets update set its
            // OvertimeTargetID to 0.
            return clsCheckDBNull.ToStr(ViewState["AddTargetHoursGridMode"]);
        }
        set
        {
            ViewState["AddTargetHoursGridMode"] = value;
        }
    }

    /// <summary>
    /// To Specify the current dtShiftWiseOverTimeTarget
    /// </summary>
    private DataTable dtShiftWiseOverTimeTarget
    {
        get
        {
            // Created lazily with the overtime columns, so assigning null, as
            // chkApplyAll_CheckedChanged does, makes the next read return a new empty table. The
            // table object itself sits in ViewState, so edits made through this property change
            // the stored table and travel with the page between postbacks.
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
    /// To Specify the current ShiftTime
    /// </summary>
    private string ShiftTime
    {
        get
        {
            // Copied into each row saved through UpdateTargetHourCategoryRecord.
            return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ShiftTime"));
        }
    }

    /// <summary>
    /// Used to cache a dtExpectedNormalCategory
    /// </summary>
    private DataTable dtExpectedNormalCategory
    {
        get 
        {
            // When the session has no table, each read builds a new empty table with the
            // normal-time columns and does not store it.
            if (Session["dtExpectedNormalCategory"] == null) 
            {
                return CreateNormalTimeTarble();
            }
            return (DataTable)Session["dtExpectedNormalCategory"];
        }
        set
        {
            Session["dtExpectedNormalCategory"] = value;
        }
    }
    #endregion

    #region Events
    /// <summary>
    /// Page load event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on the first render only; on later postbacks the grids and dropdown keep their
        // state through ViewState and the handlers below.
        if (!IsPostBack)
        {
            // GetHashCode on an enum value returns its underlying integer, so this compares the
            // numeric option from the query string.
            if (OverTimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
            {
                pnlOverTime.Visible = true;
                pnlNormalTime.Visible = false;
                clsSchedulePatternsEAL clsSchedPatternsEAL = new clsSchedulePatternsEAL();
                clsSchedulePatternsDAL clsSchedPatternsDAL = new clsSchedulePatternsDAL();
                DataSet dsDays = null;
                clsSchedPatternsEAL.ShiftScheduleIDref = ShiftScheduleID;
                clsSchedPatternsEAL.SchedulePatternID = SchedulePatternID;

                // An applied pattern takes its days from the pattern for the employee between the
                // start and end dates; otherwise days come from the employee the pattern was
                // copied from.
                if (IsAppliedPattern)
                {
                    clsSchedPatternsEAL.PatternStartDate = ApplyFromDate;
                    clsSchedPatternsEAL.EmployeeIDref = EmployeeIdRef;
                    clsSchedPatternsEAL.PatternEndDate = dtPatternEndDate;
                    dsDays = clsSchedPatternsDAL.GetEffectiveDaysByShiftScheduleID(clsSchedPatternsEAL);
                }
                else
                {
                    clsSchedPatternsEAL.CopiedFromEmployeeIdRef = CopiedFromEmployeeIdRef;
                    clsSchedPatternsEAL.CopiedStartDate = CopiedStartDate;
                    // The copied range ends the day before CopiedEndDate. If that falls before
                    // CopiedStartDate, for example when both dates are the same day, the end is
                    // clamped to the start so the range covers one day.
                    DateTime endDate = clsCheckDBNull.ToDateTime(CopiedEndDate).AddDays(-1);
                    if (endDate < CopiedStartDate)
                    {
                        endDate = CopiedStartDate;
                    }
                    clsSchedPatternsEAL.CopiedEndDate = endDate;
                    clsSchedPatternsEAL.PatternStartDate = ApplyFromDate;
                    dsDays = clsSchedPatternsDAL.GetEffectiveDaysAndShiftForCopyPattern(clsSchedPatternsEAL);
                }

                // The dropdown is filled only when the lookup returns rows. Item 0 is a
                // placeholder with value 0, which every day loop below skips and which the grid
                // filter treats as Day 0.
                if (dsDays != null && dsDays.Tables[0].Rows.Count > 0)
                {
                    ddlDayOfWeek.Items.Clear();
                    ddlDayOfWeek.DataSource = dsDays.Tables[0];
                    ddlDayOfWeek.DataValueField = "DayNo";
                    ddlDayOfWeek.DataTextField = "DayName";
                    ddlDayOfWeek.DataBind();
                    ddlDayOfWeek.Items.Insert(0, new ListItem("Select Day Of Week", "0"));
                }

                // Filtering a view leaves the session table's own rows untouched.
                DataView dv = new DataView(dtOvertimeTarget);
                if (dv.Count > 0)
                {
                    dv.RowFilter = "ShiftShceduleID=" + ShiftScheduleID.ToString();
                    // The working copy is detached from the session table, so grid edits stay
                    // local until a finish handler merges them back.
                    dtShiftWiseOverTimeTarget = dv.ToTable().Copy();
                    dtShiftWiseOverTimeTarget.AcceptChanges();

                    // When this shift already has rows, the first real day at index 1 is selected
                    // and only that day's rows are bound.
                    if (dv.Count > 0)
                    {
                        ddlDayOfWeek.ClearSelection();
                        ddlDayOfWeek.SelectedIndex = 1;
                        dv.RowFilter = "ShiftShceduleID=" + ShiftScheduleID.ToString() + " and Day=" + ddlDayOfWeek.SelectedValue;
                    }

                    if (dv.Count > 0)
                    {
                        gvAddTargetHours.DataSource = dv;
                        gvAddTargetHours.DataBind();
                    }
                    else
                    {
                        gvAddTargetHours.DataSource = null;
                        gvAddTargetHours.DataBind();
                    }
                }
                else
                {
                    gvAddTargetHours.DataSource = null;
                    gvAddTargetHours.DataBind();
                }
            }
            else
            {
                // Normal-time mode shows only the normal grid, filtered to this shift.
                pnlOverTime.Visible = false;
                pnlNormalTime.Visible = true;

                //Bind the grid 
                BindNormalTimeGrid(ShiftScheduleID.ToString());
            }
        }
    }
    #endregion

    #region Methods

    /// <summary>
    /// Method : CreateOvertimeTargetTableForSelectedShift, used to Create Overtime 
    ///          Target Table For Selected Shift
    /// </summary>
    /// <returns>DataTable</returns>
    private DataTable CreateOvertimeTargetTableForSelectedShift()
    {
        // Every column is added without a type, so values are stored as strings. The finish
        // handlers copy rows into dtOvertimeTarget by these same column names.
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

    /// <summary>
    /// method to enable/disable Add/Finish button
    /// </summary>
    /// <param name="isEnabled"></param>
    private void AddButtonEnableDisable(bool isEnabled)
    {
        // Add and finish are toggled together: handlers disable them while a row is in edit and
        // enable them again when the edit ends.
        btnAddDays.Enabled = isEnabled;
        btnFinishDayAdd.Enabled = isEnabled;
    }

    /// <summary>
    /// Method : UpdateTargetHourCategoryRecord, used to Update Target Hour Category Record
    /// </summary>
    /// <param name="RowID">int</param>
    /// <param name="rowIndex">int</param>
    private bool UpdateTargetHourCategoryRecord(int RowID, int rowIndex)
    {
        // Every path returns false, so gvAddTargetHours_RowUpdating always takes its re-enable
        // branch.
        bool isReturn = false;
        // RowID links a grid row to its working-table row: the grid's data key supplies it and the
        // row is found by it here.
        DataRow drTarget = dtShiftWiseOverTimeTarget.Select("RowID='" + RowID.ToString() + "'").FirstOrDefault();

        if (drTarget != null)
        {
            drTarget["ShiftShceduleID"] = ShiftScheduleID;
            // Day and DayName come from the dropdown item selected at save time, so the row is
            // filed under whichever day is showing.
            drTarget["Day"] = clsCheckDBNull.ToInt(ddlDayOfWeek.SelectedValue);
            drTarget["DayName"] = ddlDayOfWeek.SelectedItem.Text;
            // The time text goes through ConvertToTime24 before it is stored. IsValidHoursPerDay
            // later splits the stored value on a colon into hours and minutes.
            drTarget["TargetHours"] = clsCommon.ConvertToTime24((((TextBox)gvAddTargetHours.Rows[rowIndex].FindControl("txtTargetHours"))).Text);
            drTarget["TimeCategoryIDref"] = clsCheckDBNull.ToDecimal(((DropDownList)gvAddTargetHours.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedValue);
            drTarget["TimeCategoryCode"] = clsCheckDBNull.ToStr(((DropDownList)gvAddTargetHours.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedItem.Text);
            drTarget["ShiftTime"] = ShiftTime;
            if (AddTargetHoursGridMode == "add")
            {
                drTarget["OvertimeTargetID"] = 0;
            }
            // Accepting at once keeps every working row Unchanged, which RemoveAllEmptyRows relies
            // on.
            dtShiftWiseOverTimeTarget.AcceptChanges();

            // Leaves edit mode and rebinds so the saved row appears read-only; the caller enables
            // the buttons again.
            AddTargetHoursGridMode = string.Empty;
            gvAddTargetHours.EditIndex = -1;
            
            //Bind
            BindTargetHoursGrid();
        }

        return isReturn;
    }

    /// <summary>
    /// Remove the empty datarow
    /// </summary>
    private void RemoveAllEmptyRows()
    {
        // A row counts as empty when it has no TargetHours or no category. That is the state
        // btnAddDays_Click creates, so new rows that were never updated are removed here.
        for (int i = 0; i < dtShiftWiseOverTimeTarget.Rows.Count; i++)
        {
            if (clsCheckDBNull.ToStr(dtShiftWiseOverTimeTarget.Rows[i]["TargetHours"]) =="" || clsCheckDBNull.ToDecimal(dtShiftWiseOverTimeTarget.Rows[i]["TimeCategoryIDref"]) == 0)
            {
                // On an Unchanged row, Delete only marks it and leaves it in Rows until
                // AcceptChanges, so the index loop does not skip the next row.
                dtShiftWiseOverTimeTarget.Rows[i].Delete();
            }
        }

        //accept changes
        dtShiftWiseOverTimeTarget.AcceptChanges();

        //Enable add/finish button
        AddButtonEnableDisable(true);
    }
    /// <summary>
    /// Method : BindTargetHoursGrid, used to Bind all the Target Hours Grid
    /// </summary>
    private void BindTargetHoursGrid()
    {
        // Clearing first leaves the grid empty when the working table has no rows. CellSpacing is
        // then 0 and becomes 1 only when rows are bound.
        gvAddTargetHours.DataSource = null;
        gvAddTargetHours.DataBind();
        gvAddTargetHours.CellSpacing = 0;

        if (dtShiftWiseOverTimeTarget != null && dtShiftWiseOverTimeTarget.Rows.Count > 0)
        {
            DataTable dtTemp = dtShiftWiseOverTimeTarget;
            // Shows the selected day plus Day 0 rows, which are rows added while the placeholder
            // was selected. Example: with day value 2 selected, rows with Day 2 and rows with Day
            // 0 are listed.
            DataRow[] drTarget = dtTemp.Select("Day = " + clsCheckDBNull.ToInt(ddlDayOfWeek.SelectedValue) + " or Day=0");
            DataTable dt = CreateOvertimeTargetTableForSelectedShift();
            if (drTarget.Length > 0)
            {
                // CopyToDataTable throws on an empty array, hence the empty-layout default. The
                // copy keeps table order, which the edit index set in btnAddDays_Click depends on.
                dt = drTarget.CopyToDataTable();
            }
            gvAddTargetHours.DataSource = dt;
            gvAddTargetHours.DataBind();

            gvAddTargetHours.CellSpacing = 1;
        }
    }

    /// <summary>
    /// Method : CancelGridEditRows, used to Cancel Grid Edit Rows
    /// </summary>
    private void CancelGridEditRows()
    {
        //Cancel the row changes
        gvAddTargetHours.EditIndex = -1;

        // Only resets state; each caller rebinds with BindTargetHoursGrid afterwards.
        AddTargetHoursGridMode = "";
        AddButtonEnableDisable(true);
    }

    /// <summary>
    /// Method : IsValidTargets, used to Check weather valid Targets
    /// </summary>
    /// <returns>bool</returns>
    private bool IsValidTargets()
    {
        bool isReturn = true;
        // The check is skipped only when the option is not target hours and the pattern is
        // applied; in every other case each real day needs at least two rows.
        if (OverTimeOption != clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode() && IsAppliedPattern)
        {
            isReturn = true;
        }
        else
        {
            foreach (ListItem drpday in ddlDayOfWeek.Items)
            {
                if (drpday.Value != "0")
                {
                    // Counts rows per day across the whole working table, and the first day with
                    // fewer than two rows stops the loop and sets the message. Example: a single
                    // row for one day fails even if every other day has three.
                    if (dtShiftWiseOverTimeTarget.Select("Day = " + drpday.Value).Length < 2)
                    {
                        lblErrorMessage.Text = "Each day must have atleast two overtime target entry.";
                        isReturn = false;
                        break;
                    }
                }
            }
        }
        return isReturn;
    }

    /// <summary>
    /// Method : IsValidHoursPerDay, used to Check weather valid Hours Per Day
    /// </summary>
    /// <returns>bool</returns>
    private bool IsValidHoursPerDay()
    {
        bool isReturn = true;
        foreach (ListItem drpday in ddlDayOfWeek.Items)
        {
            if (drpday.Value != "0")
            {
                int dayTotTargetHour = 0;
                string[] timeValue = null;
                // Each real day's TargetHours values are summed in minutes.
                DataRow[] drs = dtShiftWiseOverTimeTarget.Select("Day = " + drpday.Value);
                foreach (DataRow dr in drs)
                {
                    timeValue = dr["TargetHours"].ToString().Split(':');
                    if (timeValue.Length > 0)
                    {
                        // An HH:mm value adds hours times 60 plus minutes.
                        dayTotTargetHour += clsCheckDBNull.ToInt(timeValue[0]) * 60 + clsCheckDBNull.ToInt(timeValue[1]);
                    }
                    else
                    {
                        lblErrorMessage.Text = "Each day must have target entry for 24 hours.";
                        isReturn = false;
                        break;
                    }
                }
                // The total only has to reach 1440 minutes, a full 24 hours, so days above that
                // pass. Example: 08:00 and 16:00 give 480 + 960 = 1440 and pass, while 08:00 and
                // 15:30 give 1410 and fail.
                if (dayTotTargetHour < 1440)
                {
                    lblErrorMessage.Text = "Each day must have target entry for 24 hours.";
                    isReturn = false;
                    break;
                }
            }
        }
        return isReturn;
    }

    /// <summary>
    /// Function used to Refresh the Parent Pages
    /// </summary>
    private void RefreshParentPage()
    {
        // The parent function chosen depends on IsAppliedPattern, not on which panel is shown.
        // Both branches register under the same key, and setTimeout delays the parent's close call
        // by 500 ms.
        if (IsAppliedPattern)
        {
            ClientScript.RegisterStartupScript(this.GetType(), "RefreshParent", "setTimeout('window.parent.CloseOverTimePopUp();', 500);", true);
        }
        else
        {
            ClientScript.RegisterStartupScript(this.GetType(), "RefreshParent", "setTimeout('window.parent.CloseNormalTimePopUp();', 500);", true);
        }
    }

    /// <summary>
    /// Method : BindNormalTimeGrid, used to Bind Expexted Normal Time Grid
    /// </summary>
    private void BindNormalTimeGrid(string ShiftScheduleID)
    {
        // A copy is filtered so the session table's DefaultView filter is left untouched;
        // ShiftScheduleID is matched as a quoted string.
        if (dtExpectedNormalCategory != null && dtExpectedNormalCategory.Rows.Count > 0)
        {
            DataTable dtLocal = dtExpectedNormalCategory.Copy();
            DataView dv = dtLocal.DefaultView;
            dv.RowFilter = "ShiftScheduleID='" + ShiftScheduleID + "'";

            // If the table has rows but none match this shift, the grid is not rebound and keeps
            // what it showed before.
            if (dv != null && dv.Count > 0)
            {
                gvTargetHourCategoryNormalEdit.DataSource = dv;
                gvTargetHourCategoryNormalEdit.DataBind();
            }
            // DataBind has already read the view, so disposing the view and the copy afterwards
            // does not clear the grid.
            dv.Dispose();
            dtLocal.Dispose();
        }
        else
        {
            gvTargetHourCategoryNormalEdit.DataSource = null;
            gvTargetHourCategoryNormalEdit.DataBind();
        }
    }

    /// <summary>
    /// Used to Create Normal Time Target Table For Selected Shift
    /// </summary>
    private DataTable CreateNormalTimeTarble()
    {
        // The columns are untyped strings and carry the names read by the normal-time grid
        // handlers.
        DataTable dt = new DataTable();
        dt.Columns.Add("ShiftScheduleID");
        dt.Columns.Add("TargetHours");
        dt.Columns.Add("TimeCategoryID");
        dt.Columns.Add("TimeCategoryCode");
        dt.Columns.Add("ShiftTime");

        return dt.Copy();
    }
    #endregion

    #region Control Events
    /// <summary>
    /// This is used to generate the empty row when clicking on add day button
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    protected void btnAddDays_Click(object sender, EventArgs e)
    {

        // Appends a blank row for the selected day to the working table and opens that row in the
        // grid for editing.
        int RowID = 0;

        //Assing a row for a new Shift
        DataRow drTarget = dtShiftWiseOverTimeTarget.NewRow();

        // A new RowID is one more than the highest RowID already in the table.
        RowID = dtShiftWiseOverTimeTarget.AsEnumerable().Select(r => clsCheckDBNull.ToInt(r["RowID"])).DefaultIfEmpty(0).Max() + 1;
        if (dtShiftWiseOverTimeTarget.Select("RowID=" + RowID.ToString()).Length > 0)
            RowID = RowID + 1;

        //Assign default values
        drTarget["RowID"] = RowID;
        // A blank TargetHours and category 0 make this row count as empty to RemoveAllEmptyRows,
        // so the row is dropped if the user leaves it without updating.
        drTarget["ShiftShceduleID"] = ShiftScheduleID;
        drTarget["OvertimeTargetID"] = 0;
        drTarget["TargetHours"] = "";
        drTarget["DayName"] = "";
        // Takes the selected day. With the placeholder selected this is 0, and BindTargetHoursGrid
        // lists such rows under every day.
        drTarget["Day"] = clsCheckDBNull.ToInt(ddlDayOfWeek.SelectedValue);
        drTarget["TimeCategoryIDref"] = 0;
        drTarget["TimeCategoryCode"] = "";
        drTarget["ShiftTime"] = "";

        dtShiftWiseOverTimeTarget.Rows.Add(drTarget);

        //Update changes
        dtShiftWiseOverTimeTarget.AcceptChanges();

        //set the mode to edit
        AddTargetHoursGridMode = "add";

        //disabled the add/finish button while edit occurs
        AddButtonEnableDisable(false);

        //Show the grid in edit mode
        gvAddTargetHours.EditIndex = gvAddTargetHours.Rows.Count;
        // EditIndex is the number of rows shown before the add. That is the new row's position,
        // because the bind lists matching rows in table order and the new row was added last.
        // Example: with two rows shown, EditIndex 2 opens the third.
        BindTargetHoursGrid();
    }
    /// <summary>
    /// Finish Button Event Handler
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    protected void btnFinishDayAdd_OnClick(object sender, EventArgs e)
    {
        // Merges only when both checks pass; a failing check has already set lblErrorMessage.
        // Unlike btnFinishDayAdd_Click, this handler does not close the popup.
        if (IsValidTargets() && IsValidHoursPerDay())
        {
            if (dtOvertimeTarget != null && dtOvertimeTarget.Rows.Count > 0)
            {
                // This shift's stored rows are replaced, not merged.
                if (dtOvertimeTarget.Select("ShiftShceduleID=" + ShiftScheduleID.ToString()).Length > 0)
                {
                    // The loop runs over the array from Select, not over Rows, so deleting does
                    // not disturb the iteration. Deleted rows stay in Rows marked Deleted.
                    foreach (DataRow dr in dtOvertimeTarget.Select("ShiftShceduleID=" + ShiftScheduleID.ToString()))
                    {
                        dr.Delete();
                    }

                    foreach (DataRow drShiftWise in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow drTarget = dtOvertimeTarget.NewRow();
                        // Rows.Count still includes rows marked Deleted, so numbering continues
                        // past them. Example: with five stored rows, three of them this shift's
                        // and now deleted, the first new row gets RowID 6.
                        drTarget["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        drTarget["ShiftShceduleID"] = drShiftWise["ShiftShceduleID"];
                        drTarget["OvertimeTargetID"] = drShiftWise["OvertimeTargetID"];
                        drTarget["TargetHours"] = drShiftWise["TargetHours"];
                        drTarget["DayName"] = drShiftWise["DayName"];
                        drTarget["Day"] = drShiftWise["Day"];
                        drTarget["TimeCategoryIDref"] = drShiftWise["TimeCategoryIDref"];
                        drTarget["TimeCategoryCode"] = drShiftWise["TimeCategoryCode"];
                        drTarget["ShiftTime"] = drShiftWise["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(drTarget);

                        // This accepts the working table; the session table's deleted and added
                        // rows stay pending.
                        dtShiftWiseOverTimeTarget.AcceptChanges();
                    }
                }
                else
                {
                    // When this shift has no stored rows yet, the working rows are appended after
                    // the other shifts' rows.
                    foreach (DataRow drShiftWise in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow drTarget = dtOvertimeTarget.NewRow();
                        drTarget["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        drTarget["ShiftShceduleID"] = drShiftWise["ShiftShceduleID"];
                        drTarget["OvertimeTargetID"] = drShiftWise["OvertimeTargetID"];
                        drTarget["TargetHours"] = drShiftWise["TargetHours"];
                        drTarget["DayName"] = drShiftWise["DayName"];
                        drTarget["Day"] = drShiftWise["Day"];
                        drTarget["TimeCategoryIDref"] = drShiftWise["TimeCategoryIDref"];
                        drTarget["TimeCategoryCode"] = drShiftWise["TimeCategoryCode"];
                        drTarget["ShiftTime"] = drShiftWise["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(drTarget);

                        dtOvertimeTarget.AcceptChanges();
                    }
                }                    
            }
            else
            {
                // With no stored rows, the session receives a plain copy of the working table,
                // RowIDs included.
                dtOvertimeTarget = dtShiftWiseOverTimeTarget.Copy();
                dtOvertimeTarget.AcceptChanges();
            }            
        }
    }

    /// <summary>
    /// Event : RowDataBound, to Bind Grid View Add Target Hours Grid
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewRowEventArgs</param>
    protected void gvAddTargetHours_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Edit controls exist only on the row in edit, so setup runs only for the Edit and
        // Alternate|Edit states.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) ||
                        e.Row.RowState == (DataControlRowState.Edit))
            {
                DropDownList drpTimeCategory = (DropDownList)(e.Row.FindControl("drpTimeCategory"));
                DataRowView drv = (DataRowView)(e.Row.DataItem);
                TextBox txtTargetHours = (TextBox)e.Row.FindControl("txtTargetHours");
                txtTargetHours.Focus();
                // Stored hours are reformatted for display by the system settings before editing.
                txtTargetHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drv["TargetHours"]), true, false);
                AjaxControlToolkit.MaskedEditExtender meeTargetHours = (AjaxControlToolkit.MaskedEditExtender)e.Row.FindControl("meeTargetHours");
                clsCommon.SetHourMasking(meeTargetHours, null, false);
                if (drpTimeCategory != null)
                {
                    clsCommon.FillTimeCategoryDropdown(drpTimeCategory, "Select Category", "", true);
                    // The 0 default from btnAddDays_Click leaves the prompt item selected. Column
                    // lookup falls back to a case-insensitive match, so TimeCategoryIdRef finds
                    // TimeCategoryIDref.
                    if (clsCheckDBNull.ToStr(drv["TimeCategoryIdRef"]) != "0")
                        drpTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drv["TimeCategoryIdRef"]);
                }
            }
        }
    }

    /// <summary>
    /// Event : RowEditing, to Target Hours Grid View on Row Editing
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewEditEventArgs</param>
    protected void gvAddTargetHours_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // CancelGridEditRows below resets this mode to empty, so the handler ends with an empty
        // mode. It also enables the buttons, which the next step disables again.
        AddTargetHoursGridMode = "edit";

        //Remove temp rows
        RemoveAllEmptyRows();

        CancelGridEditRows();        

        //Disable add & finish buttons 
        AddButtonEnableDisable(false);

        //Bind the new row
        gvAddTargetHours.EditIndex = e.NewEditIndex;
        // Binds with the chosen row in edit after the blank rows have been removed.
        BindTargetHoursGrid();
    }

    /// <summary>
    /// Event : RowUpdating, to Target Hours Grid View on Row Updating
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewUpdateEventArgs</param>
    protected void gvAddTargetHours_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Failed page validators leave the row in edit.
        if (!Page.IsValid) { return; }

        // The grid's data key links the edited row to its working-table row.
        int RowID = Convert.ToInt32(gvAddTargetHours.DataKeys[e.RowIndex]["RowID"]);

        //Save the row
        bool arg = UpdateTargetHourCategoryRecord(RowID, e.RowIndex);

        //Holds the commit status
        if (arg)
        {
            e.Cancel = true;
        }
        else
        {
            // Enables add and finish again once the row is saved.
            AddButtonEnableDisable(true);
        }
    }

    /// <summary>
    /// Event : RowCancelingEdit, to  Target Hours Grid View on Row CancelingEdit
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewCancelEditEventArgs</param>
    protected void gvAddTargetHours_RowCancelEditing(object sender, GridViewCancelEditEventArgs e)
    {
        // Only a row created by btnAddDays_Click is removed on cancel. Cancelling the edit of an
        // existing row leaves it in place unless RemoveAllEmptyRows treats it as empty.
        if (AddTargetHoursGridMode == "add")
        {
            // Rows.Remove drops the row at once instead of marking it Deleted.
            foreach (DataRow r in dtShiftWiseOverTimeTarget.Select("RowID='" + gvAddTargetHours.DataKeys[e.RowIndex]["RowID"].ToString() + "'"))
            {
                dtShiftWiseOverTimeTarget.Rows.Remove(r);
            }
            dtShiftWiseOverTimeTarget.AcceptChanges();
        }

        //Remove temp rows
        RemoveAllEmptyRows();
        CancelGridEditRows();
        AddButtonEnableDisable(true);
        
        //Bind the new row
        gvAddTargetHours.EditIndex = -1;
        // Rebinding with no edit row shows the day's rows read-only.
        BindTargetHoursGrid();
    }

    /// <summary>
    /// Event : RowDeleting
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewDeleteEventArgs</param>
    protected void gvAddTargetHours_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Deleting also ends any add or edit in progress.
        AddTargetHoursGridMode = string.Empty;
        AddButtonEnableDisable(true);

        string RowID = gvAddTargetHours.DataKeys[e.RowIndex]["RowID"].ToString();
        // RowID is matched as a quoted string.
        DataRow[] dr = dtShiftWiseOverTimeTarget.Select("RowID='" + RowID + "'");

        foreach (DataRow r in dr.AsEnumerable())
        {
            // The row is removed outright, and the next finish replaces all of this shift's stored
            // rows, so the row is gone from session after that finish.
            dtShiftWiseOverTimeTarget.Rows.Remove(r);
        }
        dtShiftWiseOverTimeTarget.AcceptChanges();

        //Remove temp rows
        RemoveAllEmptyRows();
        CancelGridEditRows();
        BindTargetHoursGrid();
    }

    /// <summary>
    /// Event : RowDataBound, to Bind Grid View on Target Hour Category Normal Edit
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewRowEventArgs</param>
    protected void gvTargetHourCategoryNormalEdit_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // As in the overtime grid, setup runs only on the row in edit.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) ||
                        e.Row.RowState == (DataControlRowState.Edit))
            {
                DropDownList drpTimeCategory = (DropDownList)(e.Row.FindControl("drpTimeCategory"));
                DataRowView drv = (DataRowView)(e.Row.DataItem);
                // This grid's hours box is txtNormalHours, while the masking extender has the same
                // ID as in the overtime grid.
                TextBox txtTargetHours = (TextBox)e.Row.FindControl("txtNormalHours");
                txtTargetHours.Focus();
                txtTargetHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drv["TargetHours"]), true, false);
                AjaxControlToolkit.MaskedEditExtender meeTargetHours = (AjaxControlToolkit.MaskedEditExtender)e.Row.FindControl("meeTargetHours");
                clsCommon.SetHourMasking(meeTargetHours, null, false);
                if (drpTimeCategory != null)
                {
                    clsCommon.FillTimeCategoryDropdown(drpTimeCategory, "Select Category", "", true);
                    // Reads TimeCategoryId, the normal-time column name.
                    if (clsCheckDBNull.ToStr(drv["TimeCategoryId"]) != "0")
                        drpTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drv["TimeCategoryId"]);
                }
            }
        }
    }

    /// <summary>
    /// Event : RowEditing, to  Target Hour Category Normal Edit on RowEditing
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewEditEventArgs</param>
    protected void gvTargetHourCategoryNormalEdit_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Finish is disabled while a row is in edit, and update or cancel enables it again.
        gvTargetHourCategoryNormalEdit.EditIndex = e.NewEditIndex;
        // Rebinds with the shift key of the row being edited, not with the ShiftScheduleID
        // property.
        BindNormalTimeGrid(clsCheckDBNull.ToStr(gvTargetHourCategoryNormalEdit.DataKeys[e.NewEditIndex]["ShiftScheduleID"]));
        btnFinishNormalTimeEdit.Enabled = false;
    }

    /// <summary>
    /// Event : RowUpdating, to Target Hour Category Normal Edit on RowUpdating
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewUpdateEventArgs </param>
    protected void gvTargetHourCategoryNormalEdit_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Invalid input leaves the row in edit and finish disabled.
        if (!Page.IsValid) { return; }
        
            // Only the first session row whose ShiftScheduleID matches the edited row's key is
            // updated.
            DataRow drNormalTime = dtExpectedNormalCategory.Select("ShiftScheduleID='" + clsCheckDBNull.ToStr(gvTargetHourCategoryNormalEdit.DataKeys[e.RowIndex]["ShiftScheduleID"]) + "'").FirstOrDefault();
            if (drNormalTime != null)
            {
                // Stores the text as typed, without the ConvertToTime24 step that the overtime
                // grid applies.
                drNormalTime["TargetHours"] = ((TextBox)(gvTargetHourCategoryNormalEdit.Rows[e.RowIndex].FindControl("txtNormalHours"))).Text;
                drNormalTime["TimeCategoryID"] = ((DropDownList)(gvTargetHourCategoryNormalEdit.Rows[e.RowIndex].FindControl("drpTimeCategory"))).SelectedValue;
                drNormalTime["TimeCategoryCode"] = ((DropDownList)(gvTargetHourCategoryNormalEdit.Rows[e.RowIndex].FindControl("drpTimeCategory"))).SelectedItem.Text;
                // The row belongs to the session table, so the change persists in session.
                dtExpectedNormalCategory.AcceptChanges();

                gvTargetHourCategoryNormalEdit.EditIndex = -1;
                BindNormalTimeGrid(clsCheckDBNull.ToStr(gvTargetHourCategoryNormalEdit.DataKeys[e.RowIndex]["ShiftScheduleID"]));
            }            
          
        // Finish is enabled again even when no row matched.
        btnFinishNormalTimeEdit.Enabled = true;
    }

    /// <summary>
    /// Event : RowCancelingEdit , to Target Hour Category Normal Edit on RowCancelingEdit
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">GridViewCancelEditEventArgs </param>
    protected void gvTargetHourCategoryNormalEdit_RowCancelEditing(object sender, GridViewCancelEditEventArgs e)
    {
        // Leaves edit without saving and rebinds the same shift's rows.
        gvTargetHourCategoryNormalEdit.EditIndex = -1;
        BindNormalTimeGrid(clsCheckDBNull.ToStr(gvTargetHourCategoryNormalEdit.DataKeys[e.RowIndex]["ShiftScheduleID"]));
        btnFinishNormalTimeEdit.Enabled = true;
    }

    /// <summary>
    /// Event : SelectedIndexChanged, to DayOfWeek Selected changed 
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    protected void ddlDayOfWeek_SelectedIndexChanged(object sender, EventArgs e)
    {
        //Remove temp rows
        RemoveAllEmptyRows();
        // Blank rows left by an unfinished add are dropped and edit ends before the grid shows the
        // new day.
        CancelGridEditRows();
        BindTargetHoursGrid();
        AddButtonEnableDisable(true);
    }

    /// <summary>
    /// Event : CheckedChanged, to ApplyAll  checkbox changed 
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs</param>
    protected void chkApplyAll_CheckedChanged(object sender, EventArgs e)
    {
        // Only checking the box acts; unchecking leaves the rows as they are.
        if (chkApplyAll.Checked == true)
        {
            int RowID = 0;

            // The first real day, dropdown index 1, serves as the template.
            DataRow[] drTemplate = dtShiftWiseOverTimeTarget.Select("Day = " + ddlDayOfWeek.Items[1].Value);//First day of the drop down is taken as template
            DataTable dt = CreateOvertimeTargetTableForSelectedShift();
            if (drTemplate.Length > 0)
            {
                // CopyToDataTable makes a detached copy, so the template survives the working
                // table being cleared below.
                dt = drTemplate.CopyToDataTable();
            }
            if (dt.Rows.Count == 0)
            {
                // Nothing changes when the template day has no rows.
                lblWeekEntryMsg.Text = "No overtime targets are assigned to " + ddlDayOfWeek.Items[1].Text + ".";
                return;
            }
            // Setting null makes the next read create an empty table. Every day, the template day
            // included, is then rebuilt from the template, and earlier rows of other days are
            // discarded.
            dtShiftWiseOverTimeTarget = null;

            foreach (ListItem drpDay in ddlDayOfWeek.Items)
            {
                if (drpDay.Value != "0")
                {
                    foreach (DataRow drTemplateRow in dt.Rows)
                    {
                        //Assing a row for a new Shift
                        DataRow drTarget = dtShiftWiseOverTimeTarget.NewRow();
                        // The table is rebuilt with no deletions, so Rows.Count + 1 numbers the
                        // rows 1, 2, 3 in order. Example: two template rows over seven days give
                        // fourteen rows with RowIDs 1 to 14.
                        RowID = dtShiftWiseOverTimeTarget.Rows.Count + 1;
                        if (dtShiftWiseOverTimeTarget.Select("RowID=" + RowID.ToString()).Length > 0)
                            RowID = RowID + 1;

                        //Assign default values
                        drTarget["RowID"] = RowID;
                        drTarget["ShiftShceduleID"] = drTemplateRow["ShiftShceduleID"];
                        // The copies are new targets, so OvertimeTargetID is 0.
                        drTarget["OvertimeTargetID"] = 0;
                        drTarget["TargetHours"] = drTemplateRow["TargetHours"];
                        drTarget["DayName"] = drpDay.Text;
                        // Day and DayName come from the dropdown item, so each copy is filed under
                        // its own day.
                        drTarget["Day"] = drpDay.Value;
                        drTarget["TimeCategoryIDref"] = drTemplateRow["TimeCategoryIDref"];
                        drTarget["TimeCategoryCode"] = drTemplateRow["TimeCategoryCode"];
                        drTarget["ShiftTime"] = drTemplateRow["ShiftTime"];
                        dtShiftWiseOverTimeTarget.Rows.Add(drTarget);

                        dtShiftWiseOverTimeTarget.AcceptChanges();
                        clsCommon.DisposeOf(drTarget);
                    }
                }
            }
            dtShiftWiseOverTimeTarget.AcceptChanges();
            BindTargetHoursGrid();
        }
    }

    /// <summary>
    /// Event : FinishButton_Click, used to check weather the button click is valid 
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs </param>
    protected void btnFinishDayAdd_Click(object sender, EventArgs e)
    {
        // Runs the same validation and merge as btnFinishDayAdd_OnClick and then closes the popup.
        // If validation fails nothing closes, and lblErrorMessage shows why.
        if (IsValidTargets() && IsValidHoursPerDay())
        {
            if (dtOvertimeTarget != null && dtOvertimeTarget.Rows.Count > 0)
            {
                if (dtOvertimeTarget.Select("ShiftShceduleID=" + ShiftScheduleID.ToString()).Length > 0)
                {
                    foreach (DataRow dr in dtOvertimeTarget.Select("ShiftShceduleID=" + ShiftScheduleID.ToString()))
                    {
                        dr.Delete();
                    }

                    foreach (DataRow drShiftWise in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow drTarget = dtOvertimeTarget.NewRow();
                        drTarget["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        drTarget["ShiftShceduleID"] = drShiftWise["ShiftShceduleID"];
                        drTarget["OvertimeTargetID"] = drShiftWise["OvertimeTargetID"];
                        drTarget["TargetHours"] = drShiftWise["TargetHours"];
                        drTarget["DayName"] = drShiftWise["DayName"];
                        drTarget["Day"] = drShiftWise["Day"];
                        drTarget["TimeCategoryIDref"] = drShiftWise["TimeCategoryIDref"];
                        drTarget["TimeCategoryCode"] = drShiftWise["TimeCategoryCode"];
                        drTarget["ShiftTime"] = drShiftWise["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(drTarget);

                        dtShiftWiseOverTimeTarget.AcceptChanges();
                    }
                }
                else
                {
                    foreach (DataRow drShiftWise in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow drTarget = dtOvertimeTarget.NewRow();
                        drTarget["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        drTarget["ShiftShceduleID"] = drShiftWise["ShiftShceduleID"];
                        drTarget["OvertimeTargetID"] = drShiftWise["OvertimeTargetID"];
                        drTarget["TargetHours"] = drShiftWise["TargetHours"];
                        drTarget["DayName"] = drShiftWise["DayName"];
                        drTarget["Day"] = drShiftWise["Day"];
                        drTarget["TimeCategoryIDref"] = drShiftWise["TimeCategoryIDref"];
                        drTarget["TimeCategoryCode"] = drShiftWise["TimeCategoryCode"];
                        drTarget["ShiftTime"] = drShiftWise["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(drTarget);

                        dtOvertimeTarget.AcceptChanges();
                    }
                }                    
            }
            else
            {
                dtOvertimeTarget = dtShiftWiseOverTimeTarget.Copy();
                dtOvertimeTarget.AcceptChanges();
            }

            // Reached on every valid finish, whichever branch merged the rows.
            RefreshParentPage();
        }
    }
    /// <summary>
    /// Event : Finish Button Click event used to check the valid the button click event
    /// </summary>
    /// <param name="sender">Object</param>
    /// <param name="e">EventArgs </param>
    protected void btnFinishNormalTimeEdit_Click(object sender, EventArgs e)
    {
        // Each grid row needs a nonzero TimeCategoryID data key. The first row without one shows a
        // message and stops, so the popup stays open.
        foreach (GridViewRow dr in gvTargetHourCategoryNormalEdit.Rows)
        {
            if (clsCheckDBNull.ToInt(gvTargetHourCategoryNormalEdit.DataKeys[dr.RowIndex]["TimeCategoryID"]) == 0)
            {
                lblNormalTime.Text = "Please select category";
                return;
            }
        }

        // An empty grid passes straight to the close script.
        RefreshParentPage();
    }
    #endregion
}
