// Designer partial of Admin_Default (site/Admin/Default.aspx):
// the code-behind uses none of the markup's controls.
public partial class Admin_Default
{
}
