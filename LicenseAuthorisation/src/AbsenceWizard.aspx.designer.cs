// Designer partial of Admin_AbsenceWizard (site/Admin/AbsenceWizard.aspx):
// the controls of the markup that the code-behind uses. The code-behind declares all of them itself
// (its "Local Variables" region), so nothing is declared here.
public partial class Admin_AbsenceWizard
{
}
