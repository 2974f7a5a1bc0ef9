// Designer partial of Admin_UserMenuRights (site/Admin/UserMenuRights.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_UserMenuRights
{
    protected global::System.Web.UI.WebControls.Label lblSuccessMsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlUser;
    protected global::System.Web.UI.WebControls.Button btnSave;
    protected global::System.Web.UI.WebControls.GridView gvRights;
}
