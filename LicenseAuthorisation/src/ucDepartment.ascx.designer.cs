// Designer partial of UserControl_ucDepartment (site/UserControl/ucDepartment.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucDepartment
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearchDepartmentCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchDepartmentName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvDepartment;
    protected global::UserControl_ucPager ucPager;
}
