// Designer partial of Admin_ShiftPlanner (site/Admin/ShiftPlanner.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ShiftPlanner
{
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.ImageButton ibFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployeeFilterOption;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderBy;
    protected global::System.Web.UI.WebControls.TextBox txtCreatorCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidCreatorVal;
    protected global::System.Web.UI.WebControls.CheckBox chkCreatorAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkWorkingRule;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divShiftPlanner;
    protected global::System.Web.UI.WebControls.HyperLink imgViewScheduledPatterns;
    protected global::DayPilot.Web.Ui.DayPilotScheduler DayPilotScheduler1;
    protected global::UserControl_ucPager ucPager;
}
