// Designer partial of Admin_ShiftWizard (site/Admin/ShiftWizard.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ShiftWizard
{
    protected global::AjaxControlToolkit.TabContainer tcShiftWizard;

    // Step 1: employees
    protected global::System.Web.UI.WebControls.Label lblMessageStep2;
    protected global::System.Web.UI.WebControls.Label lblShiftDate;
    protected global::System.Web.UI.WebControls.Label lblWorkingRuleName;
    protected global::System.Web.UI.WebControls.RadioButton rdoEmployeeCode;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeCode;
    protected global::System.Web.UI.WebControls.RadioButton rdoCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompanySearch;
    protected global::System.Web.UI.WebControls.RadioButton rdoDepartment;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartmentSearch;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeList;

    // Step 2: shift
    protected global::System.Web.UI.WebControls.Label lblMessageStep3;
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.HiddenField hdnIsEnableRosterToRoll;
    protected global::System.Web.UI.WebControls.CheckBox chkIgnoreBreakRule;
    protected global::System.Web.UI.WebControls.Label lblSplitShift;
    protected global::System.Web.UI.WebControls.CheckBox chkSplitShift;
    protected global::System.Web.UI.WebControls.TextBox txtStartTime;
    protected global::AjaxControlToolkit.MaskedEditExtender meeStartTime;
    protected global::System.Web.UI.WebControls.TextBox txtEndTime;
    protected global::AjaxControlToolkit.MaskedEditExtender meeEndTime;
    protected global::System.Web.UI.WebControls.Label lblRole1;
    protected global::System.Web.UI.WebControls.DropDownList ddlRole;
    protected global::System.Web.UI.WebControls.Label lblStartTime2;
    protected global::System.Web.UI.WebControls.TextBox txtShift2StartTime;
    protected global::AjaxControlToolkit.MaskedEditExtender meeShift2StartTime;
    protected global::System.Web.UI.WebControls.Label lblEndTime2;
    protected global::System.Web.UI.WebControls.TextBox txtShift2EndTime;
    protected global::AjaxControlToolkit.MaskedEditExtender meeShift2EndTime;
    protected global::System.Web.UI.WebControls.Label lblRole2;
    protected global::System.Web.UI.WebControls.DropDownList ddlShift2Role;
    protected global::System.Web.UI.WebControls.TextBox txtDisplauColourPicker;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divDisplayColor;
    protected global::AjaxControlToolkit.ColorPickerExtender cpDisplayColourPicker;
    protected global::System.Web.UI.WebControls.Panel pnlBreakSchedule;
    protected global::System.Web.UI.WebControls.DropDownList drpNoOfBreaks;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBreak;
    protected global::System.Web.UI.WebControls.GridView gvBreaks;

    // Step 3: hour targets
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdMessage;
    protected global::System.Web.UI.WebControls.Label lblGridHeader;
    protected global::System.Web.UI.WebControls.Label lblOvertimeErrorMessage;
    protected global::System.Web.UI.WebControls.GridView gvTargetHourCategory;
    protected global::System.Web.UI.WebControls.Button btnAddNewTarget;

    // Step 4: summary
    protected global::System.Web.UI.WebControls.Label lblMessageStep4;
    protected global::System.Web.UI.WebControls.Label lblNoOfEmployeeSelected;
    protected global::System.Web.UI.WebControls.Label lblShiftDateSummary;
    protected global::System.Web.UI.WebControls.Label lblWorkingRuleSummary;
    protected global::System.Web.UI.WebControls.Label lblShiftTimes;
    protected global::System.Web.UI.WebControls.Label lblShiftStartTimeSummary;
    protected global::System.Web.UI.WebControls.Label lblShiftEndTimeSummary;
    protected global::System.Web.UI.WebControls.Label lblShift2;
    protected global::System.Web.UI.WebControls.Label lblShift2StartTimeSummary;
    protected global::System.Web.UI.WebControls.Label lblShift2EndTimeSummary;
    protected global::System.Web.UI.WebControls.Label lblRoles;
    protected global::System.Web.UI.WebControls.Label lblShift1RoleValue;
    protected global::System.Web.UI.WebControls.Label lblShift2Role;
    protected global::System.Web.UI.WebControls.Label lblShift2RoleValue;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trOvertimeTargets;
    protected global::System.Web.UI.WebControls.GridView gvOvertimeTargetsSummary;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trNoOfBreaks;
    protected global::System.Web.UI.WebControls.GridView gvNoOfBreaks;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeSummary;
    protected global::System.Web.UI.WebControls.Button btnPrevious5;
}
