// Designer partial of Admin_WhosInPopup (site/Admin/WhosInPopup.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_WhosInPopup
{
    protected global::System.Web.UI.WebControls.Literal plc;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeList;
    protected global::UserControl_ucPager ucPager;
}
