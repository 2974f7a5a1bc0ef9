// Designer partial of UserControl_ucBranch (site/UserControl/ucBranch.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucBranch
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearchBranchCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchBranchName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvBranch;
    protected global::UserControl_ucPager ucPager;
}
