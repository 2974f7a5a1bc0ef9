// Designer partial of Common_ManageWorkingRuleOvertimeOptions (site/Common/ManageWorkingRuleOvertimeOptions.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_ManageWorkingRuleOvertimeOptions
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.TextBox txtOvertimeOptionName;
    protected global::System.Web.UI.WebControls.DropDownList drpOvertimeCalculationType;
    protected global::System.Web.UI.WebControls.DropDownList drpOvertimeOption;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdMessage;

    protected global::System.Web.UI.HtmlControls.HtmlTable tblTargetOfHoursperDay;
    protected global::System.Web.UI.WebControls.CheckBox chkIsUnscheduled;
    protected global::System.Web.UI.WebControls.DropDownList ddlOverTimeCategory;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator reqOverTimeCat;

    protected global::System.Web.UI.HtmlControls.HtmlTable tblTargetOfHoursperPayPeriod;
    protected global::System.Web.UI.WebControls.Label lblTargetOption;
    protected global::System.Web.UI.WebControls.CheckBox chkUnscheduledDaySetAsNormalCategory;
    protected global::System.Web.UI.WebControls.Label lblOvertimeTargetErrMsg;
    protected global::System.Web.UI.WebControls.GridView gvTargetHourCategory;
    protected global::System.Web.UI.WebControls.Button btnAddNewTarget;
    protected global::System.Web.UI.WebControls.Panel pnlTargetOfHoursperPayPeriodWeekday;
    protected global::System.Web.UI.WebControls.Label lblOvertimeTargetErrMsgWeekday;
    protected global::System.Web.UI.WebControls.GridView gvTargetHourCategoryWeekday;
    protected global::System.Web.UI.WebControls.Button btnAddNewTargetWeekday;

    protected global::System.Web.UI.HtmlControls.HtmlTable tblPayDayAsSetRate;
    protected global::System.Web.UI.WebControls.CheckBox chkMarkAllSameAsMonday;
    protected global::System.Web.UI.WebControls.DropDownList drpMondayTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpTuesdayTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpWednesdayTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpThursdayTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpFridayTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpSaturdayTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpSundayTimeCategory;

    protected global::System.Web.UI.HtmlControls.HtmlTable tblTimebandsLinkedToRoundingZones;
    protected global::System.Web.UI.WebControls.DropDownList drpBeforeShiftCategory;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvBeforeShiftCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpDuringShiftCategory;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDuringShiftCategory;
    protected global::System.Web.UI.WebControls.DropDownList drpAfterShiftCategory;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAfterShiftCategory;

    protected global::System.Web.UI.HtmlControls.HtmlTable tblTimebandsForEachDay;
    protected global::System.Web.UI.WebControls.CheckBox chkAllTimebandsAsMonday;
    protected global::System.Web.UI.WebControls.GridView gvTimebandsGrid;
}
