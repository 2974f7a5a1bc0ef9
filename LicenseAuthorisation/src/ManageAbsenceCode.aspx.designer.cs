// Designer partial of Admin_ManageAbsenceCode (site/Admin/ManageAbsenceCode.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ManageAbsenceCode
{
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.Label lblsuccessMail;
    protected global::System.Web.UI.WebControls.TextBox txtSearchAbsenceCode;
    protected global::System.Web.UI.WebControls.DropDownList ddlTimeCategory;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvAbsenceCodeList;
    protected global::UserControl_ucPager ucPager;

    // The code-behind reads Master.HasInsertRights etc. without a cast (what a MasterType
    // directive would give): the page's master typed as the AdminMaster.
    public new global::MasterPage_AdminMaster Master
    {
        get { return (global::MasterPage_AdminMaster)base.Master; }
    }
}
