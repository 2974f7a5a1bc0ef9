// Designer partial of _TestPopup (site/_TestPopup.aspx):
// the controls of the markup that the code-behind uses.
public partial class _TestPopup
{
    protected global::System.Web.UI.WebControls.Label lblId;
    protected global::System.Web.UI.WebControls.Label lblDate;
}
