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
    public static string SupportEmail { get { return Setting("SupportEmail"); } }
    public static string SupportPhone { get { return Setting("SupportPhone"); } }
    public static string SupportWebsite { get { return Setting("SupportWebsite"); } }
    public static string EmailFrom { get { return Setting("EmailFrom"); } }
    public static string EmailFromName { get { return Setting("EmailFromName"); } }
    public static int NotificationCount { get { return clsCheckDBNull.ToInt(Setting("NotificationCount")); } }
    public static string TempUploadPath { get { return Setting("TempUploadPath"); } }
    public static string ImportExcelDataFileSchemaPath { get { return Setting("ImportExcelDataFileSchemaPath"); } }
    public static string ImportTextDataFileSchemaPath { get { return Setting("ImportTextDataFileSchemaPath"); } }
    public static string ImportUSBDataFileSchemaPath { get { return Setting("ImportUSBDataFileSchemaPath"); } }
    public static string USBImportDefaultDate { get { return Setting("USBImportDefaultDate"); } }

    /// <summary>The folder of the sample import files on disk, as the download reads it.</summary>
    public static string ImportDataSampleFilesFolderPath
    {
        get { return System.Web.Hosting.HostingEnvironment.MapPath(Setting("ImportDataSampleFilesFolderPath")) + System.IO.Path.DirectorySeparatorChar; }
    }
}
