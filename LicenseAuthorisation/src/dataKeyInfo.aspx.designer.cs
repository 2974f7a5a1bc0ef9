// Designer partial of Common_clockingdatakeyinfo (site/Common/clockingdatakeyinfo.aspx):
// the code-behind uses none of the markup's controls.
public partial class Common_clockingdatakeyinfo
{
}
