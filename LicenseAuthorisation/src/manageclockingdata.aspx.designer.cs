// Designer partial of Common_manageclockingdata (site/Common/manageclockingdata.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_manageclockingdata
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.HiddenField hfLocationLat;
    protected global::System.Web.UI.WebControls.HiddenField hfLocationLong;
    protected global::System.Web.UI.WebControls.HiddenField hdnIsDataChanged;
    protected global::System.Web.UI.WebControls.GridView gvOriginalClocking;
    protected global::System.Web.UI.WebControls.GridView gvClockingData;
    protected global::System.Web.UI.WebControls.Button btnAddClockingData;
}
