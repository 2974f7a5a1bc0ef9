// Designer partial of Reports_PopupEmailReport (site/Reports/PopupEmailReport.aspx):
// the controls of the markup that the code-behind uses.
public partial class Reports_PopupEmailReport
{
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.DropDownList drpFormat;
}
