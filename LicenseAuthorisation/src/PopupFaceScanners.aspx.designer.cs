// Designer partial of Admin_PopupFaceScanners (site/Admin/PopupFaceScanners.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_PopupFaceScanners
{
    protected global::System.Web.UI.WebControls.GridView gvDisplayFaceScanners;
    protected global::System.Web.UI.WebControls.Button btnSend;
    protected global::System.Web.UI.WebControls.Label lblSelectCheckBox;
}
