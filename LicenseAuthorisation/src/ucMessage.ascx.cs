/*
 * Shows the Message property in the error label on first load only; postbacks leave the label
 * untouched by this code.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;


public partial class UserControl_ucMessage : System.Web.UI.UserControl
{
    public string Message { get; set; }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            lblErrorMessage.Text = Message;
        }
    }
   
}
