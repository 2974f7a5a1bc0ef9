// Designer partial of Admin_HolidayPlanner (site/Admin/HolidayPlanner.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_HolidayPlanner
{
    protected global::System.Web.UI.WebControls.Label lblMessage;
    protected global::System.Web.UI.WebControls.TextBox txtFromDate;
    protected global::System.Web.UI.WebControls.TextBox txtToDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.DropDownList ddlPayPeriod;
    protected global::System.Web.UI.WebControls.DropDownList ddlOrderBy;
    protected global::System.Web.UI.WebControls.TextBox txtCreatorCombo;
    protected global::System.Web.UI.WebControls.HiddenField hidCreatorVal;
    protected global::System.Web.UI.WebControls.CheckBox chkCreatorAll;
    protected global::System.Web.UI.WebControls.CheckBoxList chkAbsenceCode;
    protected global::System.Web.UI.HtmlControls.HtmlTableCell tdBookingList;
    protected global::System.Web.UI.WebControls.Panel pnlCustomTable;
    protected global::UserControl_ucPager ucPager;

    // The code reads Master.HasViewRights: the page's master typed, as a MasterType directive
    // would give it.
    public new global::MasterPage_AdminMaster Master
    {
        get { return (global::MasterPage_AdminMaster)base.Master; }
    }
}
