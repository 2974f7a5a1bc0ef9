// Designer partial of Maintenance_WorkingSchedule (site/Maintenance/WorkingSchedule.aspx):
// the controls of the markup that the code-behind uses. The code-behind declares its only one,
// ucWorkingschedule1 (UserControl_ucWorkingschedule), itself, so nothing is declared here.
public partial class Maintenance_WorkingSchedule
{
}
