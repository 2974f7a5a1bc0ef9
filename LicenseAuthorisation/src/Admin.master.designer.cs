// Designer partial of MasterPage_AdminMaster (site/MasterPage/AdminMaster.master):
// the controls of the markup that the code-behind uses.
public partial class MasterPage_AdminMaster
{
    protected global::System.Web.UI.WebControls.LinkButton lnkMyProile;
    protected global::System.Web.UI.WebControls.LinkButton lnkNotification;
    protected global::System.Web.UI.HtmlControls.HtmlGenericControl liRptRole;
    protected global::System.Web.UI.WebControls.Label lblSupportInfo;
    protected global::System.Web.UI.WebControls.Label lblVersionNo;
}
