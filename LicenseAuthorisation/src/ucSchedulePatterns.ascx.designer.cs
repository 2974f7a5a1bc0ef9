// Designer partial of UserControl_ucSchedulePatterns (site/UserControl/ucSchedulePatterns.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucSchedulePatterns
{
    protected global::System.Web.UI.WebControls.GridView gvScheduledPatterns;
    protected global::UserControl_ucPager ucPager;
}
