/// <summary>
/// Admin_Company class.
/// </summary>
public partial class Admin_Company {
    protected global::UserControl_ucCompany ucCompany1;
    protected global::System.Web.UI.WebControls.Panel pnlCompany;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyCode;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
    protected global::System.Web.UI.WebControls.Label lblMessage;
}
