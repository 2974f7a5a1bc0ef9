// Designer partial of EmployeeInformation_ViewClockingLocationForEmployeePortal (site/EmployeeInformation_ViewClockingLocationForEmployeePortal.aspx):
// the controls of the markup that the code-behind uses.
public partial class EmployeeInformation_ViewClockingLocationForEmployeePortal
{
    protected global::System.Web.UI.WebControls.HiddenField hfLocationLat;
    protected global::System.Web.UI.WebControls.HiddenField hfLocationLong;
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblClockingDate;
    protected global::System.Web.UI.WebControls.Label lblClockingDay;
    protected global::System.Web.UI.WebControls.Label lblClockingTime;
}
