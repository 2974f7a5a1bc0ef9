// Designer partial of UserControl_ucMessage (site/UserControl/ucMessage.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucMessage
{
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
}
