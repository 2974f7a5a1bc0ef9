// Designer partial of UserControl_ucViewAmendData (site/UserControl/ucViewAmendData.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucViewAmendData
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.HiddenField hdnEmployeeId;
    protected global::System.Web.UI.WebControls.TextBox txtCalculationDate;
    protected global::System.Web.UI.WebControls.HiddenField txtNewCalculationDate;
    protected global::System.Web.UI.WebControls.HiddenField txtisCalculationDone;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.DropDownList drpWorkingRules;
    protected global::System.Web.UI.WebControls.DropDownList drpWorkingPeriod;
    protected global::System.Web.UI.WebControls.TextBox txtEmployee;
    protected global::System.Web.UI.WebControls.Panel pnlViewCriteria;
    protected global::System.Web.UI.WebControls.RadioButton rdoActualClocking;
    protected global::System.Web.UI.WebControls.RadioButton rdoRoundedClocking;
    protected global::System.Web.UI.WebControls.CheckBox chkShowDeletedClockings;
    protected global::System.Web.UI.WebControls.LinkButton lnkRefreshData;
    protected global::System.Web.UI.WebControls.LinkButton lnkCalculation_Refresh;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdViewAmendData;
    protected global::UserControl_ucEmployeePager ucPager1;
    protected global::System.Web.UI.WebControls.Panel pnlExportToExcel;
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    protected global::System.Web.UI.WebControls.Label lblEmployeeName;
    protected global::System.Web.UI.WebControls.Label lblClockingNumber;
    protected global::System.Web.UI.WebControls.Label lblDepartment;
    protected global::System.Web.UI.WebControls.GridView gvViewAmendData;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblEmployeeSummary;
    protected global::System.Web.UI.WebControls.DataList dlEmployeeSummary;
    protected global::System.Web.UI.HtmlControls.HtmlTable tblEmployeeSummary_RoleHours;
    protected global::System.Web.UI.WebControls.DataList dlEmployeeSummary_RoleHours;
    protected global::UserControl_ucEmployeePager ucPager;
}
