// Designer partial of MasterPage_PopupMasterForEmployeeInformation
// (site/MasterPage/PopupMasterForEmployeeInformation.master): the code-behind uses none of the markup's controls.
public partial class MasterPage_PopupMasterForEmployeeInformation
{
}
