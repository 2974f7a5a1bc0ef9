#region NameSpaces

using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;


using DAL;
using EAL;
using TAClientCommon;
using System.Data.SqlClient;

#endregion

public partial class Admin_Employee : AdminBaseClass
{
    #region Page Event(s)

    //sets the page title
    protected void Page_Load(object sender, EventArgs e)
    {
        //Set page title
        Title = "Add/Edit Employee";
    }
    #endregion

}
