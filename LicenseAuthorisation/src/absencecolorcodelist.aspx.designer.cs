// Designer partial of Common_absencecolorcodelist (site/Common/absencecolorcodelist.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_absencecolorcodelist
{
    protected global::System.Web.UI.WebControls.GridView gvAbsenceCodeList;
    protected global::UserControl_ucPager ucPager;
}
