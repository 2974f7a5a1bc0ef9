// Designer partial of MasterPage_CommonMaster (site/MasterPage/CommonMaster.master):
// the controls of the markup that the code-behind uses.
public partial class MasterPage_CommonMaster
{
    protected global::System.Web.UI.WebControls.Label lblVersionNo;
}
