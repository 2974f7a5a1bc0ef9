// Designer partial of UserControl_ucWhoIsClockedIn (site/UserControl/ucWhoIsClockedIn.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucWhoIsClockedIn
{
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartmentSearch;
    protected global::System.Web.UI.WebControls.ImageButton imgBtnExport;
    protected global::System.Web.UI.WebControls.HyperLink lnkViewMap;
    protected global::System.Web.UI.WebControls.GridView gvEmployeeList;
}
