/*
 * Admin page with an empty Page_Load; what it does comes from AdminBaseClass and the page markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Web.Util;
using TimeAttendanceClient;

public partial class Admin_ShiftSchedule : AdminBaseClass
{

    protected void Page_Load(object sender, EventArgs e)
    {
      
    }

}
