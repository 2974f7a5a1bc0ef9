// Designer partial of Admin_NormalTimeOverTimePopUp (site/Admin/NormalTimeOverTimePopUp.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_NormalTimeOverTimePopUp
{
    protected global::System.Web.UI.WebControls.Panel pnlOverTime;
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    protected global::System.Web.UI.WebControls.Label lblWeekEntryMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlDayOfWeek;
    protected global::System.Web.UI.WebControls.CheckBox chkApplyAll;
    protected global::System.Web.UI.WebControls.GridView gvAddTargetHours;
    protected global::System.Web.UI.WebControls.Button btnAddDays;
    protected global::System.Web.UI.WebControls.Button btnFinishDayAdd;

    protected global::System.Web.UI.WebControls.Panel pnlNormalTime;
    protected global::System.Web.UI.WebControls.Label lblNormalTime;
    protected global::System.Web.UI.WebControls.GridView gvTargetHourCategoryNormalEdit;
    protected global::System.Web.UI.WebControls.Button btnFinishNormalTimeEdit;
}
