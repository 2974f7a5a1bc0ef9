#region NameSpaces

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using TAClientCommon;
using DAL;
using EAL;


#endregion

public partial class Admin_Classifications : AdminBaseClass
{
    #region Page Event(s)
    /// <summary>
    /// Page_Load event used to show the role tab as per setting
    /// </summary>
    /// <param name="sender">Class generating this event</param>
    /// <param name="e">Contains event data</param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // The role tab is shown or hidden on every request from the session setting.
        if (SessionUtility.IsEnableRosterToRoll)
        {
            tbRole.Visible = true;
        }
        else
        {
            tbRole.Visible = false;
        }
    }
    #endregion 

    #region Control Events(s)
   
    //For Designation Reset Button.
     protected void tcClassification_ActiveTabChanged(object sender, EventArgs e)
    {
        // Index 3 is taken to be the designation tab, so reordering the tabs breaks this reset.
        if (tcClassification.ActiveTabIndex == 3)
        {
            Designation1.SetDefaults();
        }
    }
    #endregion
}
