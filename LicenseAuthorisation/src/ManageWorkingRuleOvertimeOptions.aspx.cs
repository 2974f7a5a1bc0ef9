/*
 * Edits one overtime option of a working rule in a popup and passes the result to the parent page
 * through three session DataSets. The sets hold general hour targets, weekday hour targets and
 * fixed timebands, all sharing the option table as Tables[0]. Each child row is tied to its option
 * by ParentRowIndex, which equals the option's RowIndex. The first request reads ID, IND and
 * PCType from the encoded Data query string and loads either the stored option or a new blank row.
 * Grid events change only ViewState working tables, while submit validates, rewrites the option
 * row, replaces this option's child rows in each set and refreshes the parent window.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using AjaxControlToolkit;
using System.Collections.Generic;
using TAClientCommon;
using EAL;
using System.Data.SqlClient;
using DAL;
using Microsoft.Practices.EnterpriseLibrary.Data;
public partial class Common_ManageWorkingRuleOvertimeOptions : AdminBaseClass, System.Web.SessionState.IRequiresSessionState
{
    #region Private Variables
    /// <summary>
    /// Working copy of the overtime options (Tables[0]) and their hour targets (Tables[1]), kept in
    /// session so the parent page can read it. When the session slot is empty, a new empty set is
    /// returned but not stored. Changes made to that set are lost unless it is assigned back
    /// through the setter.
    /// </summary>
    private DataSet dsOvertimeOptionDetails
    {
        get
        {
            if (SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet == null)
            {
                return CreateWorkingRuleOvertimeOptionDetailSet();
            }
            else
            {
                return SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet;
            }
        }
        set
        {
            SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet = value;
        }
    }

    private string OvertimeOptionGridMode
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["OvertimeOptionGridMode"]);
        }
        set
        {
            ViewState["OvertimeOptionGridMode"] = value;
        }
    }

    /// <summary>
    /// The option table the page edits and validates against. Add mode sets it to a copy of the
    /// session table with one extra blank row. Edit mode sets it to the session table itself. Other
    /// code reads it lazily, so it must be set before any code asks for a particular row.
    /// </summary>
    private DataTable dtOvertimeOption
    {
        get
        {
            // A value set to null is not kept, so the next read lazily builds it again.
            if (ViewState["dtOvertimeOption"] == null)
            {
                // Holds a reference to Tables[0] of the session set, not a copy, on first access
                // in a request. Setting this to null makes the next read pick up whatever set is
                // in session at that moment.
                ViewState["dtOvertimeOption"] = dsOvertimeOptionDetails.Tables[0];
            }
            return (DataTable)ViewState["dtOvertimeOption"];
        }
        set
        {
            ViewState["dtOvertimeOption"] = value;
        }
    }

    /// <summary>
    /// Read from the encoded Data query string on every access rather than cached. A missing ID
    /// gives 0, which the page treats as an option that has no database record yet.
    /// </summary>
    private decimal WorkingRuleOvertimeOptionID
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
        }
    }

    /// <summary>
    /// The option's key inside the session sets, which is separate from its position in the table.
    /// Child rows store this value as ParentRowIndex. It is first taken from IND, and add mode
    /// replaces it with the next free key.
    /// </summary>
    private int RowIndex
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["RowIndex"]);
        }
        set
        {
            ViewState["RowIndex"] = value;
        }
    }

    /// <summary>
    /// Position of the option row inside dtOvertimeOption.Rows, used by submit to address the row.
    /// It can differ from RowIndex, for example when a row is found by database ID or when a new
    /// row is appended after others.
    /// </summary>
    private int TableRowIndex
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["TableRowIndex"]);
        }
        set
        {
            ViewState["TableRowIndex"] = value;
        }
    }

    /// <summary>
    /// Working copy of this option's general hour targets, edited through gvTargetHourCategory and
    /// merged into the session set on submit. Setting it to null makes the next read start from an
    /// empty table with the target columns.
    /// </summary>
    private DataTable dtOvertimeTarget
    {
        get
        {
            if (ViewState["dtOvertimeTarget"] == null)
            {
                ViewState["dtOvertimeTarget"] = CreateWorkingRuleOvertimeTargetsDetailTable();
            }
            return (DataTable)ViewState["dtOvertimeTarget"];
        }
        set
        {
            ViewState["dtOvertimeTarget"] = value;
        }
    }

    /// <summary>
    /// Holds "add" while a newly inserted target row is open, "edit" while an existing row is open,
    /// and empty otherwise. Cancel and update read it to decide whether to drop the row or to stamp
    /// the parent link and zero IDs.
    /// </summary>
    public string OvertimeTargetGridMode
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["OvertimeTargetGridMode"]);
        }
        set
        {
            ViewState["OvertimeTargetGridMode"] = value;
        }
    }

    /// <summary>
    /// Taken from the query string, not from the option row, and used only to choose the hour
    /// ceiling in IsOvertimeTargetValid.
    /// </summary>
    public int PayrollCalendarType
    {
        get
        {
            // A missing or unreadable PCType converts to 0, which matches none of the calendar
            // types.
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "PCType"));
        }
    }

    /// <summary>
    /// Column name placed directly into DataView.Sort, so it must be a column of the target table.
    /// </summary>
    public string gvOvertimeSortExpression
    {
        get
        {
            // Defaults to sorting by TargetHours when no sort has been chosen yet.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpression"])))
            {
                return clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpression"]);
            }
            return "TargetHours";
        }
        set
        {
            ViewState["gvOvertimeSortExpression"] = value;
        }
    }

    /// <summary>
    /// Stored in ViewState as the enum value itself. The getter checks its text form for emptiness
    /// before casting it back.
    /// </summary>
    public clsEnum.SortDirectionType gvOvertimeSortDirection
    {
        get
        {
            // Defaults to ascending when no direction has been stored.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvOvertimeSortDirection"];
            }
            return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            ViewState["gvOvertimeSortDirection"] = value;
        }
    }
    #region Weekday wise Overtime Target

    /// <summary>
    /// Session working set for weekday targets. Tables[0] repeats the option rows, and Tables[1]
    /// holds weekday targets keyed by ParentRowIndex and Weekday. As with the general set, an empty
    /// session slot yields a fresh set that is not stored until the setter is used.
    /// </summary>
    private DataSet dsOvertimeOptionDetailsWeekday
    {
        get
        {
            if (SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday == null)
            {
                return CreateWorkingRuleOvertimeOptionDetailSetWeekday();
            }
            else
            {
                return SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday;
            }
        }
        set
        {
            SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday = value;
        }
    }

    /// <summary>
    /// Editing copy of this option's weekday targets, bound to gvTargetHourCategoryWeekday. Setting
    /// it to null makes the next read start from an empty weekday target table.
    /// </summary>
    private DataTable dtOvertimeTargetWeekday
    {
        get
        {
            if (ViewState["dtOvertimeTargetWeekday"] == null)
            {
                ViewState["dtOvertimeTargetWeekday"] = CreateWorkingRuleOvertimeTargetsDetailTableWeekday();
            }
            return (DataTable)ViewState["dtOvertimeTargetWeekday"];
        }
        set
        {
            ViewState["dtOvertimeTargetWeekday"] = value;
        }
    }

    /// <summary>
    /// Same add, edit or empty states as OvertimeTargetGridMode, kept separately for the weekday
    /// grid.
    /// </summary>
    public string OvertimeTargetGridModeWeekday
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["OvertimeTargetGridModeWeekday"]);
        }
        set
        {
            ViewState["OvertimeTargetGridModeWeekday"] = value;
        }
    }

    /// <summary>
    /// Kept apart from the general grid's sort settings, so the two grids sort independently. It
    /// falls back to TargetHours in the same way.
    /// </summary>
    public string gvOvertimeSortExpressionWeekday
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpressionWeekday"])))
            {
                return clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpressionWeekday"]);
            }
            return "TargetHours";
        }
        set
        {
            ViewState["gvOvertimeSortExpressionWeekday"] = value;
        }
    }

    /// <summary>
    /// Falls back to ascending when nothing is stored. Sorting handlers toggle it.
    /// </summary>
    public clsEnum.SortDirectionType gvOvertimeSortDirectionWeekday
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortDirectionWeekday"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvOvertimeSortDirectionWeekday"];
            }
            return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            ViewState["gvOvertimeSortDirectionWeekday"] = value;
        }
    }
    #endregion
    #region Timebands For Each Day
    /// <summary>
    /// Seven placeholder rows, one per weekday, that drive the outer day grid. Nested grids inside
    /// each row show the real bands.
    /// </summary>
    public DataTable dtTimebandsForEachDay
    {
        get
        {
            if (ViewState["dtTimebandsForEachDay"] == null)
            {
                ViewState["dtTimebandsForEachDay"] = CreateTimebandsForEachDayTable();
            }
            return (DataTable)ViewState["dtTimebandsForEachDay"];
        }
        set
        {
            ViewState["dtTimebandsForEachDay"] = value;
        }
    }

    /// <summary>
    /// Session set for fixed timebands. Tables[0] copies the option rows, and Tables[1] holds band
    /// rows with Weekday and ParentRowIndex. Submit, the copy-Monday handler and the option change
    /// handler all replace the whole set rather than editing it in place.
    /// </summary>
    private DataSet dsTimebandsOverTimeDetails
    {
        get
        {
            if (SessionUtility.tmpTimebandsOverTimeDetailSet == null)
            {
                return CreateTimebandsOverTimeDetailSet();
            }
            else
            {
                return SessionUtility.tmpTimebandsOverTimeDetailSet;
            }
        }
        set
        {
            SessionUtility.tmpTimebandsOverTimeDetailSet = value;
        }
    }

    /// <summary>
    /// Scratch table reused to hold one day's bands at a time while nested grids bind. Setting it
    /// to null resets it to an empty band table with the target ID column.
    /// </summary>
    public DataTable dtTimebandsOverTime
    {
        get
        {
            if (ViewState["dtTimebandsOverTime"] == null)
            {
                ViewState["dtTimebandsOverTime"] = CreateTimebandsOverTimeTable();
            }
            return (DataTable)ViewState["dtTimebandsOverTime"];
        }
        set
        {
            ViewState["dtTimebandsOverTime"] = value;
        }
    }
    #endregion
    #endregion

    #region Events
    /// <summary>
    /// On the first request this handler reads IND, fills every category dropdown, hides all
    /// sections and then loads either the stored option or a new blank one. On postbacks it only
    /// clears messages and reattaches the client script.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e)
    {
        // Messages are cleared on every request, so an error is shown only on the postback that
        // raised it.
        lblErrorMsg.Text = "";
        lblOvertimeTargetErrMsg.Text = "";

        // Control values and ViewState tables survive postbacks, so the loading below must run
        // once only, or it would overwrite the user's edits.
        if (!IsPostBack)
        {
            tblTargetOfHoursperPayPeriod.Visible = false;
            // IND is the option's RowIndex in the session set and links the option to its child
            // rows through ParentRowIndex.
            RowIndex = clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IND"));           
            // Starts equal to RowIndex. Edit mode and add mode then replace it with the row's real
            // position in the table.
            TableRowIndex = RowIndex;

            // Binds the seven day dropdowns used by "Pay a day at a set rate". A blank-valued
            // placeholder sits at index 0 of each list.
            BindTimeCategoryDropdown();

            // The rate dropdown and the before, during and after dropdowns use the shared filler
            // with a "Select Category" placeholder whose value is empty.
            clsCommon.FillTimeCategoryDropdown(ddlOverTimeCategory, "Select Category", "", true);
            clsCommon.FillTimeCategoryDropdown(drpBeforeShiftCategory, "Select Category", "", true);
            clsCommon.FillTimeCategoryDropdown(drpDuringShiftCategory, "Select Category", "", true);
            clsCommon.FillTimeCategoryDropdown(drpAfterShiftCategory, "Select Category", "", true);

            // Called with -1 so every section starts hidden and every option validator starts
            // disabled before the mode-specific fill runs.
            SetControlsForOvertime(-1);

            // A positive database ID or a positive row index from the query string means an
            // existing option is being edited. Otherwise a new blank option row is created.
            if (WorkingRuleOvertimeOptionID > 0 || RowIndex > 0)
            {
                FillControlsForEditMode();
            }
            else
            {
                FillControlsForAddMode();
            }
            txtOvertimeOptionName.Focus();
        }

        // Added on every request so the client ID list stays attached after postbacks. Checking
        // the box copies Monday's category to the other six days in the browser.
        chkMarkAllSameAsMonday.Attributes.Add("onclick", "javascript:chkSetSameCategoryAsMonday('" + chkMarkAllSameAsMonday.ClientID + "','" + drpMondayTimeCategory.ClientID + "','" + drpTuesdayTimeCategory.ClientID + "','"
                                                                                                 + drpWednesdayTimeCategory.ClientID + "','" + drpThursdayTimeCategory.ClientID + "','" + drpFridayTimeCategory.ClientID + "','"
                                                                                                 + drpSaturdayTimeCategory.ClientID + "','" + drpSundayTimeCategory.ClientID + "');");
        
    }

    /// <summary>
    /// Runs on postback when the option dropdown changes. It resets timebands when the fixed-band
    /// option is picked and then shows the matching section.
    /// </summary>
    protected void drpOvertimeOption_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // GetHashCode on an enum returns its underlying integer, so this compares the dropdown
        // value with the enum member's number.
        if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Fixed_timebands_for_each_day.GetHashCode())
        {
            // Unticked so that a later tick changes the box's state and raises CheckedChanged
            // again.
            chkAllTimebandsAsMonday.Checked = false;
            // Switching to fixed timebands starts from an empty band table with the same columns,
            // so bands entered earlier for this page are discarded.
            DataTable dtTimebandsOverTimeDetailsTemplate = dsTimebandsOverTimeDetails.Tables[1].Clone();

            //Create New Data Set
            DataSet newDsTimebandsOverTime = new DataSet();
            // Tables[0] is a copy of the option table as it stands on this page, including an
            // unsaved blank row in add mode.
            newDsTimebandsOverTime.Tables.Add(dtOvertimeOption.Copy());
            newDsTimebandsOverTime.Tables.Add(dtTimebandsOverTimeDetailsTemplate);
            newDsTimebandsOverTime.AcceptChanges();
            dsTimebandsOverTimeDetails = newDsTimebandsOverTime;
            dsTimebandsOverTimeDetails.AcceptChanges();
            // Cleared so the next bind rebuilds the seven weekday rows.
            dtTimebandsForEachDay = null;

            clsCommon.DisposeOf(newDsTimebandsOverTime);
            clsCommon.DisposeOf(dtTimebandsOverTimeDetailsTemplate);
            // Cleared together with the day table so the next nested binding starts from an empty
            // scratch table.
            dtTimebandsOverTime = null;
        }
        // Shows the section for the newly selected value. Fixed timebands then rebind the day grid
        // against the emptied band set.
        SetControlsForOvertime(clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue));
    }

    /// <summary>
    /// Ties the rate-category dropdown and its required validator to the checkbox, so a category is
    /// demanded only while unscheduled time counts as overtime.
    /// </summary>
    protected void chkIsUnscheduled_CheckedChanged(object sender, EventArgs e)
    {
        reqOverTimeCat.Enabled = chkIsUnscheduled.Checked;
        ddlOverTimeCategory.Enabled = chkIsUnscheduled.Checked;

        if (!chkIsUnscheduled.Checked)
        {
            // Unticking resets the category to its first item, so a stale choice is not posted
            // with the form.
            ddlOverTimeCategory.SelectedIndex = 0;
        }
    }

    /// <summary>
    /// Saves in a fixed order: validate, write the option row, merge general targets, merge weekday
    /// targets, check fixed bands, store bands, then refresh the parent. Each step stores its own
    /// session set, so leaving partway through keeps the sets stored before that point.
    /// </summary>
    protected void btnSubmit_Click(object sender, System.EventArgs e)
    {
        // Writes into the row at TableRowIndex, which is set by edit mode or add mode. The row
        // itself always exists in the session table before submit.
        if (IsDataValid())
        {
            // RowIndex is written back so a new row carries the key given in add mode. The ID
            // keeps a saved option linked to its database record, or stays 0 for a new one.
            dtOvertimeOption.Rows[TableRowIndex]["RowIndex"] = RowIndex;
            dtOvertimeOption.Rows[TableRowIndex]["WorkingRuleOverTimeOptionID"] = WorkingRuleOvertimeOptionID;
            // Stored as typed. IsDataValid has already rejected a name used by another row of this
            // working rule.
            dtOvertimeOption.Rows[TableRowIndex]["WorkingRuleOverTimeOptionName"] = txtOvertimeOptionName.Text;
            // Stored as integers taken from the dropdown values. Later branches choose their
            // columns from the same option value.
            dtOvertimeOption.Rows[TableRowIndex]["OverTimeCalculationType"] = clsCheckDBNull.ToInt(drpOvertimeCalculationType.SelectedValue);
            dtOvertimeOption.Rows[TableRowIndex]["OvertimeOptions"] = clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue);
            // All option-specific columns are cleared first and then set only for the chosen
            // option, so values left over from a previously chosen option are not kept.
            dtOvertimeOption.Rows[TableRowIndex]["IsUnScheduledAsOvertime"] = false;

            //Not applicable for any Calculation option
            dtOvertimeOption.Rows[TableRowIndex]["OverTimeRateTimeCategoryIDref"] =  System.DBNull.Value;

            //Not applicable for Timebands linked to rounding zones and Fixed time bands for each day
            dtOvertimeOption.Rows[TableRowIndex]["MonTimeCategoryIDref"]=System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["TueTimeCategoryIDref"]=System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["WedTimeCategoryIDref"]=System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["ThuTimeCategoryIDref"]=System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["FriTimeCategoryIDref"]=System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["SatTimeCategoryIDref"]=System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["SunTimeCategoryIDref"]=System.DBNull.Value;

            //Not applicable for Pay a day at a set rate, Targets of Hours per Day and Fixed time bands for each day
            dtOvertimeOption.Rows[TableRowIndex]["BeforeShiftTimeCategoryIDRef"] = System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["DuringShiftTimeCategoryIDRef"] = System.DBNull.Value;
            dtOvertimeOption.Rows[TableRowIndex]["AfterShiftTimeCategoryIDRef"] = System.DBNull.Value;

            
            // Pay a day stores one category per weekday. Every other option-specific column stays
            // null from the reset above.
            if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Pay_a_day_at_a_set_rate.GetHashCode())
            {
                // A day is stored only when a real category is chosen. The placeholder value ""
                // converts to 0 and leaves the day null.
                if (clsCheckDBNull.ToDecimal(drpMondayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["MonTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpMondayTimeCategory.SelectedValue);
                }
                if (clsCheckDBNull.ToDecimal(drpTuesdayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["TueTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpTuesdayTimeCategory.SelectedValue);
                }
                if (clsCheckDBNull.ToDecimal(drpWednesdayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["WedTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpWednesdayTimeCategory.SelectedValue);
                }
                if (clsCheckDBNull.ToDecimal(drpThursdayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["ThuTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpThursdayTimeCategory.SelectedValue);
                }
                if (clsCheckDBNull.ToDecimal(drpFridayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["FriTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpFridayTimeCategory.SelectedValue);
                }
                if (clsCheckDBNull.ToDecimal(drpSaturdayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["SatTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpSaturdayTimeCategory.SelectedValue);
                }
                if (clsCheckDBNull.ToDecimal(drpSundayTimeCategory.SelectedValue) > 0)
                {
                    dtOvertimeOption.Rows[TableRowIndex]["SunTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(drpSundayTimeCategory.SelectedValue);
                }
                // Options without hour targets clear their target tables. The merge below then
                // removes any stored targets for this option.
                dtOvertimeTarget = null;
                dtOvertimeTargetWeekday = null;
            }
            else if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
            {
                dtOvertimeOption.Rows[TableRowIndex]["IsUnScheduledAsOvertime"] = clsCheckDBNull.ToBool(chkIsUnscheduled.Checked);
                
                // The rate category is saved only when unscheduled time counts as overtime.
                // Validation has already required it to be greater than 0.
                if (clsCheckDBNull.ToBool(chkIsUnscheduled.Checked))
                {
                    dtOvertimeOption.Rows[TableRowIndex]["OverTimeRateTimeCategoryIDref"] = clsCheckDBNull.ToDecimal(ddlOverTimeCategory.SelectedValue);
                }
                // Both editing target tables are emptied, so the merge below leaves no stored
                // targets under this option.
                dtOvertimeTarget = null;
                dtOvertimeTargetWeekday = null;
            }
            else if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Timebands_linked_to_rounding_zones.GetHashCode())
            {
                // The required validators enabled for this option make sure all three categories
                // are chosen.
                dtOvertimeOption.Rows[TableRowIndex]["BeforeShiftTimeCategoryIDRef"] = clsCheckDBNull.ToDecimal(drpBeforeShiftCategory.SelectedValue);
                dtOvertimeOption.Rows[TableRowIndex]["DuringShiftTimeCategoryIDRef"] = clsCheckDBNull.ToDecimal(drpDuringShiftCategory.SelectedValue);
                dtOvertimeOption.Rows[TableRowIndex]["AfterShiftTimeCategoryIDRef"] = clsCheckDBNull.ToDecimal(drpAfterShiftCategory.SelectedValue);
            }
            else if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Fixed_timebands_for_each_day.GetHashCode())
            {

                // Cleared so nothing from earlier nested binding is carried forward.
                dtTimebandsOverTime = null;

            }

            // This is a separate if, not part of the chain above. For this option the flag comes
            // from a different checkbox and overrides the false set earlier.
            if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
            {
                dtOvertimeOption.Rows[TableRowIndex]["IsUnScheduledAsOvertime"] = clsCheckDBNull.ToBool(chkUnscheduledDaySetAsNormalCategory.Checked);
            }

            // Commits the edited row so the copies made below have no pending changes.
            dtOvertimeOption.AcceptChanges();
            // The pay-period, expected-hours and each-day-schedule options match none of the
            // branches above, so their grid rows reach this merge unchanged.
            DataTable dtTempData = dsOvertimeOptionDetails.Tables[1].Copy();
            
            // Replace-all merge: every stored target row that belongs to this option is dropped,
            // then the rows currently being edited are appended. A row removed in the grid
            // therefore disappears from the stored set too.
            DataRow[] drRows = dtTempData.Select("ParentRowIndex = " + RowIndex);
            foreach (DataRow drRow in drRows)
            {
                dtTempData.Rows.Remove(drRow);
            }
            // Each editing row is appended by value. Its ParentRowIndex was set when it was loaded
            // for this option or when it was saved in add mode.
            for (int i = 0; i < dtOvertimeTarget.Rows.Count; i++)
            {
                dtTempData.Rows.Add(dtOvertimeTarget.Rows[i].ItemArray);
            }

            dtTempData.AcceptChanges();

            // A new set is built and stored instead of editing the session set, so the stored set
            // changes only once both tables are ready.
            DataSet NewDs = new DataSet();
            NewDs.Tables.Add(dtOvertimeOption.Copy());
            NewDs.Tables.Add(dtTempData);
            NewDs.AcceptChanges();
            dsOvertimeOptionDetails = NewDs;
            dsOvertimeOptionDetails.AcceptChanges();
            // This reset is needed before the weekday rebuild below. The lazy getter then reloads
            // the option table from the set just stored in session, so the weekday set gets the
            // same option rows.
            dtOvertimeOption = null;
            // Cleared so any later read rebuilds an empty table. The merged rows now live only in
            // the session set.
            dtOvertimeTarget = null;

            clsCommon.DisposeOf(NewDs);
            clsCommon.DisposeOf(dtTempData);


            // Same drop-and-append merge as above, applied to the weekday set and its editing
            // table.
            DataTable dtTempDataWeekday = dsOvertimeOptionDetailsWeekday.Tables[1].Copy();

            DataRow[] drRowsWeekday = dtTempDataWeekday.Select("ParentRowIndex = " + RowIndex);
            foreach (DataRow drRow in drRowsWeekday)
            {
                dtTempDataWeekday.Rows.Remove(drRow);
            }
            for (int i = 0; i < dtOvertimeTargetWeekday.Rows.Count; i++)
            {
                dtTempDataWeekday.Rows.Add(dtOvertimeTargetWeekday.Rows[i].ItemArray);
            }

            dtTempDataWeekday.AcceptChanges();

            DataSet NewDsWeekday = new DataSet();
            NewDsWeekday.Tables.Add(dtOvertimeOption.Copy());
            NewDsWeekday.Tables.Add(dtTempDataWeekday);
            NewDsWeekday.AcceptChanges();
            dsOvertimeOptionDetailsWeekday = NewDsWeekday;
            dsOvertimeOptionDetailsWeekday.AcceptChanges();
            // Cleared again so the timeband step below reloads the option table from the general
            // set just stored.
            dtOvertimeOption = null;
            dtOvertimeTargetWeekday = null;

            clsCommon.DisposeOf(NewDsWeekday);
            clsCommon.DisposeOf(dtTempDataWeekday);

            // The fixed-band option cannot be stored unless every weekday has at least one band.
            if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Fixed_timebands_for_each_day.GetHashCode())
            {
                // One counter per weekday. Every band row in the session set is counted, whatever
                // its ParentRowIndex.
                int MondayCount = 0, TuesdayCount = 0, WednesdayCount = 0, ThursdayCount = 0, FridayCount = 0, SaturdayCount = 0, SundayCount = 0;
                    
                // Weekday numbers 1 to 7 stand for Monday to Sunday, as in BindTimebandsGrid. Rows
                // with any other number are not counted, so they cannot satisfy a day.
                for (int Oi = 0; Oi <= dsTimebandsOverTimeDetails.Tables[1].Rows.Count - 1; Oi++)
                {
                    if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 1)
                    {
                        MondayCount++;
                    }
                    else if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 2)
                    {
                        TuesdayCount++;
                    }
                    else if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 3)
                    {
                        WednesdayCount++;
                    }
                    else if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 4)
                    {
                        ThursdayCount++;
                    }
                    else if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 5)
                    {
                        FridayCount++;
                    }
                    else if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 6)
                    {
                        SaturdayCount++;
                    }
                    else if (clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[1].Rows[Oi]["Weekday"]) == 7)
                    {
                        SundayCount++;
                    }
                }
                // Each day without bands is appended as "Name ," so the alert can list all missing
                // days at once.
                string validateMessage = string.Empty;
                // A day fails when no band row carries its number.
                if (MondayCount <= 0)
                {
                    validateMessage += "Monday ,";
                }
                if (TuesdayCount <= 0)
                {
                    validateMessage += "Tuesday ,";
                }
                if (WednesdayCount <= 0)
                {
                    validateMessage += "Wednesday ,";
                }
                if (ThursdayCount <= 0)
                {
                    validateMessage += "Thursday ,";
                }
                if (FridayCount <= 0)
                {
                    validateMessage += "Friday ,";
                }
                if (SaturdayCount <= 0)
                {
                    validateMessage += "Saturday ,";
                }
                if (SundayCount <= 0)
                {
                    validateMessage += "Sunday ,";
                }
                // Trims only the outer commas. For example, "Monday ,Sunday ," becomes "Monday
                // ,Sunday ", and the TrimEnd below then gives "Monday ,Sunday".
                validateMessage = validateMessage.Trim(',');

                if (validateMessage != string.Empty)
                {
                    validateMessage = validateMessage.TrimEnd();
                    // Registered as a startup script, so the alert shows when this postback's page
                    // loads in the popup.
                    ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('Please enter time bands for (" + validateMessage + ").');", true);
                    // By this point the option row and the hour targets are already written to
                    // session. Returning here only skips storing the timebands and refreshing the
                    // parent page.
                    return;
                }
            }

            // Copies every band row in the session set, without filtering by ParentRowIndex, so
            // bands from other options stay stored.
            DataTable dtTempDataOverTime = dsTimebandsOverTimeDetails.Tables[1].Copy();

            dtTempDataOverTime.AcceptChanges();

            DataSet newDsTimebandsOverTimeSet = new DataSet();
            // Tables[0] is reloaded lazily from the general set, because dtOvertimeOption was
            // cleared above.
            newDsTimebandsOverTimeSet.Tables.Add(dtOvertimeOption.Copy());
            newDsTimebandsOverTimeSet.Tables.Add(dtTempDataOverTime);
            newDsTimebandsOverTimeSet.AcceptChanges();
            dsTimebandsOverTimeDetails = newDsTimebandsOverTimeSet;
            dsTimebandsOverTimeDetails.AcceptChanges();
            // Cleared so the day grid is rebuilt the next time it is bound.
            dtTimebandsForEachDay = null;

            clsCommon.DisposeOf(newDsTimebandsOverTimeSet);
            clsCommon.DisposeOf(dtTempDataOverTime);

            // Last step, reached only after all three session sets are stored.
            RefreshParentPage();
        }
    }

    /// <summary>
    /// Also called directly from edit mode with null arguments, so it must not use sender or e. It
    /// rebuilds the option list for the chosen calculation type and then updates the visible
    /// section.
    /// </summary>
    protected void drpOvertimeCalculationType_SelectedIndexChanged(object sender, System.EventArgs e)
    {
        // The list is rebuilt each time, so any earlier option selection is lost and the "-1"
        // placeholder becomes selected.
        if (drpOvertimeOption.Items.Count > 0)
        {
            drpOvertimeOption.Items.Clear();
        }

        // Only a selection past the first item fills the option list. Otherwise the list keeps
        // just its placeholder.
        if (drpOvertimeCalculationType.SelectedIndex > 0)
        {
            drpOvertimeOption.Items.Insert(0, new ListItem("Select Overtime Option", "-1"));

            // Calculation type "1" offers the daily options 1, 3, 4, 5, 7 and 8. Type "2" offers
            // the pay-period options 2 and 6. Any other type shows only the placeholder.
            if (drpOvertimeCalculationType.SelectedValue == "1")
            {
                drpOvertimeOption.Items.Insert(1, new ListItem("Targets of Hours per Day", "1"));
                drpOvertimeOption.Items.Insert(2, new ListItem("Pay a day at a set rate", "3"));
                drpOvertimeOption.Items.Insert(3, new ListItem("Daily overtime targets for each day schedule", "4"));
                drpOvertimeOption.Items.Insert(4, new ListItem("Daily overtime target set by expected hours", "5"));
                drpOvertimeOption.Items.Insert(5, new ListItem("Timebands linked to rounding zones", "7"));
                drpOvertimeOption.Items.Insert(6, new ListItem("Fixed time bands for each day", "8"));
            }
            else if (drpOvertimeCalculationType.SelectedValue == "2")
            {
                drpOvertimeOption.Items.Insert(1, new ListItem("Targets of Hours for Pay Period", "2"));
                drpOvertimeOption.Items.Insert(2, new ListItem("Period overtime target set by expected hours", "6"));
            }
        }
        else
        {
            drpOvertimeOption.Items.Insert(0, new ListItem("Select Overtime Option", "-1"));
        }

        // After the rebuild the "-1" placeholder is selected, so this call hides every option
        // section until an option is picked. For example, it hides a rounding-zone section that
        // was open before the type changed.
        SetControlsForOvertime(clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue));
    }

    /// <summary>
    /// Loads all time categories and binds them to the seven day dropdowns. The placeholder is
    /// inserted even when no categories come back, so each list always has an empty-valued first
    /// item.
    /// </summary>
    private void BindTimeCategoryDropdown()
    {
        // Categories are read through the data layer on each first load and are not cached.
        clsTimeCategoryDAL m_clsTimeCategoryDAL = new clsTimeCategoryDAL();
        DataTable dtTimeCategory = m_clsTimeCategoryDAL.SelectAll();

        if (dtTimeCategory != null && dtTimeCategory.Rows.Count > 0)
        {
            
            // Categories are bound with their names shown and their IDs as values. Submit and edit
            // mode therefore read and set IDs.
            clsCommon.CustomBindDropDown(drpMondayTimeCategory, dtTimeCategory,"CategoryName", "TimeCategoryID", false);
            clsCommon.CustomBindDropDown(drpTuesdayTimeCategory, dtTimeCategory,"CategoryName", "TimeCategoryID", false);
            clsCommon.CustomBindDropDown(drpWednesdayTimeCategory, dtTimeCategory,"CategoryName", "TimeCategoryID", false);
            clsCommon.CustomBindDropDown(drpThursdayTimeCategory, dtTimeCategory,"CategoryName", "TimeCategoryID", false);
            clsCommon.CustomBindDropDown(drpFridayTimeCategory, dtTimeCategory, "CategoryName", "TimeCategoryID", false);
            clsCommon.CustomBindDropDown(drpSaturdayTimeCategory, dtTimeCategory, "CategoryName", "TimeCategoryID", false);
            clsCommon.CustomBindDropDown(drpSundayTimeCategory, dtTimeCategory, "CategoryName", "TimeCategoryID", false);
        }

        drpMondayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
        drpTuesdayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
        drpWednesdayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
        drpThursdayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
        drpFridayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
        drpSaturdayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
        drpSundayTimeCategory.Items.Insert(0, new ListItem("Select Category", ""));
    }

    /// <summary>
    /// Checks run in order, and the first failure decides the message, so at most one error is
    /// shown. Target checks write their own labels and return early.
    /// </summary>
    private bool IsDataValid()
    {
        string strMessage = "";

        // Single quotes are doubled so a name such as O'Brien cannot break the filter expression.
        // The current row is excluded by its RowIndex.
        if ((dtOvertimeOption.Select("WorkingRuleOvertimeOptionName = '" + txtOvertimeOptionName.Text.Replace("'", "''") + "' AND RowIndex <> " + RowIndex.ToString()).Length > 0))
        {
            
            strMessage = "Working rule overtime option name already exist.";
        }
        else if ((dtOvertimeOption.Select("OverTimeCalculationType = '" + drpOvertimeCalculationType.SelectedValue + "' AND RowIndex <> " + RowIndex.ToString()).Length > 0))
        {
            strMessage = "Overtime option for this calculation type already exists.";
        }
        else if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode() && chkIsUnscheduled.Checked && clsCheckDBNull.ToDecimal(ddlOverTimeCategory.SelectedValue) <= 0)
        {
            // Reached for Targets of Hours per Day when the unscheduled flag is on but the rate
            // dropdown has no real category.
            strMessage = "Please select overtime rate category.";
        }
        else if(clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_for_Pay_Period.GetHashCode() 
            || clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_set_by_Expected_Hours.GetHashCode()
            || clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode()
            || clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Period_overtime_target_set_by_expected_hours.GetHashCode())
        {            
            // Target errors are written to their own labels inside IsOvertimeTargetValid, so
            // strMessage stays empty on this path.
            if (!IsOvertimeTargetValid())
            {
                return false;
            }
        }

        if (strMessage != "")
        {            
                lblErrorMsg.Text = strMessage;            
            return false;
        }

        return true;
    }

    /// <summary>
    /// Calls Refresh on the parent window, so the page must run inside a frame whose parent defines
    /// that function.
    /// </summary>
    private void RefreshParentPage()
    {
        // The parent refresh is delayed by 500 ms so that the session writes and this response
        // finish first.
        ClientScript.RegisterStartupScript(GetType(), "SetView", "setTimeout('window.parent.Refresh();', 500);", true);
    }
    #endregion

    #region Methods

    /// <summary>
    /// Loads the option's stored row into the form, then copies its child rows from all three
    /// session sets into the editing tables and binds the grids.
    /// </summary>
    private void FillControlsForEditMode()
    {
        // Edit mode uses the session option table itself rather than a copy, so the row found
        // below is the stored row.
        dtOvertimeOption = dsOvertimeOptionDetails.Tables[0];
        
        // An option that already has a database ID is found by that ID. An option added in this
        // session only (ID 0) is found by its RowIndex.
        if (WorkingRuleOvertimeOptionID > 0)
            TableRowIndex = dtOvertimeOption.Rows.IndexOf(dtOvertimeOption.Select("WorkingRuleOverTimeOptionID = " + WorkingRuleOvertimeOptionID.ToString())[0]);
        else if (RowIndex > 0)
            TableRowIndex = dtOvertimeOption.Rows.IndexOf(dtOvertimeOption.Select("RowIndex = " + RowIndex.ToString())[0]);

        // Select above returns an empty array when nothing matches, and indexing [0] then throws.
        // The query string must therefore point at an existing option.
        DataRow drRow = dtOvertimeOption.Rows[TableRowIndex];
        txtOvertimeOptionName.Text = clsCheckDBNull.ToStr(drRow["WorkingRuleOverTimeOptionName"]);
        // The calculation type is set first, because the option list it drives is empty until the
        // handler below rebuilds it.
        drpOvertimeCalculationType.SelectedValue = clsCheckDBNull.ToStr(drRow["OverTimeCalculationType"]);
        // The event handler is called directly so that the option list matching the stored
        // calculation type exists before its value is selected. Reversing these two steps would
        // make the selection fail.
        drpOvertimeCalculationType_SelectedIndexChanged(null, null);
        drpOvertimeOption.SelectedValue = clsCheckDBNull.ToStr(drRow["OvertimeOptions"]);
        // SetControlsForOvertime resets the checkboxes and the category dropdown. The unscheduled
        // and category values below must therefore be restored after this call, not before it.
        SetControlsForOvertime(clsCheckDBNull.ToInt(drRow["OvertimeOptions"]));

        // The stored flag goes to one of two checkboxes depending on the option, matching how
        // submit writes it.
        if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
        {
            chkUnscheduledDaySetAsNormalCategory.Checked = clsCheckDBNull.ToBool(drRow["IsUnScheduledAsOvertime"]);
        }
        else
        {
            chkIsUnscheduled.Checked = clsCheckDBNull.ToBool(drRow["IsUnScheduledAsOvertime"]);
        }

        // The saved rate category is shown only while its flag is on, the same rule submit uses
        // when storing it.
        if (clsCheckDBNull.ToInt(drRow["OverTimeRateTimeCategoryIDref"]) > 0 && clsCheckDBNull.ToBool(drRow["IsUnScheduledAsOvertime"]))
        {
            ddlOverTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["OverTimeRateTimeCategoryIDref"]);
        }

        // These selections hold because SetControlsForOvertime, which refills these three
        // dropdowns for the rounding-zone option, has already run. A zero or null value leaves the
        // placeholder.
        if (clsCheckDBNull.ToInt(drRow["BeforeShiftTimeCategoryIDRef"]) > 0)
        {            
            drpBeforeShiftCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["BeforeShiftTimeCategoryIDRef"]);            
        }

        if (clsCheckDBNull.ToInt(drRow["DuringShiftTimeCategoryIDRef"]) > 0)
        {            
            drpDuringShiftCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["DuringShiftTimeCategoryIDRef"]);
        }

        if (clsCheckDBNull.ToInt(drRow["AfterShiftTimeCategoryIDRef"]) > 0)
        {            
            drpAfterShiftCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["AfterShiftTimeCategoryIDRef"]);
        }

        // Enabled state follows the stored flag for every option, since SetControlsForOvertime
        // disabled both controls.
        ddlOverTimeCategory.Enabled = clsCheckDBNull.ToBool(drRow["IsUnScheduledAsOvertime"]);

        reqOverTimeCat.Enabled = clsCheckDBNull.ToBool(drRow["IsUnScheduledAsOvertime"]);

        // 0 or null means no category, so the dropdown stays on its placeholder.
        if(clsCheckDBNull.ToDecimal(drRow["MonTimeCategoryIDref"])>0)
        {
            drpMondayTimeCategory.SelectedValue=clsCheckDBNull.ToStr(drRow["MonTimeCategoryIDref"]);
        }

        if (clsCheckDBNull.ToDecimal(drRow["TueTimeCategoryIDref"]) > 0)
        {
            drpTuesdayTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["TueTimeCategoryIDref"]);
        }
        if (clsCheckDBNull.ToDecimal(drRow["WedTimeCategoryIDref"]) > 0)
        {
            drpWednesdayTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["WedTimeCategoryIDref"]);
        }
        if (clsCheckDBNull.ToDecimal(drRow["ThuTimeCategoryIDref"]) > 0)
        {
            drpThursdayTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["ThuTimeCategoryIDref"]);
        }

        if (clsCheckDBNull.ToDecimal(drRow["FriTimeCategoryIDref"]) > 0)
        {
            drpFridayTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["FriTimeCategoryIDref"]);
        }

        if (clsCheckDBNull.ToDecimal(drRow["SatTimeCategoryIDref"]) > 0)
        {
            drpSaturdayTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["SatTimeCategoryIDref"]);
        }
        if (clsCheckDBNull.ToDecimal(drRow["SunTimeCategoryIDref"]) > 0)
        {
            drpSundayTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRow["SunTimeCategoryIDref"]);
        }

        // Target rows are linked to this option by ParentRowIndex. dtOvertimeTarget is cleared
        // first so the getter makes an empty table for the import.
        DataRow[] drOvertimeTargetRows = dsOvertimeOptionDetails.Tables[1].Select("ParentRowIndex = " + RowIndex);
        dtOvertimeTarget = null;
        foreach (DataRow drRow1 in drOvertimeTargetRows)
        {
            dtOvertimeTarget.ImportRow(drRow1);
        }

        // These reloads take every child row with this ParentRowIndex, without the option filter
        // that dtOverTimeOptions applies. They replace whatever that call loaded during
        // SetControlsForOvertime.
        BindOvertimeTargetGrid();

        DataRow[] drOvertimeTargetRowsWeekday = dsOvertimeOptionDetailsWeekday.Tables[1].Select("ParentRowIndex = " + RowIndex);
        dtOvertimeTargetWeekday = null;
        foreach (DataRow drRow1 in drOvertimeTargetRowsWeekday)
        {
            dtOvertimeTargetWeekday.ImportRow(drRow1);
        }

        BindOvertimeTargetGridWeekday();

        // The band rows are loaded the same way as the target rows above, by ParentRowIndex.
        DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("ParentRowIndex = " + RowIndex);
        // Loaded for completeness, but the day grid's row binding below reads its bands again from
        // the session set.
        dtTimebandsOverTime = null;
        foreach (DataRow drRow1 in drTimebandsOverTimeRows)
        {
            dtTimebandsOverTime.ImportRow(drRow1);
        }

        // Rebuilds the seven-day grid. Each day's nested grid is filled by weekday from the
        // session set, not from the table loaded just above.
        BindTimebandsGrid();
    }

    /// <summary>
    /// For an option with a database ID, reloads the three editing tables with stored child rows
    /// that match both this ParentRowIndex and the selected option value. For ID 0 the tables are
    /// left unchanged.
    /// </summary>
    private void dtOverTimeOptions()
    {
        clsWorkingRuleDAL m_clsWorkingRuleDAL = new clsWorkingRuleDAL();

        if (WorkingRuleOvertimeOptionID > 0)
        {
            // Filtering by OverTimeOption means that switching the dropdown to another option
            // shows only targets saved under that option. For example, targets stored under option
            // 2 are not shown after switching to option 6.
            DataRow[] drOvertimeTargetRows = dsOvertimeOptionDetails.Tables[1].Select("ParentRowIndex = " + RowIndex + " and OverTimeOption=" + clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue));
            dtOvertimeTarget = null;
            foreach (DataRow drRow in drOvertimeTargetRows)
            {
                dtOvertimeTarget.ImportRow(drRow);
            }

            DataRow[] drOvertimeTargetRowsWeekday = dsOvertimeOptionDetailsWeekday.Tables[1].Select("ParentRowIndex = " + RowIndex + " and OverTimeOption=" + clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue));
            dtOvertimeTargetWeekday = null;
            foreach (DataRow drRow in drOvertimeTargetRowsWeekday)
            {
                dtOvertimeTargetWeekday.ImportRow(drRow);
            }

            DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("ParentRowIndex = " + RowIndex + " and OverTimeOption=" + clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue));
            dtTimebandsOverTime = null;
            foreach (DataRow drRow in drTimebandsOverTimeRows)
            {
                dtTimebandsOverTime.ImportRow(drRow);
            }
        }
    }

    /// <summary>
    /// Appends a blank option row to a copy of the session option table and gives it the next free
    /// RowIndex. Nothing reaches session until submit stores the table.
    /// </summary>
    private void FillControlsForAddMode()
    {
        
        txtOvertimeOptionName.Text = "";
        drpOvertimeCalculationType.SelectedValue ="";
        drpOvertimeOption.SelectedValue = "";

        // A copy is used, so the blank row exists only in this page's table until submit stores
        // it.
        dtOvertimeOption = dsOvertimeOptionDetails.Tables[0].Copy();

        DataRow dr = dtOvertimeOption.NewRow();

        // IDs and category references start at 0, which the greater-than-zero checks in edit mode
        // and submit read as unset.
        dr["WorkingRuleOverTimeOptionID"] = 0;
        dr["WorkingRuleIDref"] = 0;
        dr["RowIndex"] = 0;
        dr["WorkingRuleOverTimeOptionName"] = string.Empty;
        dr["OvertimeOptions"] = 0;
        dr["OverTimeCalculationType"] = 0;
        dr["IsUnScheduledAsOvertime"] = false;


        dr["MonTimeCategoryIDref"] = 0;
        dr["TueTimeCategoryIDref"] = 0;
        dr["WedTimeCategoryIDref"] = 0;
        dr["ThuTimeCategoryIDref"] = 0;
        dr["FriTimeCategoryIDref"] = 0;
        dr["SatTimeCategoryIDref"] = 0;
        dr["SunTimeCategoryIDref"] = 0;
        dr["BeforeShiftTimeCategoryIDRef"] = 0;
        dr["DuringShiftTimeCategoryIDRef"] = 0;
        dr["AfterShiftTimeCategoryIDRef"] = 0;

        dtOvertimeOption.Rows.Add(dr);
        dtOvertimeOption.AcceptChanges();

        // The new row was added with RowIndex 0, so the maximum comes from the rows that already
        // exist. For example, existing rows 1 and 2 give 3. With no other rows the maximum is 0,
        // which gives 1.
        RowIndex = clsCheckDBNull.ToInt(dtOvertimeOption.Compute("MAX(RowIndex)", "")) + 1;

        // Rows.Add appends, so this is the last position in the table.
        TableRowIndex = dtOvertimeOption.Rows.IndexOf(dr);

        // On a first request the editing tables are still empty, so both grids bind to their empty
        // state.
        BindOvertimeTargetGrid();
        BindOvertimeTargetGridWeekday();
        // The new RowIndex is written only after the grids are bound. Child rows created later
        // take it as their ParentRowIndex.
        dtOvertimeOption.Rows[TableRowIndex]["RowIndex"] = RowIndex;
        dtOvertimeOption.AcceptChanges();
    }

    /// <summary>
    /// Builds the empty general set returned when session has none: the option table plus an empty
    /// target table.
    /// </summary>
    private DataSet CreateWorkingRuleOvertimeOptionDetailSet()
    {
        DataSet ds = new DataSet();

        DataTable dt = new DataTable();
        dt.TableName = "dtOvertimeOption";
        dt.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleOverTimeOptionID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal")); 
         dt.Columns.Add("WorkingRuleOverTimeOptionName", System.Type.GetType("System.String"));
        dt.Columns.Add("OvertimeOptions", System.Type.GetType("System.Int32"));
        dt.Columns.Add("OverTimeCalculationType", System.Type.GetType("System.Int32"));
        dt.Columns.Add("IsUnScheduledAsOvertime", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("OverTimeRateTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("MonTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TueTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WedTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("ThuTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("FriTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("SatTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("SunTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("BeforeShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("DuringShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("AfterShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        
        ds.Tables.Add(dt);

        // The target table comes from the same factory as dtOvertimeTarget, so rows merged on
        // submit line up by position.
        ds.Tables.Add(CreateWorkingRuleOvertimeTargetsDetailTable());

        return ds;
    }

    /// <summary>
    /// Builds the general target table used by both the session set and the editing table.
    /// </summary>
    private DataTable CreateWorkingRuleOvertimeTargetsDetailTable()
    {
        DataTable dt;
        dt = new DataTable();
        dt.TableName = "dtOvertimeOptionDetails";
        // ParentRowIndex links the row to the option's RowIndex. OverTimeOption records the option
        // value the row was saved under, which dtOverTimeOptions filters on.
        dt.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        // Hours are kept as text in an hours-and-minutes form, not as a number.
        dt.Columns.Add("TargetHours", System.Type.GetType("System.String"));
        dt.Columns.Add("TimeCategoryIdref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));
        dt.Columns.Add("OverTimeOption", System.Type.GetType("System.Int32"));
        // This column set is shared by the session child table and the editing table. Submit
        // copies rows between them with ItemArray, so the column order must match in both.
        return dt.Copy();
    }

    /// <summary>
    /// Shows the section for the given option value, binds its grids and sets the hint text from
    /// the calculation type and option dropdowns. Callers must restore saved checkbox and category
    /// values after calling it.
    /// </summary>
    private void SetControlsForOvertime(int overtimeOption)
    {
        // Every section and validator is reset first, so only the section for the given option is
        // visible. -1 or an unknown value hides them all.
        tblTargetOfHoursperDay.Visible = false;
        tblTargetOfHoursperPayPeriod.Visible = false;
        pnlTargetOfHoursperPayPeriodWeekday.Visible = false;
        tblTimebandsLinkedToRoundingZones.Visible = false;
        tblTimebandsForEachDay.Visible = false;
        tblPayDayAsSetRate.Visible = false;
        ddlOverTimeCategory.SelectedIndex = 0;
        ddlOverTimeCategory.Enabled = false;
        // The unscheduled checkbox and its category dropdown are cleared here. Callers that
        // restore saved values must do so after this call.
        chkIsUnscheduled.Checked = false;
        reqOverTimeCat.Enabled = false;
        rfvBeforeShiftCategory.Enabled = false;
        rfvDuringShiftCategory.Enabled = false;
        rfvAfterShiftCategory.Enabled = false;

        //Targets of Hours per Day
        if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day.GetHashCode())
        {
            tblTargetOfHoursperDay.Visible = true;
        }
        else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_for_Pay_Period.GetHashCode()
            || overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_set_by_Expected_Hours.GetHashCode()
            || overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode()
            || overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Period_overtime_target_set_by_expected_hours.GetHashCode()) //Targets of Hours for Pay Period
        {
            // Only the two pay-period options show the weekday panel. The label text names the
            // option in use.
            if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_for_Pay_Period.GetHashCode())
            {
                lblTargetOption.Text = "Targets of hours for pay period";
                pnlTargetOfHoursperPayPeriodWeekday.Visible = true;
            }
            else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_set_by_Expected_Hours.GetHashCode())
            {
                lblTargetOption.Text = "Targets of hours for daily overtime targets set by expected hours";
            }
            else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode())
            {
                lblTargetOption.Text = "Targets of hours for daily overtime targets for each day schedule";
            }

            else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Period_overtime_target_set_by_expected_hours.GetHashCode())
            {
                lblTargetOption.Text = "Targets of hours for period overtime target set by expected hours";
                pnlTargetOfHoursperPayPeriodWeekday.Visible = true;
            }
            
            

            tblTargetOfHoursperPayPeriod.Visible = true;


            // The target tables are reloaded before binding so the grid shows rows for the option
            // now selected.
            dtOverTimeOptions();
            // Pay-period targets bind both grids. The other target options bind the general grid
            // only.
            if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_for_Pay_Period.GetHashCode())
            {
                BindOvertimeTargetGrid();
                BindOvertimeTargetGridWeekday(); 
            }
            else
            {
                BindOvertimeTargetGrid();
            }
        }
        else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Pay_a_day_at_a_set_rate.GetHashCode())//Pay a day at a set rate
        {
            tblPayDayAsSetRate.Visible = true;
        }
        else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Timebands_linked_to_rounding_zones.GetHashCode()) //Timebands linked to rounding zones
        {
            // Rounding zones need all three before, during and after categories, and submit stores
            // them directly.
            tblTimebandsLinkedToRoundingZones.Visible = true;

            // The before, during and after dropdowns are refilled each time this option is shown,
            // which drops their earlier selection.
            clsCommon.FillTimeCategoryDropdown(drpBeforeShiftCategory, "Select Category", "", true);
            clsCommon.FillTimeCategoryDropdown(drpDuringShiftCategory, "Select Category", "", true);
            clsCommon.FillTimeCategoryDropdown(drpAfterShiftCategory, "Select Category", "", true);

            // These required-field validators are active only while the rounding-zone section is
            // shown.
            rfvBeforeShiftCategory.Enabled = true;
            rfvDuringShiftCategory.Enabled = true;
            rfvAfterShiftCategory.Enabled = true;
        }
        else if (overtimeOption == clsEnum.WorkingRuleOvertimeOptions.Fixed_timebands_for_each_day.GetHashCode()) //Fixed time bands for each day
        {
            // The day grid is bound first, and its nested grids read bands from the session set,
            // so the reload that follows does not change what is shown.
            tblTimebandsForEachDay.Visible = true;
            BindTimebandsGrid();            
            dtOverTimeOptions();
        }

        //if day based overtime calculation few overtime options should have message
        if (drpOvertimeCalculationType.SelectedValue == clsEnum.WorkingRuleOvertimeCalculationType.Daily.GetHashCode().ToString())
        {
            if (drpOvertimeOption.SelectedValue == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule.GetHashCode().ToString() || drpOvertimeOption.SelectedValue == clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_set_by_Expected_Hours.GetHashCode().ToString())
            {
                tdMessage.InnerText = "Please set overtime targets to be applied after the normal hours targets have been reached e.g. first 2 hours at overtime category 1, everything else at overtime category 2. Targets for Normal hours will be based on the working hours defined on the Schedule Planner";
            }
            else
            {
                tdMessage.InnerText = "";
            }

        }
        else if (drpOvertimeCalculationType.SelectedValue == clsEnum.WorkingRuleOvertimeCalculationType.Payroll_Period.GetHashCode().ToString())
        {
            // The pay-period hint applies to every option under that calculation type.
            tdMessage.InnerText = "Set Category for Hour wise, e.q. First 40 hours as normal category, Second 10 hours as overtime category, else as overtime category2";
        }
        else
        {
            tdMessage.InnerText = "";
        }
    }

    /// <summary>
    /// Validates the overtime target hours.
    /// </summary>
    /// <returns></returns>
    private bool IsOvertimeTargetValid()
    {
        // Blank rows and any open grid edit are dropped before validating, so an unfinished row is
        // neither counted nor rejected.
        RemoveAllEmptyRows();
        CancelGridEditRows();

        int dayHours = 0;
        // The hour limit is the length of one pay period. An unknown calendar type leaves it at 0.
        if (clsCheckDBNull.ToInt(PayrollCalendarType) == clsEnum.PayrollCalendarType.Weekly.GetHashCode())
        {
            dayHours = 7 * 24; //7 days * 24 hours = 168 hours
        }
        else if (clsCheckDBNull.ToInt(PayrollCalendarType) == clsEnum.PayrollCalendarType.Bi_Weekly.GetHashCode())
        {
            dayHours = 14 * 24; //14 days * 24 hours = 336 hours
        }
        else if (clsCheckDBNull.ToInt(PayrollCalendarType) == clsEnum.PayrollCalendarType.Four_Weekly.GetHashCode())
        {
            dayHours = (7 * 24) * 4; //28 days * 24 hours = 672 hours
        }
        else if (clsCheckDBNull.ToInt(PayrollCalendarType) == clsEnum.PayrollCalendarType.Monthly.GetHashCode())
        {
            // Monthly uses the longest month, 31 days, so any month's total fits.
            dayHours = 31 * 24; //31 days * 24 hours = 744 hours
        }
        string validateMessage = string.Empty;
        // Only "Targets of Hours for Pay Period" also checks the per-weekday targets. All other
        // target options check the general list only, with mode 1.
        if (clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue) != clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_for_Pay_Period.GetHashCode())
        {
            // The shared validator returns an error text, or an empty string when the table
            // passes. Its mode argument and flag are passed through as given.
            validateMessage = clsCommon.ValidateTotalTargetHours(dtOvertimeTarget, "TargetHours", dayHours, PayrollCalendarType.ToString(), false, 1);

            if (validateMessage != string.Empty)
            {
                // Errors from the general table go to the target label. Weekday errors go to their
                // own label.
                lblOvertimeTargetErrMsg.Text = validateMessage;
                return false;
            }
        }
        else
        {
            validateMessage = clsCommon.ValidateTotalTargetHours(dtOvertimeTarget, "TargetHours", dayHours, PayrollCalendarType.ToString(), false,  2);

            if (validateMessage != string.Empty)
            {
                lblOvertimeTargetErrMsg.Text = validateMessage;
                return false;
            }

            if (validateMessage == "")
            {
                // The weekday table is checked only when the general targets passed, so at most
                // one error label is filled at a time.
                validateMessage = clsCommon.ValidateTotalTargetHours(dtOvertimeTargetWeekday, "TargetHours", dayHours, PayrollCalendarType.ToString(), true, 2);

                if (validateMessage != string.Empty)
                {
                    lblOvertimeTargetErrMsgWeekday.Text = validateMessage;
                    return false;
                }
            }

        }
        return true;

    }       

    /// <summary>
    /// Appends a blank target and opens it for editing. The Add button stays disabled until the row
    /// is saved, cancelled or a row is deleted.
    /// </summary>
    protected void btnAddNewTarget_Click(object sender, EventArgs e)
    {
        DataRow dr = dtOvertimeTarget.NewRow();

        dr["WorkingRuleOverTimeTargetID"] = 0;
        // New rows start at zero hours, shown in the system's hour format.
        dr["TargetHours"] = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings("000:00");
        // Category 0 marks the row as blank, so RemoveAllEmptyRows drops it if it is never saved.
        dr["TimeCategoryIdref"] = 0;
        dr["TimeCategoryCode"] = "";
        dr["WorkingRuleOverTimeOptionIDref"] = 0;
        // ParentRowIndex is left unset here. It is filled when the row is saved in add mode.
        dr["OverTimeOption"] = clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue);

        // The row is inserted at the current grid row count and that index is opened for editing,
        // so the new blank row appears last and already in edit mode.
        dtOvertimeTarget.Rows.InsertAt(dr, gvTargetHourCategory.Rows.Count);
        dtOvertimeTarget.AcceptChanges();

        OvertimeTargetGridMode = "add";
        AddButtonEnableDisable(false);
        // Rows.Count is read before the rebind, so it equals the index the new row takes. With
        // three rows shown, the new row goes to index 3, and index 3 opens in edit mode.
        gvTargetHourCategory.EditIndex = gvTargetHourCategory.Rows.Count;

        BindOvertimeTargetGrid();
    }

    /// <summary>
    /// Binds the editing table, or null when it has no rows so the grid shows its empty state. Cell
    /// spacing follows the same choice.
    /// </summary>
    private void BindOvertimeTargetGrid()
    {
        if (dtOvertimeTarget != null && dtOvertimeTarget.Rows.Count > 0)
        {
            gvTargetHourCategory.CellSpacing = 1;
            gvTargetHourCategory.DataSource = dtOvertimeTarget;
            gvTargetHourCategory.DataBind();
        }
        else
        {
            gvTargetHourCategory.CellSpacing = 0;
            gvTargetHourCategory.DataSource = null;
            gvTargetHourCategory.DataBind();
        }
    }

    /// <summary>
    /// The sorted view is saved back as the editing table, so later row indexes from the grid match
    /// table positions when rows are edited or deleted.
    /// </summary>
    private void BindSortedOvertimeTargetGrid()
    {
        DataView dv = new DataView(dtOvertimeTarget);
        // SortDirectionType is turned into text here, so its names must be valid DataView sort
        // keywords.
        dv.Sort = gvOvertimeSortExpression + " " + gvOvertimeSortDirection;
        // ToTable copies the rows in sorted order into a new table.
        dtOvertimeTarget = dv.ToTable();
        dtOvertimeTarget.AcceptChanges();

        if (dv != null && dv.Count > 0)
        {
            gvTargetHourCategory.CellSpacing = 1;
        }
        else
        {
            gvTargetHourCategory.CellSpacing = 0;
        }

        gvTargetHourCategory.DataSource = dv;
        gvTargetHourCategory.DataBind();
    }

    /// <summary>
    /// Drops target rows that have no hours or no category from both editing tables.
    /// </summary>
    private void RemoveAllEmptyRows()
    {
        // After AcceptChanges the rows are Unchanged, so Delete only marks them deleted and the
        // indexes stay stable during the loop. The AcceptChanges after the loop then removes them.
        for (int i = 0; i < dtOvertimeTarget.Rows.Count; i++)
        {
            // A row counts as empty if it has no hours or no category. Category 0 is what the add
            // button puts in.
            if (clsCheckDBNull.ToStr(dtOvertimeTarget.Rows[i]["TargetHours"]) == "" || clsCheckDBNull.ToDecimal(dtOvertimeTarget.Rows[i]["TimeCategoryIdref"]) == 0)
            {
                dtOvertimeTarget.Rows[i].Delete();
            }
        }
        dtOvertimeTarget.AcceptChanges();

        // The weekday table is cleaned in the same call, so validation and general-grid events
        // also drop blank weekday rows.
        for (int i = 0; i < dtOvertimeTargetWeekday.Rows.Count; i++)
        {
            if (clsCheckDBNull.ToStr(dtOvertimeTargetWeekday.Rows[i]["TargetHours"]) == "" || clsCheckDBNull.ToDecimal(dtOvertimeTargetWeekday.Rows[i]["TimeCategoryIdref"]) == 0)
            {
                dtOvertimeTargetWeekday.Rows[i].Delete();
            }
        }
        dtOvertimeTargetWeekday.AcceptChanges();
    }

    /// <summary>
    /// Closes editing on both grids and clears both modes without rebinding. Callers bind
    /// afterwards.
    /// </summary>
    private void CancelGridEditRows()
    {
        gvTargetHourCategory.EditIndex = -1;
        OvertimeTargetGridMode = "";

        gvTargetHourCategoryWeekday.EditIndex = -1;
        OvertimeTargetGridModeWeekday = "";
    }

    private void AddButtonEnableDisable(bool isEnabled)
    {
        btnAddNewTarget.Enabled = isEnabled;
    }

    /// <summary>
    /// Blank rows are removed before the chosen row opens, so an added row that was never saved is
    /// dropped.
    /// </summary>
    protected void gvTargetHourCategory_RowEditing(object sender, GridViewEditEventArgs e)
    {
        OvertimeTargetGridMode = "edit";
        RemoveAllEmptyRows();
        AddButtonEnableDisable(false);
        gvTargetHourCategory.EditIndex = e.NewEditIndex;
        BindOvertimeTargetGrid();
    }

    /// <summary>
    /// Clears the mode and re-enables Add in every case, then rebinds with no row in edit.
    /// </summary>
    protected void gvTargetHourCategory_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // A row added with "add" exists only as an unsaved placeholder, so cancelling removes it.
        // Cancelling an edit keeps the row.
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

    protected void gvTargetHourCategory_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // Leaves the row in edit mode when the page validators fail.
        if (!Page.IsValid) return;
        // The row is written, editing is closed and the grid is rebound inside
        // UpdateTargetHourCategoryRecord. This handler only re-enables Add.
        bool isDuplicate = UpdateTargetHourCategoryRecord(e.RowIndex);
        if (isDuplicate)
        {
            e.Cancel = true;
            return;
        }
        else
        {
            AddButtonEnableDisable(true);
        }
    }

    /// <summary>
    /// Copies the edited grid row's controls into the table row at the same index, so grid order
    /// and table order must match.
    /// </summary>
    private bool UpdateTargetHourCategoryRecord(int rowIndex)
    {
        bool isDuplicate = false;
        // Hours are stored in time format whatever the display setting is. They are converted back
        // for display in RowDataBound.
        dtOvertimeTarget.Rows[rowIndex]["TargetHours"] = clsCommon.ConvertWeeklyHoursToTimeFormat(((TextBox)gvTargetHourCategory.Rows[rowIndex].FindControl("txtTargetHours")).Text);
        dtOvertimeTarget.Rows[rowIndex]["TimeCategoryIdref"] = clsCheckDBNull.ToDecimal(((DropDownList)gvTargetHourCategory.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedValue);
        dtOvertimeTarget.Rows[rowIndex]["TimeCategoryCode"] = clsCheckDBNull.ToStr(((DropDownList)gvTargetHourCategory.Rows[rowIndex].FindControl("drpTimeCategory")).SelectedItem.Text);
        // Column names are matched without regard to case here, so this writes the OverTimeOption
        // column.
        dtOvertimeTarget.Rows[rowIndex]["OvertimeOption"] = clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue);

        // Only new rows get the parent link and zero IDs. Edited rows keep the IDs they were
        // loaded with.
        if (OvertimeTargetGridMode == "add")
        {
            dtOvertimeTarget.Rows[rowIndex]["ParentRowIndex"] = RowIndex;
            dtOvertimeTarget.Rows[rowIndex]["WorkingRuleOverTimeTargetID"] = 0;
            dtOvertimeTarget.Rows[rowIndex]["WorkingRuleOverTimeOptionIDref"] = 0;
        }
        dtOvertimeTarget.AcceptChanges();
        OvertimeTargetGridMode = string.Empty;
        gvTargetHourCategory.EditIndex = -1;
        BindOvertimeTargetGrid();
        return isDuplicate;
    }

    /// <summary>
    /// Same as the general update, plus the weekday number and name read from the row's drpWeekday
    /// list.
    /// </summary>
    private bool UpdateTargetHourCategoryRecordWeekday(int rowIndex)
    {
        bool isDuplicate = false;
        dtOvertimeTargetWeekday.Rows[rowIndex]["TargetHours"] = clsCommon.ConvertWeeklyHoursToTimeFormat(((TextBox)gvTargetHourCategoryWeekday.Rows[rowIndex].FindControl("txtTargetHoursWeekday")).Text);
        dtOvertimeTargetWeekday.Rows[rowIndex]["TimeCategoryIdref"] = clsCheckDBNull.ToDecimal(((DropDownList)gvTargetHourCategoryWeekday.Rows[rowIndex].FindControl("drpTimeCategoryWeekday")).SelectedValue);
        dtOvertimeTargetWeekday.Rows[rowIndex]["TimeCategoryCode"] = clsCheckDBNull.ToStr(((DropDownList)gvTargetHourCategoryWeekday.Rows[rowIndex].FindControl("drpTimeCategoryWeekday")).SelectedItem.Text);
        dtOvertimeTargetWeekday.Rows[rowIndex]["OvertimeOption"] = clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue);
        // The selected value is text, and the Int32 Weekday column converts it on assignment.
        dtOvertimeTargetWeekday.Rows[rowIndex]["Weekday"] = clsCheckDBNull.ToStr(((DropDownList)gvTargetHourCategoryWeekday.Rows[rowIndex].FindControl("drpWeekday")).SelectedValue);
        dtOvertimeTargetWeekday.Rows[rowIndex]["WeekdayName"] = clsCheckDBNull.ToStr(((DropDownList)gvTargetHourCategoryWeekday.Rows[rowIndex].FindControl("drpWeekday")).SelectedItem.Text);

        if (OvertimeTargetGridModeWeekday == "add")
        {
            dtOvertimeTargetWeekday.Rows[rowIndex]["ParentRowIndex"] = RowIndex;
            dtOvertimeTargetWeekday.Rows[rowIndex]["WorkingRuleOverTimeTargetID"] = 0;
            dtOvertimeTargetWeekday.Rows[rowIndex]["WorkingRuleOverTimeOptionIDref"] = 0;
        }
        dtOvertimeTargetWeekday.AcceptChanges();
        OvertimeTargetGridModeWeekday = string.Empty;
        gvTargetHourCategoryWeekday.EditIndex = -1;
        BindOvertimeTargetGridWeekday();
        return isDuplicate;
    }

    protected void gvTargetHourCategory_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Deleting also ends any add in progress, so Add is re-enabled.
        OvertimeTargetGridMode = string.Empty;
        AddButtonEnableDisable(true);
        // The clicked row is removed first. Any blank rows and any open edit are then cleared so
        // the grid indexes match the table again.
        dtOvertimeTarget.Rows.RemoveAt(e.RowIndex);
        RemoveAllEmptyRows();
        CancelGridEditRows();
        BindOvertimeTargetGrid();
    }

    /// <summary>
    /// Edit rows get a masked hours box and a filled category list. Display rows get the hours
    /// label in the system's hour format.
    /// </summary>
    protected void gvTargetHourCategory_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // An edit row on an odd index carries both Alternate and Edit flags, so both states
            // are matched.
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) || e.Row.RowState == DataControlRowState.Edit)
            {
                DropDownList drpTimeCategory = (DropDownList)e.Row.FindControl("drpTimeCategory");
                DataRowView drRowView = (DataRowView)e.Row.DataItem;
                MaskedEditExtender meeMaskedEditor = (MaskedEditExtender)e.Row.FindControl("meeTargetHours");

                // The mask set here is overridden below for daily and payroll-period calculation
                // types.
                clsCommon.SetWeeklyHourMasking(meeMaskedEditor);
                ((TextBox)e.Row.FindControl("txtTargetHours")).Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drRowView["TargetHours"]));

                // A daily calculation allows at most 99:99 in the mask. A payroll-period
                // calculation allows three-digit hours.
                if (drpOvertimeCalculationType.SelectedValue == clsEnum.WorkingRuleOvertimeCalculationType.Daily.GetHashCode().ToString())
                {
                    meeMaskedEditor.Mask = "99:99";
                }
                else if (drpOvertimeCalculationType.SelectedValue == clsEnum.WorkingRuleOvertimeCalculationType.Payroll_Period.GetHashCode().ToString())
                {
                    meeMaskedEditor.Mask = "999:99";
                }

                // The category list is filled per edit row, because the row template creates a new
                // dropdown on each bind.
                if (drpTimeCategory != null)
                {
                    clsCommon.FillTimeCategoryDropdown(drpTimeCategory, "Select Category", "", true);
                    // A category of "0" marks a new row that has no category yet, so the dropdown
                    // is left on its placeholder.
                    if (clsCheckDBNull.ToStr(drRowView["TimeCategoryIdRef"]) != "0")
                    {
                        drpTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRowView["TimeCategoryIdRef"]);
                    }
                }
            }
            else if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                // Stored hours are in time form, so they are converted for display here.
                DataRowView drRowView = (DataRowView)e.Row.DataItem;
                ((Label)e.Row.FindControl("lblTargetHours")).Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drRowView["TargetHours"]));
            }
        }
    }

    /// <summary>
    /// Blank rows and open edits are cleared first, so the sort only reorders saved rows.
    /// </summary>
    protected void gvTargetHourCategory_Sorting(object sender, GridViewSortEventArgs e)
    {
        RemoveAllEmptyRows();
        CancelGridEditRows();
        // The getter falls back to TargetHours, so on a fresh page a first click on TargetHours
        // reverses the default ascending order to descending.
        if (string.Empty != gvOvertimeSortExpression)
        {
            // Clicking the column already sorted reverses the direction. Clicking a new column
            // starts ascending.
            if (string.Compare(e.SortExpression, gvOvertimeSortExpression, true) == 0)
            {
                gvOvertimeSortDirection = (gvOvertimeSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                gvOvertimeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        // Stored after the direction is chosen, so the comparison above sees the previous column.
        gvOvertimeSortExpression = e.SortExpression;
        BindSortedOvertimeTargetGrid();
    }
    #region Weekday wise Overtime Target

    /// <summary>
    /// Same option columns as the general set, with a weekday target table as Tables[1].
    /// </summary>
    private DataSet CreateWorkingRuleOvertimeOptionDetailSetWeekday()
    {
        DataSet ds = new DataSet();

        DataTable dt = new DataTable();
        dt.TableName = "dtOvertimeOptionWeekday";
        dt.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleOverTimeOptionID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleOverTimeOptionName", System.Type.GetType("System.String"));
        dt.Columns.Add("OvertimeOptions", System.Type.GetType("System.Int32"));
        dt.Columns.Add("OverTimeCalculationType", System.Type.GetType("System.Int32"));
        dt.Columns.Add("IsUnScheduledAsOvertime", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("OverTimeRateTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("MonTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TueTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WedTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("ThuTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("FriTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("SatTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("SunTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("BeforeShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("DuringShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("AfterShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));

        ds.Tables.Add(dt);

        ds.Tables.Add(CreateWorkingRuleOvertimeTargetsDetailTableWeekday());

        return ds;
    }

    /// <summary>
    /// Adds Weekday and WeekdayName to the general target columns, so weekday rows cannot be merged
    /// into the general table by position.
    /// </summary>
    private DataTable CreateWorkingRuleOvertimeTargetsDetailTableWeekday()
    {
        DataTable dt;
        dt = new DataTable();
        dt.TableName = "dtOvertimeOptionDetailsWeekday";
        dt.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TargetHours", System.Type.GetType("System.String"));
        dt.Columns.Add("TimeCategoryIdref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));
        dt.Columns.Add("OverTimeOption", System.Type.GetType("System.Int32"));
        dt.Columns.Add("Weekday", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WeekdayName", System.Type.GetType("System.String"));
        // Must keep the same columns and order as the weekday child table in the session set,
        // because rows are copied with ItemArray.
        return dt.Copy();
    }

    /// <summary>
    /// Appends a blank weekday target and opens it for editing, with weekday Add disabled until the
    /// row is saved, cancelled or deleted.
    /// </summary>
    protected void btnAddNewTargetWeekday_Click(object sender, EventArgs e)
    {
        DataRow dr = dtOvertimeTargetWeekday.NewRow();

        dr["WorkingRuleOverTimeTargetID"] = 0;
        dr["TargetHours"] = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings("000:00");
        dr["TimeCategoryIdref"] = 0;
        dr["TimeCategoryCode"] = "";
        dr["WorkingRuleOverTimeOptionIDref"] = 0;
        dr["OverTimeOption"] = clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue);
        // Weekday 0 with the placeholder name stands for "not chosen yet". Only the category and
        // hours are checked when empty rows are removed.
        dr["Weekday"] = 0;
        dr["WeekdayName"] = "Select Week day";

        // Inserted at the grid's current row count, so it lands after the rows shown and matches
        // the edit index set below.
        dtOvertimeTargetWeekday.Rows.InsertAt(dr, gvTargetHourCategoryWeekday.Rows.Count);
        dtOvertimeTargetWeekday.AcceptChanges();

        OvertimeTargetGridModeWeekday = "add";
        AddButtonEnableDisableWeekday(false);
        gvTargetHourCategoryWeekday.EditIndex = gvTargetHourCategoryWeekday.Rows.Count;

        BindOvertimeTargetGridWeekday();
    }

    /// <summary>
    /// Binds the weekday editing table, or null when it has no rows, with cell spacing set to
    /// match.
    /// </summary>
    private void BindOvertimeTargetGridWeekday()
    {
        if (dtOvertimeTargetWeekday != null && dtOvertimeTargetWeekday.Rows.Count > 0)
        {
            gvTargetHourCategoryWeekday.CellSpacing = 1;
            gvTargetHourCategoryWeekday.DataSource = dtOvertimeTargetWeekday;
            gvTargetHourCategoryWeekday.DataBind();
        }
        else
        {
            gvTargetHourCategoryWeekday.CellSpacing = 0;
            gvTargetHourCategoryWeekday.DataSource = null;
            gvTargetHourCategoryWeekday.DataBind();
        }
    }

    /// <summary>
    /// Same sort-and-store approach as the general grid, so weekday grid indexes keep matching
    /// table positions.
    /// </summary>
    private void BindSortedOvertimeTargetGridWeekday()
    {
        DataView dv = new DataView(dtOvertimeTargetWeekday);
        dv.Sort = gvOvertimeSortExpressionWeekday + " " + gvOvertimeSortDirectionWeekday;
        dtOvertimeTargetWeekday = dv.ToTable();
        dtOvertimeTargetWeekday.AcceptChanges();

        if (dv != null && dv.Count > 0)
        {
            gvTargetHourCategoryWeekday.CellSpacing = 1;
        }
        else
        {
            gvTargetHourCategoryWeekday.CellSpacing = 0;
        }

        gvTargetHourCategoryWeekday.DataSource = dv;
        gvTargetHourCategoryWeekday.DataBind();
    }

    /// <summary>
    /// A row still in add mode is removed on cancel. An edited row is kept as it was.
    /// </summary>
    protected void gvTargetHourCategoryWeekday_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        if (OvertimeTargetGridModeWeekday == "add")
        {
            dtOvertimeTargetWeekday.Rows.RemoveAt(e.RowIndex);
            dtOvertimeTargetWeekday.AcceptChanges();
        }
        OvertimeTargetGridModeWeekday = string.Empty;
        AddButtonEnableDisableWeekday(true);
        gvTargetHourCategoryWeekday.EditIndex = -1;
        BindOvertimeTargetGridWeekday();
    }

    /// <summary>
    /// Edit rows get the hours mask, the category list and a weekday list. Display rows show the
    /// formatted hours.
    /// </summary>
    protected void gvTargetHourCategoryWeekday_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) || e.Row.RowState == DataControlRowState.Edit)
            {
                DropDownList drpTimeCategory = (DropDownList)e.Row.FindControl("drpTimeCategoryWeekday");
                DropDownList drpWeekday = (DropDownList)e.Row.FindControl("drpWeekday");
                DataRowView drRowView = (DataRowView)e.Row.DataItem;
                MaskedEditExtender meeMaskedEditor = (MaskedEditExtender)e.Row.FindControl("meeTargetHoursWeekday");

                clsCommon.SetWeeklyHourMasking(meeMaskedEditor);
                ((TextBox)e.Row.FindControl("txtTargetHoursWeekday")).Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drRowView["TargetHours"]));
                if (drpOvertimeCalculationType.SelectedValue == clsEnum.WorkingRuleOvertimeCalculationType.Daily.GetHashCode().ToString())
                {
                    meeMaskedEditor.Mask = "99:99";
                }
                else if (drpOvertimeCalculationType.SelectedValue == clsEnum.WorkingRuleOvertimeCalculationType.Payroll_Period.GetHashCode().ToString())
                {
                    meeMaskedEditor.Mask = "999:99";
                }

                if (drpTimeCategory != null)
                {
                    clsCommon.FillTimeCategoryDropdown(drpTimeCategory, "Select Category", "", true);
                    if (clsCheckDBNull.ToStr(drRowView["TimeCategoryIdRef"]) != "0")
                    {
                        drpTimeCategory.SelectedValue = clsCheckDBNull.ToStr(drRowView["TimeCategoryIdRef"]);
                    }
                }

                // The weekday list is built in code for each edit row, with display text derived
                // from the enum member names.
                if (drpWeekday != null)
                {                    
                    // Each item is inserted at position 0, so the reversed order here gives a
                    // final list of the placeholder followed by Monday through Sunday.
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Sunday.ToString()), clsEnum.WeekdaysDropdown.Sunday.GetHashCode().ToString()));                    
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Saturday.ToString()), clsEnum.WeekdaysDropdown.Saturday.GetHashCode().ToString()));
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Friday.ToString()), clsEnum.WeekdaysDropdown.Friday.GetHashCode().ToString()));
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Thursday.ToString()), clsEnum.WeekdaysDropdown.Thursday.GetHashCode().ToString()));
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Wednesday.ToString()), clsEnum.WeekdaysDropdown.Wednesday.GetHashCode().ToString()));
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Tuesday.ToString()), clsEnum.WeekdaysDropdown.Tuesday.GetHashCode().ToString()));
                    drpWeekday.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.WeekdaysDropdown.Monday.ToString()), clsEnum.WeekdaysDropdown.Monday.GetHashCode().ToString()));
                    drpWeekday.Items.Insert(0, new ListItem("Select Week day", ""));
                    // Weekday 0 marks a new row, so the placeholder stays selected.
                    if (clsCheckDBNull.ToStr(drRowView["Weekday"]) != "0")
                    {
                        drpWeekday.SelectedValue = clsCheckDBNull.ToStr(drRowView["Weekday"]);
                    }
                }            
            }
            else if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                DataRowView drRowView = (DataRowView)e.Row.DataItem;
                ((Label)e.Row.FindControl("lblTargetHoursWeekday")).Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(drRowView["TargetHours"]));
            }
        }
    }

    /// <summary>
    /// Removes the clicked row, then blank rows, then closes any edit, and only then rebinds.
    /// </summary>
    protected void gvTargetHourCategoryWeekday_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        OvertimeTargetGridModeWeekday = string.Empty;
        AddButtonEnableDisableWeekday(true);
        dtOvertimeTargetWeekday.Rows.RemoveAt(e.RowIndex);
        // Only the weekday table is cleaned here, while the general delete cleans both tables.
        RemoveAllEmptyRowsWeekday();
        CancelGridEditRowsWeekday();
        BindOvertimeTargetGridWeekday();
    }

    /// <summary>
    /// Clears blank weekday rows before opening the chosen row, so an unsaved added row disappears.
    /// </summary>
    protected void gvTargetHourCategoryWeekday_RowEditing(object sender, GridViewEditEventArgs e)
    {
        OvertimeTargetGridModeWeekday = "edit";
        RemoveAllEmptyRowsWeekday();
        AddButtonEnableDisableWeekday(false);
        gvTargetHourCategoryWeekday.EditIndex = e.NewEditIndex;
        BindOvertimeTargetGridWeekday();
    }

    /// <summary>
    /// A failed page validation keeps the row open. Otherwise the row is written and weekday Add is
    /// re-enabled.
    /// </summary>
    protected void gvTargetHourCategoryWeekday_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!Page.IsValid) return;
        bool isDuplicate = UpdateTargetHourCategoryRecordWeekday(e.RowIndex);
        if (isDuplicate)
        {
            e.Cancel = true;
            return;
        }
        else
        {
            AddButtonEnableDisableWeekday(true);
        }
    }

    /// <summary>
    /// Mirrors the general sorting handler against the weekday sort settings.
    /// </summary>
    protected void gvTargetHourCategoryWeekday_Sorting(object sender, GridViewSortEventArgs e)
    {
        RemoveAllEmptyRowsWeekday();
        CancelGridEditRowsWeekday();
        if (string.Empty != gvOvertimeSortExpressionWeekday)
        {
            if (string.Compare(e.SortExpression, gvOvertimeSortExpressionWeekday, true) == 0)
            {
                gvOvertimeSortDirectionWeekday = (gvOvertimeSortDirectionWeekday == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                gvOvertimeSortDirectionWeekday = clsEnum.SortDirectionType.Asc;
            }
        }
        gvOvertimeSortExpressionWeekday = e.SortExpression;
        BindSortedOvertimeTargetGridWeekday();
    }

    /// <summary>
    /// Drops weekday rows with no hours or no category. A row with hours 000:00 and a real category
    /// is kept, since only empty text counts as no hours.
    /// </summary>
    private void RemoveAllEmptyRowsWeekday()
    {
        for (int i = 0; i < dtOvertimeTargetWeekday.Rows.Count; i++)
        {
            if (clsCheckDBNull.ToStr(dtOvertimeTargetWeekday.Rows[i]["TargetHours"]) == "" || clsCheckDBNull.ToDecimal(dtOvertimeTargetWeekday.Rows[i]["TimeCategoryIdref"]) == 0)
            {
                dtOvertimeTargetWeekday.Rows[i].Delete();
            }
        }
        dtOvertimeTargetWeekday.AcceptChanges();
    }

    /// <summary>
    /// Closes editing on the weekday grid only, leaving the general grid as it is.
    /// </summary>
    private void CancelGridEditRowsWeekday()
    {
        gvTargetHourCategoryWeekday.EditIndex = -1;
        OvertimeTargetGridModeWeekday = "";
    }

    /// <summary>
    /// Controls the weekday Add button only.
    /// </summary>
    private void AddButtonEnableDisableWeekday(bool isEnabled)
    {
        btnAddNewTargetWeekday.Enabled = isEnabled;
    }

    #endregion Weekday wise Overtime Target

    #region Timebands For Each Day
    /// <summary>
    /// Returned as object and cast by the property getter. Weekday 1 to 7 stands for Monday to
    /// Sunday.
    /// </summary>
    private object CreateTimebandsForEachDayTable()
    {
        // RowIndex here is the day number set by BindTimebandsGrid, not an option key.
        DataTable dtTimebandsForEachDayTable;
        dtTimebandsForEachDayTable = new DataTable();
        dtTimebandsForEachDayTable.TableName = "dtTimebandsForEachDay";
        dtTimebandsForEachDayTable.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dtTimebandsForEachDayTable.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dtTimebandsForEachDayTable.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dtTimebandsForEachDayTable.Columns.Add("StartTime", System.Type.GetType("System.String"));
        dtTimebandsForEachDayTable.Columns.Add("EndTime", System.Type.GetType("System.String"));
        dtTimebandsForEachDayTable.Columns.Add("TimeCategoryIdRef", System.Type.GetType("System.Decimal"));
        dtTimebandsForEachDayTable.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));
        dtTimebandsForEachDayTable.Columns.Add("OverTimeOption", System.Type.GetType("System.Int32"));
        dtTimebandsForEachDayTable.Columns.Add("Weekday", System.Type.GetType("System.Int32"));
        dtTimebandsForEachDayTable.Columns.Add("WeekdayName", System.Type.GetType("System.String"));
        return dtTimebandsForEachDayTable.Copy();
    }

    /// <summary>
    /// Table 1 lacks WorkingRuleOverTimeTargetID, unlike CreateTimebandsOverTimeTable, so rows
    /// moved between them by ImportRow keep only the columns they share.
    /// </summary>
    private DataSet CreateTimebandsOverTimeDetailSet()
    {
        DataSet ds;
        ds = new DataSet();

        DataTable dt;
        dt = new DataTable();
        dt.TableName = "dtOvertimeOption";
        dt.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleOverTimeOptionID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleOverTimeOptionName", System.Type.GetType("System.String"));
        dt.Columns.Add("OvertimeOptions", System.Type.GetType("System.Int32"));
        dt.Columns.Add("OverTimeCalculationType", System.Type.GetType("System.Int32"));
        dt.Columns.Add("IsUnScheduledAsOvertime", System.Type.GetType("System.Boolean"));
        dt.Columns.Add("MonTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TueTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WedTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("ThuTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("FriTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("SatTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("SunTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("OverTimeRateTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("BeforeShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("DuringShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("AfterShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));

        ds.Tables.Add(dt);

        DataTable dtTwo;
        dtTwo = new DataTable();
        dtTwo.TableName = "dtTimebandsOverTime";
        // Rows carry both ParentRowIndex and Weekday, but the per-day binding filters by Weekday
        // only.
        dtTwo.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dtTwo.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dtTwo.Columns.Add("StartTime", System.Type.GetType("System.String"));
        dtTwo.Columns.Add("EndTime", System.Type.GetType("System.String"));
        dtTwo.Columns.Add("TimeCategoryIdRef", System.Type.GetType("System.Decimal"));
        dtTwo.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));
        dtTwo.Columns.Add("OverTimeOption", System.Type.GetType("System.Int32"));
        dtTwo.Columns.Add("Weekday", System.Type.GetType("System.Int32"));
        dtTwo.Columns.Add("WeekdayName", System.Type.GetType("System.String"));

        ds.Tables.Add(dtTwo);

        return ds;
    }

    /// <summary>
    /// For each day row, wires the edit button to open that day's popup and binds the nested grid
    /// to that day's bands from the session set.
    /// </summary>
    protected void gvTimebandsGrid_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            GridView gvTimebandsDataGrid = (GridView)e.Row.FindControl("gvTimebandsDataGrid");
            ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
            DataRowView drTimebandsOverTimeView = (DataRowView)e.Row.DataItem;

            string queryString = string.Empty;                        
            // The popup for one day gets the weekday as IND, together with the option's current
            // unsaved name, type and option, so it can edit that day's bands.
            queryString = clsQueryString.QueryStringEncode("IsPopup=true&IND=" + clsCheckDBNull.ToStr(drTimebandsOverTimeView["Weekday"]) + "&ID=" + WorkingRuleOvertimeOptionID + "&WorkingRuleOverTimeOptionName=" + txtOvertimeOptionName.Text + "&OverTimeCalculationType=" + drpOvertimeCalculationType.SelectedValue + "&OvertimeOption="+drpOvertimeOption.SelectedValue);

            // The handler returns the script function's result, so the script decides whether the
            // click also posts back.
            btnEdit.Attributes.Add("onclick", "javascript:return ShowManageTimeBandsForEachDayPage('" + queryString + "');");

            // Each day row loads only its own bands from the session set into the shared
            // dtTimebandsOverTime, which is replaced for every row bound.
            if (dsTimebandsOverTimeDetails != null && dsTimebandsOverTimeDetails.Tables[1].Rows.Count > 0)
            {
                // Each weekday branch rebuilds the scratch table from scratch, so bands from the
                // previous day row are not carried over.
                if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 1)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 1);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 2)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 2);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 3)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 3);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 4)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 4);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 5)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 5);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 6)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 6);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else if (clsCheckDBNull.ToInt(drTimebandsOverTimeView["Weekday"]) == 7)
                {
                    DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 7);
                    dtTimebandsOverTime = null;
                    foreach (DataRow drRow in drTimebandsOverTimeRows)
                    {
                        dtTimebandsOverTime.ImportRow(drRow);
                    }
                }
                else
                {
                    gvTimebandsDataGrid.DataSource = null;
                    gvTimebandsDataGrid.DataBind();
                    gvTimebandsDataGrid.CellSpacing = 0;
                }

                // Binds every band row in the session set with this weekday.
                gvTimebandsDataGrid.DataSource = dtTimebandsOverTime;
                gvTimebandsDataGrid.DataBind();
                gvTimebandsDataGrid.CellSpacing = 1;
            }
            else
            {
                // With no bands in session, every day shows an empty nested grid.
                gvTimebandsDataGrid.DataSource = null;
                gvTimebandsDataGrid.DataBind();
                gvTimebandsDataGrid.CellSpacing = 0;
            }            
        }
    }

    private void BindTimebandsGrid()
    {
        // The getter builds the table when it is null, so this branch always runs. Seven
        // placeholder rows, Monday through Sunday, are rebuilt on every call.
        if (dtTimebandsForEachDay != null)
        {
            if (dtTimebandsForEachDay.Rows.Count > 0)
            {
                dtTimebandsForEachDay.Rows.Clear();
            }

            // RowIndex and Weekday both take the loop value, so grid row i-1 is weekday i.
            // BindTimebandsDataGridSameAsMonday relies on this order.
            for (int i = 1; i <= 7; i++)
            {
                DataRow dr = dtTimebandsForEachDay.NewRow();

                dr["RowIndex"] = i;
                dr["WorkingRuleOverTimeTargetID"] = 0;
                dr["WorkingRuleOverTimeOptionIDref"] = 0;
                // The placeholder rows only drive the outer day grid. Real bands come from the
                // session set in RowDataBound.
                dr["StartTime"] = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings("00:00");
                dr["EndTime"] = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings("00:00");
                dr["TimeCategoryIdRef"] = 0;
                dr["TimeCategoryCode"] = "";
                // Each placeholder carries the option currently selected.
                dr["OverTimeOption"] = clsCheckDBNull.ToInt(drpOvertimeOption.SelectedValue);
                dr["Weekday"] = i;
                if (i == 1)
                {
                    dr["WeekdayName"] = "Monday";
                }
                else if (i == 2)
                {
                    dr["WeekdayName"] = "Tuesday";

                }
                else if (i == 3)
                {
                    dr["WeekdayName"] = "Wednesday";
                }
                else if (i == 4)
                {
                    dr["WeekdayName"] = "Thursday";
                }
                else if (i == 5)
                {
                    dr["WeekdayName"] = "Friday";
                }
                else if (i == 6)
                {
                    dr["WeekdayName"] = "Saturday";
                }
                else if (i == 7)
                {
                    dr["WeekdayName"] = "Sunday";
                }
                
                dtTimebandsForEachDay.Rows.Add(dr);
            }

            dtTimebandsForEachDay.AcceptChanges();

            if (dtTimebandsForEachDay != null && dtTimebandsForEachDay.Rows.Count > 0)
            {
                gvTimebandsGrid.DataSource = dtTimebandsForEachDay;
                gvTimebandsGrid.DataBind();
                gvTimebandsGrid.CellSpacing = 1;
            }
            else
            {
                gvTimebandsGrid.DataSource = null;
                gvTimebandsGrid.DataBind();
                gvTimebandsGrid.CellSpacing = 0;
            }            
        }
        else
        {
            gvTimebandsGrid.DataSource = null;
            gvTimebandsGrid.DataBind();
            gvTimebandsGrid.CellSpacing = 0;
        }
    }

    /// <summary>
    /// Rebinds each day's nested grid from the given all-days table and then stores that table as
    /// the session band table. The argument is filtered and copied without a null check, so callers
    /// must pass a table.
    /// </summary>
    private void BindTimebandsDataGridSameAsMonday(DataTable dtTimebandsOverTimeAsMonday = null)
    {
        // This first clone is replaced for each day row below.
        DataTable dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();
        
        foreach (GridViewRow gvRow in gvTimebandsGrid.Rows)
        {
            GridView gvTimebandsDataGrid = (GridView)gvRow.FindControl("gvTimebandsDataGrid");
            
            // The grid rows are in weekday order, so the row position plus one gives the weekday
            // number.
            if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 1)
            {
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 1);
                // A fresh empty table for each day keeps days from collecting each other's rows.
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 2)
            {
                
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 2);
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 3)
            {
                
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 3);
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 4)
            {
                
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 4);
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 5)
            {
                
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 5);
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 6)
            {
                
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 6);
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else if (clsCheckDBNull.ToInt(gvRow.DataItemIndex + 1) == 7)
            {
                
                DataRow[] dtRow = dtTimebandsOverTimeAsMonday.Select("Weekday = " + 7);
                dtTimebandsOverTimeDS = dsTimebandsOverTimeDetails.Tables[1].Clone();

                foreach (DataRow drRow in dtRow)
                {
                    dtTimebandsOverTimeDS.ImportRow(drRow);
                }
            }
            else
            {
                gvTimebandsDataGrid.DataSource = null;
                gvTimebandsDataGrid.DataBind();
                gvTimebandsDataGrid.CellSpacing = 0;
            }
             
            // Binds the table built for this row's day. With two Monday bands copied, each of the
            // seven nested grids shows two rows.
            gvTimebandsDataGrid.DataSource = dtTimebandsOverTimeDS;
            gvTimebandsDataGrid.DataBind();
            gvTimebandsDataGrid.CellSpacing = 1;
        }

        // The copied bands for all seven days replace the stored band table in session.
        DataTable dtTemp = dtTimebandsOverTimeAsMonday.Copy();
        dtTemp.AcceptChanges();

        DataSet newDsTimebandsOverTimeSet = new DataSet();
        // Tables[0] comes from the current option table, which in add mode still includes the
        // unsaved blank row.
        newDsTimebandsOverTimeSet.Tables.Add(dtOvertimeOption.Copy());
        newDsTimebandsOverTimeSet.Tables.Add(dtTemp);
        newDsTimebandsOverTimeSet.AcceptChanges();
        dsTimebandsOverTimeDetails = newDsTimebandsOverTimeSet;
        dsTimebandsOverTimeDetails.AcceptChanges();
        dtTimebandsForEachDay = null;

        clsCommon.DisposeOf(newDsTimebandsOverTimeSet);
        clsCommon.DisposeOf(dtTemp);
    }

    /// <summary>
    /// Formats a stored time for display in the system's hour format.
    /// </summary>
    public string GetTimeFormat(Object TimeValue)
    {
        string strTime = string.Empty;        
        // The value is read as a 24-hour time using en-US parsing, so the stored form does not
        // depend on the server's culture.
        strTime = clsCheckDBNull.ToTime24(TimeValue, "en-US");
        // The true argument asks the shared formatter for its alternate mode. Band times are shown
        // through this method rather than the target-hour path.
        strTime = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(strTime, true);
        return strTime;
    }

    /// <summary>
    /// Scratch band table that adds WorkingRuleOverTimeTargetID to the session band columns.
    /// </summary>
    private DataTable CreateTimebandsOverTimeTable()
    {
        DataTable dt;
        dt = new DataTable();
        dt.TableName = "dtTimebandsOverTime";
        dt.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("StartTime", System.Type.GetType("System.String"));
        dt.Columns.Add("EndTime", System.Type.GetType("System.String"));
        dt.Columns.Add("TimeCategoryIdRef", System.Type.GetType("System.Decimal"));
        dt.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));
        dt.Columns.Add("OverTimeOption", System.Type.GetType("System.Int32"));
        dt.Columns.Add("Weekday", System.Type.GetType("System.Int32"));
        dt.Columns.Add("WeekdayName", System.Type.GetType("System.String"));
        return dt.Copy();
    }

    protected void lnkCloseOverTimeWindow_Click(object sender, EventArgs e)
    {
        // Rebuilding the day grid after the popup closes shows the bands it saved to session.
        BindTimebandsGrid();
    }

    /// <summary>
    /// Copies Monday's bands to all seven days and stores the result, replacing every band in the
    /// session set. Unticking does nothing, so bands copied earlier stay.
    /// </summary>
    protected void chkAllTimebandsAsMonday_CheckedChanged(object sender, EventArgs e)
    {
        // Needs at least one stored band of any day, otherwise nothing happens even when the box
        // is ticked.
        if (dsTimebandsOverTimeDetails != null && dsTimebandsOverTimeDetails.Tables[1].Rows.Count > 0 && chkAllTimebandsAsMonday.Checked)
        {
            // An empty table with the session band columns, to hold Monday's rows apart from the
            // session set.
            DataTable dtMondayTimeBandsData = dsTimebandsOverTimeDetails.Tables[1].Clone();

            // Only Monday's bands are used as the template. If Monday has none, every day ends up
            // empty.
            DataRow[] drTimebandsOverTimeRows = dsTimebandsOverTimeDetails.Tables[1].Select("Weekday = " + 1);
            foreach (DataRow drRow in drTimebandsOverTimeRows)
            {
                dtMondayTimeBandsData.ImportRow(drRow);
            }

            dtMondayTimeBandsData.AcceptChanges();

            // Collects seven copies of Monday's bands, one set per day, including Monday itself as
            // day 1. Two Monday bands give fourteen rows.
            DataTable dtTimeBandsDataForAll = dsTimebandsOverTimeDetails.Tables[1].Clone();

            for (int i = 1; i <= 7; i++)
            {
                // Select with no filter returns all Monday rows, read again on each pass.
                DataRow[] drs = dtMondayTimeBandsData.Select();

                foreach (DataRow drTemp in drs)
                {
                    // The same Monday rows are changed in place on each pass. ImportRow copies
                    // their values at this moment, so each imported copy keeps its own day.
                    // ParentRowIndex links each copy to the option being edited.
                    drTemp["ParentRowIndex"] = RowIndex;
                    drTemp["Weekday"] = i;
                    if (i == 1)
                    {
                        drTemp["WeekdayName"] = "Monday";
                    }
                    else if (i == 2)
                    {
                        drTemp["WeekdayName"] = "Tuesday";

                    }
                    else if (i == 3)
                    {
                        drTemp["WeekdayName"] = "Wednesday";
                    }
                    else if (i == 4)
                    {
                        drTemp["WeekdayName"] = "Thursday";
                    }
                    else if (i == 5)
                    {
                        drTemp["WeekdayName"] = "Friday";
                    }
                    else if (i == 6)
                    {
                        drTemp["WeekdayName"] = "Saturday";
                    }
                    else if (i == 7)
                    {
                        drTemp["WeekdayName"] = "Sunday";
                    }
                    
                    
                    dtTimeBandsDataForAll.ImportRow(drTemp);
                }
            }

            // Commits the collected rows before they are bound and stored.
            dtTimeBandsDataForAll.AcceptChanges();
            
            // Binds the nested grids and stores the result in session in one step.
            BindTimebandsDataGridSameAsMonday(dtTimeBandsDataForAll);
        }
    }
    #endregion Timebands For Each Day
    #endregion
}
