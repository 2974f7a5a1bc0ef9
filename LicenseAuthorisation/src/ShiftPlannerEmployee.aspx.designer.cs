// Designer partial of Admin_ShiftPlannerEmployee (site/ShiftPlannerEmployee.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ShiftPlannerEmployee
{
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.ImageButton ibFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.TextBox txtCreatorCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidCreatorVal;
    protected global::System.Web.UI.WebControls.CheckBox chkCreatorAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkWorkingRule;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divShiftPlanner;
    protected global::DayPilot.Web.Ui.DayPilotScheduler DayPilotScheduler1;
}
