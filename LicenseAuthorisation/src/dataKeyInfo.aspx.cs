/*
 * A page with no server-side logic; its Page_Load does nothing.
 */
using System;
using System.Web.UI;

public partial class Common_clockingdatakeyinfo : Page
{
    #region Event
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    #endregion
} 
