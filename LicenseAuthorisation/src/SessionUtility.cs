/*
 * Wraps ASP.NET per-user session state, plus a few application-wide values, in typed static
 * properties, so pages read and write them by name instead of by string key. Most getters look up
 * the current request's HttpContext and return a fixed default when the key is absent. Otherwise
 * they convert the stored object through clsCheckDBNull, Convert or a direct cast, and each setter
 * stores its value under the same key it reads. The class holds no fields: all state lives in
 * Session or Application and is read fresh on every access. IsNotificationEnable is the one getter
 * that fills its own key, loading and decrypting a license value on its first read.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Security.Cryptography;
using TAClientCommon;
using DAL;

/// <summary>
/// Every member goes through HttpContext.Current. Outside a request, such as on a background
/// thread, that is null. On a handler with session state disabled, Session is null. Either way the
/// property access throws NullReferenceException rather than returning the default.
/// </summary>
public class SessionUtility
{
    /// <summary>
    /// Instances carry no state; the static properties are reached through the type name.
    /// </summary>
    public SessionUtility()
    {
    }

    /// <summary>
    /// Gets/Sets the UserName Session Variable
    /// </summary>
    public static string UserName
    {
        // Returns an empty string, not null, when the key was never set, so callers can compare
        // with "" without a null check.
        get
        {
            if (System.Web.HttpContext.Current.Session["UserName"] == null)
            {
                return "";
            }
            else
            {
                return clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["UserName"]);
            }
        }
        set
        {
            // The value is stored as given, including null. A stored null reads back as "" because
            // the getter's null branch catches it.
            System.Web.HttpContext.Current.Session["UserName"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the EmployeeName Session Variable
    /// </summary>
    public static string EmployeeName
    {
        // Uses the same empty-string default and ToStr conversion as UserName, under its own key.
        get
        {
            if (System.Web.HttpContext.Current.Session["EmployeeName"] == null)
            {
                return "";
            }
            else
            {
                return clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["EmployeeName"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["EmployeeName"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the Actual Clocking Id Session Variable
    /// </summary>
    public static string ActualClockingID
    {
        get
        {
            // Held as a string, unlike UserID and EmployeeId, so an unset value reads as "" rather
            // than 0.
            if (System.Web.HttpContext.Current.Session["ActualClockingID"] == null)
            {
                return "";
            }
            else
            {
                return clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["ActualClockingID"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["ActualClockingID"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the UserID Session Variable
    /// </summary>
    public static decimal UserID
    {
        get
        {
            // Zero stands for no user. A new session, or one whose state has timed out and been
            // discarded, has no key and reads as 0.
            if (System.Web.HttpContext.Current.Session["UserID"] == null)
            {
                return 0;
            }
            else
            {
                // The stored value is read back through clsCheckDBNull.ToInt and then returned as
                // the decimal property type.
                return clsCheckDBNull.ToInt(System.Web.HttpContext.Current.Session["UserID"]);
            }
        }
        set
        {
            // The decimal is boxed into Session, and the getter later converts whatever object it
            // finds under this key.
            System.Web.HttpContext.Current.Session["UserID"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the AdminUserID Session Variable
    /// </summary>
    public static decimal AdminUserID
    {
        // Kept separately from UserID under its own key, with the same 0 default and ToInt
        // conversion.
        get
        {
            if (System.Web.HttpContext.Current.Session["AdminUserID"] == null)
            {
                return 0;
            }
            else
            {
                return clsCheckDBNull.ToInt(System.Web.HttpContext.Current.Session["AdminUserID"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["AdminUserID"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the EmployeeId Session Variable
    /// </summary>
    public static decimal EmployeeId
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["EmployeeId"] == null)
            {
                return 0;
            }
            else
            {
                return clsCheckDBNull.ToInt(System.Web.HttpContext.Current.Session["EmployeeId"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["EmployeeId"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the UserType Session Variable
    /// </summary>
    public static string UserType
    {
        // A string flag with an empty-string default; this class does not restrict which strings
        // may be stored.
        get
        {
            if (System.Web.HttpContext.Current.Session["UserType"] == null)
            {
                return "";
            }
            else
            {
                return clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["UserType"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["UserType"] = value;
        }
    }

    /// <summary>
    /// Get/Set IsSystemAdmin Session Variable
    /// </summary>
    public static bool IsSystemAdmin
    {
        get
        {
            // A missing key yields false, so this and the other boolean flags stay off until a
            // setter stores true.
            if (System.Web.HttpContext.Current.Session["IsSystemAdmin"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsSystemAdmin"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsSystemAdmin"] = value;
        }
    }

    /// <summary>
    /// Get/Set IsMobileClockingUser Session Variable
    /// </summary>
    public static bool IsMobileClockingUser
    {
        // Same false-when-unset behaviour as IsSystemAdmin, under its own key.
        get
        {
            if (System.Web.HttpContext.Current.Session["IsMobileClockingUser"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsMobileClockingUser"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsMobileClockingUser"] = value;
        }
    }

    /// <summary>
    /// Get/Set IsEmployeeInformation Session Variable
    /// </summary>
    public static bool IsEmployeeInformation
    {
        // Same false-when-unset behaviour, under its own key.
        get
        {
            if (System.Web.HttpContext.Current.Session["IsEmployeeInformation"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsEmployeeInformation"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsEmployeeInformation"] = value;
        }
    }

    /// <summary>
    /// Filled lazily from the license data on the first read in a session and then served from
    /// Session. The setter can overwrite the cached value at any time.
    /// </summary>
    public static bool IsNotificationEnable
    {
        get
        {
            // Only the first read in a session, or a read after the key has been removed, reaches
            // the data layer. Every later read skips this block.
            if (System.Web.HttpContext.Current.Session["IsNotificationEnable"] == null)
            {
                // The helpers are created per load, so nothing from them outlives this getter.
                clsEncryptionDecryption aclsEncryptionDecryption = new clsEncryptionDecryption();
                clsLicenseInfoDAL aclsLicenseInfoDAL = new clsLicenseInfoDAL();
                // The value returned by GetIsNotificationEnable is passed through GetDecrypt and
                // then clsCheckDBNull.ToBool before being stored. Session therefore holds a bool,
                // not the raw value.
                System.Web.HttpContext.Current.Session["IsNotificationEnable"] = clsCheckDBNull.ToBool(aclsEncryptionDecryption.GetDecrypt(aclsLicenseInfoDAL.GetIsNotificationEnable()));
                // The data-access object is released once the value is stored. If the load,
                // decryption or conversion throws, the key stays unset and the next read tries
                // again.
                clsCommon.DisposeOf(aclsLicenseInfoDAL);
            }
            // By this point the key holds a bool, either the one stored above or one written by
            // the setter, so a plain Convert.ToBoolean is enough.
            return Convert.ToBoolean(System.Web.HttpContext.Current.Session["IsNotificationEnable"]);
        }
        set
        {
            // A write here replaces the license-derived value for the rest of the session, and the
            // data layer is not consulted again.
            System.Web.HttpContext.Current.Session["IsNotificationEnable"] = value;
        }
    }

    /// <summary>
    /// No class in this document sets this key apart from this property's own setter.
    /// </summary>
    public static bool IsPlanExpired
    {
        get
        {
            // Unlike its neighbours, this getter has no null branch. An unset key is handed
            // straight to clsCheckDBNull.ToBool, so the result for a fresh session depends on how
            // that method treats null.
            return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsPlanExpired"]);
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsPlanExpired"] = value;
        }
    }

    /// <summary>
    /// CurrentUICulture session variable - default en-US
    /// </summary>
    public static string DefaultUICulture
    {
        // Stored under the key CurrentUICulture, not DefaultUICulture, so code that reads
        // Session["CurrentUICulture"] directly sees the same value.
        get
        {
            if (System.Web.HttpContext.Current.Session["CurrentUICulture"] == null)
            {
                // en-US is returned while the key is unset but is not written back, so the key
                // stays empty until the setter runs.
                return "en-US";
            }
            else
            {
                return Convert.ToString(System.Web.HttpContext.Current.Session["CurrentUICulture"]);
            }
        }
        set
        {
            // Whatever string is assigned is stored as is; this class does not check that it names
            // a valid culture.
            System.Web.HttpContext.Current.Session["CurrentUICulture"] = value;
        }
    }

    /// <summary>
    /// Get/Set PageSize Session Variable
    /// </summary>
    public static int Page_Size
    {
        get
        {
            // The key is PageSize, without the underscore. An unset session gives 10, and that
            // default is not written back.
            if (System.Web.HttpContext.Current.Session["PageSize"] == null)
            {
                return 10;
            }
            else
            {
                return clsCheckDBNull.ToInt(System.Web.HttpContext.Current.Session["PageSize"]);
            }
        }
        set
        {
            // Zero or negative values are stored as given; this class applies no range check.
            System.Web.HttpContext.Current.Session["PageSize"] = value;
        }
    }

    /// <summary>
    /// Get/Set Holiday_SickDay_DisplayUnit Session Variable
    /// </summary>
    public static int Holiday_SickDay_DisplayUnit
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["Holiday_SickDay_DisplayUnit"] == null)
            {
                // The default is Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes, whose value is 2.
                // The same-named member of DurationDisplayUnits is 1, so the two display-unit
                // properties fall back to different numbers.
                return (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes;
            }
            else
            {
                return clsCheckDBNull.ToInt(System.Web.HttpContext.Current.Session["Holiday_SickDay_DisplayUnit"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["Holiday_SickDay_DisplayUnit"] = value;
        }
    }

    /// <summary>
    /// Get/Set DurationDisplayUnit Session Variable
    /// </summary>
    public static int DurationDisplayUnit
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["DurationDisplayUnit"] == null)
            {
                // Falls back to DurationDisplayUnits.Hours_and_Minutes, which is 1. Because the
                // property is an int, any stored integer comes back without being checked against
                // the enum.
                return (int)clsEnum.DurationDisplayUnits.Hours_and_Minutes;
            }
            else
            {
                return clsCheckDBNull.ToInt(System.Web.HttpContext.Current.Session["DurationDisplayUnit"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["DurationDisplayUnit"] = value;
        }
    }

    /// <summary>
    /// Keeps a DataSet in Session between requests under this key. Storing null clears it, and the
    /// getter then returns null.
    /// </summary>
    public static DataSet tmpWorkingRuleBreakDetailsTable
    {
        get
        {
            // The null check only short-circuits the cast; casting a missing entry below would
            // also give null.
            if (System.Web.HttpContext.Current.Session["tmpWorkingRuleBreakDetailsTable"] == null)
            {
                return null;
            }
            // A direct cast, so an object of any other type under this key throws
            // InvalidCastException instead of being converted.
            return (DataSet)System.Web.HttpContext.Current.Session["tmpWorkingRuleBreakDetailsTable"];
        }
        set
        {
            // The DataSet reference is stored as passed, with no copying done in this class.
            System.Web.HttpContext.Current.Session["tmpWorkingRuleBreakDetailsTable"] = value;
        }
    }

    /// <summary>
    /// Same null-or-cast pattern as tmpWorkingRuleBreakDetailsTable, under its own key.
    /// </summary>
    public static DataSet tmpWorkingRuleScheduleBreakDetailsTable
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["tmpWorkingRuleScheduleBreakDetailsTable"] == null)
            {
                return null;
            }
            return (DataSet)System.Web.HttpContext.Current.Session["tmpWorkingRuleScheduleBreakDetailsTable"];
        }
        set
        {
            System.Web.HttpContext.Current.Session["tmpWorkingRuleScheduleBreakDetailsTable"] = value;
        }
    }

    /// <summary>
    /// Same null-or-cast pattern, under its own key.
    /// </summary>
    public static DataSet tmpWorkingRuleOvertimeOptionDetailSet
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["tmpWorkingRuleOvertimeOptionDetailSet"] == null)
            {
                return null;
            }
            return (DataSet)System.Web.HttpContext.Current.Session["tmpWorkingRuleOvertimeOptionDetailSet"];
        }
        set
        {
            System.Web.HttpContext.Current.Session["tmpWorkingRuleOvertimeOptionDetailSet"] = value;
        }
    }

    /// <summary>
    /// Same pattern, under a key distinct from tmpWorkingRuleOvertimeOptionDetailSet, so the two
    /// sets are stored independently.
    /// </summary>
    public static DataSet tmpWorkingRuleOvertimeOptionDetailSetWeekday
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["tmpWorkingRuleOvertimeOptionDetailSetWeekday"] == null)
            {
                return null;
            }
            return (DataSet)System.Web.HttpContext.Current.Session["tmpWorkingRuleOvertimeOptionDetailSetWeekday"];
        }
        set
        {
            System.Web.HttpContext.Current.Session["tmpWorkingRuleOvertimeOptionDetailSetWeekday"] = value;
        }
    }

    /// <summary>
    /// This one holds a DataTable, not a DataSet.
    /// </summary>
    public static DataTable dtOvertimeTargetAppliedPattern
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["dtOvertimeTargetAppliedPattern"] == null)
            {
                return null;
            }
            // Cast to DataTable, so a DataSet stored under this key would throw on read.
            return (DataTable)System.Web.HttpContext.Current.Session["dtOvertimeTargetAppliedPattern"];
        }
        set
        {
            System.Web.HttpContext.Current.Session["dtOvertimeTargetAppliedPattern"] = value;
        }
    }

    /// <summary>
    /// Same null-or-cast pattern as the other DataSet properties, under its own key.
    /// </summary>
    public static DataSet tmpTimebandsOverTimeDetailSet
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["tmpTimebandsOverTimeDetailSet"] == null)
            {
                return null;
            }
            return (DataSet)System.Web.HttpContext.Current.Session["tmpTimebandsOverTimeDetailSet"];
        }
        set
        {
            System.Web.HttpContext.Current.Session["tmpTimebandsOverTimeDetailSet"] = value;
        }
    }


    /// <summary>
    /// Gets the IsCurrentLockDateEnable Session Variable
    /// </summary>
    public static bool IsCurrentLockDateEnable
    {
        // Stored apart from CurrentLockDate: that property returns a stored date whether or not
        // this flag is true.
        get
        {
            if (System.Web.HttpContext.Current.Session["IsCurrentLockDateEnable"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsCurrentLockDateEnable"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsCurrentLockDateEnable"] = value;
        }
    }

    /// <summary>
    /// Gets the IsEnableLeaveRequests Session Variable
    /// </summary>
    public static bool IsEnableLeaveRequests
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["IsEnableLeaveRequests"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsEnableLeaveRequests"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsEnableLeaveRequests"] = value;
        }
    }

    /// <summary>
    /// Gets the IsEnableWhoseInScreenForManualClocking Session Variable
    /// </summary>
    public static bool IsEnableWhoseInScreenForManualClocking
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["IsEnableWhoseInScreenForManualClocking"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsEnableWhoseInScreenForManualClocking"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsEnableWhoseInScreenForManualClocking"] = value;
        }
    }

    /// <summary>
    /// Gets the IsEnableWhoseInScreenForMobileClocking Session Variable
    /// </summary>
    public static bool IsEnableWhoseInScreenForMobileClocking
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["IsEnableWhoseInScreenForMobileClocking"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsEnableWhoseInScreenForMobileClocking"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsEnableWhoseInScreenForMobileClocking"] = value;
        }
    }

    public static bool IsEnableSplitScheduleShifts
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["IsEnableSplitScheduleShifts"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsEnableSplitScheduleShifts"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsEnableSplitScheduleShifts"] = value;
        }
    }

    /// <summary>
    /// Gets the IsEnableEmployeeExport Session Variable
    /// </summary>
    public static bool IsEnableEmployeeExport
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["IsEnableEmployeeExport"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["IsEnableEmployeeExport"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["IsEnableEmployeeExport"] = value;
        }
    }

    /// <summary>
    /// Gets the rdoEmployeeCode Session Variable
    /// </summary>
    public static bool rdoEmployeeCode
    {
        // Stored independently of rdoPayrollNumber. Nothing here keeps the two flags mutually
        // exclusive, and both read false when unset.
        get
        {
            if (System.Web.HttpContext.Current.Session["rdoEmployeeCode"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["rdoEmployeeCode"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["rdoEmployeeCode"] = value;
        }
    }

    /// <summary>
    /// Gets the rdoPayrollNumber Session Variable
    /// </summary>
    public static bool rdoPayrollNumber
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["rdoPayrollNumber"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Session["rdoPayrollNumber"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["rdoPayrollNumber"] = value;
        }
    }

    /// <summary>
    /// DateTime is not nullable, so DateTime.MinValue marks an unset lock date. Callers compare
    /// against that value rather than against null.
    /// </summary>
    public static DateTime CurrentLockDate
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["CurrentLockDate"] == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                return clsCheckDBNull.ToDateTime(System.Web.HttpContext.Current.Session["CurrentLockDate"]);
            }
        }
        set
        {
            // The DateTime is boxed into Session and read back through clsCheckDBNull.ToDateTime.
            System.Web.HttpContext.Current.Session["CurrentLockDate"] = value;
        }
    }

    #region Subscription Session

    /// <summary>
    /// Gets/Sets the The company ID Session Variable
    /// </summary>
    public static decimal CompanyID
    {
        // Read through ToDecimal, unlike UserID and EmployeeId, which go through ToInt. Returns 0
        // when unset.
        get
        {
            if (System.Web.HttpContext.Current.Session["CompanyID"] == null)
            {
                return 0;
            }
            else
            {
                return TAClientCommon.clsCheckDBNull.ToDecimal(System.Web.HttpContext.Current.Session["CompanyID"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["CompanyID"] = value;
        }
    }


    /// <summary>
    /// Gets/Sets the The company Name Session Variable
    /// </summary>
    public static string CompanyName
    {
        get
        {
            // string.Empty here behaves the same as the "" defaults above.
            if (System.Web.HttpContext.Current.Session["CompanyName"] == null)
            {
                return string.Empty;
            }
            else
            {
                return TAClientCommon.clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["CompanyName"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["CompanyName"] = value;
        }
    }
    #region Email To Report

    /// <summary>
    /// Gets/Sets the EmailAddress Session Variable
    /// </summary>
    public static string EmailAddress
    {
        get
        {
            if (System.Web.HttpContext.Current.Session["EmailAddress"] == null)
            {
                return string.Empty;
            }
            else
            {
                return TAClientCommon.clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["EmailAddress"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["EmailAddress"] = value;
        }
    }
    /// <summary>
    /// Gets/Sets the ReportFormat Session Variable
    /// </summary>
    public static string ReportFormat
    {
        // Kept as free text; nothing here ties the stored string to clsEnum.Report_Format.
        get
        {
            if (System.Web.HttpContext.Current.Session["ReportFormat"] == null)
            {
                return string.Empty;
            }
            else
            {
                return TAClientCommon.clsCheckDBNull.ToStr(System.Web.HttpContext.Current.Session["ReportFormat"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Session["ReportFormat"] = value;
        }
    }

    #endregion


    /// <summary>
    /// Gets/Sets the IsViewWhosIn
    /// </summary>
    public static bool IsViewWhosIn
    {
        // This flag and the three after it live in Application state, not Session. One value is
        // shared by every user and session, and a write from any request changes what all others
        // read until the application restarts.
        get
        {
            if (System.Web.HttpContext.Current.Application["IsViewWhosIn"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Application["IsViewWhosIn"]);
            }
        }
        set
        {
            // Setting this in one user's request changes the flag for every other user as well.
            System.Web.HttpContext.Current.Application["IsViewWhosIn"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the IsAllowEmployeeClocking
    /// </summary>
    public static bool IsAllowEmployeeClocking
    {
        // Application-wide like IsViewWhosIn; reads false until some request sets it.
        get
        {
            if (System.Web.HttpContext.Current.Application["IsAllowEmployeeClocking"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Application["IsAllowEmployeeClocking"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Application["IsAllowEmployeeClocking"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the IsAllowEmployeeInformation
    /// </summary>
    public static bool IsAllowEmployeeInformation
    {
        // Application-wide, with the same false default.
        get
        {
            if (System.Web.HttpContext.Current.Application["IsAllowEmployeeInformation"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Application["IsAllowEmployeeInformation"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Application["IsAllowEmployeeInformation"] = value;
        }
    }

    /// <summary>
    /// Gets/Sets the IsEnableRosterToRoll
    /// </summary>
    public static bool IsEnableRosterToRoll
    {
        // Application-wide, with the same false default.
        get
        {
            if (System.Web.HttpContext.Current.Application["IsEnableRosterToRoll"] == null)
            {
                return false;
            }
            else
            {
                return clsCheckDBNull.ToBool(System.Web.HttpContext.Current.Application["IsEnableRosterToRoll"]);
            }
        }
        set
        {
            System.Web.HttpContext.Current.Application["IsEnableRosterToRoll"] = value;
        }
    }
    #endregion
}
