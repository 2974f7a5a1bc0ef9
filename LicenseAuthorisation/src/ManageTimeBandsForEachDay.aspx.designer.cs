// Designer partial of Common_ManageTimeBandsForEachDay (site/Common/ManageTimeBandsForEachDay.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_ManageTimeBandsForEachDay
{
    protected global::System.Web.UI.WebControls.Label lblWeekday;
    protected global::System.Web.UI.WebControls.GridView gvTimeBands;
    protected global::System.Web.UI.WebControls.TextBox txtStartTime;
    protected global::System.Web.UI.WebControls.TextBox txtEndTime;
    protected global::System.Web.UI.WebControls.DropDownList ddlCategory;
}
