// Designer partial of UserControl_ucPayrollCalendar (site/UserControl/ucPayrollCalendar.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucPayrollCalendar
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearchPayrollCalendarCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchPayrollCalendarName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvPayrollCalendar;
    protected global::UserControl_ucPager ucPager;
}
