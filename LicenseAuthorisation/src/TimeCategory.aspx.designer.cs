// Designer partial of Admin_TimeCategory (site/Admin/TimeCategory.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_TimeCategory
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtSearchCategoryCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchCategoryName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvTimeCategory;
    protected global::UserControl_ucPager ucPager;
}
