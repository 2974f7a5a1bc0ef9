// Designer partial of MasterPage_EmployeeInformation (site/MasterPage/EmployeeInformation.master):
// the controls of the markup that the code-behind uses.
public partial class MasterPage_EmployeeInformation
{
    protected global::System.Web.UI.WebControls.Label lblVersionNo;
}
