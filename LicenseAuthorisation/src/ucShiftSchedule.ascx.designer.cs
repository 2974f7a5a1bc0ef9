// Designer partial of UserControl_ucShiftSchedule (site/UserControl/ucShiftSchedule.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucShiftSchedule
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayPeriod;
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderBy;
    protected global::System.Web.UI.WebControls.TextBox txtCreatorCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidCreatorVal;
    protected global::System.Web.UI.WebControls.CheckBox chkCreatorAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkWorkingRule;
    protected global::System.Web.UI.WebControls.Button btnGo;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdBookingList;
    protected global::System.Web.UI.WebControls.Panel pnlCustomTable;
    protected global::UserControl_ucPager ucPager;
}
