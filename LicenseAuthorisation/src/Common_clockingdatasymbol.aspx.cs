/*
 * Shows every clocking data status in a grid. On the first request it fetches all status rows once
 * and binds them; postbacks do not fetch or bind again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


public partial class Common_clockingdatasymbol : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            BindClockingDataSymbol();
        }
    }

    /// <summary>
    /// Binds the full SelectAll result directly, with no filtering or paging in this code.
    /// </summary>
    private void BindClockingDataSymbol()
    {
        DAL.clsClockingDataStatusDAL statusDAL = new DAL.clsClockingDataStatusDAL();

        DataTable dtClockingStatus = statusDAL.SelectAll();

        gvClockingDataSymbolList.DataSource = dtClockingStatus;
        gvClockingDataSymbolList.DataBind();
    }
}
