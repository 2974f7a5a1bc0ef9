// Designer partial of UserControl_ucWorkingschedule (site/UserControl/ucWorkingschedule.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucWorkingschedule
{
    protected global::AjaxControlToolkit.TabContainer tcAbsenceWizard;
    protected global::AjaxControlToolkit.TabPanel tpSelectPayrollPeriod;
    protected global::System.Web.UI.WebControls.Panel pnlPayrollPeriod;

    // Step 1: payroll period.
    protected global::System.Web.UI.WebControls.TextBox txtWorkingScheduleName;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayrollCalendarType;
    protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    protected global::System.Web.UI.WebControls.TextBox txtComment;

    // Step 2: rounding zones.
    protected global::System.Web.UI.WebControls.DropDownList drpBeforeShiftINClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpBeforeShiftINGraceMinutes;
    protected global::System.Web.UI.WebControls.DropDownList drpBeforeShiftOUTClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpBeforeShiftOUTGraceMinutes;
    protected global::System.Web.UI.WebControls.DropDownList drpRoundForwardZone;
    protected global::System.Web.UI.WebControls.DropDownList drpDuringINClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpDuringINGraceMinutes;
    protected global::System.Web.UI.WebControls.DropDownList drpDuringOUTClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpDuringOUTGraceMinutes;
    protected global::System.Web.UI.WebControls.DropDownList drpRoundBackZone;
    protected global::System.Web.UI.WebControls.DropDownList drpAfterShiftINClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpAfterShiftINGraceMinutes;
    protected global::System.Web.UI.WebControls.DropDownList drpAfterShiftOUTClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpAfterShiftOUTGraceMinutes;
    protected global::System.Web.UI.WebControls.CheckBox chkUseAfterShiftForUnScheduled;

    // Step 3: day starts.
    protected global::System.Web.UI.WebControls.TextBox txtPhaseHours;
    protected global::AjaxControlToolkit.MaskedEditExtender meePhaseHours;
    protected global::System.Web.UI.WebControls.DropDownList drpLateMinutes;
    protected global::System.Web.UI.WebControls.CheckBox chkFirstAsLateIN;
    protected global::System.Web.UI.WebControls.DropDownList drpEarlyOut;
    protected global::System.Web.UI.WebControls.CheckBox chkLastAsEarlyOUT;

    // Step 4: breaks.
    protected global::System.Web.UI.WebControls.Button btnAddNewBreak;
    protected global::System.Web.UI.WebControls.GridView gvBreaks;

    // Step 5: overtime and save.
    protected global::System.Web.UI.WebControls.Label lblMessageStep5;
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
    protected global::System.Web.UI.WebControls.GridView gvOvertimeOptions;
}
