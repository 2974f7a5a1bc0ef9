/*
 * Edits per-day overtime targets or normal-time targets for one shift schedule in a popup, with
 * the mode picked by the OverTimeOption value inside the Data query string. In overtime mode the
 * first load fills the weekday dropdown from a data-layer dataset, copies this shift's rows from a
 * session table into a ViewState working table, and shows the first weekday. Grid handlers add,
 * edit and delete working rows by their RowID and rebind through BindTargetHoursGrid, which
 * filters on the selected day. Finishing checks that each listed weekday has at least two rows
 * adding up to 24 hours, then replaces this shift's session rows with the working rows.
 * Normal-time mode edits a second session table in place and only checks that every row has a
 * category before the parent is asked to close the popup.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using TAClientCommon;
using DAL;
using EAL;
using AjaxControlToolkit;

public partial class Admin_NormalTimeOverTimePopUpForEmployee : AdminBaseClass, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// All setup happens on the first request only; later postbacks rely on the ViewState working
    /// table, the dropdown's posted state and the grid's view state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {            
            // Only the hours-per-day option shows the overtime panel; any other option value shows
            // the normal-time panel.
            if (OverTimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
            {
                pnlOverTime.Visible = true;
                pnlNormalTime.Visible = false;

                // The entity object carries the inputs for the data-layer query, and the two
                // branches below fill different fields on it.
                var oEAL = new clsSchedulePatternsEAL();
                var oDAL = new clsSchedulePatternsDAL();

                System.Data.DataSet oDS = null;
                oEAL.ShiftScheduleIDref = ShiftScheduleID;
                oEAL.SchedulePatternID = SchedulePatternID;

                // An applied pattern takes its days from the employee's own pattern date range,
                // while any other pattern takes them from the pattern copied from another
                // employee.
                if (IsAppliedPattern)
                {
                    oEAL.PatternStartDate = ApplyFromDate;
                    oEAL.EmployeeIDref = EmployeeIdRef;
                    oEAL.PatternEndDate = dtPatternEndDate;
                    oDS = oDAL.GetEffectiveDaysByShiftScheduleID(oEAL);
                }
                else
                {
                    oEAL.CopiedFromEmployeeIdRef = CopiedFromEmployeeIdRef;
                    oEAL.CopiedStartDate = CopiedStartDate;
                    // The copied range ends the day before CopiedEndDate; it is clamped so the end
                    // is never earlier than the start, which covers a one-day copy.
                    var copiedEndDate = clsCheckDBNull.ToDateTime(CopiedEndDate).AddDays(-1);
                    if (copiedEndDate < CopiedStartDate)
                    {
                        copiedEndDate = CopiedStartDate;
                    }
                    oEAL.CopiedEndDate = copiedEndDate;
                    oEAL.PatternStartDate = ApplyFromDate;

                    oDS = oDAL.GetEffectiveDaysAndShiftForCopyPattern(oEAL);
                }

                // Only Tables[0] is read; the dropdown keeps its markup items when the result is
                // empty.
                if (oDS != null && oDS.Tables[0].Rows.Count > 0)
                {
                    // Items are cleared before binding so the markup items do not mix with the
                    // dataset days, and the placeholder with value "0" goes in after DataBind so
                    // it stays first; the validation loops and apply-all skip it by that value.
                    ddlDayOfWeek.Items.Clear();
                    ddlDayOfWeek.DataSource = oDS.Tables[0];
                    ddlDayOfWeek.DataValueField = "DayNo";
                    ddlDayOfWeek.DataTextField = "DayName";
                    ddlDayOfWeek.DataBind();
                    ddlDayOfWeek.Items.Insert(0, new ListItem("Select Day Of Week", "0"));
                }

                // Filtering a view on the session table gives this shift's rows to the ViewState
                // working copy, so edits here do not touch the session table until Finish.
                var dv = new DataView(dtOvertimeTarget);
                // This first check is made before any filter, so it only tests whether the session
                // table holds rows for any shift; when it is empty the working table is left unset
                // and its getter builds an empty one on first use.
                if (dv.Count > 0)
                {
                    dv.RowFilter = "ShiftShceduleID=" + ShiftScheduleID.ToString();
                    dtShiftWiseOverTimeTarget = dv.ToTable().Copy();
                    // Accepting changes leaves the rows Unchanged, so a later Delete marks them as
                    // deleted instead of removing them at once, which the forward loop in
                    // RemoveAllEmptyRows relies on.
                    dtShiftWiseOverTimeTarget.AcceptChanges();
                    if (dv.Count > 0)
                    {
                        ddlDayOfWeek.ClearSelection();
                        // Index 1 skips the placeholder and shows the first weekday's targets on
                        // first load; this assumes the dropdown was filled above.
                        ddlDayOfWeek.SelectedIndex = 1;
                        // The filter is narrowed to this shift and the first weekday, so the grid
                        // opens showing only that day's targets.
                        dv.RowFilter = "ShiftShceduleID=" + ShiftScheduleID.ToString() + " and Day=" + ddlDayOfWeek.SelectedValue;
                    }
                    if (dv.Count > 0)
                    {
                        // Binding the view directly skips BindTargetHoursGrid, so rows with Day 0
                        // are not shown on first load even though later rebinds include them.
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
                pnlOverTime.Visible = false;
                pnlNormalTime.Visible = true;
                // The shift ID is passed as a string because the normal-time filter compares it as
                // quoted text.
                BindNormalTimeGrid(ShiftScheduleID.ToString());
            }
        }
    }

    #region Overtime Targets

    /// <summary>
    /// This property and the others that read the Data parameter pull one named value through
    /// clsQueryString and convert it with clsCheckDBNull; nothing is cached, so each access parses
    /// the query string again.
    /// </summary>
    int OverTimeOption
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "OverTimeOption"));
        }
    }

    int ShiftScheduleID
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ShiftScheduleID"));
        }
    }

    bool IsAppliedPattern
    {
        get
        {
            return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsAppliedPattern"));
        }
    }

    int SchedulePatternID
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "SchedulePatternID"));
        }
    }

    /// <summary>
    /// The property name differs from its key: it reads PatternStartDate, which is used as the
    /// start date in both pattern branches.
    /// </summary>
    DateTime ApplyFromDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "PatternStartDate"));
        }
    }

    DateTime dtPatternEndDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "PatternEndDate"));
        }
    }

    DateTime CopiedStartDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CopiedStartDate"));
        }
    }

    DateTime CopiedEndDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CopiedEndDate"));
        }
    }

    /// <summary>
    /// Employee references are read as decimals, matching the type the entity fields are given.
    /// </summary>
    decimal EmployeeIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EmployeeIDRef"));
        }
    }

    decimal CopiedFromEmployeeIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CopiedFromEmployeeIdRef"));
        }
    }

    /// <summary>
    /// This session table holds overtime targets for every shift. When the session holds none, each
    /// get returns a new empty table that is not stored, so rows added to it are lost; only the
    /// setter persists a table.
    /// </summary>
    DataTable dtOvertimeTarget
    {
        get
        {
            if (SessionUtility.dtOvertimeTargetAppliedPattern == null)
            {
                return CreateOvertimeTargetTable();
            }
            else
            {
                return SessionUtility.dtOvertimeTargetAppliedPattern;
            }
        }
        set
        {
            SessionUtility.dtOvertimeTargetAppliedPattern = value;
        }
    }
    /// <summary>
    /// Columns added by name alone are string-typed, so RowID, Day and ShiftShceduleID hold text,
    /// and filters such as "Day = 3" rely on DataTable expression conversion. The column is spelled
    /// ShiftShceduleID, and every filter on this table must use that same spelling.
    /// </summary>
    private DataTable CreateOvertimeTargetTable()
    {
        var dtTargets = new DataTable
        {
            Columns =
            {
                "RowID",
                "ShiftShceduleID",
                "OvertimeTargetID",
                "TargetHours",
                "Day",
                "DayName",
                "TimeCategoryIDref",
                "TimeCategoryCode",
                "ShiftTime"
            }
        }.Copy();

        return dtTargets;
    }

    /// <summary>
    /// Holds "add" after the Add button, "" after a save, cancel or delete, and is kept in
    /// ViewState so the mode survives the postback that saves or cancels the row.
    /// </summary>
    string AddTargetHoursGridMode
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["AddTargetHoursGridMode"]);
        }
        set
        {
            ViewState["AddTargetHoursGridMode"] = value;
        }
    }

    /// <summary>
    /// This is the working copy for the current shift. The getter creates and stores an empty table
    /// when ViewState has none, so assigning null, as apply-all does, makes the next read start
    /// from an empty table.
    /// </summary>
    DataTable dtShiftWiseOverTimeTarget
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
    /// The columns match the session table so rows can be copied column by column in both
    /// directions, and so an empty filter result has the same shape as CopyToDataTable output.
    /// </summary>
    private DataTable CreateOvertimeTargetTableForSelectedShift()
    {
        var dtAToB = new DataTable
        {
            Columns =
            {
                "RowID",
                "ShiftShceduleID",
                "OvertimeTargetID",
                "TargetHours",
                "Day",
                "DayName",
                "TimeCategoryIDref",
                "TimeCategoryCode",
                "ShiftTime"
            }
        }.Copy();

        return dtAToB;
    }

    string ShiftTime
    {
        get
        {
            return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ShiftTime"));
        }
    }

    /// <summary>
    /// Add and Finish are switched together and turned off while a row is being added or edited, so
    /// finishing cannot happen with a row still open.
    /// </summary>
    void AddButtonEnableDisable(bool isEnabled)
    {
        btnAddDays.Enabled = isEnabled;
        btnFinishDayAdd.Enabled = isEnabled;
    }

    protected void ddlDayOfWeek_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Unsaved rows are dropped and edit mode is left before rebinding, so an unfinished row
        // from the previous day does not stay in the working table.
        RemoveAllEmptyRows();
        CancelGridEditRows();
        BindTargetHoursGrid();
        AddButtonEnableDisable(true);
    }

    protected void chkApplyAll_CheckedChanged(object sender, EventArgs e)
    {
        // Unchecking does nothing, and rows copied earlier stay in place.
        if (chkApplyAll.Checked)
        {
            int rowId = 0;
            // Select current selected days overtime targets for displaying user before copying
            var dr = dtShiftWiseOverTimeTarget.Select("Day = " + ddlDayOfWeek.Items[1].Value);
            // The template day is always Items[1], the first weekday in the list, whatever day is
            // currently selected.
            var dtTemp = CreateOvertimeTargetTableForSelectedShift();

            if (dr.Length > 0)
            {
                // The length check is needed because CopyToDataTable throws when there are no
                // rows.
                dtTemp = dr.CopyToDataTable();
            }

            if (dtTemp.Rows.Count == 0)
            {
                lblWeekEntryMsg.Text = "No overtime targets are assigned to " + ddlDayOfWeek.Items[1].Text + ".";
                return;
            }
            // Setting null makes the getter build a fresh empty table, so existing targets on
            // every day, including the template day, are replaced by copies with OvertimeTargetID
            // 0.
            dtShiftWiseOverTimeTarget = null;
            foreach (ListItem li in ddlDayOfWeek.Items)
            {
                if (li.Value != "0")
                {
                    foreach (DataRow row in dtTemp.Rows)
                    {
                        // The table starts empty and is only appended to, so count plus one gives
                        // consecutive IDs; with two template rows and five listed days the RowIDs
                        // run from 1 to 10.
                        DataRow dRow = dtShiftWiseOverTimeTarget.NewRow();

                        // Assign RowID
                        rowId = dtShiftWiseOverTimeTarget.Rows.Count + 1;
                        if (dtShiftWiseOverTimeTarget.Select("RowID=" + rowId.ToString()).Length > 0)
                        {
                            rowId++;
                        }
                        dRow["RowID"] = rowId;
                        dRow["ShiftShceduleID"] = row["ShiftShceduleID"];
                        dRow["OvertimeTargetID"] = 0;
                        dRow["TargetHours"] = row["TargetHours"];
                        dRow["DayName"] = li.Text;
                        dRow["Day"] = li.Value;
                        dRow["TimeCategoryIDref"] = row["TimeCategoryIDref"];
                        dRow["TimeCategoryCode"] = row["TimeCategoryCode"];
                        dRow["ShiftTime"] = row["ShiftTime"];
                        dtShiftWiseOverTimeTarget.Rows.Add(dRow);
                        dtShiftWiseOverTimeTarget.AcceptChanges();

                        clsCommon.DisposeOf(dRow);
                    }
                }
            }
            dtShiftWiseOverTimeTarget.AcceptChanges();
            // The rebind shows the copies for whichever day is selected.
            BindTargetHoursGrid();
        }
    }

    protected void btnAddDays_Click(object sender, EventArgs e)
    {
        // The new row has blank hours and category 0, which RemoveAllEmptyRows treats as empty, so
        // it disappears if the user changes day or edits another row before saving it.
        int rowId = 0;
        DataRow row = dtShiftWiseOverTimeTarget.NewRow();

        // Assign RowID
        rowId = dtShiftWiseOverTimeTarget.AsEnumerable().Select(r => clsCheckDBNull.ToInt(r["RowID"])).DefaultIfEmpty(0).Max() + 1;
        if (dtShiftWiseOverTimeTarget.Select("RowID=" + rowId.ToString()).Length > 0)
        {
            rowId++;
        }
        row["RowID"] = rowId;

        row["ShiftShceduleID"] = ShiftScheduleID;
        row["OvertimeTargetID"] = 0;
        row["TargetHours"] = "";
        row["DayName"] = "";
        // The row takes the selected day; if the placeholder is selected, Day becomes 0, and
        // BindTargetHoursGrid then shows that row under every day.
        row["Day"] = clsCheckDBNull.ToInt(ddlDayOfWeek.SelectedValue);
        row["TimeCategoryIDref"] = 0;
        row["TimeCategoryCode"] = "";
        row["ShiftTime"] = "";
        dtShiftWiseOverTimeTarget.Rows.Add(row);
        dtShiftWiseOverTimeTarget.AcceptChanges();
        AddTargetHoursGridMode = "add";
        AddButtonEnableDisable(false);
        // The new row is the last in the grid after rebinding, so the edit index points at it;
        // this holds only because the new row matches the current day filter.
        gvAddTargetHours.EditIndex = gvAddTargetHours.Rows.Count;
        BindTargetHoursGrid();
    }

    /// <summary>
    /// It does the same copy into the session table as btnFinishDayAdd_Click, but it does not ask
    /// the parent page to close the popup.
    /// </summary>
    protected void btnFinishDayAdd_OnClick(object sender, EventArgs e)
    {
        if (IsValidTargets() && IsValidHoursPerDay())
        {
            // Each read of dtOvertimeTarget goes through the session getter, so with no session
            // table this test fails and the else branch stores a copy through the setter.
            if (dtOvertimeTarget != null && dtOvertimeTarget.Rows.Count > 0)
            {
                if (dtOvertimeTarget.Select("ShiftShceduleID=" + ShiftScheduleID.ToString()).Length > 0)
                {

                    // Select returns current rows only, so rows deleted here are not matched again
                    // by later filters, and rows for other shifts stay untouched.
                    foreach (DataRow dr in dtOvertimeTarget.Select("ShiftShceduleID=" + ShiftScheduleID.ToString()))
                    {
                        dr.Delete();
                    }
                    
                    foreach (DataRow row in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow dRow = dtOvertimeTarget.NewRow();
                        // RowID is taken from the row count, which still includes rows marked
                        // deleted above until AcceptChanges runs, so new IDs keep growing past the
                        // old ones.
                        dRow["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        dRow["ShiftShceduleID"] = row["ShiftShceduleID"];
                        dRow["OvertimeTargetID"] = row["OvertimeTargetID"];
                        dRow["TargetHours"] = row["TargetHours"];
                        dRow["DayName"] = row["DayName"];
                        dRow["Day"] = row["Day"];
                        dRow["TimeCategoryIDref"] = row["TimeCategoryIDref"];
                        dRow["TimeCategoryCode"] = row["TimeCategoryCode"];
                        dRow["ShiftTime"] = row["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(dRow);
                        // Only the working table is accepted here, so the deletions in the session
                        // table stay pending after this handler returns.
                        dtShiftWiseOverTimeTarget.AcceptChanges();
                    }
                }
                else
                {
                    // This branch runs when the session table has rows for other shifts but none
                    // for this one, so the working rows are appended after them.
                    foreach (DataRow row in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow dRow = dtOvertimeTarget.NewRow();
                        // With four rows from other shifts already accepted, the appended rows get
                        // RowIDs 5, 6 and so on.
                        dRow["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        dRow["ShiftShceduleID"] = row["ShiftShceduleID"];
                        dRow["OvertimeTargetID"] = row["OvertimeTargetID"];
                        dRow["TargetHours"] = row["TargetHours"];
                        dRow["DayName"] = row["DayName"];
                        dRow["Day"] = row["Day"];
                        dRow["TimeCategoryIDref"] = row["TimeCategoryIDref"];
                        dRow["TimeCategoryCode"] = row["TimeCategoryCode"];
                        dRow["ShiftTime"] = row["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(dRow);
                        dtOvertimeTarget.AcceptChanges();
                    }
                }

            }
            else
            {
                // The setter stores a copy, so later edits to the working table do not reach the
                // session until Finish runs again.
                dtOvertimeTarget = dtShiftWiseOverTimeTarget.Copy();
                dtOvertimeTarget.AcceptChanges();
            }
        }
    }

    /// <summary>
    /// This handler does the same copy as btnFinishDayAdd_OnClick and then asks the parent page to
    /// close the popup.
    /// </summary>
    protected void btnFinishDayAdd_Click(object sender, EventArgs e)
    {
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

                    foreach (DataRow row in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow dRow = dtOvertimeTarget.NewRow();
                        dRow["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        dRow["ShiftShceduleID"] = row["ShiftShceduleID"];
                        dRow["OvertimeTargetID"] = row["OvertimeTargetID"];
                        dRow["TargetHours"] = row["TargetHours"];
                        dRow["DayName"] = row["DayName"];
                        dRow["Day"] = row["Day"];
                        dRow["TimeCategoryIDref"] = row["TimeCategoryIDref"];
                        dRow["TimeCategoryCode"] = row["TimeCategoryCode"];
                        dRow["ShiftTime"] = row["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(dRow);
                        // Only the working table is accepted here, so the deletions in the session
                        // table stay pending until something else accepts them.
                        dtShiftWiseOverTimeTarget.AcceptChanges();
                    }
                }
                else
                {
                    foreach (DataRow row in dtShiftWiseOverTimeTarget.Rows)
                    {
                        DataRow dRow = dtOvertimeTarget.NewRow();
                        dRow["RowID"] = dtOvertimeTarget.Rows.Count + 1;
                        dRow["ShiftShceduleID"] = row["ShiftShceduleID"];
                        dRow["OvertimeTargetID"] = row["OvertimeTargetID"];
                        dRow["TargetHours"] = row["TargetHours"];
                        dRow["DayName"] = row["DayName"];
                        dRow["Day"] = row["Day"];
                        dRow["TimeCategoryIDref"] = row["TimeCategoryIDref"];
                        dRow["TimeCategoryCode"] = row["TimeCategoryCode"];
                        dRow["ShiftTime"] = row["ShiftTime"];
                        dtOvertimeTarget.Rows.Add(dRow);
                        dtOvertimeTarget.AcceptChanges();
                    }
                }

            }
            else
            {
                dtOvertimeTarget = dtShiftWiseOverTimeTarget.Copy();
                dtOvertimeTarget.AcceptChanges();
            }

            // The parent is told to close the popup only after both checks pass and the session
            // table holds this shift's targets; on failure the popup stays open with the error
            // label set.
            RefreshParentPage();
        }
    }

    /// <summary>
    /// The row is found by RowID, quoted because the column holds text, while the edit controls are
    /// read by the grid's row index. Day and DayName come from the dropdown, so a saved row is
    /// moved to the currently selected day. If no row matches, nothing changes and the grid stays
    /// in edit mode.
    /// </summary>
    private bool UpdateTargetHourCategoryRecord(int RowID, int rowIndex)
    {
        bool ret = false;
        DataRow drTarget =
            dtShiftWiseOverTimeTarget.Select("RowID='" + RowID.ToString() + "'").FirstOrDefault();

        if (drTarget != null)
        {
            drTarget["ShiftShceduleID"] = ShiftScheduleID;

            drTarget["Day"] = clsCheckDBNull.ToInt(ddlDayOfWeek.SelectedValue);
            drTarget["DayName"] = ddlDayOfWeek.SelectedItem.Text;
            // Hours are stored in 24-hour "hh:mm" form, which IsValidHoursPerDay later splits on
            // ':'.
            drTarget["TargetHours"] =
                clsCommon.ConvertToTime24(((TextBox)gvAddTargetHours.Rows[rowIndex].FindControl("txtTargetHours")).Text);
            drTarget["TimeCategoryIDref"] =
                clsCheckDBNull.ToDecimal(((DropDownList)gvAddTargetHours.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedValue);
            drTarget["TimeCategoryCode"] =
                clsCheckDBNull.ToStr(((DropDownList)gvAddTargetHours.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedItem.Text);
            drTarget["ShiftTime"] = ShiftTime;

            if (AddTargetHoursGridMode == "add")
            {
                // A row saved in add mode gets OvertimeTargetID 0, while an edited row keeps the
                // ID it was loaded with.
                drTarget["OvertimeTargetID"] = 0;
            }

            dtShiftWiseOverTimeTarget.AcceptChanges();

            // The mode and edit index are cleared before rebinding so the grid comes back in
            // read-only display.
            AddTargetHoursGridMode = "";
            gvAddTargetHours.EditIndex = -1;
            BindTargetHoursGrid();
        }
        // Always returns false, so RowUpdating never cancels and always re-enables the add
        // buttons.
        return ret;
    }

    /// <summary>
    /// Besides removing unsaved rows, it turns Add and Finish back on, which its callers depend on
    /// after they leave edit mode.
    /// </summary>
    private void RemoveAllEmptyRows()
    {


        for (int index = 0; index < dtShiftWiseOverTimeTarget.Rows.Count; index++)
        {

            // An empty hour text or category 0 marks a row as never saved, such as an added row
            // left in edit mode; deleting while looping forward is fine because Delete only marks
            // the row until AcceptChanges.
            if (clsCheckDBNull.ToStr(dtShiftWiseOverTimeTarget.Rows[index]["TargetHours"]) == "" ||
                clsCheckDBNull.ToDecimal(dtShiftWiseOverTimeTarget.Rows[index]["TimeCategoryIDref"]) == 0)
            {
                dtShiftWiseOverTimeTarget.Rows[index].Delete();
            }
        }
        dtShiftWiseOverTimeTarget.AcceptChanges();
        AddButtonEnableDisable(true);
    }

    private void BindTargetHoursGrid()
    {
        // Binding null first clears old rows when the working table is empty, because the branch
        // below is then skipped.
        gvAddTargetHours.DataSource = null;
        gvAddTargetHours.DataBind();
        // Cell spacing is 0 for the empty grid and 1 once rows are bound.
        gvAddTargetHours.CellSpacing = 0;

        if (dtShiftWiseOverTimeTarget != null && dtShiftWiseOverTimeTarget.Rows.Count > 0)
        {
            // "Day=0" also shows rows with no day set, so they stay visible on every day.
            var drWeeklyDayTarget = dtShiftWiseOverTimeTarget.Select("Day = " + clsCheckDBNull.ToInt(ddlDayOfWeek.SelectedValue)
                + " or Day=0");
            var dtWeeklyDayFilterdTarget = CreateOvertimeTargetTableForSelectedShift();

            if (drWeeklyDayTarget.Length > 0)
            {
                // Filtered rows are copied into a new table, so grid row indexes are positions
                // within the day's rows only; the RowID data key maps each one back to the working
                // table.
                dtWeeklyDayFilterdTarget = drWeeklyDayTarget.CopyToDataTable();
            }

            gvAddTargetHours.DataSource = dtWeeklyDayFilterdTarget;
            gvAddTargetHours.DataBind();
            gvAddTargetHours.CellSpacing = 1;
        }
    }

    private void CancelGridEditRows()
    {
        gvAddTargetHours.EditIndex = -1;
        AddTargetHoursGridMode = "";
        AddButtonEnableDisable(true);
    }

    protected void gvAddTargetHours_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Alternate rows in edit mode carry both flags, so both states have to be tested to
            // reach the edit controls on every row.
            if ((e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)) ||
                 (e.Row.RowState == (DataControlRowState.Edit)))
            {

                DropDownList ddlTimeCategory = (DropDownList)e.Row.FindControl("drpTimeCategory");

                DataRowView drv = (DataRowView)e.Row.DataItem;

                TextBox txtTargetHours = (TextBox)e.Row.FindControl("txtTargetHours");
                txtTargetHours.Focus();

                // Stored hours are 24-hour hh:mm, and they are shown in the format the system
                // settings choose.
                txtTargetHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(
                    clsCheckDBNull.ToStr(drv["TargetHours"]), true, false);

                MaskedEditExtender mskTargetHours = (MaskedEditExtender)e.Row.FindControl("meeTargetHours");
                clsCommon.SetHourMasking(mskTargetHours);
                if (ddlTimeCategory != null)
                {
                    // The category list is filled on every bind of the edit row, before the stored
                    // category is selected.
                    clsCommon.FillTimeCategoryDropdown(ddlTimeCategory, "Select Category", "", true);
                    // "0" means no category yet, and the placeholder stays selected.
                    if ((clsCheckDBNull.ToStr(drv["TimeCategoryIdRef"]) != "0"))
                    {
                        ddlTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drv["TimeCategoryIdRef"]);
                    }
                }
            }
        }
    }

    protected void gvAddTargetHours_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // CancelGridEditRows below resets this mode to empty, so once the handler ends the mode is
        // empty, not "edit".
        AddTargetHoursGridMode = "edit";
        // Empty rows are dropped first so an unfinished added row does not shift the new edit
        // index.
        RemoveAllEmptyRows();
        CancelGridEditRows();
        AddButtonEnableDisable(false);
        // The edit index is set after CancelGridEditRows, because that call sets it back to -1.
        gvAddTargetHours.EditIndex = e.NewEditIndex;
        BindTargetHoursGrid();
    }

    protected void gvAddTargetHours_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // When validators fail, the row stays in edit mode and the add buttons stay off.
        if (!this.Page.IsValid)
            return;

        // The RowID data key of the edited grid row identifies the working row, because grid
        // indexes count only the filtered day.
        int rowId = Convert.ToInt32(gvAddTargetHours.DataKeys[e.RowIndex]["RowID"]);
        bool result = UpdateTargetHourCategoryRecord(rowId, e.RowIndex);

        if (result)
        {
            e.Cancel = true;
            return;
        }
        AddButtonEnableDisable(true);
    }
    protected void gvAddTargetHours_RowCancelEditing(object sender, GridViewCancelEditEventArgs e)
    {
        // Only a row added and never saved is removed on cancel; cancelling an edit of a saved row
        // keeps the row with its old values.
        if (AddTargetHoursGridMode == "add")
        {
            // e.RowIndex is the grid row of the filtered view, so the row is found in the whole
            // table by its RowID data key.
            var strRow = gvAddTargetHours.DataKeys[e.RowIndex]["RowID"].ToString();
            foreach (var row in dtShiftWiseOverTimeTarget.Select("RowID='" + strRow + "'"))
            {
                // Rows.Remove takes the row out at once, unlike Delete, which would only mark it.
                dtShiftWiseOverTimeTarget.Rows.Remove(row);
            }
            dtShiftWiseOverTimeTarget.AcceptChanges();
        }
        RemoveAllEmptyRows();
        CancelGridEditRows();
        AddButtonEnableDisable(true);
        gvAddTargetHours.EditIndex = -1;
        BindTargetHoursGrid();
    }

    protected void gvAddTargetHours_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The mode is cleared and the buttons re-enabled first, so deleting a row mid-edit leaves
        // the page ready for a new add.
        AddTargetHoursGridMode = string.Empty;
        AddButtonEnableDisable(true);
        var strRow = gvAddTargetHours.DataKeys[e.RowIndex]["RowID"].ToString();
        var dtDesDel = dtShiftWiseOverTimeTarget.Select("RowID='" + strRow + "'");

        foreach (var row in dtDesDel.AsEnumerable())
        {
            // The row is found in the whole working table by RowID, so rows on other days are
            // never touched.
            dtShiftWiseOverTimeTarget.Rows.Remove(row);
        }
        dtShiftWiseOverTimeTarget.AcceptChanges();
        RemoveAllEmptyRows();
        CancelGridEditRows();
        BindTargetHoursGrid();
    }

    private bool IsValidTargets()
    {
        bool ret = true;

        // Both branches before the loop set true, so the per-day check is skipped only when the
        // option is not hours-per-day targets and the pattern is applied.
        if (OverTimeOption != clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode()
            && IsAppliedPattern)
        {
            ret = true;
        }
        else
        {
            // Only the first failing day is reported, because the loop breaks after setting the
            // message.
            foreach (ListItem li in ddlDayOfWeek.Items)
            {
                if (li.Value != "0")
                {

                    // Day values come from the dropdown, so every listed weekday needs two or more
                    // rows; a day that appears only in the table is not checked.
                    if (dtShiftWiseOverTimeTarget.Select("Day = " + li.Value).Length < 2)
                    {
                        lblErrorMessage.Text = "Each day must have atleast two overtime target entry.";
                        ret = false;
                        break;
                    }
                }
            }
        }
        return ret;
    }

    private bool IsValidHoursPerDay()
    {
        bool ret = true;

        foreach (ListItem li in ddlDayOfWeek.Items)
        {
            if (li.Value != "0")
            {
                // Selcting Day based overtime targets
                int mm = 0;
                var hh = 0;
                string[] strHours = null;
                // Rows with Day 0 match no listed weekday, so they add to no day's total.
                var drDayOTTargets = dtShiftWiseOverTimeTarget.Select("Day = " + li.Value);

                foreach (var item in drDayOTTargets)
                {
                    strHours = item["TargetHours"].ToString().Split(':');
                    if (strHours.Length > 0)
                    {
                        hh = clsCheckDBNull.ToInt(strHours[0]);
                        // Assumes "hh:mm"; a value with no colon splits into one element, so
                        // strHours[1] throws. Split never returns an empty array, so the else
                        // branch below cannot run. Example: "10:30" and "13:30" give 630 + 810 =
                        // 1440 minutes, which passes.
                        mm += hh * 60 + clsCheckDBNull.ToInt(strHours[1]);
                    }
                    else
                    {
                        lblErrorMessage.Text = "Each day must have target entry for 24 hours.";
                        ret = false;
                        break;
                    }
                }

                // 1440 is 24 × 60. Only a shortfall fails; totals over 24 hours pass. A day with
                // no rows sums to 0 and fails.
                if (mm < 1440)
                {
                    lblErrorMessage.Text = "Each day must have target entry for 24 hours.";
                    ret = false;
                    break;
                }
            }
        }
        return ret;
    }
    #endregion

    #region NormalTime entry

    /// <summary>
    /// The same script key is used in both branches, so only one close call is registered per
    /// response; the delay lets the postback finish before the parent acts.
    /// </summary>
    private void RefreshParentPage()
    {
        // An applied pattern calls the parent's CloseOverTimePopUp and a copied pattern calls
        // CloseNormalTimePopUp, whichever panel is shown.
        if (IsAppliedPattern)
        {
            ClientScript.RegisterStartupScript(GetType(), "RefreshParent", "setTimeout('window.parent.CloseOverTimePopUp();', 500);", true);
        }
        else
        {
            ClientScript.RegisterStartupScript(GetType(), "RefreshParent", "setTimeout('window.parent.CloseNormalTimePopUp();', 500);", true);
        }
    }
    private DataTable dtExpectedNormalCategory
    {
        get
        {
            // Without a session table an empty one is returned but not stored, so a setter call is
            // needed to keep changes.
            if (Session["dtExpectedNormalCategory"] == null)
            {
                return CreateNormalTimeTarble();
            }
            else
            {
                return (DataTable)Session["dtExpectedNormalCategory"];
            }
        }
        set{ Session["dtExpectedNormalCategory"]=value;}
    }

    /// <summary>
    /// The parameter hides the query-string ShiftScheduleID property of the same name, so callers
    /// decide which shift is shown. If the filter matches nothing, the grid is not rebound and
    /// keeps what it showed before.
    /// </summary>
    void BindNormalTimeGrid(string ShiftScheduleID)
    {
        if (dtExpectedNormalCategory != null && dtExpectedNormalCategory.Rows.Count > 0)
        {
            DataTable dtNormal = dtExpectedNormalCategory.Copy();
            DataView dv = dtNormal.DefaultView;
            // The ID is compared as a quoted string in the filter.
            dv.RowFilter = "ShiftScheduleID='" + ShiftScheduleID+"'";
            if (dv != null && dv.Count > 0)
            {
                gvTargetHourCategoryNormalEdit.DataSource = dv;
                gvTargetHourCategoryNormalEdit.DataBind();
            }
            // Disposing after DataBind is possible because the grid has already read the rows it
            // shows.
            dv.Dispose();
            dtNormal.Dispose();
        }
        else
        {
            gvTargetHourCategoryNormalEdit.DataSource = null;
            gvTargetHourCategoryNormalEdit.DataBind();
        }
    }

    /// <summary>
    /// These columns differ from the overtime table: the category column here is TimeCategoryID,
    /// and there is no RowID or Day.
    /// </summary>
    private DataTable CreateNormalTimeTarble()
    {
        var dtTargets = new DataTable
        {
            Columns =
            {
                "ShiftScheduleID",
                "TargetHours",
                "TimeCategoryID",
                "TimeCategoryCode",
                "ShiftTime"
            }
        }.Copy();

        return dtTargets;
    }

    protected void btnFinishNormalTimeEdit_Click(object sender, EventArgs e)
    {
        // A category of 0 blocks finishing; the check reads the grid's data keys, so it sees what
        // was last bound.
        foreach (GridViewRow row in gvTargetHourCategoryNormalEdit.Rows)
        {
            // This row's TimeCategoryID is read from the grid's data keys.
            if (clsCheckDBNull.ToInt(gvTargetHourCategoryNormalEdit.DataKeys[row.RowIndex]["TimeCategoryID"]) == 0)
            {
                lblNormalTime.Text = "Please select category";
                return;
            }
         }
        RefreshParentPage();
    }

    /// <summary>
    /// This mirrors the overtime RowDataBound, but it reads the txtNormalHours textbox and the
    /// TimeCategoryId column.
    /// </summary>
    protected void gvTargetHourCategoryNormalEdit_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if ((e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit)) ||
                 (e.Row.RowState == (DataControlRowState.Edit)))
            {

                DropDownList ddlTimeCategory = (DropDownList)e.Row.FindControl("drpTimeCategory");

                DataRowView drv = (DataRowView)e.Row.DataItem;

                TextBox txtTargetHours = (TextBox)e.Row.FindControl("txtNormalHours");
                txtTargetHours.Focus();

                txtTargetHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(
                clsCheckDBNull.ToStr(drv["TargetHours"]), true, false);


                MaskedEditExtender mskTargetHours = (MaskedEditExtender)e.Row.FindControl("meeTargetHours");
                clsCommon.SetHourMasking(mskTargetHours);
                if (ddlTimeCategory != null)
                {
                    clsCommon.FillTimeCategoryDropdown(ddlTimeCategory, "Select Category", "", true);
                    // A category of "0" leaves the placeholder selected, as in the overtime grid.
                    if ((clsCheckDBNull.ToStr(drv["TimeCategoryId"]) != "0"))
                    {
                        ddlTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drv["TimeCategoryId"]);
                    }
                }
            }
        }
    }

    protected void gvTargetHourCategoryNormalEdit_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // The shift ID for the rebind comes from the row's data key, not from the query string.
        gvTargetHourCategoryNormalEdit.EditIndex = e.NewEditIndex;
        BindNormalTimeGrid(clsCheckDBNull.ToStr
            (gvTargetHourCategoryNormalEdit.DataKeys[e.NewEditIndex]["ShiftScheduleID"]));
        // Finish stays off until the row is saved or the edit is cancelled.
        btnFinishNormalTimeEdit.Enabled = false;
    }

    /// <summary>
    /// Edits go straight into the session table, with no working copy, so cancelling after a save
    /// does not undo it. If the session holds no table, the getter returns a new one, no row is
    /// found and nothing is saved.
    /// </summary>
    protected void gvTargetHourCategoryNormalEdit_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!this.Page.IsValid)
            return;

        // The first row for the shift is updated, so each shift is expected to have one
        // normal-time row.
        DataRow dr = dtExpectedNormalCategory.Select("ShiftScheduleID='"
            + clsCheckDBNull.ToStr(gvTargetHourCategoryNormalEdit.DataKeys[e.RowIndex]["ShiftScheduleID"]) + "'").FirstOrDefault();
        if (dr != null)
        {
            // Normal hours are stored as typed, not converted to 24-hour form like the overtime
            // targets.
            dr["TargetHours"] = ((TextBox)gvTargetHourCategoryNormalEdit.Rows[e.RowIndex].FindControl("txtNormalHours")).Text;
            dr["TimeCategoryID"] = ((DropDownList)gvTargetHourCategoryNormalEdit.Rows[e.RowIndex].FindControl("drpTimeCategory")).SelectedValue;
            dr["TimeCategoryCode"] = ((DropDownList)gvTargetHourCategoryNormalEdit.Rows[e.RowIndex].FindControl("drpTimeCategory")).SelectedItem.Text;
            // Accepting changes on the session table leaves the edited row Unchanged.
            dtExpectedNormalCategory.AcceptChanges();

            gvTargetHourCategoryNormalEdit.EditIndex = -1;
            BindNormalTimeGrid(clsCheckDBNull.ToStr
            (gvTargetHourCategoryNormalEdit.DataKeys[e.RowIndex]["ShiftScheduleID"]));
        }
        // Finish is turned back on even when no matching row was found, because this runs outside
        // the null check.
        btnFinishNormalTimeEdit.Enabled = true;
    }
    protected void gvTargetHourCategoryNormalEdit_RowCancelEditing(object sender, GridViewCancelEditEventArgs e)
    {
        gvTargetHourCategoryNormalEdit.EditIndex = -1;
        // Cancel rebinds from the session table, so values typed into the edit row are thrown
        // away.
        BindNormalTimeGrid(clsCheckDBNull.ToStr
            (gvTargetHourCategoryNormalEdit.DataKeys[e.RowIndex]["ShiftScheduleID"]));
        btnFinishNormalTimeEdit.Enabled = true;
    }

    #endregion
}
