// Designer partial of User_Controls_UCRegistration (site/User_Controls/UCRegistration.ascx):
// the controls of the markup that the code-behind uses.
public partial class User_Controls_UCRegistration
{
    protected global::System.Web.UI.WebControls.Label lblErrMsg;
    protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtKey1;
    protected global::System.Web.UI.WebControls.TextBox txtKey2;
    protected global::System.Web.UI.WebControls.CheckBox chkProxyParameter;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProxySettings;
    protected global::System.Web.UI.WebControls.TextBox txtProxyServer;
    protected global::System.Web.UI.WebControls.TextBox txtProxyPort;
    protected global::System.Web.UI.WebControls.CheckBox chkProxyRequireAuthenication;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divProxyAuthenication;
    protected global::System.Web.UI.WebControls.TextBox txtProxyUser;
    protected global::System.Web.UI.WebControls.TextBox txtProxyPassword;
    protected global::System.Web.UI.WebControls.Button btnGetKey2;
    protected global::System.Web.UI.WebControls.Button btnReg;
}
