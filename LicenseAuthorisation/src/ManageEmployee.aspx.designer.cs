// Designer partial of Admin_ManageEmployee (site/Admin/ManageEmployee.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ManageEmployee
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.Label lblsuccessMail;
    protected global::System.Web.UI.WebControls.TextBox txtSearchEmployeeCode;
    protected global::System.Web.UI.WebControls.TextBox txtSearchFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtSearchLastName;
    protected global::System.Web.UI.WebControls.TextBox txtSearchClockingNumber;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.Button btnSearch;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.ImageButton imgBtnCsvExport;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeList;
    protected global::UserControl_ucPager ucPager;
}
