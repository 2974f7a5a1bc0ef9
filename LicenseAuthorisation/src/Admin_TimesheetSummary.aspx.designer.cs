// Designer partial of Admin_TimesheetSummary (site/Admin/TimesheetSummary.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_TimesheetSummary
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.Label lblsuccessMail;
    protected global::System.Web.UI.WebControls.DropDownList drpWorkingRules;
    protected global::System.Web.UI.WebControls.DropDownList drpWorkingPeriod;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.TextBox txtEmployee;
    protected global::System.Web.UI.WebControls.ImageButton imgBtnExport;
    protected global::System.Web.UI.WebControls.GridView gvTimesheetSummary;
    protected global::UserControl_ucPager ucPager;
}
