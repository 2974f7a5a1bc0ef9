// Designer partial of AbsenceWizardForEmployeePortal (site/AbsenceWizardForEmployeePortal.aspx):
// the controls of the markup that the code-behind uses.
public partial class AbsenceWizardForEmployeePortal
{
    protected global::AjaxControlToolkit.TabContainer tcAbsenceWizard;
    protected global::System.Web.UI.WebControls.Label lblMessageStep1;
    protected global::System.Web.UI.WebControls.Button btnViewBookedAbsence;
    protected global::System.Web.UI.WebControls.Label lblMessageStep2;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeList;
    protected global::System.Web.UI.WebControls.Label lblMessageStep3;
    protected global::System.Web.UI.WebControls.DropDownList ddlAbsenceCode;
    protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    protected global::System.Web.UI.WebControls.TextBox txtEndDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlAbsentOn;
    protected global::System.Web.UI.WebControls.DropDownList ddlFullOrHalf;
    protected global::System.Web.UI.WebControls.TextBox txtBookingHours;
    protected global::AjaxControlToolkit.MaskedEditExtender meeBookingHours;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvBookingHours;
    protected global::System.Web.UI.WebControls.CustomValidator cvBookingHours;
    protected global::System.Web.UI.WebControls.TextBox txtComment;
    protected global::System.Web.UI.WebControls.Label lblMessageStep4;
    protected global::System.Web.UI.WebControls.Label lblNoOfEmployeeSelected;
    protected global::System.Web.UI.WebControls.Label lblAbsenceCodeSummary;
    protected global::System.Web.UI.WebControls.Label lblStartDateSummary;
    protected global::System.Web.UI.WebControls.Label lblEndDateSummary;
    protected global::System.Web.UI.WebControls.Label lblAbsentFor;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeSummary;
}
