// Designer partial of Common_Loading (site/Common/Loading.aspx):
// the code-behind uses none of the markup's controls.
public partial class Common_Loading
{
}
