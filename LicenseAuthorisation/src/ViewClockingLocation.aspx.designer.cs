// Designer partial of Common_ViewClockingLocation (site/Common/ViewClockingLocation.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_ViewClockingLocation
{
    protected global::System.Web.UI.WebControls.HiddenField hfLocationLat;
    protected global::System.Web.UI.WebControls.HiddenField hfLocationLong;
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblClockingDate;
    protected global::System.Web.UI.WebControls.Label lblClockingDay;
    protected global::System.Web.UI.WebControls.Label lblClockingTime;
}
