// Designer partial of Admin_MyLicense (site/Admin/MyLicense.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_MyLicense
{
    protected global::System.Web.UI.WebControls.TextBox txtCompanyName;
    protected global::System.Web.UI.WebControls.TextBox txtCustomerCode;
    protected global::System.Web.UI.WebControls.TextBox txtCustomerName;
    protected global::System.Web.UI.WebControls.TextBox txtWebsite;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtNoOfEmployee;
    protected global::System.Web.UI.WebControls.TextBox txtRegistrationDate;
    protected global::System.Web.UI.WebControls.TextBox txtKey1;
    protected global::System.Web.UI.WebControls.TextBox txtType;
    protected global::System.Web.UI.HtmlControls.HtmlTableRow trExpiry;
    protected global::System.Web.UI.WebControls.TextBox txtNoOfDays;
    protected global::System.Web.UI.WebControls.TextBox txtExpiredDate;
}
