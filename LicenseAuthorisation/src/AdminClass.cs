using System;
using System.Data;
using System.Web;
using System.Web.Security;
using TAClientCommon;

/// <summary>Signs a user in: checks the user name and password and fills the session.</summary>
public class AdminClass : IDisposable
{
    public string ValidationMessage { get; private set; }

    public bool ValidateLogin(string userName, string password, string languageCode, bool rememberMe)
    {
        DAL.clsUserDAL objUserDAL = new DAL.clsUserDAL();
        DataTable dt = objUserDAL.getPassWord(userName.Trim());
        clsCommon.DisposeOf(objUserDAL);

        clsEncryptionDecryption objCrypto = new clsEncryptionDecryption();
        if (dt.Rows.Count == 0 || password == string.Empty || objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dt.Rows[0]["Password"])) != password)
        {
            ValidationMessage = Resources.ErrorMessage.INVALID_LOGIN;
            return false;
        }
        DataRow user = dt.Rows[0];
        if (!clsCheckDBNull.ToBool(user["IsActive"]))
        {
            ValidationMessage = Resources.ErrorMessage.INACTIVE_USER;
            return false;
        }

        SessionUtility.UserID = clsCheckDBNull.ToDecimal(user["UserID"]);
        SessionUtility.AdminUserID = SessionUtility.UserID;
        SessionUtility.UserName = clsCheckDBNull.ToStr(user["UserName"]);
        SessionUtility.IsSystemAdmin = clsCheckDBNull.ToBool(user["IsSystemAdmin"]);
        SessionUtility.EmployeeId = clsCheckDBNull.ToDecimal(user["EmployeeId"]);
        HttpContext.Current.Session["EmailAddress"] = clsCheckDBNull.ToStr(user["EmailAddress"]);
        LoadLicenceAndSettings(objCrypto);
        if (languageCode != string.Empty)
        {
            SessionUtility.DefaultUICulture = languageCode;
        }
        // The signed-in identity's name is the user id, which the pages save as CreatedBy and ModifiedBy.
        FormsAuthentication.SetAuthCookie(SessionUtility.UserID.ToString(), false);
        if (rememberMe)
        {
            clsCookieMgmt objCookie = new clsCookieMgmt();
            objCookie.SetRememberMyCredentials(true, userName, password);
        }
        return true;
    }

    /// <summary>
    /// Signs an employee in to employee information, the step after the licence check: the code and
    /// password that the employee screen stores, and its employee information permission.
    /// </summary>
    public bool ValidateEmployeeLogin(string employeeCode, string password)
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        DataTable dt = objEmployeeDAL.SelectForEmployeeLogin(employeeCode.Trim());
        clsCommon.DisposeOf(objEmployeeDAL);

        clsEncryptionDecryption objCrypto = new clsEncryptionDecryption();
        if (dt.Rows.Count == 0 || password == string.Empty || objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dt.Rows[0]["Password"])) != password)
        {
            ValidationMessage = Resources.ErrorMessage.INVALID_LOGIN;
            return false;
        }
        DataRow employee = dt.Rows[0];
        if (!clsCheckDBNull.ToBool(employee["IsAllowEmployeeInformation"]))
        {
            ValidationMessage = Resources.ErrorMessage.NO_EMPLOYEE_INFORMATION;
            return false;
        }
        SessionUtility.EmployeeId = clsCheckDBNull.ToDecimal(employee["EmployeeId"]);
        // The portal's data calls are given the user of the employee, if one is linked to it.
        SessionUtility.AdminUserID = clsCheckDBNull.ToDecimal(employee["UserID"]);
        SessionUtility.IsEmployeeInformation = true;
        LoadLicenceAndSettings(objCrypto);
        return true;
    }

    /// <summary>The licence flags and the system settings the pages read.</summary>
    private static void LoadLicenceAndSettings(clsEncryptionDecryption objCrypto)
    {
        clsCommon.SetCurrentCalture();
        // The licence decides whether rosters (and with them roles) are in use.
        DAL.clsLicenseInfoDAL objLicenseDAL = new DAL.clsLicenseInfoDAL();
        DataTable dtLicense = objLicenseDAL.SelectAll();
        clsCommon.DisposeOf(objLicenseDAL);
        SessionUtility.IsEnableRosterToRoll = dtLicense.Rows.Count > 0 && clsCheckDBNull.ToBool(objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtLicense.Rows[0]["IsEnableRosterToRoll"])));
        SessionUtility.IsAllowEmployeeInformation = dtLicense.Rows.Count > 0 && clsCheckDBNull.ToBool(objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtLicense.Rows[0]["IsAllowEmployeeInformation"])));
        SessionUtility.IsViewWhosIn = dtLicense.Rows.Count > 0 && clsCheckDBNull.ToBool(objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtLicense.Rows[0]["IsViewWhosIn"])));
        SessionUtility.IsAllowEmployeeClocking = dtLicense.Rows.Count > 0 && clsCheckDBNull.ToBool(objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtLicense.Rows[0]["IsAllowEmployeeClocking"])));
        // The reports print the licence's company in their headers.
        SessionUtility.CompanyName = dtLicense.Rows.Count > 0 ? objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtLicense.Rows[0]["CompanyName"])) : string.Empty;
        DAL.clsSystemSettingsDAL objSettingsDAL = new DAL.clsSystemSettingsDAL();
        DataTable dtSettings = objSettingsDAL.Select();
        clsCommon.DisposeOf(objSettingsDAL);
        SessionUtility.IsEnableEmployeeExport = dtSettings.Rows.Count > 0 && clsCheckDBNull.ToBool(dtSettings.Rows[0]["IsEnableEmployeeExport"]);
        if (dtSettings.Rows.Count > 0)
        {
            DataRow settings = dtSettings.Rows[0];
            SessionUtility.DurationDisplayUnit = clsCheckDBNull.ToInt(settings["DurationDisplayUnit"]);
            SessionUtility.Holiday_SickDay_DisplayUnit = clsCheckDBNull.ToInt(settings["H_S_Day_DisplayUnit"]);
            SessionUtility.IsEnableLeaveRequests = clsCheckDBNull.ToBool(settings["IsEnableLeaveRequests"]);
            SessionUtility.IsEnableWhoseInScreenForManualClocking = clsCheckDBNull.ToBool(settings["IsEnableWhoseInScreenForManualClocking"]);
            SessionUtility.IsEnableWhoseInScreenForMobileClocking = clsCheckDBNull.ToBool(settings["IsEnableWhoseInScreenForMobileClocking"]);
            SessionUtility.IsEnableSplitScheduleShifts = clsCheckDBNull.ToBool(settings["IsEnableSplitScheduleShifts"]);
            SessionUtility.Page_Size = clsCheckDBNull.ToInt(settings["PageSize"]);
            SessionUtility.IsCurrentLockDateEnable = clsCheckDBNull.ToBool(settings["IsCurrentLockDateEnable"]);
        }
        // With the current date lock on, nothing dated before today is booked, clocked or changed.
        SessionUtility.CurrentLockDate = DateTime.Today;
    }

    public void Dispose()
    {
    }
}
