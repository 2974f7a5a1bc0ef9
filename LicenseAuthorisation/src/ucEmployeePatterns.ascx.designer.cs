// Designer partial of UserControl_ucEmployeePatterns (site/UserControl/ucEmployeePatterns.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucEmployeePatterns
{
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblFromDate;
    protected global::System.Web.UI.WebControls.Label lblToDate;
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.GridView gvScheduledPatterns;
    protected global::UserControl_ucPager ucPagerScheduled;
    protected global::System.Web.UI.WebControls.GridView gvAppliedPattern;
    protected global::UserControl_ucPager ucPagerApplied;
}
