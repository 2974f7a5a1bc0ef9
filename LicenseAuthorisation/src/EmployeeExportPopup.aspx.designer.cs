// Designer partial of Admin_EmployeeExportPopup (site/Admin/EmployeeExportPopup.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_EmployeeExportPopup
{
    protected global::System.Web.UI.WebControls.TextBox txtFilePath;
    protected global::System.Web.UI.WebControls.TextBox txtNoOfTerminals;
}
