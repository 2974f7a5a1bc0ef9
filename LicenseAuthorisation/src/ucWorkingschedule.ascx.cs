/*
 * Runs a five-tab wizard that creates or edits a working rule: name and payroll period, clocking
 * rounding and grace minutes, phase hours and related settings, breaks, and overtime options.
 * Break and overtime rows are kept between postbacks in four session DataSets, while wizard
 * progress and grid sort settings sit in ViewState. Page_Load fills the dropdowns, then either
 * loads a stored rule or clears the form. The Next and Previous handlers move between tabs through
 * SetView. The last Next calls SaveRecord, which validates every group, passes the fields and
 * session tables to the data layer, and clears the session sets once saving succeeds.
 */
#region "Using"
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Linq;
using TAClientCommon;
#endregion

public partial class UserControl_ucWorkingschedule : System.Web.UI.UserControl
{

    #region "Properties"
    /// <summary>
    /// Highest wizard step reached so far, 1 to 5. SetView enables every tab up to this step for a
    /// new rule. It is kept in ViewState, so each user's wizard has its own value.
    /// </summary>
    private Int32 intCompleteTabIndexValue
    {
        get { return clsCheckDBNull.ToInt(ViewState["intCompleteTabIndexValue"]); }
        set { ViewState["intCompleteTabIndexValue"] = value; }
    }
    //============ For Main Table ======================
    private decimal WorkingRuleID
    {
        // Parsed again on every read from the ID entry packed inside the Data query string value.
        // A value above zero puts the whole control in edit mode: the access checks, SetView,
        // FillControlsForEditMode and the Update branch of SaveRecord all test it. Zero or less
        // means a new rule.
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
        }
    }
    //============ For Break ======================
    private DataSet dsBreakDetails
    {
        get
        {
            // While the session entry is null, each read builds a fresh empty two-table set and
            // does not store it. Only the setter puts a set into the session, so assigning null
            // resets the breaks to empty for every later read.
            if (SessionUtility.tmpWorkingRuleBreakDetailsTable == null)
            {
                return this.CreateWorkingRuleBreakDetailSet();
            }
            
            return SessionUtility.tmpWorkingRuleBreakDetailsTable;
        }
        set
        {
            SessionUtility.tmpWorkingRuleBreakDetailsTable = value;
        }
    }
    //============ For OvertimeOption ======================
    private DataSet dsOvertimeOptionDetails
    {
        get
        {
            // Uses the same pattern as the break set: while the session entry is null, each read
            // returns a newly built empty option set.
            if (SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet == null)
            {
                return this.CreateWorkingRuleOvertimeOptionDetailSet();
            }

            return SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet;
        }
        set
        {
            SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet = value;
        }
    }
    //============ For OvertimeOption per Weekday ======================
    private DataSet dsOvertimeOptionDetailsWeekday
    {
        get
        {
            // Table 0 has the same option columns as the main overtime set. Table 1 adds Weekday
            // and WeekDayName to each target row.
            if (SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday == null)
            {
                return this.CreateWorkingRuleOvertimeOptionDetailSetWeekday();
            }

            return SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday;
        }
        set
        {
            SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday = value;
        }
    }
    //============ For OvertimeOption for Timebands Over time ======================
    private DataSet dsTimebandsOverTimeDetails
    {
        get
        {
            // Table 0 again holds option rows. Table 1 holds timeband targets with start and end
            // times instead of target hours.
            if (SessionUtility.tmpTimebandsOverTimeDetailSet == null)
            {
                return this.CreateTimebandsOverTimeDetailSet();
            }

            return SessionUtility.tmpTimebandsOverTimeDetailSet;
        }
        set
        {
            SessionUtility.tmpTimebandsOverTimeDetailSet = value;
        }
    }
    /// <summary>
    /// Held in ViewState, so the value lasts across postbacks of this page instance only.
    /// </summary>
    public String OvertimeTargetGridMode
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

    public String OvertimeTargetGridModeWeekday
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

    public String gvBreakSortExpression
    {
        get
        {
            // Falls back to sorting breaks by name while ViewState holds no column.
            // gvBreaks_Sorting stores the column the user last clicked.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvBreakSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvBreakSortExpression"]);
            return "WorkingRuleBreakName";// Default Column Name for start sorting.
        }
        set { ViewState["gvBreakSortExpression"] = value; }
    }

    public clsEnum.SortDirectionType gvBreakSortDirection
    {
        get
        {
            // The enum itself is stored in ViewState, so it is cast straight back. Asc applies
            // until the first header click.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvBreakSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvBreakSortDirection"];

            return clsEnum.SortDirectionType.Asc;//DEFAULT DIRECTION//
        }
        set { ViewState["gvBreakSortDirection"] = value; }
    }

    public String gvOvertimeSortExpression
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpression"]);
            return "TargetHours";// Default Column Name for start sorting.
        }
        set { ViewState["gvOvertimeSortExpression"] = value; }
    }

    public String gvOvertimeSortExpressionWeekday
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpressionWeekday"])))
                return clsCheckDBNull.ToStr(ViewState["gvOvertimeSortExpressionWeekday"]);
            return "TargetHours";// Default Column Name for start sorting.
        }
        set { ViewState["gvOvertimeSortExpressionWeekday"] = value; }
    }

    public clsEnum.SortDirectionType gvOvertimeSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvOvertimeSortDirection"];

            return clsEnum.SortDirectionType.Asc;//DEFAULT DIRECTION//
        }
        set { ViewState["gvOvertimeSortDirection"] = value; }
    }

    public clsEnum.SortDirectionType gvOvertimeSortDirectionWeekday
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvOvertimeSortDirectionWeekday"])))
                return (clsEnum.SortDirectionType)ViewState["gvOvertimeSortDirectionWeekday"];

            return clsEnum.SortDirectionType.Asc;//DEFAULT DIRECTION//
        }
        set { ViewState["gvOvertimeSortDirectionWeekday"] = value; }
    }
    #endregion

    #region "Page Load"
    /// <summary>
    /// Access rights are checked on every request. The setup inside the IsPostBack test runs only
    /// on the first load, because after that the dropdown items live in ViewState and the grid rows
    /// live in the session.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

        SetPageAccessRights();

        if (IsPostBack == false)
        {
            // Redirects when an existing rule is opened without edit rights, and also whenever
            // insert rights are missing, in either mode. The page title goes along, encoded, so
            // the error page can name the page. The true argument ends the response, so nothing
            // below runs after a redirect.
            if ((WorkingRuleID > 0 && !((IMasterPage)Page.Master).HasEditRights) || (!((IMasterPage)Page.Master).HasInsertRights))
            {
                Response.Redirect("~/ErrorLog/errorunauthorizeuser.aspx?Data=" + clsQueryString.QueryStringEncode("ReturnPageTitle=" + Page.Title), true);
            }

            // A fresh wizard starts on step 1. For a new rule only the first tab is enabled; in
            // edit mode SetView enables all five.
            intCompleteTabIndexValue = 1;
            SetView(intCompleteTabIndexValue);
            // The lists are filled before FillControlsForEditMode runs, because setting
            // SelectedValue needs the matching item to exist already.
            this.FilPayrollCalendarType(this.ddlPayrollCalendarType);
            // The selected category is saved as NormalRateTimeCategoryIDref and selected again
            // from that ID in edit mode.
            clsCommon.FillTimeCategoryDropdown(ddlCategory, "Select Category", "", true);
            BindIN_OUTClockingMinutes();

            // Sets up hour masking on the phase hours input before edit mode writes formatted
            // hours into it.
            clsCommon.SetHourMasking(meePhaseHours, null, true);

            if (WorkingRuleID > 0)
            {
                FillControlsForEditMode();
            }
            else
            {
                ClearControls();
            }

            // Each Focus call replaces the previous one, so the name box on the first tab ends up
            // with the focus.
            tcAbsenceWizard.Focus();
            tpSelectPayrollPeriod.Focus();
            pnlPayrollPeriod.Focus();
            txtWorkingScheduleName.Focus();
        }
        // Runs on every request, not only the first, so the start date box is always rendered
        // read-only and cannot be typed into in the browser.
        txtStartDate.Attributes.Add("readonly", "readonly");
    }

    /// <summary>
    /// Sends the user to the error page when insert rights are missing for a new rule (ID 0), or
    /// edit rights are missing for an existing one (ID above 0). A negative ID matches neither
    /// check.
    /// </summary>
    private void SetPageAccessRights()
    {
        //============ For Insert Only ======================
        if (!((IMasterPage)Page.Master).HasInsertRights && WorkingRuleID == 0)
        {
            clsCommon.RedirectToErrorPage(Page.Title);
        }
        //============ For Edit Only ======================
        if (!((IMasterPage)Page.Master).HasEditRights && WorkingRuleID > 0)
        {
            clsCommon.RedirectToErrorPage(Page.Title);
        }
    }

    /// <summary>
    /// Fills fourteen minute dropdowns with 0 to 60 (61 items each). Inserting at index intCounter
    /// into an empty list appends, so items end up in ascending order. Each item's value is the
    /// number's own text, which lets SaveRecord read minutes through SelectedValue and
    /// FillControlsForEditMode select them back.
    /// </summary>
    private void BindIN_OUTClockingMinutes()
    {
        for (int intCounter = 0; intCounter <= 60; intCounter++)
        {
            string strMinutes = "";
            drpBeforeShiftINClockingRounding.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpBeforeShiftINGraceMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpBeforeShiftOUTClockingRounding.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpBeforeShiftOUTGraceMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));

            drpAfterShiftINClockingRounding.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpAfterShiftINGraceMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpAfterShiftOUTClockingRounding.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpAfterShiftOUTGraceMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));

            drpDuringINClockingRounding.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpDuringOUTClockingRounding.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpDuringINGraceMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpDuringOUTGraceMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpLateMinutes.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpEarlyOut.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
        }

        // The round-forward and round-back zone lists run from 0 to 120 (121 items), twice the
        // range of the other minute lists.
        for (int intCounter = 0; intCounter <= 120; intCounter++)
        {
            string strMinutes = "";

            drpRoundForwardZone.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
            drpRoundBackZone.Items.Insert(intCounter, new ListItem(intCounter.ToString() + strMinutes, intCounter.ToString()));
        }
    }

    /// <summary>
    /// Resets the form for a new rule. Assigning null to the four set properties clears their
    /// session entries, so each later read yields a fresh empty set, and the four Bind calls then
    /// show empty grids.
    /// </summary>
    private void ClearControls()
    {
        ddlPayrollCalendarType.SelectedIndex = 0;
        dsBreakDetails = null;
        dsOvertimeOptionDetails = null;
        dsOvertimeOptionDetailsWeekday = null;
        dsTimebandsOverTimeDetails = null;
        BindBreakData();
        BindOvertimeOptionData();
        BindOvertimeOptionDataWeekday();
        BindTimeBandsData();
        txtWorkingScheduleName.Text = "";
        txtStartDate.Text = "";
        ddlCategory.SelectedValue = "";
        txtComment.Text = "";
    }
    #endregion

    /// <summary>
    /// Adds a placeholder item first, then one item per PayrollCalendarType value, using the enum's
    /// integer as the item value. SaveRecord turns that value into PayrollPeriodTypeID, and edit
    /// mode selects it back from the stored ID. The parameter has the same name as the page's
    /// field, so the list passed in is the one that gets filled.
    /// </summary>
    private void FilPayrollCalendarType(DropDownList ddlPayrollCalendarType)
    {
        ddlPayrollCalendarType.Items.Add(new ListItem("Select Type", String.Empty));
        foreach (clsEnum.PayrollCalendarType enumPayrollCalendarType in Enum.GetValues(typeof(clsEnum.PayrollCalendarType)))
        {
            ListItem list = new ListItem(clsCommon.ClearTextFromEnum(enumPayrollCalendarType.ToString()), Convert.ToInt32(enumPayrollCalendarType).ToString());
            ddlPayrollCalendarType.Items.Add(list);
        }
    }

    #region "Form Navigation Methods"
    /// <summary>
    /// Produces one of two tab layouts. In edit mode all five tabs are enabled. For a new rule
    /// every tab is disabled, then the requested tab and every tab up to intCompleteTabIndexValue
    /// are enabled again. Example: with intCompleteTabIndexValue 3 and iActiveTabIndex 2, tabs 1 to
    /// 3 are enabled, tabs 4 and 5 stay disabled, and tab 2 is shown. iActiveTabIndex counts from 1
    /// and must be 1 to 5, because one is subtracted before indexing Tabs.
    /// </summary>
    private void SetView(int iActiveTabIndex)
    {
        if (WorkingRuleID > 0)
        {
            tcAbsenceWizard.Tabs[0].Enabled = true;
            tcAbsenceWizard.Tabs[1].Enabled = true;
            tcAbsenceWizard.Tabs[2].Enabled = true;
            tcAbsenceWizard.Tabs[3].Enabled = true;
            tcAbsenceWizard.Tabs[4].Enabled = true;
        }
        else
        {
            tcAbsenceWizard.Tabs[0].Enabled = false;
            tcAbsenceWizard.Tabs[1].Enabled = false;
            tcAbsenceWizard.Tabs[2].Enabled = false;
            tcAbsenceWizard.Tabs[3].Enabled = false;
            tcAbsenceWizard.Tabs[4].Enabled = false;

            //  Should be Always Enabled
            tcAbsenceWizard.Tabs[iActiveTabIndex - 1].Enabled = true;
            //  Based On intCompleteTabIndexValue Processed Tab should be Enabled
            for (int intTabCounter = intCompleteTabIndexValue; intTabCounter > 0; intTabCounter--)
            {
                tcAbsenceWizard.Tabs[intTabCounter - 1].Enabled = true;
            }
        }
        // Tabs is indexed from zero, so step 5 shows tab index 4.
        tcAbsenceWizard.ActiveTabIndex = iActiveTabIndex - 1;
    }
    #endregion

    #region "Common;"
    private bool IsOvertimeTargetValid()
    {
        return true;
    }

    #endregion

    #region "Save, Update Method"
    /// <summary>
    /// Saves only when all five validation groups pass. It copies every wizard field into a
    /// clsWorkingRuleEAL and attaches the overtime option table, the three target tables and both
    /// break tables from the session sets. It then calls Update when WorkingRuleID is above zero,
    /// otherwise Insert. The DAL result picks the outcome: above zero is success, zero is treated
    /// as a duplicate name, and anything below zero as a general error.
    /// </summary>
    private void SaveRecord()
    {
        // Each group is validated explicitly, so the fields on every tab are checked, not only
        // those on the visible tab. Page.IsValid then reflects all five groups together.
        this.Page.Validate("vgPayrollPeriod");
        this.Page.Validate("vgRoundingZones");
        this.Page.Validate("vgDayStarts");
        this.Page.Validate("vgBreaks");
        this.Page.Validate("vgOverTime");

        if (this.Page.IsValid)
        {
            DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
            EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();

            objWorkingRuleEAL.WorkingRuleName = txtWorkingScheduleName.Text;
            // The selected value is the enum integer added by FilPayrollCalendarType.
            objWorkingRuleEAL.PayrollPeriodTypeID = clsCheckDBNull.ToDecimal(ddlPayrollCalendarType.SelectedValue);
            objWorkingRuleEAL.StartDate = clsCheckDBNull.ToDateTime(txtStartDate.Text);
            objWorkingRuleEAL.Comment = txtComment.Text;

            objWorkingRuleEAL.BeforeShiftINClockingRounding = clsCheckDBNull.ToInt(drpBeforeShiftINClockingRounding.SelectedValue);
            objWorkingRuleEAL.BeforeShiftINClockingGrace = clsCheckDBNull.ToInt(drpBeforeShiftINGraceMinutes.SelectedValue);
            objWorkingRuleEAL.BeforeShiftOUTClockingRounding = clsCheckDBNull.ToInt(drpBeforeShiftOUTClockingRounding.SelectedValue);
            objWorkingRuleEAL.BeforeShiftOUTClockingGrace = clsCheckDBNull.ToInt(drpBeforeShiftOUTGraceMinutes.SelectedValue);
            objWorkingRuleEAL.RoundForwardZone = clsCheckDBNull.ToInt(drpRoundForwardZone.SelectedValue);
            objWorkingRuleEAL.DuringShiftINClockingRounding = clsCheckDBNull.ToInt(drpDuringINClockingRounding.SelectedValue);
            objWorkingRuleEAL.DuringShiftINClockingGrace = clsCheckDBNull.ToInt(drpDuringINGraceMinutes.SelectedValue);
            objWorkingRuleEAL.DuringShiftOUTClockingRounding = clsCheckDBNull.ToInt(drpDuringOUTClockingRounding.SelectedValue);
            objWorkingRuleEAL.DuringShiftOUTClockingGrace = clsCheckDBNull.ToInt(drpDuringOUTGraceMinutes.SelectedValue);
            objWorkingRuleEAL.RoundBackZone = clsCheckDBNull.ToInt(drpRoundBackZone.SelectedValue);
            objWorkingRuleEAL.AfterShiftINClockingRounding = clsCheckDBNull.ToInt(drpAfterShiftINClockingRounding.SelectedValue);
            objWorkingRuleEAL.AfterShiftINClockingGrace = clsCheckDBNull.ToInt(drpAfterShiftINGraceMinutes.SelectedValue);
            objWorkingRuleEAL.AfterShiftOUTClockingRounding = clsCheckDBNull.ToInt(drpAfterShiftOUTClockingRounding.SelectedValue);
            objWorkingRuleEAL.AfterShiftOUTClockingGrace = clsCheckDBNull.ToInt(drpAfterShiftOUTGraceMinutes.SelectedValue);
            objWorkingRuleEAL.IsAfterShiftZoneUse = clsCheckDBNull.ToBool(chkUseAfterShiftForUnScheduled.Checked);
            // Phase hours are typed as text and converted to a 24-hour time value. Edit mode
            // formats them back with DisplayHoursBasedOnSystemSettings.
            objWorkingRuleEAL.PhaseHours = clsCommon.ConvertToTime24(txtPhaseHours.Text);
            objWorkingRuleEAL.LateAfterMinutes = clsCheckDBNull.ToInt(drpLateMinutes.SelectedValue);
            objWorkingRuleEAL.IsFirstClockingisLateMarked = clsCheckDBNull.ToBool(chkFirstAsLateIN.Checked);
            objWorkingRuleEAL.EarlyOutBeforeMinutes = clsCheckDBNull.ToInt(drpEarlyOut.SelectedValue);
            objWorkingRuleEAL.IsLastClockingisEarlyOutMarked = clsCheckDBNull.ToBool(chkLastAsEarlyOUT.Checked);
            objWorkingRuleEAL.NormalRateTimeCategoryIDref = clsCheckDBNull.ToDecimal(this.ddlCategory.SelectedValue);


            // Option rows are taken only from the main overtime set. From the weekday and timeband
            // sets only table 1, the target rows, is sent.
            objWorkingRuleEAL.dtWorkingRuleOverTimeOptions = dsOvertimeOptionDetails.Tables[0].Copy();
            objWorkingRuleEAL.dtWorkingRuleOverTimeTargets = dsOvertimeOptionDetails.Tables[1].Copy();
            objWorkingRuleEAL.dtWorkingRuleOverTimeTargetsWeekday = dsOvertimeOptionDetailsWeekday.Tables[1].Copy();
            objWorkingRuleEAL.dtWorkingRuleOverTimeTargetTimebands = dsTimebandsOverTimeDetails.Tables[1].Copy();
            objWorkingRuleEAL.dtWorkingRuleBreaks = dsBreakDetails.Tables[0];
            objWorkingRuleEAL.dtWorkingRuleBreakDetails = dsBreakDetails.Tables[1];

            decimal iReturn = new decimal(0);

            // Only the branch taken fills its pair of audit fields, using the user ID held in the
            // session and the current server time.
            if (WorkingRuleID > 0)
            {
                objWorkingRuleEAL.WorkingRuleID = WorkingRuleID;
                objWorkingRuleEAL.ModifiedBy = SessionUtility.UserID;
                objWorkingRuleEAL.ModifiedDate = System.DateTime.Now;
                iReturn = objWorkingRuleDAL.Update(objWorkingRuleEAL);
            }
            else
            {
                objWorkingRuleEAL.CreatedBy = SessionUtility.UserID;
                objWorkingRuleEAL.CreatedDate = System.DateTime.Now;
                iReturn = objWorkingRuleDAL.Insert(objWorkingRuleEAL);
            }

            // On success all four session sets are cleared, both through SessionUtility and by
            // key, so the next visit to the wizard starts from empty sets. Response.Redirect then
            // ends the response, so the DisposeOf calls after this if/else run only when saving
            // did not succeed.
            if (iReturn > 0)
            {
                SessionUtility.tmpWorkingRuleBreakDetailsTable = null;
                Session.Remove("tmpWorkingRuleBreakDetailsTable");
                SessionUtility.tmpWorkingRuleOvertimeOptionDetailSet = null;
                Session.Remove("tmpWorkingRuleOvertimeOptionDetailSet");
                SessionUtility.tmpWorkingRuleOvertimeOptionDetailSetWeekday = null;
                Session.Remove("tmpWorkingRuleOvertimeOptionDetailSetWeekday");
                SessionUtility.tmpTimebandsOverTimeDetailSet = null;
                Session.Remove("tmpTimebandsOverTimeDetailSet");
                clsCommon.DisposeOf(objWorkingRuleDAL);
                clsCommon.DisposeOf(objWorkingRuleEAL);                
                Response.Redirect("workingrulelist.aspx");
            }
            else if (iReturn == 0)
            {
                // Shown on the last tab; the user stays there with everything entered still in
                // place.
                lblMessageStep5.Text = "Working rule with same name already exists.";
            }
            else
            {
                lblMessageStep5.Text = "Error Occured";
            }
            clsCommon.DisposeOf(objWorkingRuleDAL);
            clsCommon.DisposeOf(objWorkingRuleEAL);
        }
    }
    #endregion

    #region "Get Data For Edit Mode"
    /// <summary>
    /// Loads a stored rule and fills the wizard from it. The tables that SelectById returns are
    /// used by position: table 0 is the rule header, 1 and 2 are the breaks and their details, 3
    /// holds the overtime options, and 4, 5 and 6 hold the plain, weekday and timeband targets.
    /// Table 3 is copied into each of the three overtime sets, so all three start with the same
    /// option rows and RowIndex values, which gvOvertimeOptions_RowDeleting relies on.
    /// </summary>
    private void FillControlsForEditMode()
    {
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();
        DataSet dsTemp = objWorkingRuleDAL.SelectById(WorkingRuleID);

        // When no tables come back, the default EAL built above stays in use, and the header
        // fields are filled only if its WorkingRuleID is above zero.
        if (dsTemp.Tables.Count > 0)
        {
            // The EAL constructor reads the header values from table 0.
            objWorkingRuleEAL = new EAL.clsWorkingRuleEAL(dsTemp.Tables[0]);
        }

        if (objWorkingRuleEAL.WorkingRuleID > 0)
        {
            txtWorkingScheduleName.Text = objWorkingRuleEAL.WorkingRuleName;
            // The stored ID is turned back into the same integer text used as the list item value.
            ddlPayrollCalendarType.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.PayrollPeriodTypeID);
            txtStartDate.Text = clsCommon.GetDateString(objWorkingRuleEAL.StartDate);
            txtComment.Text = objWorkingRuleEAL.Comment;
            // A minute value is selected only when it is above zero. A zero leaves the first list
            // item selected, and that item is already 0.
            if (objWorkingRuleEAL.BeforeShiftINClockingRounding > 0)
            {
                drpBeforeShiftINClockingRounding.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.BeforeShiftINClockingRounding);
            }
            if (objWorkingRuleEAL.BeforeShiftINClockingGrace > 0)
            {
                drpBeforeShiftINGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.BeforeShiftINClockingGrace);
            }
            if (objWorkingRuleEAL.BeforeShiftOUTClockingRounding > 0)
            {
                drpBeforeShiftOUTClockingRounding.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.BeforeShiftOUTClockingRounding);
            }
            if (objWorkingRuleEAL.BeforeShiftOUTClockingGrace > 0)
            {
                drpBeforeShiftOUTGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.BeforeShiftOUTClockingGrace);
            }
            if (objWorkingRuleEAL.RoundForwardZone > 0)
            {
                drpRoundForwardZone.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.RoundForwardZone);
            }
            if (objWorkingRuleEAL.DuringShiftINClockingRounding > 0)
            {
                drpDuringINClockingRounding.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.DuringShiftINClockingRounding);
            }
            if (objWorkingRuleEAL.DuringShiftINClockingGrace > 0)
            {
                drpDuringINGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.DuringShiftINClockingGrace);
            }
            if (objWorkingRuleEAL.DuringShiftOUTClockingRounding > 0)
            {
                drpDuringOUTClockingRounding.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.DuringShiftOUTClockingRounding);
            }
            if (objWorkingRuleEAL.DuringShiftOUTClockingGrace > 0)
            {
                drpDuringOUTGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.DuringShiftOUTClockingGrace);
            }
            if (objWorkingRuleEAL.RoundBackZone > 0)
            {
                drpRoundBackZone.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.RoundBackZone);
            }
            if (objWorkingRuleEAL.AfterShiftINClockingRounding > 0)
            {
                drpAfterShiftINClockingRounding.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.AfterShiftINClockingRounding);
            }
            if (objWorkingRuleEAL.AfterShiftINClockingGrace > 0)
            {
                drpAfterShiftINGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.AfterShiftINClockingGrace);
            }
            if (objWorkingRuleEAL.AfterShiftOUTClockingRounding > 0)
            {
                drpAfterShiftOUTClockingRounding.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.AfterShiftOUTClockingRounding);
            }
            if (objWorkingRuleEAL.AfterShiftOUTClockingGrace > 0)
            {
                drpAfterShiftOUTGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.AfterShiftOUTClockingGrace);
            }
            chkUseAfterShiftForUnScheduled.Checked = TAClientCommon.clsCheckDBNull.ToBool(objWorkingRuleEAL.IsAfterShiftZoneUse);

            // Formats the stored phase time back into the text form that ConvertToTime24 reads in
            // SaveRecord.
            txtPhaseHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(objWorkingRuleEAL.PhaseHours, true, true);
            chkLastAsEarlyOUT.Checked = TAClientCommon.clsCheckDBNull.ToBool(objWorkingRuleEAL.IsLastClockingisEarlyOutMarked);
            chkFirstAsLateIN.Checked = TAClientCommon.clsCheckDBNull.ToBool(objWorkingRuleEAL.IsFirstClockingisLateMarked);
            if (objWorkingRuleEAL.LateAfterMinutes > 0)
            {
                drpLateMinutes.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.LateAfterMinutes);
            }
            if (objWorkingRuleEAL.EarlyOutBeforeMinutes > 0)
            {
                drpEarlyOut.SelectedValue = clsCheckDBNull.ToStr(objWorkingRuleEAL.EarlyOutBeforeMinutes);
            }
            if (objWorkingRuleEAL.NormalRateTimeCategoryIDref > 0)
            {
                ddlCategory.SelectedValue = TAClientCommon.clsCheckDBNull.ToStr(objWorkingRuleEAL.NormalRateTimeCategoryIDref);
            }
        }

        // The session sets are cleared first, so any table missing from dsTemp leaves an empty set
        // rather than rows from an earlier rule.
        dsBreakDetails = null;
        dsOvertimeOptionDetails = null;
        dsOvertimeOptionDetailsWeekday = null;
        dsTimebandsOverTimeDetails = null;

        // Break data is loaded only when more than the header table came back. The overtime sets
        // below are filled only inside this branch.
        if (dsTemp.Tables.Count > 1)
        {
            DataSet dsTempBreakDetails = new System.Data.DataSet();
            // Copies are added because a DataTable can belong to only one DataSet, and dsTemp
            // still owns the originals.
            dsTempBreakDetails.Tables.Add(dsTemp.Tables[1].Copy());
            dsTempBreakDetails.Tables.Add(dsTemp.Tables[2].Copy());
            // AcceptChanges marks every copied row Unchanged, so the loaded data is the starting
            // point for edits made in the wizard.
            dsTempBreakDetails.AcceptChanges();
            dsBreakDetails = dsTempBreakDetails;
            BindBreakData();

            // Each overtime set is filled only when dsTemp has more tables than the count checked
            // here.
            if (dsTemp.Tables.Count > 2)
            {
                DataSet dsTempOvertimeOptionDetailSet = new System.Data.DataSet();
                dsTempOvertimeOptionDetailSet.Tables.Add(dsTemp.Tables[3].Copy());
                dsTempOvertimeOptionDetailSet.Tables.Add(dsTemp.Tables[4].Copy());
                dsTempOvertimeOptionDetailSet.AcceptChanges();
                dsOvertimeOptionDetails = dsTempOvertimeOptionDetailSet;
                BindOvertimeOptionData();
            }
            if (dsTemp.Tables.Count > 4)
            {
                DataSet dsTempOvertimeOptionDetailSetWeekday = new System.Data.DataSet();
                // Table 3 is copied again, so the weekday set gets its own option rows, paired
                // with the weekday targets from table 5.
                dsTempOvertimeOptionDetailSetWeekday.Tables.Add(dsTemp.Tables[3].Copy());
                dsTempOvertimeOptionDetailSetWeekday.Tables.Add(dsTemp.Tables[5].Copy());
                dsTempOvertimeOptionDetailSetWeekday.AcceptChanges();
                dsOvertimeOptionDetailsWeekday = dsTempOvertimeOptionDetailSetWeekday;
                BindOvertimeOptionDataWeekday();
            }
            if (dsTemp.Tables.Count > 5)
            {
                DataSet dsTempOvertimeOptionDetailSetTb = new DataSet();
                // The timeband set pairs a third copy of the option rows with the targets from
                // table 6.
                dsTempOvertimeOptionDetailSetTb.Tables.Add(dsTemp.Tables[3].Copy());
                dsTempOvertimeOptionDetailSetTb.Tables.Add(dsTemp.Tables[6].Copy());
                dsTempOvertimeOptionDetailSetTb.AcceptChanges();
                dsTimebandsOverTimeDetails = dsTempOvertimeOptionDetailSetTb;
                BindTimeBandsData();
            }
        }

        // Edit mode still opens on step 1, and SetView enables all tabs because WorkingRuleID is
        // above zero.
        intCompleteTabIndexValue = 1;
        SetView(intCompleteTabIndexValue);
    }
    #endregion

    #region "Form Navigation"

    /// <summary>
    /// Each Next handler raises intCompleteTabIndexValue to its step before showing that step, so
    /// for a new rule every tab already reached stays clickable. The registered startup script also
    /// calls SetControlFocus with the control's client ID in the browser.
    /// </summary>
    protected void btnNext1_Click(object sender, EventArgs e)
    {
        intCompleteTabIndexValue = 2;
        SetView(2);
        drpBeforeShiftINClockingRounding.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + drpBeforeShiftINClockingRounding.ClientID + "');", true);
    }
    /// <summary>
    /// Leaves the wizard without saving. The break set is removed from the session before returning
    /// to the list.
    /// </summary>
    protected void btnCancel1_Click(object sender, EventArgs e)
    {
        SessionUtility.tmpWorkingRuleBreakDetailsTable = null;
        Session.Remove("tmpWorkingRuleBreakDetailsTable");
        Response.Redirect("workingrulelist.aspx");
    }

    /// <summary>
    /// Previous handlers only change the visible tab and leave intCompleteTabIndexValue unchanged,
    /// so later steps already reached stay enabled.
    /// </summary>
    protected void btnPrevious2_Click(object sender, EventArgs e)
    {
        SetView(1);
        txtWorkingScheduleName.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtWorkingScheduleName.ClientID + "');", true);
    }

    protected void btnNext2_Click(object sender, EventArgs e)
    {
        intCompleteTabIndexValue = 3;
        SetView(3);
        txtPhaseHours.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtPhaseHours.ClientID + "');", true);
    }

    protected void btnPrevious3_Click(object sender, EventArgs e)
    {
        SetView(2);
        drpBeforeShiftINClockingRounding.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + drpBeforeShiftINClockingRounding.ClientID + "');", true);
    }

    /// <summary>
    /// The break grid is rebound before step 4 appears; this also drops break rows that have no
    /// name.
    /// </summary>
    protected void btnNext3_Click(object sender, EventArgs e)
    {
        intCompleteTabIndexValue = 4;
        BindBreakData();
        SetView(4);
        btnAddNewBreak.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnAddNewBreak.ClientID + "');", true);
    }

    protected void btnPrevious4_Click(object sender, EventArgs e)
    {
        SetView(3);
        txtPhaseHours.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + txtPhaseHours.ClientID + "');", true);
    }

    protected void btnNext4_Click(object sender, EventArgs e)
    {
        // Break rows without a name are removed before moving on, so they are not sent when
        // saving.
        RemoveAllEmptyBreakRows();
        intCompleteTabIndexValue = 5;
        SetView(5);
    }
    protected void btnPrevious5_Click(object sender, EventArgs e)
    {
        SetView(4);
        btnAddNewBreak.Focus();
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnAddNewBreak.ClientID + "');", true);
    }
    /// <summary>
    /// Saving happens only here. If validation or the save fails, the user stays on step 5.
    /// </summary>
    protected void btnNext5_Click(object sender, EventArgs e)
    {
        SaveRecord();
    }
    /// <summary>
    /// Rebinds all four grids from whatever the session sets hold now, without changing the sets in
    /// any other way.
    /// </summary>
    protected void lnkRefreshData_Click(object sender, EventArgs e)
    {
        BindBreakData();
        BindOvertimeOptionData();
        BindOvertimeOptionDataWeekday();
        BindTimeBandsData();
    }
    #endregion

    #region "Break"
    /// <summary>
    /// Builds the empty two-table break set. Table 0, dtBreak, holds one row per break with its
    /// weekday flags; table 1, dtBreakDetails, holds durations and the paid flag. A child row is
    /// tied to its break only by value, with ParentRowIndex matching the parent's RowIndex. No
    /// DataRelation is defined, so deleting a break means removing its child rows by hand, as
    /// gvBreaks_RowDeleting does.
    /// </summary>
    private DataSet CreateWorkingRuleBreakDetailSet()
    {
        DataSet dsTemp = new DataSet();
        System.Data.DataTable dtBreakTable = new DataTable();

        dtBreakTable.TableName = "dtBreak";
        dtBreakTable.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("WorkingRuleBreakID", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleBreakName", System.Type.GetType("System.String"));
        // Hours are held as a DateTime and shown as text by DisplayHoursBasedOnSystemSettings in
        // gvBreaks_RowDataBound.
        dtBreakTable.Columns.Add("HoursAfterBreaks", System.Type.GetType("System.DateTime"));
        dtBreakTable.Columns.Add("NoOfBreaks", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("RoundingMinutes", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("GraceMinutes", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("IsScheduled", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Monday", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Tuesday", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Wednesday", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Thursday", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Friday", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Saturday", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("IsBreakApplied_Sunday", System.Type.GetType("System.Boolean"));

        System.Data.DataTable dtBreakDetailsTable = new DataTable();

        dtBreakDetailsTable.TableName = "dtBreakDetails";
        dtBreakDetailsTable.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dtBreakDetailsTable.Columns.Add("WorkingRuleBreakDetailID", System.Type.GetType("System.Decimal"));
        dtBreakDetailsTable.Columns.Add("WorkingRuleBreakIDref", System.Type.GetType("System.Decimal"));
        dtBreakDetailsTable.Columns.Add("BreakDuration", System.Type.GetType("System.Int32"));
        dtBreakDetailsTable.Columns.Add("IsPaidBreak", System.Type.GetType("System.Boolean"));

        dsTemp.Tables.Add(dtBreakTable);
        dsTemp.Tables.Add(dtBreakDetailsTable);

        return dsTemp;
    }
    /// <summary>
    /// Deletes break rows whose name is empty, then AcceptChanges removes the rows marked Deleted
    /// for good. It runs before every break bind and before leaving step 4.
    /// </summary>
    private void RemoveAllEmptyBreakRows()
    {
        for (int intRow = 0; intRow < dsBreakDetails.Tables[0].Rows.Count; intRow++)
        {
            if (clsCheckDBNull.ToStr(dsBreakDetails.Tables[0].Rows[intRow]["WorkingRuleBreakName"]) == "")
            {
                dsBreakDetails.Tables[0].Rows[intRow].Delete();
            }
        }
        dsBreakDetails.Tables[0].AcceptChanges();
        dsBreakDetails.AcceptChanges();
    }
    /// <summary>
    /// Removes unnamed breaks, then binds a DataView sorted by the stored column and direction; the
    /// first display uses "WorkingRuleBreakName Asc". CellSpacing is 1 when there are rows and 0
    /// for an empty grid.
    /// </summary>
    private void BindBreakData()
    {
        RemoveAllEmptyBreakRows();
        DataView dvBreakDetails = new DataView(dsBreakDetails.Tables[0]);

        dvBreakDetails.Sort = gvBreakSortExpression + " " + gvBreakSortDirection.ToString();

        if (dvBreakDetails != null && dvBreakDetails.Count > 0)
        {
            gvBreaks.CellSpacing = 1;
        }
        else
        {
            gvBreaks.CellSpacing = 0;
        }
        gvBreaks.DataSource = dvBreakDetails;
        gvBreaks.DataBind();
    }

    /// <summary>
    /// Rebinds the break grid from the session set; this handler adds no row itself.
    /// </summary>
    protected void btnAddNewBreak_Click(object sender, EventArgs e)
    {
        BindBreakData();
    }

    /// <summary>
    /// Finds the break to remove through the grid's data key, which holds the break's RowIndex,
    /// then removes every detail row with the same ParentRowIndex. Example: deleting the break with
    /// RowIndex 3 removes it and every detail row whose ParentRowIndex is 3. Rows.Remove takes the
    /// rows out at once, and the rebind shows what remains.
    /// </summary>
    protected void gvBreaks_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        string strRowIndex = clsCheckDBNull.ToStr(gvBreaks.DataKeys[e.RowIndex].Value);

        // The filter is built by joining the key text into the expression, so the key must be a
        // plain integer.
        DataRow[] dr = dsBreakDetails.Tables[0].Select("RowIndex = " + strRowIndex);
        dsBreakDetails.Tables[0].Rows.Remove(dr[0]);

        DataRow[] drWRB = dsBreakDetails.Tables[1].Select("ParentRowIndex = " + strRowIndex);
        foreach (DataRow tempDr in drWRB)
        {
            dsBreakDetails.Tables[1].Rows.Remove(tempDr);
        }
        dsBreakDetails.AcceptChanges();
        BindBreakData();
    }

    /// <summary>
    /// Only normal and alternate rows are handled, so rows in edit or selected state keep their
    /// template output. The edit button gets client script that calls ShowPopupPage with the row's
    /// ID, its RowIndex and the type letter 'B', then returns false so the click causes no
    /// postback. For ID 15 and RowIndex 2 the string is ID=15&amp;IND=2.
    /// </summary>
    protected void gvBreaks_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;

                string strQueryString = "ID=" + clsCheckDBNull.ToStr(dr["WorkingRuleBreakID"]) + "&IND=" + clsCheckDBNull.ToStr(dr["RowIndex"]);
                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                btnEdit.Attributes.Add("onclick", "ShowPopupPage('" + strQueryString + "','B');return false;");

                Label lblHoursAfterBreaks = (Label)e.Row.FindControl("lblHoursAfterBreaks");
                lblHoursAfterBreaks.Text = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(dr["HoursAfterBreaks"]), true, true);
            }
        }
    }

    /// <summary>
    /// Clicking the current sort column flips the direction, while clicking another column starts
    /// it ascending. Example: when sorted by WorkingRuleBreakName Asc, a click on the same header
    /// gives Desc, and a click on NoOfBreaks gives NoOfBreaks Asc. The comparison ignores case. The
    /// getter never returns an empty string, so one of the two direction branches always runs.
    /// </summary>
    protected void gvBreaks_Sorting(object sender, GridViewSortEventArgs e)
    {
        if (string.Empty != this.gvBreakSortExpression)
        {
            if (string.Compare(e.SortExpression, this.gvBreakSortExpression, true) == 0)
            {
                this.gvBreakSortDirection = (this.gvBreakSortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                this.gvBreakSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        this.gvBreakSortExpression = e.SortExpression;
        this.BindBreakData();
    }
    #endregion

    #region "OvertimeOption"
    /// <summary>
    /// Builds the empty main overtime set. Table 0 holds one row per overtime option, with its
    /// option type, calculation type and time categories per weekday and per shift zone. Table 1
    /// holds target rows, each with TargetHours as text and a time category, tied to their option
    /// by ParentRowIndex.
    /// </summary>
    private DataSet CreateWorkingRuleOvertimeOptionDetailSet()
    {
        DataSet dsTemp = new DataSet();
        System.Data.DataTable dtBreakTable = new DataTable();

        dtBreakTable.TableName = "dtOvertimeOption";
        dtBreakTable.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("WorkingRuleOverTimeOptionID", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleOverTimeOptionName", System.Type.GetType("System.String"));
        dtBreakTable.Columns.Add("OvertimeOptions", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("OverTimeCalculationType", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("IsUnScheduledAsOvertime", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("OverTimeRateTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("MonTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("TueTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WedTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("ThuTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("FriTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("SatTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("SunTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("BeforeShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("DuringShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("AfterShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));

        System.Data.DataTable dtOvertimeOption = new DataTable();

        dtOvertimeOption.TableName = "dtOvertimeOptionDetails";
        dtOvertimeOption.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dtOvertimeOption.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dtOvertimeOption.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dtOvertimeOption.Columns.Add("TargetHours", System.Type.GetType("System.String"));
        dtOvertimeOption.Columns.Add("TimeCategoryIdref", System.Type.GetType("System.Decimal"));
        dtOvertimeOption.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));

        dsTemp.Tables.Add(dtBreakTable);
        dsTemp.Tables.Add(dtOvertimeOption);
        dsTemp.AcceptChanges();

        return dsTemp;
    }

    /// <summary>
    /// Has the same option columns as the main set; the target table adds Weekday and WeekDayName
    /// so each target is tied to one day.
    /// </summary>
    private DataSet CreateWorkingRuleOvertimeOptionDetailSetWeekday()
    {
        DataSet dsTemp = new DataSet();
        System.Data.DataTable dtBreakTable = new DataTable();

        dtBreakTable.TableName = "dtOvertimeOptionWeekday";
        dtBreakTable.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("WorkingRuleOverTimeOptionID", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleOverTimeOptionName", System.Type.GetType("System.String"));
        dtBreakTable.Columns.Add("OvertimeOptions", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("OverTimeCalculationType", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("IsUnScheduledAsOvertime", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("OverTimeRateTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("MonTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("TueTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WedTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("ThuTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("FriTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("SatTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("SunTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("BeforeShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("DuringShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("AfterShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));

        System.Data.DataTable dtOvertimeOption = new DataTable();

        dtOvertimeOption.TableName = "dtOvertimeOptionDetailsWeekday";
        dtOvertimeOption.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dtOvertimeOption.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dtOvertimeOption.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dtOvertimeOption.Columns.Add("TargetHours", System.Type.GetType("System.String"));
        dtOvertimeOption.Columns.Add("Weekday", System.Type.GetType("System.Int32"));
        dtOvertimeOption.Columns.Add("WeekDayName", System.Type.GetType("System.String"));
        dtOvertimeOption.Columns.Add("TimeCategoryIdref", System.Type.GetType("System.Decimal"));
        dtOvertimeOption.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));

        dsTemp.Tables.Add(dtBreakTable);
        dsTemp.Tables.Add(dtOvertimeOption);
        dsTemp.AcceptChanges();

        return dsTemp;
    }

    /// <summary>
    /// Treats an option row as empty when its name is blank or its option type or calculation type
    /// is zero or less. Such rows are deleted from the main and timeband option tables; the weekday
    /// set is left unchanged. Runs at the start of each of the three overtime binds.
    /// </summary>
    private void RemoveAllEmptyOvertimeOptionRows()
    {
        for (int intRow = 0; intRow < dsOvertimeOptionDetails.Tables[0].Rows.Count; intRow++)
        {
            if (clsCheckDBNull.ToStr(dsOvertimeOptionDetails.Tables[0].Rows[intRow]["WorkingRuleOvertimeOptionName"]) == "" ||
                clsCheckDBNull.ToInt(dsOvertimeOptionDetails.Tables[0].Rows[intRow]["OvertimeOptions"]) <= 0 ||
                clsCheckDBNull.ToInt(dsOvertimeOptionDetails.Tables[0].Rows[intRow]["OverTimeCalculationType"]) <= 0)
            {
                dsOvertimeOptionDetails.Tables[0].Rows[intRow].Delete();
            }
        }
        dsOvertimeOptionDetails.Tables[0].AcceptChanges();
        dsOvertimeOptionDetails.AcceptChanges();

        // The timeband cleanup runs only when that option table has rows.
        if (dsTimebandsOverTimeDetails.Tables[0] != null && dsTimebandsOverTimeDetails.Tables[0].Rows.Count > 0)
        {
            for (int intRow = 0; intRow < dsTimebandsOverTimeDetails.Tables[0].Rows.Count; intRow++)
            {
                if (clsCheckDBNull.ToStr(dsTimebandsOverTimeDetails.Tables[0].Rows[intRow]["WorkingRuleOverTimeOptionName"]) == "" ||
                    clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[0].Rows[intRow]["OvertimeOptions"]) <= 0 ||
                    clsCheckDBNull.ToInt(dsTimebandsOverTimeDetails.Tables[0].Rows[intRow]["OverTimeCalculationType"]) <= 0)
                {
                    dsTimebandsOverTimeDetails.Tables[0].Rows[intRow].Delete();
                }
            }
            dsTimebandsOverTimeDetails.Tables[0].AcceptChanges();
            dsTimebandsOverTimeDetails.AcceptChanges();
        }
    }
    /// <summary>
    /// Binds table 0 of the main overtime set into gvOvertimeOptions with no sort applied.
    /// CellSpacing follows the same one-or-zero rule as the break grid.
    /// </summary>
    private void BindOvertimeOptionData()
    {
        RemoveAllEmptyOvertimeOptionRows();
        DataView dvOvertimeOptionDetails = new DataView(dsOvertimeOptionDetails.Tables[0]);

        if (dvOvertimeOptionDetails != null && dvOvertimeOptionDetails.Count > 0)
        {
            gvOvertimeOptions.CellSpacing = 1;
        }
        else
        {
            gvOvertimeOptions.CellSpacing = 0;
        }
        gvOvertimeOptions.DataSource = dvOvertimeOptionDetails;
        gvOvertimeOptions.DataBind();
    }
    /// <summary>
    /// Binds the weekday option rows into the same gvOvertimeOptions grid, so whichever of the
    /// three bind methods runs last decides what the grid shows.
    /// </summary>
    private void BindOvertimeOptionDataWeekday()
    {
        RemoveAllEmptyOvertimeOptionRows();
        DataView dvOvertimeOptionDetails = new DataView(dsOvertimeOptionDetailsWeekday.Tables[0]);

        if (dvOvertimeOptionDetails != null && dvOvertimeOptionDetails.Count > 0)
        {
            gvOvertimeOptions.CellSpacing = 1;
        }
        else
        {
            gvOvertimeOptions.CellSpacing = 0;
        }
        gvOvertimeOptions.DataSource = dvOvertimeOptionDetails;
        gvOvertimeOptions.DataBind();
    }
    /// <summary>
    /// Binds the timeband option rows into gvOvertimeOptions. Every handler that calls all three
    /// binds calls this one last, so these rows are what the grid ends up showing.
    /// </summary>
    private void BindTimeBandsData()
    {
        RemoveAllEmptyOvertimeOptionRows();
        DataView dvOvertimeOptionDetails = new DataView(dsTimebandsOverTimeDetails.Tables[0]);

        if (dvOvertimeOptionDetails != null && dvOvertimeOptionDetails.Count > 0)
        {
            gvOvertimeOptions.CellSpacing = 1;
        }
        else
        {
            gvOvertimeOptions.CellSpacing = 0;
        }
        gvOvertimeOptions.DataSource = dvOvertimeOptionDetails;
        gvOvertimeOptions.DataBind();
    }
    protected void btnAddNewOvertimeOption_Click(object sender, EventArgs e)
    {
        BindOvertimeOptionData();
        BindOvertimeOptionDataWeekday();
        BindTimeBandsData();
    }

    /// <summary>
    /// Deletes one overtime option, found by its RowIndex, from all three sets at once, together
    /// with every target row in each set whose ParentRowIndex matches. Each set must hold an option
    /// row with that RowIndex; FillControlsForEditMode arranges this by copying table 3 into all
    /// three. Example: deleting RowIndex 1 removes option 1 from each option table along with its
    /// plain, weekday and timeband targets.
    /// </summary>
    protected void gvOvertimeOptions_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        string strRowIndex = clsCheckDBNull.ToStr(gvOvertimeOptions.DataKeys[e.RowIndex].Value);

        DataRow[] dr = dsOvertimeOptionDetails.Tables[0].Select("RowIndex = " + strRowIndex);
        dsOvertimeOptionDetails.Tables[0].Rows.Remove(dr[0]);

        DataRow[] drWTF1 = dsOvertimeOptionDetailsWeekday.Tables[0].Select("RowIndex = " + strRowIndex);
        dsOvertimeOptionDetailsWeekday.Tables[0].Rows.Remove(drWTF1[0]);

        DataRow[] drTOTB = dsTimebandsOverTimeDetails.Tables[0].Select("RowIndex = " + strRowIndex);
        dsTimebandsOverTimeDetails.Tables[0].Rows.Remove(drTOTB[0]);

        DataRow[] drWTF = dsOvertimeOptionDetails.Tables[1].Select("ParentRowIndex = " + strRowIndex);
        foreach (DataRow tempDr in drWTF)
        {
            dsOvertimeOptionDetails.Tables[1].Rows.Remove(tempDr);
        }

        DataRow[] drWTFWeekday = dsOvertimeOptionDetailsWeekday.Tables[1].Select("ParentRowIndex = " + strRowIndex);
        foreach (DataRow tempDrWeekday in drWTFWeekday)
        {
            dsOvertimeOptionDetailsWeekday.Tables[1].Rows.Remove(tempDrWeekday);
        }

        DataRow[] drWTB = dsTimebandsOverTimeDetails.Tables[1].Select("ParentRowIndex = " + strRowIndex);
        foreach (DataRow tempDr in drWTB)
        {
            dsTimebandsOverTimeDetails.Tables[1].Rows.Remove(tempDr);
        }

        // Changes are accepted on all three sets before the rebinds, which then run their
        // empty-row cleanup on the reduced tables.
        dsOvertimeOptionDetails.AcceptChanges();
        dsOvertimeOptionDetailsWeekday.AcceptChanges();
        dsTimebandsOverTimeDetails.AcceptChanges();
        BindOvertimeOptionData();
        BindOvertimeOptionDataWeekday();
        BindTimeBandsData();
        
    }
    /// <summary>
    /// The edit button's script passes the selected payroll calendar type, the option's ID, its
    /// RowIndex and the type letter 'O', for example PCType=1&amp;ID=7&amp;IND=0. The two labels
    /// show enum names: each stored number is parsed into WorkingRuleOvertimeOptions or
    /// WorkingRuleOvertimeCalculationType and made readable by ClearTextFromEnum.
    /// </summary>
    protected void gvOvertimeOptions_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (e.Row.RowState == DataControlRowState.Normal || e.Row.RowState == DataControlRowState.Alternate)
            {
                DataRowView dr = (DataRowView)e.Row.DataItem;
                string strQueryString = "PCType=" + ddlPayrollCalendarType.SelectedValue + "&ID=" + clsCheckDBNull.ToStr(dr["WorkingRuleOverTimeOptionID"]) + "&IND=" + clsCheckDBNull.ToStr(dr["RowIndex"]);
                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                btnEdit.Attributes.Add("onclick", "ShowPopupPage('" + strQueryString + "','O');return false;");

                Label lblOvertimeOptions = (Label)e.Row.FindControl("lblOvertimeOptions");
                lblOvertimeOptions.Text = clsCommon.ClearTextFromEnum(((clsEnum.WorkingRuleOvertimeOptions)Enum.Parse(typeof(clsEnum.WorkingRuleOvertimeOptions), clsCheckDBNull.ToStr(dr["OvertimeOptions"]))).ToString());
                Label lblOverTimeCalculationType = (Label)e.Row.FindControl("lblOverTimeCalculationType");
                lblOverTimeCalculationType.Text = clsCommon.ClearTextFromEnum(((clsEnum.WorkingRuleOvertimeCalculationType)Enum.Parse(typeof(clsEnum.WorkingRuleOvertimeCalculationType), clsCheckDBNull.ToStr(dr["OverTimeCalculationType"]))).ToString());
            }
        }

    }
    /// <summary>
    /// Neither a sort expression nor a direction is stored or applied here; the handler only
    /// rebinds the three option sets.
    /// </summary>
    protected void gvOvertimeOptions_Sorting(object sender, GridViewSortEventArgs e)
    {

        BindOvertimeOptionData();
        BindOvertimeOptionDataWeekday();
        BindTimeBandsData();
    }
    #endregion

    #region "Timebands OverTime"
    /// <summary>
    /// Builds the empty timeband set. Table 0 has the same option columns as the main set, in a
    /// different order. Table 1 holds each timeband target as StartTime and EndTime text, with a
    /// time category, an option number and a weekday, tied to its option by ParentRowIndex.
    /// </summary>
    private DataSet CreateTimebandsOverTimeDetailSet()
    {
        DataSet dsTemp = new DataSet();
        System.Data.DataTable dtBreakTable = new DataTable();

        dtBreakTable.TableName = "dtOvertimeOption";
        dtBreakTable.Columns.Add("RowIndex", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("WorkingRuleOverTimeOptionID", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WorkingRuleOverTimeOptionName", System.Type.GetType("System.String"));
        dtBreakTable.Columns.Add("OvertimeOptions", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("OverTimeCalculationType", System.Type.GetType("System.Int32"));
        dtBreakTable.Columns.Add("IsUnScheduledAsOvertime", System.Type.GetType("System.Boolean"));
        dtBreakTable.Columns.Add("MonTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("TueTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("WedTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("ThuTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("FriTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("SatTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("SunTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("OverTimeRateTimeCategoryIDref", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("BeforeShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("DuringShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));
        dtBreakTable.Columns.Add("AfterShiftTimeCategoryIDRef", System.Type.GetType("System.Decimal"));

        System.Data.DataTable dtTimebandsOverTimeDetails = new DataTable();

        dtTimebandsOverTimeDetails.TableName = "dtTimebandsOverTime";
        dtTimebandsOverTimeDetails.Columns.Add("ParentRowIndex", System.Type.GetType("System.Int32"));
        dtTimebandsOverTimeDetails.Columns.Add("WorkingRuleOverTimeTargetID", System.Type.GetType("System.Decimal"));
        dtTimebandsOverTimeDetails.Columns.Add("WorkingRuleOverTimeOptionIDref", System.Type.GetType("System.Decimal"));
        dtTimebandsOverTimeDetails.Columns.Add("StartTime", System.Type.GetType("System.String"));
        dtTimebandsOverTimeDetails.Columns.Add("EndTime", System.Type.GetType("System.String"));
        dtTimebandsOverTimeDetails.Columns.Add("TimeCategoryIdRef", System.Type.GetType("System.Decimal"));
        dtTimebandsOverTimeDetails.Columns.Add("TimeCategoryCode", System.Type.GetType("System.String"));
        dtTimebandsOverTimeDetails.Columns.Add("OverTimeOption", System.Type.GetType("System.Int32"));
        dtTimebandsOverTimeDetails.Columns.Add("Weekday", System.Type.GetType("System.Int32"));
        dtTimebandsOverTimeDetails.Columns.Add("WeekdayName", System.Type.GetType("System.String"));
        

        dsTemp.Tables.Add(dtBreakTable);
        dsTemp.Tables.Add(dtTimebandsOverTimeDetails);

        return dsTemp;
    }
   

    #endregion
}
