using System;
using System.Configuration;
using TAClientCommon;

/// <summary>
/// The application's settings, read from web.config's appSettings by the names the code uses.
/// </summary>
public static class ApplicationConfiguration
{
    private static string Setting(string key)
    {
        return clsCheckDBNull.ToStr(ConfigurationManager.AppSettings[key]);
    }

    public static string AdminSiteURL { get { return Setting("AdminSiteURL"); } }
    public static string SiteURL { get { return Setting("SiteURL"); } }
    public static string AdminEmail { get { return Setting("AdminEmail"); } }
    public static string SupportEmail { get { return Setting("SupportEmail"); } }
    public static string CCSupportEmail { get { return Setting("CCSupportEmail"); } }
    public static string SupportPhone { get { return Setting("SupportPhone"); } }
    public static string SupportWebsite { get { return Setting("SupportWebsite"); } }
    public static string EmailFrom { get { return Setting("EmailFrom"); } }
    public static string EmailFromName { get { return Setting("EmailFromName"); } }
    public static bool EnableSecureSocketsLayer { get { return clsCheckDBNull.ToBool(Setting("EnableSecureSocketsLayer")); } }
    public static bool UseEmailSettingFromWebConfig { get { return clsCheckDBNull.ToBool(Setting("UseEmailSettingFromWebConfig")); } }
    public static bool EnableSystemSettings { get { return clsCheckDBNull.ToBool(Setting("EnableSystemSettings")); } }
    public static int NotificationCount { get { return clsCheckDBNull.ToInt(Setting("NotificationCount")); } }
    public static bool ProxySettingEnable { get { return clsCheckDBNull.ToBool(Setting("ProxySettingEnable")); } }
    public static bool ProxyNetworkCredentialEnable { get { return clsCheckDBNull.ToBool(Setting("ProxyNetworkCredentialEnable")); } }
    public static string ProxyUserName { get { return Setting("ProxyUserName"); } }
    public static string ProxyPassword { get { return Setting("ProxyPassword"); } }
    public static string TempUploadPath { get { return Setting("TempUploadPath"); } }
    public static string ImportDataSampleFilesFolderPath { get { return Setting("ImportDataSampleFilesFolderPath"); } }
    public static string ImportExcelDataFileSchemaPath { get { return Setting("ImportExcelDataFileSchemaPath"); } }
    public static string ImportTextDataFileSchemaPath { get { return Setting("ImportTextDataFileSchemaPath"); } }
    public static string ImportUSBDataFileSchemaPath { get { return Setting("ImportUSBDataFileSchemaPath"); } }
    public static string USBImportDefaultDate { get { return Setting("USBImportDefaultDate"); } }
}
