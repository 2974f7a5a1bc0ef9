// Designer partial of UserControl_ucCompany (site/UserControl/ucCompany.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucCompany
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.Label lblsuccessMail;
    protected global::System.Web.UI.WebControls.TextBox txtSearchCompanyCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchCompanyName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvCompanyList;
    protected global::UserControl_ucPager ucPager;
}
