// Designer partial of Admin_EmployeeWarningsAndClockingErrorList (site/Admin/EmployeeWarningsAndClockingErrorList.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_EmployeeWarningsAndClockingErrorList
{
    protected global::System.Web.UI.WebControls.Label lblHeader;
    protected global::System.Web.UI.WebControls.Label lblSuccess;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeList;
    protected global::UserControl_ucPager ucPager;
}
