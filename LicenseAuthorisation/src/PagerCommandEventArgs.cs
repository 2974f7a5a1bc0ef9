/*
 * Event arguments that carry no data, plus a nested delegate type whose signature the user
 * controls' page-change handlers match.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
public class PagerCommandEventArgs : EventArgs
{
    #region "Methods"
    #region "Constructor"
    public PagerCommandEventArgs()
    {

    }
    #endregion
    #endregion
    #region "Event"

    #region "PageSelectorCommandEventHandler Event"
    public delegate void PageSelectorCommandEventHandler(object sender, PagerCommandEventArgs e);
    #endregion
    #endregion
}
