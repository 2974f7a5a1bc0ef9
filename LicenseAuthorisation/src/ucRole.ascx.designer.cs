// Designer partial of UserControl_ucRole (site/UserControl/ucRole.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucRole
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearchRoleCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchRoleName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvRole;
    protected global::UserControl_ucPager ucPager;
}
