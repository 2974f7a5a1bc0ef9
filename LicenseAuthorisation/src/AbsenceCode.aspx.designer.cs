// Designer partial of Admin_AbsenceCode (site/Admin/AbsenceCode.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_AbsenceCode
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.TextBox txtAbsenceCode;
    protected global::System.Web.UI.WebControls.TextBox txtDescription;
    protected global::System.Web.UI.WebControls.DropDownList ddlTimeCategory;
    protected global::System.Web.UI.WebControls.DropDownList ddlAbsenceBookOption;
    protected global::System.Web.UI.WebControls.TextBox txtBookingHours;
    protected global::AjaxControlToolkit.MaskedEditExtender meeBookingHours;
    protected global::System.Web.UI.WebControls.DropDownList ddlReduce_E_H_S_DayUnit;
    protected global::System.Web.UI.WebControls.TextBox txtDisplauColourPicker;
    protected global::AjaxControlToolkit.ColorPickerExtender cpDisplayColourPicker;
    protected global::System.Web.UI.WebControls.CheckBox chkAllowLeaveType;
}
