// Designer partial of Reports_RoleTrackingAnalysis (site/Reports/RoleTrackingAnalysis.aspx):
// the controls of the markup that the code-behind uses.
public partial class Reports_RoleTrackingAnalysis
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblEmailSendOrErrMsg;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.TextBox txtEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtRolesCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidRoles;
    protected global::System.Web.UI.WebControls.CheckBox chkRolesAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkRole;
    protected global::System.Web.UI.WebControls.LinkButton lnkRefreshData;
    protected global::Microsoft.Reporting.WebForms.ReportViewer rvReport;
}
