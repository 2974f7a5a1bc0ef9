// Designer partial of Reports_EmployeeWarning (site/Reports/EmployeeWarning.aspx):
// the controls of the markup that the code-behind uses.
public partial class Reports_EmployeeWarning
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblEmailSendOrErrMsg;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.TextBox txtEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtWarningCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidWarning;
    protected global::System.Web.UI.WebControls.CheckBox chkWarningAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkWarning;
    protected global::System.Web.UI.WebControls.LinkButton lnkRefreshData;
    protected global::Microsoft.Reporting.WebForms.ReportViewer rvReport;

    // The code reads Master.HasViewRights: the page's master typed, as a MasterType directive
    // would give it.
    public new global::MasterPage_AdminMaster Master
    {
        get { return (global::MasterPage_AdminMaster)base.Master; }
    }
}
