// Designer partial of MasterPage_PopupMaster (site/MasterPage/PopupMaster.master):
// the code-behind uses none of the markup's controls.
public partial class MasterPage_PopupMaster
{
}
