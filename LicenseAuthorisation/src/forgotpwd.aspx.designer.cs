// Designer partial of Common_forgotpwd (site/Common/forgotpwd.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_forgotpwd
{
    protected global::System.Web.UI.WebControls.TextBox txtUserName;
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.Label lblsuccessMail;
}
