public partial class Reports_ErrorReport
{
    protected global::System.Web.UI.WebControls.Label lblLoadingMessage;
    protected global::System.Web.UI.WebControls.Label lblEmailSendOrErrMsg;
    protected global::System.Web.UI.WebControls.ValidationSummary vsSummary;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.ImageButton ibFromDate;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvFromDate;
    protected global::AjaxControlToolkit.CalendarExtender ceFromDate;
    protected global::System.Web.UI.WebControls.Label Label2;
    protected global::System.Web.UI.WebControls.TextBox txtDays;
    protected global::System.Web.UI.WebControls.Label lblToDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.ImageButton ibToDate;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvToDate;
    protected global::AjaxControlToolkit.CalendarExtender ceToDate;
    protected global::System.Web.UI.WebControls.CompareValidator cmDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.Button btnReset;
    protected global::System.Web.UI.WebControls.Button btnSendEmail;
    protected global::System.Web.UI.WebControls.LinkButton lnkRefreshData;
    protected global::System.Web.UI.WebControls.Panel pnlFilter;
    protected global::Microsoft.Reporting.WebForms.ReportViewer rvReport;
}
