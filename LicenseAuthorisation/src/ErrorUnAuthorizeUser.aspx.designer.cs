// Designer partial of client_ErrorUnAuthorizeUser (site/ErrorLog/errorunauthorizeuser.aspx):
// the controls of the markup that the code-behind uses.
public partial class client_ErrorUnAuthorizeUser
{
    protected global::System.Web.UI.WebControls.Label lblUserInsufficientPrivileges;
}
