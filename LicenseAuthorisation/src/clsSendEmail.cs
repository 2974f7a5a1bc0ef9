/*
 * Builds an HTML e-mail for one of the clsEnum e-mail types, sends it with SmtpClient, and returns
 * whether it was sent. The body depends on the type: a password reminder or a rota from the first
 * row of dtData, or else a table of all of dtData's columns and rows. Exceptions inside the send
 * block are logged through clsCommon.UpdateLog and returned as false rather than thrown.
 */
using System;
using System.Configuration;
using System.Data;
using System.Net.Configuration;
using System.Net.Mail;
using System.Text;
using System.Web;
using TAClientCommon;

/// <summary>
/// Sends the application's e-mails by type through System.Net.Mail (web.config's mailSettings).
/// The types are clsEnum.EmailTypes, reached here as clsSendEmail.EmailTypes.
/// </summary>
public class clsSendEmail : clsEnum
{
    public static bool SendMailByEmailType(EmailTypes emailType, DataTable dtData, string emailTo, string emailCc, bool isHighPriority, string attachmentPath)
    {
        // A recipient that is blank after trimming returns false at once, with nothing built or
        // sent.
        if (clsCheckDBNull.ToStr(emailTo).Trim() == string.Empty)
        {
            return false;
        }
        StringBuilder body = new StringBuilder();
        string subject;
        if (emailType == EmailTypes.FORGOT_PASSWORD)
        {
            subject = "Your password";
            // Only the first row is read; an empty dtData makes Rows[0] throw before the try
            // below, so the caller gets the exception rather than false.
            DataRow user = dtData.Rows[0];
            body.Append("<p>Dear " + HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(user["UserName"])) + ",</p>");
            // GetDecrypt returns an empty string for text it cannot decrypt, so the mail then
            // shows no password.
            body.Append("<p>Your password is: " + HttpUtility.HtmlEncode(new clsEncryptionDecryption().GetDecrypt(clsCheckDBNull.ToStr(user["Password"]))) + "</p>");
        }
        else if (emailType == EmailTypes.EMPLOYEE_SHIFT_SCHEDULES)
        {
            // The rota arrives as the HTML the schedule planner made of it.
            DataRow rota = dtData.Rows[0];
            subject = "Your rota " + clsCheckDBNull.ToStr(rota["ScheduleDuration"]);
            body.Append("<p>Dear " + HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(rota["EmployeeName"])) + ",</p>");
            // Not HTML-encoded, unlike the other values, so the planner's markup renders as it is.
            body.Append(clsCheckDBNull.ToStr(rota["EmployeeSchedulePlanner"]));
        }
        else
        {
            // The subject comes from the enum name through clsCommon.ClearTextFromEnum, and every
            // cell value is HTML-encoded.
            subject = clsCommon.ClearTextFromEnum(emailType.ToString());
            body.Append("<table border='1'><tr>");
            foreach (DataColumn column in dtData.Columns)
            {
                body.Append("<th>" + HttpUtility.HtmlEncode(column.ColumnName) + "</th>");
            }
            body.Append("</tr>");
            foreach (DataRow row in dtData.Rows)
            {
                body.Append("<tr>");
                foreach (object value in row.ItemArray)
                {
                    body.Append("<td>" + HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(value)) + "</td>");
                }
                body.Append("</tr>");
            }
            body.Append("</table>");
        }

        using (MailMessage objMessage = new MailMessage())
        // Mono's MailMessage.Dispose leaves the attachment's file open; the collection's Dispose closes it.
        using (objMessage.Attachments)
        {
            objMessage.From = new MailAddress(ApplicationConfiguration.EmailFrom, ApplicationConfiguration.EmailFromName);
            // Semicolon-separated lists become the comma-separated form that
            // MailAddressCollection.Add accepts, so two addresses joined by ';' give two
            // recipients.
            objMessage.To.Add(emailTo.Replace(";", ","));
            if (clsCheckDBNull.ToStr(emailCc) != string.Empty)
            {
                objMessage.CC.Add(emailCc.Replace(";", ","));
            }
            objMessage.Subject = subject;
            objMessage.Body = body.ToString();
            objMessage.IsBodyHtml = true;
            objMessage.Priority = isHighPriority ? MailPriority.High : MailPriority.Normal;
            if (!string.IsNullOrEmpty(attachmentPath))
            {
                // A path to a missing file throws here, outside the try, so it reaches the caller
                // instead of returning false.
                objMessage.Attachments.Add(new Attachment(attachmentPath));
            }
            try
            {
                // The delivery method of web.config's mailSettings is set here too, as Mono's
                // SmtpClient reads only the pickup folder from it.
                SmtpSection smtpSettings = (SmtpSection)ConfigurationManager.GetSection("system.net/mailSettings/smtp");
                SmtpClient objSmtpClient = new SmtpClient();
                objSmtpClient.DeliveryMethod = smtpSettings.DeliveryMethod;
                objSmtpClient.PickupDirectoryLocation = smtpSettings.SpecifiedPickupDirectory.PickupDirectoryLocation;
                objSmtpClient.Send(objMessage);
                return true;
            }
            catch (Exception ex)
            {
                clsCommon.UpdateLog("clsSendEmail", ex.Message);
                return false;
            }
        }
    }
}
