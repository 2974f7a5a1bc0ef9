/*
 * Keeps a single licence record in the LicenseInfo table. Reads take only the first row.
 * Registration wipes the table and writes the newly registered licence. Update then stores each
 * licence check's result against that row by customer id, so it changes nothing until Registration
 * has written a row with the same CustomerId.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsLicenseInfoDAL : clsDALBase
    {
        public DataTable SelectAll()
        {
            // LIMIT 1 returns at most one row even if the table holds more, and no rows when it is
            // empty.
            return GetTable("SELECT * FROM LicenseInfo LIMIT 1");
        }

        public string GetIsNotificationEnable()
        {
            // Convert.ToString turns a null or DBNull result into an empty string, so callers get
            // "" rather than null when there is no value.
            return Convert.ToString(Scalar("SELECT IsNotificationEnable FROM LicenseInfo LIMIT 1"));
        }

        /// <summary>Saves the outcome of a licence check on the stored row.</summary>
        public void Update(clsLicenseInfoEAL objEAL)
        {
            // Only check-related columns are written. The keys, MAC address, credentials and
            // registration date set by Registration stay as they are. If no row has this
            // CustomerId, nothing changes.
            Execute("UPDATE LicenseInfo SET CompanyLoginDateTime = @CompanyLoginDateTime, LicenseLastCheckDate = @LicenseLastCheckDate, IncCount = @IncCount,"
                + " ExpiryDate = @ExpiryDate, ExpiredInDays = @ExpiredInDays, IsNotificationEnable = @IsNotificationEnable, NoOfEmployee = @NoOfEmployee,"
                + " NoOfDays = @NoOfDays, Type = @Type, IsViewWhosIn = @IsViewWhosIn, IsAllowEmployeeClocking = @IsAllowEmployeeClocking,"
                + " IsAllowEmployeeInformation = @IsAllowEmployeeInformation, IsEnableRosterToRoll = @IsEnableRosterToRoll,"
                + " LicenseMessage = @LicenseMessage, LoginStatus = @LoginStatus WHERE CustomerId = @CustomerId",
                "@CompanyLoginDateTime", objEAL.CompanyLoginDateTime, "@LicenseLastCheckDate", objEAL.LicenseLastCheckDate, "@IncCount", objEAL.IncCount,
                "@ExpiryDate", objEAL.ExpiryDate, "@ExpiredInDays", objEAL.ExpiredInDays, "@IsNotificationEnable", objEAL.IsNotificationEnable,
                "@NoOfEmployee", objEAL.NoOfEmployee, "@NoOfDays", objEAL.NoOfDays, "@Type", objEAL.Type, "@IsViewWhosIn", objEAL.IsViewWhosIn,
                "@IsAllowEmployeeClocking", objEAL.IsAllowEmployeeClocking, "@IsAllowEmployeeInformation", objEAL.IsAllowEmployeeInformation,
                "@IsEnableRosterToRoll", objEAL.IsEnableRosterToRoll, "@LicenseMessage", objEAL.LicenseMessage, "@LoginStatus", objEAL.LoginStatus,
                "@CustomerId", objEAL.CustomerId);
        }

        /// <summary>Replaces the stored licence with the one the licence service registered; returns the customer id.</summary>
        public string Registration(clsLicenseInfoEAL objEAL)
        {
            // Both statements run in one command text, so the old row is removed before the new
            // one is added and the table ends up holding just this licence. LicenseMessage ignores
            // objEAL and stores the encrypted name of RegistrationFirstCompleted. LoginStatus,
            // IncCount, CompanyLoginDateTime and LicenseLastCheckDate are not set here; they are
            // first written by Update.
            Execute("DELETE FROM LicenseInfo; INSERT INTO LicenseInfo (CustomerId, CustomerCode, CustomerName, CompanyName, Email, EmailDecrpted, Website,"
                + " Key1, Key2, MacAddress, UserName, Password, Type, NoOfEmployee, NoOfDays, RegistrationDate, ExpiryDate, ExpiredInDays,"
                + " IsViewWhosIn, IsAllowEmployeeClocking, IsAllowEmployeeInformation, IsEnableRosterToRoll, LicenseMessage)"
                + " VALUES (@CustomerId, @CustomerCode, @CustomerName, @CompanyName, @Email, @EmailDecrpted, @Website, @Key1, @Key2, @MacAddress,"
                + " @UserName, @Password, @Type, @NoOfEmployee, @NoOfDays, @RegistrationDate, @ExpiryDate, @ExpiredInDays,"
                + " @IsViewWhosIn, @IsAllowEmployeeClocking, @IsAllowEmployeeInformation, @IsEnableRosterToRoll, @LicenseMessage)",
                "@CustomerId", objEAL.CustomerId, "@CustomerCode", objEAL.CustomerCode, "@CustomerName", objEAL.CustomerName,
                "@CompanyName", objEAL.CompanyName, "@Email", objEAL.Email, "@EmailDecrpted", objEAL.EmailDecrpted, "@Website", objEAL.Website,
                "@Key1", objEAL.Key1, "@Key2", objEAL.Key2, "@MacAddress", objEAL.MacAddress, "@UserName", objEAL.UserName,
                "@Password", objEAL.Password, "@Type", objEAL.Type, "@NoOfEmployee", objEAL.NoOfEmployee, "@NoOfDays", objEAL.NoOfDays,
                "@RegistrationDate", objEAL.RegistrationDate, "@ExpiryDate", objEAL.ExpiryDate, "@ExpiredInDays", objEAL.ExpiredInDays,
                "@IsViewWhosIn", objEAL.IsViewWhosIn, "@IsAllowEmployeeClocking", objEAL.IsAllowEmployeeClocking,
                "@IsAllowEmployeeInformation", objEAL.IsAllowEmployeeInformation, "@IsEnableRosterToRoll", objEAL.IsEnableRosterToRoll,
                "@LicenseMessage", new clsEncryptionDecryption().GetEncrypt(clsEnum.LicenseMessage.RegistrationFirstCompleted.ToString()));
            // The id is returned as the caller supplied it; no value is read back from the
            // database.
            return objEAL.CustomerId;
        }
    }
}
