// Designer partial of Admin_CopyPasteAndApplyPatternPopUp (site/Admin/CopyPasteAndApplyPatternPopUp.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_CopyPasteAndApplyPatternPopUp
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.Label lblMessage;

    protected global::AjaxControlToolkit.TabContainer tbCopyPasteApplyPattern;

    protected global::AjaxControlToolkit.TabPanel tpPattern;
    protected global::System.Web.UI.WebControls.Panel pnlApplyPattern;
    protected global::System.Web.UI.WebControls.Label lblStartDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlPatternList;
    protected global::System.Web.UI.WebControls.TextBox txtEndDate;
    protected global::System.Web.UI.WebControls.Label lblWorkingRuleNote;
    protected global::System.Web.UI.WebControls.Button btnNext1;
    protected global::System.Web.UI.WebControls.Button btnFinish;

    protected global::AjaxControlToolkit.TabPanel tpShiftDetail;
    protected global::System.Web.UI.WebControls.GridView gvShift;

    protected global::AjaxControlToolkit.TabPanel tpShiftDetailForNormalTime;
    protected global::System.Web.UI.WebControls.Label Label1;
    protected global::System.Web.UI.WebControls.GridView gvShiftNormaltime;
}
