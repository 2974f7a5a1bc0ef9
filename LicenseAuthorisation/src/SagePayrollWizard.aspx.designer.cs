// Designer partial of Reports_SagePayrollWizard (site/Reports/SagePayrollWizard.aspx):
// the controls of the markup that the code-behind uses.
public partial class Reports_SagePayrollWizard
{
    protected global::AjaxControlToolkit.TabContainer tcExportPayrollDetails;
    protected global::System.Web.UI.WebControls.GridView gvSagePayrollWizard;
    protected global::System.Web.UI.WebControls.GridView gvSagePayrollWizardDisplay;

    // The code reads Master.HasViewRights: the page's master typed, as a MasterType directive
    // would give it.
    public new global::MasterPage_AdminMaster Master
    {
        get { return (global::MasterPage_AdminMaster)base.Master; }
    }
}
