public partial class Reports_LeaveSummaryReport
{
    protected global::System.Web.UI.WebControls.Label lblEmailSendOrErrMsg;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEmployee;
    protected global::System.Web.UI.WebControls.DropDownList ddlLeaveEntitlement;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvLeaveEntitlement;
    protected global::System.Web.UI.WebControls.CheckBox chkShowQuarterData;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Button btnSendEmail;
    protected global::System.Web.UI.WebControls.LinkButton lnkRefreshData;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::Microsoft.Reporting.WebForms.ReportViewer rvReport;
}
