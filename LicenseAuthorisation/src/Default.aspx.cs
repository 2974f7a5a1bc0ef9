using System;

/// <summary>
/// Summary description for Admin_Default
/// </summary>
public partial class Admin_Default : AdminBaseClass
{
    #region "Event Handler"

    #region "Page Related"

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"> Default.aspx</param>
    /// <param name="e">Page_Load event handler</param>
    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #endregion

    #endregion
}
