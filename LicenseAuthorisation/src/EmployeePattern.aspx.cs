using System;

public partial class Admin_EmployeePattern : AdminBaseClass
{
    #region "Event Handler"

    #region "Page Related"

    /// <summary>
    /// Page_Load
    /// </summary>
    /// <param name="sender"> EmployeePattern.aspx</param>
    /// <param name="e">Page_Load event handler</param>
    protected void Page_Load(object sender, EventArgs e)
    {
       
    }
  

    #endregion

    #endregion
}
