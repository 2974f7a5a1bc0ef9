// Designer partial of Admin_HolidayPlanningInfoPopup (site/Admin/HolidayPlanningInfoPopup.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_HolidayPlanningInfoPopup
{
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    protected global::System.Web.UI.WebControls.Label lblAbsenceCode;
    protected global::System.Web.UI.WebControls.Label lblAbsenceStartDate;
    protected global::System.Web.UI.WebControls.Label lblAbsenceEndDate;
    protected global::System.Web.UI.WebControls.Label lblAbsenceTime;
    protected global::System.Web.UI.WebControls.Label lblComments;
    protected global::System.Web.UI.WebControls.Label lblCreatedDate;
}
