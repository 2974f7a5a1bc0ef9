/*
 * Sends the forgot-password email for the entered user name to the email address on that user's
 * record. It first checks that the user exists, then fetches the user's details, sends the mail
 * with that table, and reports success or failure in two labels.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;

/// <summary>
/// Description : To send email for forgot password.
/// </summary>
public partial class Common_forgotpwd : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The labels are cleared on every load, so a message shows only for the postback that set
        // it.
        txtUserName.Focus();
        lblErrmsg.Text = "";
        lblsuccessMail.Text = "";
    }

    #region ButtonClickEvent

    /// <summary>
    /// Send password to user email
    /// </summary>
    protected void btnSend_Click(object sender, EventArgs e)
    {
        lblErrmsg.Text = "";
        lblsuccessMail.Text = "";
        EAL.clsUserEAL objUserEAL = new EAL.clsUserEAL();
        DAL.clsUserDAL objUser = new DAL.clsUserDAL();
        objUserEAL.UserName = txtUserName.Text;

        // The existence check and the detail lookup are separate calls. The lookup can still
        // return no rows, which is handled as a missing user.
        if (objUser.UserExists(objUserEAL))
        {
            DataTable dt = new DataTable();
            dt = objUser.getPassWord(txtUserName.Text);
            if (dt.Rows.Count == 0)
            {
                lblErrmsg.Text = "User does not exist.";
                return;
            }

            // The recipient is the EmailAddress of the first returned row. The whole table is
            // passed in to build the mail.
            bool isMailSent = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.FORGOT_PASSWORD,dt, TAClientCommon.clsCheckDBNull.ToStr(dt.Rows[0]["EmailAddress"]), "",false, null);
            if (isMailSent)
            {
                // The user name is cleared only on success, so a failed send can be retried
                // without retyping it.
                txtUserName.Text = "";
                lblsuccessMail.Text = "Email has been sent successfully.";
            }
            else
            {
                lblErrmsg.Text = "Error when try to send mail, kindly check email settings.";
                
            }
        }
        else
        {
            lblErrmsg.Text = "User does not exist.";
        }
        clsCommon.DisposeOf(objUserEAL);
        clsCommon.DisposeOf(objUser);
    }
    #endregion
}
