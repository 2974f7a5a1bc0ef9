// Designer partial of Common_clockingdatasymbol (site/Common/clockingdatasymbol.aspx):
// the controls of the markup that the code-behind uses.
public partial class Common_clockingdatasymbol
{
    protected global::System.Web.UI.WebControls.GridView gvClockingDataSymbolList;
}
