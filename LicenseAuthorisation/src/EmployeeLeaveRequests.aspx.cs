/*
 * Page code-behind that derives directly from System.Web.UI.Page rather than AdminBaseClass like
 * the other pages here, so none of that base class's behaviour applies.
 */
#region NameSpaces

using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TAClientCommon;
using DAL;
using EAL;
using System.Web.SessionState;

#endregion

public partial class Admin_EmployeeLeaveRequests : System.Web.UI.Page
{
    /// <summary>
    /// Runs on every request, first load or postback alike, and does nothing.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
