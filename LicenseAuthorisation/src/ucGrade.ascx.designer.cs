// Designer partial of UserControl_ucGrade (site/UserControl/ucGrade.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucGrade
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearchGradeCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchGradeName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvGrade;
    protected global::UserControl_ucPager ucPager;
}
