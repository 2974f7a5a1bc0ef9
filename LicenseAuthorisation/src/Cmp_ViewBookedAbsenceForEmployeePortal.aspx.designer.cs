// Designer partial of EmployeeInformation_ViewBookedAbsenceForEmployeePortal (site/Cmp_ViewBookedAbsenceForEmployeePortal.aspx):
// the controls of the markup that the code-behind uses.
public partial class EmployeeInformation_ViewBookedAbsenceForEmployeePortal
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    protected global::System.Web.UI.WebControls.DropDownList drpStatus;
    protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    protected global::System.Web.UI.WebControls.TextBox txtEndDate;
    protected global::System.Web.UI.WebControls.TextBox txtCreatorCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidCreatorVal;
    protected global::System.Web.UI.WebControls.CheckBox chkCreatorAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkAbsenceCode;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdBookingList;
    protected global::System.Web.UI.WebControls.ImageButton imgBtnExport;
    protected global::System.Web.UI.WebControls.GridView gvBookingList;
    protected global::UserControl_ucPager ucPager;
}
