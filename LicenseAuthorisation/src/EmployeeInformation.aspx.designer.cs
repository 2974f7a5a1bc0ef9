// Designer partial of EmployeeInformation (site/EmployeeInformation.aspx):
// the controls of the markup that the code-behind uses.
public partial class EmployeeInformation
{
    protected global::System.Web.UI.WebControls.Label lblEmployeeCode;
    protected global::System.Web.UI.WebControls.Label lblTitle;
    protected global::System.Web.UI.WebControls.Label lblFirstName;
    protected global::System.Web.UI.WebControls.Label lblMiddleIntial;
    protected global::System.Web.UI.WebControls.Label lblLastName;
    protected global::System.Web.UI.WebControls.Label lblCardNumber;
    protected global::System.Web.UI.WebControls.Label lblDateOfBirth;
    protected global::System.Web.UI.WebControls.Label lblStartDate;
    protected global::System.Web.UI.WebControls.Label lblGender;
    protected global::System.Web.UI.WebControls.Label lblMaritalStatus;
    protected global::System.Web.UI.WebControls.Label lblChildren;
    protected global::System.Web.UI.WebControls.Label lblNationality;
    protected global::System.Web.UI.WebControls.Label lblPayrollNumber;
    protected global::System.Web.UI.WebControls.Label lblReligion;
    protected global::System.Web.UI.WebControls.GridView gvBookingList;
    protected global::UserControl_ucPager ucPager;
}
