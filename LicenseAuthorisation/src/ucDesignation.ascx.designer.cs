// Designer partial of UserControl_ucDesignation (site/UserControl/ucDesignation.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucDesignation
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.DropDownList ddlSearchDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtSearchDesignationCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchDesignationName;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvDesignation;
    protected global::UserControl_ucPager ucPager;
}
