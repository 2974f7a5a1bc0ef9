// Designer partial of Reports_LeaveReport (site/Reports/LeaveReport.aspx):
// the controls of the markup that the code-behind uses.
public partial class Reports_LeaveReport
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblEmailSendOrErrMsg;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.ImageButton ibFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.TextBox txtEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtCreatorCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidCreatorVal;
    protected global::System.Web.UI.WebControls.CheckBox chkCreatorAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkAbsenceCode;
    protected global::System.Web.UI.WebControls.LinkButton lnkRefreshData;
    protected global::Microsoft.Reporting.WebForms.ReportViewer rvReport;
}
