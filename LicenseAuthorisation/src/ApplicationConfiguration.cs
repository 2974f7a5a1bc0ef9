using System;
using System.Configuration;
using TAClientCommon;

/// <summary>
/// The application's settings, read from web.config's appSettings by the names the code uses.
/// </summary>
public static class ApplicationConfiguration
{
    /// <summary>
    /// The settings saved since the site started, which every page reads back: under Mono,
    /// ConfigurationManager.AppSettings.Set changes only the current path's copy of appSettings.
    /// </summary>
    private static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> savedSettings = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

    private static string Setting(string key)
    {
        string value;
        return savedSettings.TryGetValue(key, out value) ? value : clsCheckDBNull.ToStr(ConfigurationManager.AppSettings[key]);
    }

    public static string AdminSiteURL { get { return Setting("AdminSiteURL"); } }
    public static string SiteURL { get { return Setting("SiteURL"); } }
    public static string SupportEmail { get { return Setting("SupportEmail"); } }
    public static string SupportPhone { get { return Setting("SupportPhone"); } }
    public static string SupportWebsite { get { return Setting("SupportWebsite"); } }
    public static string EmailFrom { get { return Setting("EmailFrom"); } }
    public static string EmailFromName { get { return Setting("EmailFromName"); } }
    public static int NotificationCount { get { return clsCheckDBNull.ToInt(Setting("NotificationCount")); } }
    public static string AdminEmail { get { return Setting("AdminEmail"); } }
    public static string CCSupportEmail { get { return Setting("CCSupportEmail"); } }
    public static bool EnableSecureSocketsLayer { get { return clsCheckDBNull.ToBool(Setting("EnableSecureSocketsLayer")); } }
    public static bool UseEmailSettingFromWebConfig { get { return clsCheckDBNull.ToBool(Setting("UseEmailSettingFromWebConfig")); } }
    public static bool EnableSystemSettings { get { return clsCheckDBNull.ToBool(Setting("EnableSystemSettings")); } }
    public static bool ProxySettingEnable { get { return clsCheckDBNull.ToBool(Setting("ProxySettingEnable")); } }
    public static bool ProxyNetworkCredentialEnable { get { return clsCheckDBNull.ToBool(Setting("ProxyNetworkCredentialEnable")); } }
    public static string ProxyUserName { get { return Setting("ProxyUserName"); } }
    public static string ProxyPassword { get { return Setting("ProxyPassword"); } }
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

    /// <summary>
    /// Sets an attribute of an element of the site's web.config, the elements on the path (from
    /// "configuration") made when missing. The file is edited as XML: Mono's Configuration.Save
    /// rewrites sections it read (pages, authentication) and loses their content.
    /// </summary>
    public static void SetWebConfigValue(string path, string attribute, string value)
    {
        string file = System.Web.HttpContext.Current.Server.MapPath("~/web.config");
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument { PreserveWhitespace = true };
        doc.Load(file);
        System.Xml.XmlElement element = doc.DocumentElement;
        foreach (string name in path.Split('/'))
        {
            element = (System.Xml.XmlElement)element.SelectSingleNode(name) ?? (System.Xml.XmlElement)element.AppendChild(doc.CreateElement(name));
        }
        element.SetAttribute(attribute, value);
        doc.Save(file);
    }

    /// <summary>
    /// Sets a key of the site's appSettings: in the file that web.config's appSettings names
    /// (settings.config, whose keys win over web.config's), which the site does not restart for, as it
    /// does when web.config changes (under Mono, losing the request that made the change); a new
    /// site copy starts without it.
    /// </summary>
    public static void SetSetting(string key, string value)
    {
        string file = System.Web.HttpContext.Current.Server.MapPath("~/settings.config");
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        if (System.IO.File.Exists(file)) doc.Load(file); else doc.LoadXml("<appSettings />");
        System.Xml.XmlElement element = (System.Xml.XmlElement)doc.DocumentElement.SelectSingleNode("add[@key='" + key.Replace("'", "") + "']")
            ?? (System.Xml.XmlElement)doc.DocumentElement.AppendChild(doc.CreateElement("add"));
        element.SetAttribute("key", key);
        element.SetAttribute("value", value);
        doc.Save(file);
        savedSettings[key] = value;
    }
}
