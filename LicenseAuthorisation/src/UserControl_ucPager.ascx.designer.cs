// Designer partial of UserControl_ucPager (site/UserControl/ucPager.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucPager
{
    protected global::System.Web.UI.WebControls.LinkButton lnkFirst;
    protected global::System.Web.UI.WebControls.LinkButton lnkPrevious;
    protected global::System.Web.UI.WebControls.Label lblPageInfo;
    protected global::System.Web.UI.WebControls.LinkButton lnkNext;
    protected global::System.Web.UI.WebControls.LinkButton lnkLast;
}
