// Designer partial of UserControl_ucQuickAdd (site/UserControl/ucQuickAdd.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucQuickAdd
{
    protected global::System.Web.UI.WebControls.HyperLink btnAddEmployee;
    protected global::System.Web.UI.WebControls.HyperLink btnAddHoliday;
    protected global::System.Web.UI.WebControls.HyperLink btnAddClocking;
}
