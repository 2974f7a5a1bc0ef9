/// <summary>
/// Admin_ManageUsers class.
/// </summary>
public partial class Admin_ManageUsers {
    protected global::System.Web.UI.WebControls.HyperLink lnkAddUser;
    protected global::System.Web.UI.WebControls.GridView gvUsers;
}
