// Designer partial of Common_ManageWorkingRuleBreak1 (site/Common/ManageWorkingRuleBreak1.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_ManageWorkingRuleBreak1
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.TextBox txtBreakName;
    protected global::System.Web.UI.WebControls.CheckBox chkIsScheduled;
    protected global::System.Web.UI.WebControls.TextBox txtNoOfBreakHours;
    protected global::AjaxControlToolkit.MaskedEditExtender meeNoOfBreakHours;
    protected global::System.Web.UI.WebControls.DropDownList drpNoOfBreaks;
    protected global::System.Web.UI.WebControls.DropDownList drpBreakClockingRounding;
    protected global::System.Web.UI.WebControls.DropDownList drpBreakGraceMinutes;
    protected global::System.Web.UI.WebControls.CheckBox chkMon;
    protected global::System.Web.UI.WebControls.CheckBox chkTue;
    protected global::System.Web.UI.WebControls.CheckBox chkWed;
    protected global::System.Web.UI.WebControls.CheckBox chkThu;
    protected global::System.Web.UI.WebControls.CheckBox chkFri;
    protected global::System.Web.UI.WebControls.CheckBox chkSat;
    protected global::System.Web.UI.WebControls.CheckBox chkSun;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl divBreak;
    protected global::System.Web.UI.WebControls.GridView gvBreaks;
}
