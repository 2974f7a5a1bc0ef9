// Designer partial of AdminLogin (site/AdminLogin.aspx):
// the controls of the markup that the code-behind uses.
public partial class AdminLogin
{
    protected global::System.Web.UI.WebControls.Image imgLogo;
    protected global::System.Web.UI.WebControls.Image imgResultedProduct;
    protected global::System.Web.UI.WebControls.Label lblHeader;
    protected global::System.Web.UI.WebControls.Label lblsuccessMsg;
    protected global::System.Web.UI.WebControls.TextBox txtUsername;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.Label lblLanguage;
    protected global::System.Web.UI.WebControls.DropDownList drpLanguage;
    protected global::System.Web.UI.WebControls.CheckBox chkRememberMe;
    protected global::System.Web.UI.WebControls.CheckBox chkIsMenuList;
}
