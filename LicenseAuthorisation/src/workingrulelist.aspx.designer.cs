// Designer partial of Maintenance_workingrulelist (site/Maintenance/workingrulelist.aspx):
// the controls of the markup that the code-behind uses.
public partial class Maintenance_workingrulelist
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.TextBox txtSearchWorkingRuleName;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayrollCalendarType;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvWorkingRules;
    protected global::UserControl_ucPager ucPager;
}
