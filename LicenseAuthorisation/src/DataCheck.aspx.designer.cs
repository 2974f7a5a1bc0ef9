// Designer partial of _DataCheck (site/DataCheck.aspx):
// the controls of the markup that the code-behind uses.
public partial class _DataCheck
{
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtQuery;
    protected global::System.Web.UI.WebControls.CheckBox chkSelect;
    protected global::System.Web.UI.WebControls.Label lblDispaly;
    protected global::System.Web.UI.WebControls.GridView gvResult;
}
