// Designer partial of Common_addaclocking (site/Common/addaclocking.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_addaclocking
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmployee;
    protected global::System.Web.UI.WebControls.TextBox txtClockingDate;
    protected global::System.Web.UI.WebControls.GridView gvClockingData;
    protected global::System.Web.UI.WebControls.Button btnAddClockingData;
}
