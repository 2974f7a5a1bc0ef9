// Designer partial of RecurrenceTargets (site/Maintenance/RecurrenceTargets.aspx):
// the controls of the markup that the code-behind uses.
public partial class RecurrenceTargets
{
    protected global::System.Web.UI.WebControls.RadioButton rbDailyGroup;
    protected global::System.Web.UI.WebControls.RadioButton rbWeeklyGroup;
    protected global::System.Web.UI.WebControls.RadioButton rbMontlyGroup;

    protected global::System.Web.UI.WebControls.Panel pnlDaily;
    protected global::System.Web.UI.WebControls.TextBox txtDailyEvery;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvDailyEvery;

    protected global::System.Web.UI.WebControls.Panel pnlWeekly;
    protected global::System.Web.UI.WebControls.TextBox txtWeekRecur;
    protected global::System.Web.UI.WebControls.CheckBoxList chkWeekDays;

    protected global::System.Web.UI.WebControls.Panel pnlMonthly;
    protected global::System.Web.UI.WebControls.TextBox txtMonthDay;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvMonthDay;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator revMonthDay;
    protected global::System.Web.UI.WebControls.TextBox txtMonthDayRecur;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvMonthDayRecur;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator revMonthDayRecur;
    protected global::System.Web.UI.WebControls.DropDownList ddlTheMonthlyWeekNumber;
    protected global::System.Web.UI.WebControls.DropDownList ddlTheMonthlyDayOfWeek;
    protected global::System.Web.UI.WebControls.TextBox txtTheMonthlyRecur;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvTheMonthlyRecur;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator revTheMonthlyRecur;

    protected global::System.Web.UI.WebControls.Panel pnlYearly;
    protected global::System.Web.UI.WebControls.DropDownList ddlEveryYearlyMonth;
    protected global::System.Web.UI.WebControls.TextBox txtEveryYearlyDay;
    protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEveryYearlyRecur;
    protected global::System.Web.UI.WebControls.RegularExpressionValidator revEveryYearlyRecur;
    protected global::System.Web.UI.WebControls.DropDownList ddlTheYearlyWeekNumber;
    protected global::System.Web.UI.WebControls.DropDownList ddlTheYearlyDayOfWeek;
    protected global::System.Web.UI.WebControls.DropDownList ddlTheYearlyMonth;
}
