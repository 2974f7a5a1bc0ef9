// Designer partial of Admin_ApplyPatternTabForEmployeePopUp (site/Admin/ApplyPatternTabForEmployeePopUp.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ApplyPatternTabForEmployeePopUp
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblMessage;

    protected global::AjaxControlToolkit.TabContainer tbCopyPasteApplyPattern;

    protected global::AjaxControlToolkit.TabPanel tpShiftDetail;
    protected global::System.Web.UI.WebControls.GridView gvShift;

    protected global::AjaxControlToolkit.TabPanel tpShiftDetailForNormalTime;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.GridView gvShiftNormaltime;
}
