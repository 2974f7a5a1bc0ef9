/*
 * Runs a licence check against a remote authorisation service and writes the outcome back to the
 * stored licence record. CheckAuthorization reads the first licence row and decrypts the stored
 * message, counter and last-check date. It then passes the company details and current feature
 * values to CheckAuthorizationWCFCall, which sends them to the service and overwrites the ref
 * values from its delimited reply. When a row exists, the entity is filled with the resulting
 * values, an encrypted message and an Approved or NotApproved status, and saved through the DAL's
 * Update. If the call throws, a once-a-day counter kept in IncCount decides whether a demo licence
 * is reported as expired.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TAClientCommon;
using System.Management;
using DAL;
using EAL;
using System.Data.SqlClient;

public class clsLicenseAuthorisation
{
    public clsLicenseAuthorisation()
	{
    }

    // Use for Authorization from Website
    public static void CheckAuthorization()
    {
        string message = "";
        clsLicenseInfoDAL objLicenseInfoDAl = new clsLicenseInfoDAL();
        clsLicenseInfoEAL objLicenseInfoEAL = new clsLicenseInfoEAL();
        clsEncryptionDecryption objEncryptionDecryption = new clsEncryptionDecryption();
        // Only the first row is used. With no rows, nothing is checked or saved, and only the
        // disposals at the end run.
        DataTable dtbl = objLicenseInfoDAl.SelectAll();
        if (dtbl != null && dtbl.Rows.Count > 0)
        {
            string companyName = clsCheckDBNull.ToStr(dtbl.Rows[0]["CompanyName"]);
            string email = clsCheckDBNull.ToStr(dtbl.Rows[0]["Email"]);
            string machineCode = clsCommon.UniqueNo();
            string licenseMessage = objEncryptionDecryption.GetDecrypt(clsCheckDBNull.ToStr(dtbl.Rows[0]["LicenseMessage"]));
            string strExpiredInDays = clsCheckDBNull.ToStr(dtbl.Rows[0]["ExpiredInDays"]);
            string stExpiryDate = clsCheckDBNull.ToStr(dtbl.Rows[0]["ExpiryDate"]);
            string strNoOfEmp = clsCheckDBNull.ToStr(dtbl.Rows[0]["NoOfEmployee"]);
            string strNoOfDays = clsCheckDBNull.ToStr(dtbl.Rows[0]["NoOfDays"]);
            string strType = clsCheckDBNull.ToStr(dtbl.Rows[0]["Type"]);
            string strIsNotificationEnable = clsCheckDBNull.ToStr(dtbl.Rows[0]["IsNotificationEnable"]);
            string isViewWhosIn = clsCheckDBNull.ToStr(dtbl.Rows[0]["IsViewWhosIn"]);
            string isAllowEmployeeClocking = clsCheckDBNull.ToStr(dtbl.Rows[0]["IsAllowEmployeeClocking"]);
            string isAllowEmployeeInformation = clsCheckDBNull.ToStr(dtbl.Rows[0]["IsAllowEmployeeInformation"]);
            string isEnableRosterToRoll = clsCheckDBNull.ToStr(dtbl.Rows[0]["IsEnableRosterToRoll"]);

            // IncCount, ExpiredInDays and LicenseLastCheckDate are stored encrypted, so each is
            // decrypted before conversion. The raw encrypted strings read above are what get
            // written back unless the service replies.
            int noOfInc = clsCheckDBNull.ToInt(objEncryptionDecryption.GetDecrypt(clsCheckDBNull.ToStr(dtbl.Rows[0]["IncCount"])));
            int expireDays = clsCheckDBNull.ToInt(objEncryptionDecryption.GetDecrypt(clsCheckDBNull.ToStr(dtbl.Rows[0]["ExpiredInDays"])));
            DateTime lastCheckDate = clsCommon.ToFormatedDate(objEncryptionDecryption.GetDecrypt(clsCheckDBNull.ToStr(dtbl.Rows[0]["LicenseLastCheckDate"])));

            objLicenseInfoEAL.CustomerId = clsCheckDBNull.ToStr(dtbl.Rows[0]["CustomerId"]);
            // Both dates are stamped with today on every run, including failed calls.
            objLicenseInfoEAL.CompanyLoginDateTime = objEncryptionDecryption.GetEncrypt(DateTime.Now.ToShortDateString());
            objLicenseInfoEAL.LicenseLastCheckDate = objEncryptionDecryption.GetEncrypt(DateTime.Now.ToShortDateString());
            // These defaults keep the stored encrypted values, so a failed call saves them
            // unchanged.
            objLicenseInfoEAL.IncCount = clsCheckDBNull.ToStr(dtbl.Rows[0]["IncCount"]);
            objLicenseInfoEAL.ExpiryDate = stExpiryDate;
            objLicenseInfoEAL.ExpiredInDays = strExpiredInDays;
            objLicenseInfoEAL.IsNotificationEnable = strIsNotificationEnable;
            try
            {
                clsCommon.UpdateLog("Default Screen", "License Message : " + licenseMessage);
                // strExpiredInDays and stExpiryDate are out arguments and are set to empty inside
                // the call. The entity already holds the stored values and only takes the new ones
                // when the message comes back empty.
                CheckAuthorizationWCFCall(companyName, email, machineCode
                , licenseMessage, out message
                , out strExpiredInDays, out stExpiryDate
                , ref strNoOfEmp, ref strNoOfDays, ref strType, ref strIsNotificationEnable, ref isViewWhosIn, ref isAllowEmployeeClocking, ref isEnableRosterToRoll, ref isAllowEmployeeInformation);

                // An empty message means the reply carried licence fields, so the fresh expiry
                // values are kept and the offline counter restarts at encrypted "0".
                if (message.Length == 0)
                {
                    objLicenseInfoEAL.ExpiredInDays = strExpiredInDays;
                    objLicenseInfoEAL.ExpiryDate = stExpiryDate;
                    objLicenseInfoEAL.IncCount = objEncryptionDecryption.GetEncrypt("0");
                }
            }
            catch (Exception exp)
            {
                clsCommon.UpdateLog("Default Screen", "Error Occured : " + exp.Message);
                clsCommon.UpdateLog("Default Screen", "Error Occured : " + clsCheckDBNull.ToStr(exp.StackTrace));
                if (exp.InnerException != null)
                {
                    clsCommon.UpdateLog("Default Screen", "Error Occured : " + clsCheckDBNull.ToStr(exp.InnerException.Message));
                    clsCommon.UpdateLog("Default Screen", "Error Occured : " + clsCheckDBNull.ToStr(exp.InnerException.StackTrace));
                }

                // Any exception, including a reply too short for the field indexes, is treated as
                // not connected.
                message = clsEnum.LicenseMessage.NotConnected.ToString();

                // Demo licence and Expired Days not greater than noOfInc
                if ((expireDays <= noOfInc) && objEncryptionDecryption.GetDecrypt(strType) == clsEnum.Type.Demo.GetHashCode().ToString())
                {
                    // Enum GetHashCode yields the underlying value, so the decrypted type is
                    // compared with Demo's number. Example: with ExpiredInDays 30 and IncCount 30
                    // on a demo licence, 30 <= 30 gives ExpireDay; with IncCount 29 the message
                    // stays NotConnected.
                    message = clsEnum.LicenseMessage.ExpireDay.ToString();
                }
                else
                    // Once a day increase incCount
                    if (lastCheckDate.Date < DateTime.Now.Date)
                {
                    // Because LicenseLastCheckDate is saved as today on every run, a second run on
                    // the same day skips this step. For example, IncCount 3 becomes encrypted "4"
                    // once per day.
                    objLicenseInfoEAL.IncCount = objEncryptionDecryption.GetEncrypt(Convert.ToString(noOfInc + 1));
                }
            }

            // This is set after the try, so either the values returned through ref or the stored
            // ones are saved. Ref values assigned before a failure in the call are kept.
            objLicenseInfoEAL.IsNotificationEnable = strIsNotificationEnable;
            objLicenseInfoEAL.NoOfEmployee = strNoOfEmp;
            objLicenseInfoEAL.NoOfDays = strNoOfDays;
            objLicenseInfoEAL.Type = strType;
            objLicenseInfoEAL.IsViewWhosIn = isViewWhosIn;
            objLicenseInfoEAL.IsAllowEmployeeClocking = isAllowEmployeeClocking;
            objLicenseInfoEAL.IsAllowEmployeeInformation = isAllowEmployeeInformation;
            objLicenseInfoEAL.IsEnableRosterToRoll = isEnableRosterToRoll;

            // Any non-empty message, whether NotConnected, ExpireDay, RegistrationFirstCompleted
            // or a service reply, produces NotApproved.
            objLicenseInfoEAL.LicenseMessage = objEncryptionDecryption.GetEncrypt(message);
            if (message == string.Empty)
            {
                objLicenseInfoEAL.LoginStatus = objEncryptionDecryption.GetEncrypt("Approved");
            }
            else
            {
                objLicenseInfoEAL.LoginStatus = objEncryptionDecryption.GetEncrypt("NotApproved");
            }

            objLicenseInfoDAl.Update(objLicenseInfoEAL);
        }

        // These disposals run whether or not a row was found.
        clsCommon.DisposeOf(dtbl);
        clsCommon.DisposeOf(objLicenseInfoDAl);
        clsCommon.DisposeOf(objLicenseInfoEAL);
    }

    #region CheckAuthorisationWCFCall
    private static void CheckAuthorizationWCFCall(string companyName, string email, string machineCode
        , string licenseMessage, out string message
        , out string ExpiredInDays, out string expiryDate
        , ref string NoOfEmployee, ref string strNoOfDays, ref string strLicenseType, ref string strIsNotificationEnable
        , ref string IsViewWhosIn, ref string IsAllowEmployeeClocking, ref string IsEnableRosterToRoll, ref string IsAllowEmployeeInformation)
    {
        // Out parameters must be assigned on every path. They stay empty when the reply has no
        // delimiter.
        ExpiredInDays = string.Empty;
        expiryDate = string.Empty;

        LicenseAuthorisation.LicenseAuthorisationProperty objLicenseInfoProperty = new LicenseAuthorisation.LicenseAuthorisationProperty();
        LicenseAuthorisation.LicenseAuthorisationClient objLicenseAuthorizationWCFClient = clsCommon.SetLicenseAuthorisationURL();
        clsEncryptionDecryption objEncryptionDecryption = new clsEncryptionDecryption();

        objLicenseInfoProperty.CompanyName = companyName;
        objLicenseInfoProperty.Email = email;
        objLicenseInfoProperty.MacAddress = objEncryptionDecryption.GetEncrypt(machineCode);
        // The machine code and configured notification count are sent encrypted, while company
        // name and email go as plain text.
        objLicenseInfoProperty.NotificationCount = objEncryptionDecryption.GetEncrypt(ApplicationConfiguration.NotificationCount.ToString());

        // Check Registration
        string tmpMessage = objEncryptionDecryption.GetDecrypt(objLicenseAuthorizationWCFClient.ContinueCheckAuthorisation(objLicenseInfoProperty));
        // The logged value is the decrypted reply.
        clsCommon.UpdateLog("Default Screen", "Encrypted License Message : " + tmpMessage);

        // Only a reply containing the four-character delimiter carries licence fields. Any other
        // decrypted reply is returned as the message itself.
        if (tmpMessage.Contains("$#%^"))
        {
            // Splitting on each of the four characters leaves three empty entries inside every
            // delimiter, so fields sit at every fourth index. For example, "A$#%^B" splits into
            // "A", "", "", "", "B", with B at index 4.
            string[] meaasageparts = tmpMessage.Split(new char[] { '$', '#', '%', '^' });

            if (meaasageparts.Length > 0)
            {
                ExpiredInDays = meaasageparts[4];
                expiryDate = meaasageparts[8];

                // The session flag gets the decrypted value right away, while the still-encrypted
                // field is handed back for storage.
                SessionUtility.IsNotificationEnable = clsCheckDBNull.ToBool(objEncryptionDecryption.GetDecrypt(meaasageparts[12]));
                strIsNotificationEnable = meaasageparts[12];

                NoOfEmployee = meaasageparts[16];
                strNoOfDays = meaasageparts[20];
                strLicenseType = meaasageparts[24];

                IsViewWhosIn = meaasageparts[28];
                IsAllowEmployeeClocking = meaasageparts[32];
                IsEnableRosterToRoll = meaasageparts[36];
                IsAllowEmployeeInformation = meaasageparts[40];
            }

            // A stored RegistrationFirstCompleted message is kept as it is. Otherwise the message
            // is cleared, which the caller reads as approved.
            if (licenseMessage == clsEnum.LicenseMessage.RegistrationFirstCompleted.ToString())
            {
                tmpMessage = licenseMessage;
            }
            else
            {
                tmpMessage = string.Empty;
            }
        }

        // The message is empty only for a delimited reply when the stored message was not
        // RegistrationFirstCompleted.
        message = tmpMessage;
    }
    #endregion
}
