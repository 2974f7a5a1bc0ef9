// Designer partial of Admin_Classifications (site/Admin/Classifications.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_Classifications
{
    protected global::AjaxControlToolkit.TabContainer tcClassification;
    protected global::UserControl_ucDesignation Designation1;
    protected global::AjaxControlToolkit.TabPanel tbRole;
}
