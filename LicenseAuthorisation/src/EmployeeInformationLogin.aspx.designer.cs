// Designer partial of EmployeeInformationLogin (site/EmployeeInformationLogin.aspx):
// the controls of the markup that the code-behind uses.
public partial class EmployeeInformationLogin
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeCode;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
}
