/*
 * Runs as an installer custom action that reads setup parameters, checks them, builds the
 * application's database on SQL Server and rewrites the web application's configuration. Install
 * validates the IIS site, virtual directory, optional impersonation account and database
 * credentials, and resolves the site's home directory through the IIS metabase. It then calls
 * CreateNewDatabase and UpdateConfigFile in that order; both read the fields Install filled.
 * DatabaseManager does the SQL work: it tests the master connection, refuses an existing database,
 * creates it and runs posblankdb.sql from the Attachment folder under the script path, dropping
 * the new database again if the script or the table check fails. UpdateConfigFile then writes a
 * protected connection string, site URL and identity settings, saves them, and grants folder
 * permissions with cacls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration.Install;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.DirectoryServices;
using System.Text;
using System.Windows.Forms;
using System.IO;  
using System.Web.Configuration;  
using System.Configuration;
using Microsoft.Win32;
using System.Runtime.InteropServices;  
  
  
namespace TACustomAction  
{  
    [System.ComponentModel.RunInstaller(true)]  
    public class InstallConfiguration : Installer  
    {  
  
        /// <summary>
        /// Fills the buffer with the directory of the running .NET runtime; cchRequired receives
        /// the length needed, and a negative return is a failed HRESULT.
        /// </summary>
        [DllImport("mscoree.dll", CharSet = CharSet.Unicode)]
        public static extern int GetCORSystemDirectory(StringBuilder buf, int cchBuf, ref int cchRequired);

        /// <summary>
        /// Used as both the capacity and the maximum capacity of the buffer in
        /// GetNetFrameworkDirectory, so the native call gets a fixed 256-character buffer.
        /// </summary>
        const int MAX_PATH = 256;

        //Get the system path based on the .Net Framework directory
        public string GetNetFrameworkDirectory()
        {
            // The StringBuilder cannot grow past MAX_PATH, and count is passed by reference so the
            // native call can report the length it needed.
            StringBuilder sb = new StringBuilder(MAX_PATH, MAX_PATH);
            int count = MAX_PATH;
            int retval = GetCORSystemDirectory(sb, MAX_PATH, ref count);

            // A negative result is turned into the matching .NET exception; GenerateASPStateDB
            // appends the executable name directly to the returned path, with no separator added.
            if (retval < 0)
            {
                Marshal.ThrowExceptionForHR(retval);
            }
            return sb.ToString();
        }

       
        //variables  
        private string strProjectName = "InfoTime";  
        /// <summary>
        /// SetRegistryValue writes this value next to the connection string; both value names start
        /// with strProjectName.
        /// </summary>
        private string strProjectVersion = "1.0.0.0";  
  
        /// <summary>
        /// Install fills these fields from Context.Parameters, trimmed. CreateNewDatabase,
        /// UpdateConfigFile and GenerateASPStateDB read them afterwards, so they only hold usable
        /// values after Install's validation block has run.
        /// </summary>
        private string strTargetSite = string.Empty;  
        private string strTargetVDir = string.Empty;  
  
        /// <summary>
        /// Impersonation account; Install uses it only when domain, user and password are all
        /// non-empty.
        /// </summary>
        private string strIDomainName = string.Empty;  
        private string strIUserName = string.Empty;  
        private string strIPassword = string.Empty;  
  
        /// <summary>
        /// Database server and SQL login; Install stops with an InstallException if any of these
        /// four is empty.
        /// </summary>
        private string strDatabaseServer = string.Empty;  
        private string strDatabaseName = string.Empty;
        private string strDatabaseUserName = string.Empty;
        private string strDatabasePassword = string.Empty;
		private string strDatabaseAuthentication = string.Empty;  
  
        /// <summary>
        /// Set by Install to the site's home directory joined with the virtual directory;
        /// DatabaseManager looks for its scripts under Attachment\DatabaseManager beneath this
        /// path.
        /// </summary>
        private string strDatabaseScriptPath = string.Empty;  
  
        /// <summary>
        /// Becomes true only after ImpersonateValidUser succeeds; UpdateConfigFile uses it to
        /// choose between writing the identity credentials and turning impersonation off.
        /// </summary>
        private bool blnImpersonate = false;  

        /// <summary>
        /// Created by InitializeComponent and released in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
  
  
  
        public InstallConfiguration()  
        {  
            InitializeComponent();  
        }  
        //Test whether the sql server properties entered are valid
        public static void CheckConnection(string connectionString)
        {
            // Opening the connection is the whole test. A failed Open throws, an Open that ends in
            // any state other than Open raises a plain Exception, and the using block disposes the
            // connection either way.
            using (var cnn = new SqlConnection(connectionString))
            {
                try
                {
                    cnn.Open();
                    if (cnn.State != ConnectionState.Open)
                        throw new Exception();
                    cnn.Close();
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }  
  
        /// <summary>  
        /// This method gets invoked when the installer is run. Within this method, we  
        /// are going to set all those installation required values for IIS & SQL server.  
        /// </summary>  
        /// <param name="stateSaver"></param>  
        override public void Install(IDictionary stateSaver)  
        {  
            // The base Install runs before any parameter is read, so a failure there stops the
            // action before this method changes anything.
            base.Install(stateSaver);  
  
            try  
            {  
                //Get Paramter Values  
                strTargetSite = Convert.ToString(Context.Parameters["TARGETSITE"]).Trim();
                // The site and virtual directory are required; the three impersonation values
                // below are optional as a group.
                strTargetVDir = Convert.ToString(Context.Parameters["TARGETVDIR"]).Trim();  
  
                strIDomainName = Convert.ToString(Context.Parameters["IMPERSONATEDOMAINNAMEDATA"]).Trim();
                strIUserName = Convert.ToString(Context.Parameters["IMPERSONATEUSERNAMEDATA"]).Trim();  
                strIPassword = Convert.ToString(Context.Parameters["IMPERSONATEPASSWORDDATA"]).Trim(); 
  
                if (string.IsNullOrEmpty(strTargetSite))  
                {  
                    throw (new InstallException("IIS Site Name Not Specified!"));  
                }  
  
                // The virtual directory names both the folder under the site's home directory and
                // the URL path written to SiteURL, so it cannot be empty.
                if (strTargetVDir == string.Empty)  
                {  
                    throw (new InstallException("Virtual Directory is not specified."));  
                }  
                //validate the impersonation 
                if (strIDomainName != string.Empty && strIUserName != string.Empty && strIPassword != string.Empty)  
                {  
                    // The credentials are proved by actually logging on and impersonating. A
                    // failed logon aborts the install, while success marks impersonation for
                    // UpdateConfigFile.
                    ImpersonateUser Imp = new ImpersonateUser();  
  
                    if (!Imp.ImpersonateValidUser(strIDomainName, strIUserName, strIPassword))  
                    {  
                        throw (new InstallException("Invalid impersonate information specified! Please enter correct information."));  
                    }  
                    else  
                    {  
                        blnImpersonate = true;  
                    }  
                }  
  
                // The database values are read only after the IIS and impersonation checks pass,
                // so a failure above never reaches them.
                strDatabaseServer = Convert.ToString(Context.Parameters["DATABASESERVERDATA"]).Trim();  
                strDatabaseName = Convert.ToString(Context.Parameters["DATABASENAMEDATA"]).Trim();  
                strDatabaseUserName = Convert.ToString(Context.Parameters["DATABASEUSERNAMEDATA"]).Trim();  
                strDatabasePassword = Convert.ToString(Context.Parameters["DATABASEPASSWORDDATA"]).Trim();  
                  
                

                // All four values are required; the missing case is written to the execution log
                // before the exception, so it can be found there after setup ends.
                if (strDatabaseServer == string.Empty || strDatabaseName == string.Empty || strDatabaseUserName == string.Empty || strDatabasePassword == string.Empty)  
                {  
                    clsLog.UpdateLog("Database information missing! Please enter correct database information.");  
                    throw (new InstallException("Please enter correct database information."));  
                }  
  
                if (strTargetSite.StartsWith("/LM/"))  
                {  
                    strTargetSite = strTargetSite.Substring(4);  
                }  
  
                DirectoryEntry deWebSite = new DirectoryEntry("IIS://LocalHost/" + strTargetSite);  
                string strSiteDescription = deWebSite.Properties["ServerComment"].Value.ToString();  
  
                // The Root entry's Path property is the site's physical home directory; if the
                // entry or the property is missing, reading it throws and the install stops.
                DirectoryEntry deRoot = new DirectoryEntry("IIS://LocalHost/" + strTargetSite + "/Root");  
                string strHomeDirectory = deRoot.Properties["Path"].Value.ToString();  
  
                // Example: home directory C:\inetpub\wwwroot with virtual directory App gives
                // C:\inetpub\wwwroot\App, and the SQL scripts are then expected in its
                // Attachment\DatabaseManager folder.
                strDatabaseScriptPath = strHomeDirectory + "\\" + strTargetVDir;  
  
            }  
            catch (Exception e)  
            {  
                throw e;  
            }  
  
  
            // The database is created before the configuration is updated, so a database failure
            // throws out of Install before the configuration or any folder permissions are
            // touched.
            CreateNewDatabase();  

            UpdateConfigFile();
          } 
  
        /// <summary>  
        /// this method calls the database manager class to create and update new database  
        /// </summary>  
        private void CreateNewDatabase()  
        {   
            // Copies the install fields into a new DatabaseManager and creates the database once a
            // master connection opens. TestMasterDbConnection returns true or throws, so a
            // connection failure propagates out of Install rather than quietly skipping creation.
            DatabaseManager DbManager = new DatabaseManager();

//database info from input screen
            clsLog.UpdateLog(strDatabaseName);
            DbManager.DatabaseName = strDatabaseName;
            
            clsLog.UpdateLog(strDatabaseServer);
            DbManager.DatabaseServer = strDatabaseServer;
            
            clsLog.UpdateLog(strDatabaseUserName);
            DbManager.DatabaseUserName = strDatabaseUserName;
            
            // The password is passed on but, unlike the three values above, never written to the
            // log.
            DbManager.DatabasePassword = strDatabasePassword;

            
//database path 
            DbManager.DatabaseScriptPath = strDatabaseScriptPath;

            
//Checks db connection to Master Db
            
            if (DbManager.TestMasterDbConnection())
            {
            //create now here
            DbManager.CreateNewDatabase();

  }

        } 
        // Modifies the specified configuration settings  
        private void SetAppKey(ref AppSettingsSection appSettings, string key, string value)  
        {  
            // Only a key that already exists is updated; a key missing from appSettings is left
            // absent rather than added.
            KeyValueConfigurationElement element = appSettings.Settings[key];  
            if (element != null)  
                element.Value = value;  
        }  
  
        // Sets the ASPNET account on the specified directory to have Read, Write, Modify, and Delete permissions.   

        private void SetPermission(string targetDir, string rootPath)
        {
            // Example: targetDir App and rootPath C:\inetpub\wwwroot give C:\inetpub\wwwroot/App.
            // The Attachment subfolder gets its rights first, then the folder itself.
            targetDir = rootPath + "/" + targetDir;
            SetUserRights(targetDir + "/Attachment"); 
            SetUserRights(targetDir); 
        }

        public void SetUserRights(string myParam)
        {
            // A missing folder is created first so cacls has a target; CreateDirectory also
            // creates missing parents, so the Attachment call creates both levels.
            if (!Directory.Exists(myParam))
            {
                Directory.CreateDirectory(myParam);
            }

            // One Process object is reused for three cacls runs, each started only after the
            // previous one exits. They grant full control to the machine's ASPNET account, NETWORK
            // SERVICE and Everyone in turn; /e edits the existing list, /t recurses into
            // subfolders, /c continues past errors and /p sets that user's rights.
            Process p = new Process();
            p.StartInfo.FileName = Environment.SystemDirectory + "\\cacls.exe ";
            p.StartInfo.Arguments = "\"" + myParam + "\" /e /t /c /p " + Environment.MachineName + "\\ASPNET:F";

            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.WaitForExit();

            p.StartInfo.FileName = Environment.SystemDirectory + "\\cacls.exe ";
            p.StartInfo.Arguments = "\"" + myParam + "\" /e /t /c /p NETWORKSERVICE:F";

            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.WaitForExit();

            p.StartInfo.FileName = Environment.SystemDirectory + "\\cacls.exe ";
            p.StartInfo.Arguments = "\"" + myParam + "\" /e /t /c /p everyone:F";

            p.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            p.Start();
            p.WaitForExit();

        }  
  
        /// <summary>  
        /// This method is adding the database connection string to Registry  
        /// </summary>  
        /// <param name="connectionString"></param>  
        private void SetRegistryValue(string connectionString)  
        {  
            try  
            {  
                // Writes a project-named subkey under HKLM\Software holding the connection string
                // and the version. Any failure, including missing rights to HKLM, is reported as a
                // single InstallException.
                RegistryKey HKLM = Registry.LocalMachine;  
                RegistryKey software = HKLM.OpenSubKey("Software", true);  
                RegistryKey newKey = software.CreateSubKey(strProjectName, RegistryKeyPermissionCheck.ReadWriteSubTree);  
                newKey.SetValue(strProjectName + "DB", connectionString);  
                newKey.SetValue(strProjectName + "Version", strProjectVersion);  
            }  
            catch  
            {  
                throw (new InstallException("Registry Access Problem!"));  
            }  
        }  
  
        /// <summary>  
        /// This method modifies the web.config file to include the ConnectionString  
        /// for the SQL Server database being used by the app.  
        /// </summary>  
        public void UpdateConfigFile()
        {
            // This DatabaseManager is used only to format the connection string; no database call
            // is made in this method.
            DatabaseManager DbManager = new DatabaseManager();

            //database info from input screen
                DbManager.DatabaseName = strDatabaseName;
                DbManager.DatabaseServer = strDatabaseServer;
                DbManager.DatabaseUserName = strDatabaseUserName;
                DbManager.DatabasePassword = strDatabasePassword;

                //database path 
                    DbManager.DatabaseScriptPath = strDatabaseScriptPath;

            // Repeats Install's prefix trim. After Install has already trimmed the field, this
            // finds no prefix, so it only matters when this method runs on its own.
            if (strTargetSite.StartsWith("/LM/"))
            {
                strTargetSite = strTargetSite.Substring(4);
            }

            // The site's ServerComment is passed to OpenWebConfiguration as the site name, and the
            // Root path is kept for setting folder permissions at the end.
            DirectoryEntry deWebSite = new DirectoryEntry("IIS://LocalHost/" + strTargetSite);
            string strSiteDescription = deWebSite.Properties["ServerComment"].Value.ToString();

            DirectoryEntry deRoot = new DirectoryEntry("IIS://LocalHost/" + strTargetSite + "/Root");
            string strHomeDirectory = deRoot.Properties["Path"].Value.ToString();

            // Example: virtual directory App opens the configuration for path /App on that site.
            Configuration config = WebConfigurationManager.OpenWebConfiguration("/" + strTargetVDir, strSiteDescription);

            //Connection String  
            ConnectionStringSettings newConnString = new ConnectionStringSettings();
            // The entry is named Default and uses the SqlClient provider; its value comes from
            // GetConnectionString, pointing at the database created earlier.
            newConnString.Name = "Default";
            newConnString.ConnectionString = DbManager.GetConnectionString();
            newConnString.ProviderName = "System.Data.SqlClient";

            // Removing Default before adding it replaces any existing entry instead of adding a
            // second element with the same name.
            config.ConnectionStrings.ConnectionStrings.Remove("Default");
            config.ConnectionStrings.ConnectionStrings.Add(newConnString);
            ConnectionStringsSection csSection =
            config.GetSection("connectionStrings") as ConnectionStringsSection;
            // Marks connectionStrings for protection with the DPAPI-based provider; the protected
            // form is written when config.Save runs.
            csSection.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");

            // AppSettings  
            AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");
            SetAppKey(ref appSettings, "SiteURL", "http://LocalHost/" + strTargetVDir + "/");
            appSettings.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");

            // Impersonate (username & password)  
            IdentitySection identity = config.GetSection("system.web/identity") as IdentitySection;
            if (blnImpersonate == true)
            {
                identity.Password = strIPassword;
                identity.UserName = strIDomainName + "\\" + strIUserName;
                identity.Impersonate = true;
            }
            else
            {
                identity.Impersonate = false;
            }
            // All three changed sections are protected before the single Save, which writes every
            // change at once.
            identity.SectionInformation.ProtectSection("DataProtectionConfigurationProvider");
            config.Save();

            // Permissions are set only after the configuration is saved, on the virtual directory
            // under the physical home directory read above.
            SetPermission(strTargetVDir, strHomeDirectory);
        }
        /// <summary>
        /// Creates the ASP.NET SQL session-state database by running aspnet_regsql.exe from the
        /// runtime directory with -ssadd -sstype p, which uses a persistent ASPState database. Each
        /// stage reports a failure in a message box and returns instead of throwing, so a caller
        /// never sees an exception from the connection or process steps.
        /// </summary>
        private void GenerateASPStateDB()
        {
            ////SQL Server credentials  
            string connectionstring;
            // The credentials are first tested against master, since ASPState does not exist yet.
            string database = "master";
            string arguments = string.Empty;
            string sysinfo = GetNetFrameworkDirectory();
            //get database information to development installation 




            if (strDatabaseServer.Trim() == "")
            {
                clsLog.UpdateLog("Database information missing! Please enter correct database information.");
                throw (new InstallException("Please enter correct database information."));
            }
            try
            {
                // The connection string and the aspnet_regsql arguments are built together, but
                // the tool runs only if the master check opens; QuoteArgument wraps the server,
                // user and password for the command line.
                connectionstring = "Server=" + strDatabaseServer + "; Database=" + database + "; User ID=" + strDatabaseUserName + "; Password=" + strDatabasePassword + ";";
                //check if connection valid or not
                arguments = "-ssadd -sstype p -S " + QuoteArgument(strDatabaseServer) + " -U " + QuoteArgument(strDatabaseUserName) + " -P " + QuoteArgument(strDatabasePassword);
                CheckConnection(connectionstring);
            }
            catch (Exception ex)
            {
            MessageBox.Show(ex.Message.ToString());
                return;
            }

            try
            {

            // The executable path is the runtime directory plus aspnet_regsql.exe. UseShellExecute
            // is false so CreateNoWindow takes effect, and the method waits for the tool to exit
            // before the final check.
            ProcessStartInfo startInfo = new ProcessStartInfo(sysinfo + "aspnet_regsql.exe", arguments);
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = true;
            startInfo.WindowStyle = ProcessWindowStyle.Hidden;

            using (var regsqlProcess = Process.Start(startInfo))
            {
                regsqlProcess.WaitForExit();
            }
            }
            catch (Exception ex)
            {

                MessageBox.Show(ex.Message.ToString());
                return;
            }

            try
            {
                // Success is judged by whether a connection to ASPState now opens, not by the
                // tool's exit code.
                database = "ASPState";
                connectionstring = "Server=" + strDatabaseServer + "; Database=" + database + "; User ID=" + strDatabaseUserName + "; Password=" + strDatabasePassword + ";";
                //check if connection valid or not
                
                CheckConnection(connectionstring);
                MessageBox.Show("ASPSTATE Database created Successfully...", "ASPSTATE Installation Utility", MessageBoxButtons.OK);
            }
            catch 
            {

                MessageBox.Show("Oops... There is an Error while create ASPSTATE database.", "ASPSTATE Installation Utility", MessageBoxButtons.OK);
            }
                }  

        // Wraps a command line argument in quotes
        private static string QuoteArgument(string value)
        {
            // Null becomes an empty quoted argument, and each embedded quote gets a backslash; for
            // example ab"c becomes "ab\"c".
            return "\"" + (value ?? string.Empty).Replace("\"", "\\\"") + "\"";
        }

        /// <summary>
        /// The container made by InitializeComponent is disposed before the base class releases its
        /// own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }  
}  


namespace TACustomAction
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using System.IO;
    using System.Text;
    using System.Web;

    /// <summary>
    /// Database manager class
    /// </summary>
    public class DatabaseManager
    {
        /// <summary>
        /// to store sorted output
        /// </summary>
        private StringBuilder strSortOutput;

        /// <summary>
        /// to handle BATCH GO combinations properly
        /// </summary>
        private int intOutputLineNo;

        /// <summary>
        /// Gets or sets Database server property
        /// </summary>
        public string DatabaseServer { get; set; }

        /// <summary>
        /// Gets or sets user name property
        /// </summary>
        public string DatabaseUserName { get; set; }

        /// <summary>
        /// Gets or sets password property
        /// </summary>
        public string DatabasePassword { get; set; }

        /// <summary>
        /// Gets or sets Database script path property
        /// </summary>
        public string DatabaseScriptPath { get; set; }

        /// <summary>
        /// Gets or sets Database Name property
        /// </summary>
        public string DatabaseName { get; set; }

        /// <summary>
        /// Gets or sets DataTable name
        /// </summary>
        public string DataTableName { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        public DatabaseManager()
        {
            
        }

        /// <summary>
        /// internally uses this function to get the Master authentication db connection
        /// </summary>
        /// <returns></returns>
        private string GetMasterConnectionString()
        {
            // Connects to master with SQL login credentials, and a doubled backslash in the server
            // name collapses to one: HOST\\INST becomes HOST\INST, giving Data
            // Source=HOST\INST;Initial Catalog=master;User ID=...;Password=.... DatabaseServer
            // must not be null.
            string connectionString;

            connectionString = "Data Source=" + DatabaseServer.Replace("\\\\", "\\") + ";Initial Catalog=master;User ID=" + DatabaseUserName + ";Password=" + DatabasePassword;

            return connectionString;
        }

        /// <summary>
        /// uses this function to check whether a database present or not at the specified servers
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        private bool CheckDatabaseExist(string databaseName)
        {
            clsLog.UpdateLog("DatabaseManager.CheckDatabaseExist Started");
            // db_id returns NULL for an unknown name. ExecuteScalar then yields DBNull, which
            // Convert.ToString turns into an empty string, so only a found database gives true.
            string queryString = "select db_id (@DatabaseName)";

            SqlConnection cnnConnection = null;
            SqlCommand cmdCommand = null;

            try
            {
                cnnConnection = new SqlConnection(GetMasterConnectionString());
                cnnConnection.Open();

                cmdCommand = new SqlCommand(queryString, cnnConnection);
                // The name is sent as an nvarchar(128) parameter, the length of a SQL Server
                // identifier; null is sent as an empty name.
                cmdCommand.Parameters.Add("@DatabaseName", SqlDbType.NVarChar, 128).Value = databaseName ?? string.Empty;

                if (Convert.ToString(cmdCommand.ExecuteScalar()) != string.Empty)
                {
                    return true;
                }
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.CheckDatabaseExist Exception");
                clsLog.UpdateLog(ex.Message);
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog(ex.InnerException.Message);
                }
                throw ex;
            }
            finally
            {
                // The finally block also runs after the early return and after a rethrow, so the
                // connection is closed on every path and the Ended line is always logged.
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                    cnnConnection.Dispose();
                }
                clsLog.UpdateLog("DatabaseManager.CheckDatabaseExist Ended");
            }

            // Reached only when db_id returned NULL.
            return false;
        }

        /// <summary>
        /// uses this function to create a new database 
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        private bool CreateDatabase(string databaseName)
        {
            clsLog.UpdateLog("DatabaseManager.CreateDatabase Started");
            // The name is bracket-quoted with any ] doubled, so a]b becomes CREATE DATABASE
            // [a]]b]. CREATE DATABASE takes no variable for the name, so a parameter cannot be
            // used here.
            string queryString = "CREATE DATABASE [" + (databaseName ?? string.Empty).Replace("]", "]]") + "]";

            SqlConnection cnnConnection = null;
            SqlCommand cmdCommand = null;

            try
            {
                cnnConnection = new SqlConnection(GetMasterConnectionString());
                cnnConnection.Open();

                cmdCommand = new SqlCommand(queryString, cnnConnection);
                cmdCommand.ExecuteNonQuery();
                // Any SQL error is logged and rethrown, so true is the only value this method
                // returns.
                return true;
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.CreateDatabase Exception");
                clsLog.UpdateLog(ex.Message);
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog(ex.InnerException.Message);
                }
                throw ex;
            }
            finally
            {
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                    cnnConnection.Dispose();
                }
                clsLog.UpdateLog("DatabaseManager.CreateDatabase Ended");
            }
        }

        /// <summary>
        /// this function drops a database by executing dropdb.sql file located in DatabaseManager folder of the project
        /// </summary>
        /// <param name="databaseName"></param>
        /// <returns></returns>
        private bool DropDatabase(string databaseName)
        {
            clsLog.UpdateLog("DatabaseManager.DropDatabase Started");
            string queryString;
            // Inside a web request the path comes from HttpContext.Current; otherwise it is built
            // from DatabaseScriptPath.
            StreamReader drDrop = new StreamReader(HttpContext.Current != null
                ? HttpContext.Current.Server.MapPath("~/Attachment/DatabaseManager/dropdb.sql")
                : DatabaseScriptPath + "\\Attachment\\DatabaseManager\\dropdb.sql");
            queryString = drDrop.ReadToEnd().ToString();

            // The script's [#DatabaseName#] placeholder, brackets included, is replaced by the
            // bracket-quoted name with ] doubled, as in CreateDatabase.
            queryString = queryString.Replace("[#DatabaseName#]", "[" + (databaseName ?? string.Empty).Replace("]", "]]") + "]");

            drDrop.Close();
            drDrop.Dispose();
            clsCommon.DisposeOf(drDrop);

            SqlConnection cnnConnection = null;
            SqlCommand cmdCommand = null;
            // A SQL failure here is logged and returned as false rather than thrown. A missing
            // script file, opened before this try, still throws.
            try
            {
                cnnConnection = new SqlConnection(GetMasterConnectionString());
                cnnConnection.Open();

                cmdCommand = new SqlCommand(queryString, cnnConnection);
                cmdCommand.ExecuteNonQuery();
                return true;
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.DropDatabase Exception");
                clsLog.UpdateLog(ex.Message);
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog(ex.InnerException.Message);
                }
                return false;
            }
            finally
            {
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                    cnnConnection.Dispose();
                }
                clsLog.UpdateLog("DatabaseManager.DropDatabase Ended");
            }
        }

        /// <summary>
        /// private common member to excute the query 
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        private bool ExecuteQuery(string queryString)
        {
            SqlConnection cnnConnection = null;
            SqlCommand cmdCommand = null;
            try
            {
                // Runs against the target database from GetConnectionString rather than master, so
                // the database must already exist.
                cnnConnection = new SqlConnection(GetConnectionString());
                cnnConnection.Open();

                cmdCommand = new SqlCommand(queryString, cnnConnection);
                cmdCommand.ExecuteNonQuery();
                cmdCommand.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                    cnnConnection.Dispose();
                }
            }
        }

        /// <summary>
        /// private common member to excute the query as a command
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        private bool ExecuteQueryCommand(string queryString)
        {
            SqlConnection cnnConnection = null;
            SqlCommand cmdCommand = null;
            try
            {
                cnnConnection = new SqlConnection(GetConnectionString());
                cnnConnection.Open();

                // The whole script travels as one nvarchar(max) parameter (size -1) and runs
                // through sp_executesql as a single batch, so a GO separator inside the script is
                // a syntax error rather than a batch break.
                cmdCommand = new SqlCommand("EXEC sp_executesql @ScriptString, N'@ScriptString NVARCHAR(MAX)', @ScriptString", cnnConnection);
                cmdCommand.Parameters.Add("@ScriptString", SqlDbType.NVarChar, -1);
                cmdCommand.Parameters["@ScriptString"].Value = queryString;

                cmdCommand.ExecuteNonQuery();
                cmdCommand.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                    cnnConnection.Dispose();
                }
            }
        }
  
        /// <summary>
        /// takes the query string to execute and returns the filled data table  back
        /// </summary>
        /// <param name="queryString"></param>
        /// <returns></returns>
        private DataTable ExecuteDataTable(string queryString)
        {
            // Fill loads every row the query returns into a new table, so an empty result comes
            // back as an empty table rather than null.
            DataTable dtResult = new DataTable();
            SqlConnection cnnConnection = null;
            try
            {
                cnnConnection = new SqlConnection(this.GetConnectionString());
                cnnConnection.Open();

                SqlCommand cmdCommand = new SqlCommand(queryString, cnnConnection);
                SqlDataAdapter sdaAddapter = new SqlDataAdapter(cmdCommand);
                sdaAddapter.Fill(dtResult);
                cmdCommand.Dispose();
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                }
                cnnConnection.Dispose();
            }
            return dtResult;
        }

        /// <summary>
        /// public function which gives the connection string back from inside
        /// </summary>
        /// <returns></returns>
        public string GetConnectionString()
        {
            string connectionString;
            // Same as the master string but with DatabaseName as the catalog; for example
            // DatabaseName Shop gives Initial Catalog=Shop. UpdateConfigFile writes this string
            // into the configuration.
            connectionString = "Data Source=" + DatabaseServer.Replace("\\\\", "\\") + ";Initial Catalog=" + DatabaseName + ";User ID=" + DatabaseUserName + ";Password=" + DatabasePassword;

            return connectionString;
        }

        public string  GetSessionStateConnectionString()
        {
            string connectionString;
            // Leaves out the catalog and carries only the server, password and user, with the same
            // backslash collapsing as the other builders.
            connectionString = "Server=" + DatabaseServer.Replace("\\\\", "\\") + ";Password=" + DatabasePassword + ";User ID=" + DatabaseUserName;

            return connectionString;
        }

        /// <summary>
        /// Master Authentication Db connection Test
        /// </summary>
        /// <returns></returns>
        public bool TestMasterDbConnection()
        {
            // Returns true or throws: an Open failure is logged and rethrown, so false is never
            // returned.
            string _connectionString = GetMasterConnectionString();

            clsLog.UpdateLog("DatabaseManager.TestDbConnection Started");
            SqlConnection cnnConnection = null;

            try
            {
                 cnnConnection = new SqlConnection(_connectionString);
                 cnnConnection.Open();
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.TestDbConnection Exception");
                clsLog.UpdateLog(ex.Message);
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog(ex.InnerException.Message);
                }
                throw ex;
            }
            finally
            {
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                }
                cnnConnection.Dispose();
            }
            clsLog.UpdateLog("DatabaseManager.TestDbConnection Ended");

            return true;
        }
  
        /// <summary>
        /// this function checks whether a valid sql connection is available with the current name and database
        /// </summary>
        /// <param name="_ConnectionString"></param>
        /// <returns></returns>
        public bool TestDbConnection(string _ConnectionString)
        {
            // Behaves like TestMasterDbConnection for any connection string and logs the same
            // text, so the two calls cannot be told apart in the log.
            clsLog.UpdateLog("DatabaseManager.TestDbConnection Started");
            SqlConnection cnnConnection = null;

            try
            {
                cnnConnection = new SqlConnection(_ConnectionString);
                cnnConnection.Open();
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.TestDbConnection Exception");
                clsLog.UpdateLog(ex.Message);
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog(ex.InnerException.Message);
                }
                throw ex;
            }
            finally
            {
                if (cnnConnection != null)
                {
                    cnnConnection.Close();
                }
                cnnConnection.Dispose();
            }
            clsLog.UpdateLog("DatabaseManager.TestDbConnection Ended");

            return true;
        }

        /// <summary>
        /// this function is to delete the database
        /// which has the name specifeid by the Databasename property 
        /// </summary>
        public void DeleteDatabase()
        {
            clsLog.UpdateLog("DatabaseManager.DeleteDatabase Started");
            // DatabaseServer must be non-empty. The database is dropped only after the master
            // connection opens and the database is found, and a database that is not there is
            // passed over without any error.
            if (this.DatabaseServer != null && this.DatabaseServer != string.Empty)
            {
                try
                {
                    if (this.TestDbConnection(GetMasterConnectionString()))
                    {
                        if (this.CheckDatabaseExist(this.DatabaseName))
                        {
                            this.DropDatabase(this.DatabaseName);
                        }
                    }
                }
                catch (Exception ex)
                {
                    clsLog.UpdateLog("DatabaseManager.DeleteDatabase Exception");
                    clsLog.UpdateLog(ex.Message);
                    if (ex.InnerException != null)
                    {
                        clsLog.UpdateLog(ex.InnerException.Message);
                    }
                    throw ex;
                }
            }
            else
            {
                clsLog.UpdateLog("DatabaseManager.DeleteDatabase DatabaseServer not specified");
                throw new Exception("DatabaseServer not specified");
            }
            clsLog.UpdateLog("DatabaseManager.DeleteDatabase Ended");
        }

        /// <summary>
        /// this function Creates a new database 
        /// with a name with the one specified in DatabaseName
        /// </summary>
        public void CreateNewDatabase()
        {
            clsLog.UpdateLog("DatabaseManager.CreateNewDatabase Started");
            if (this.DatabaseServer != null && this.DatabaseServer != string.Empty)
            {
                try
                {
                    if (this.TestDbConnection(GetMasterConnectionString()))
                    {
                        // An existing database is an error; it is never reused or overwritten.
                        if (!this.CheckDatabaseExist(this.DatabaseName))
                        {
                            // CREATE DATABASE runs outside the inner try, so its failure leaves
                            // nothing to drop. Once it succeeds, any failure in the script or the
                            // validation drops the new database before rethrowing.
                            this.CreateDatabase(this.DatabaseName);
                            try
                            {
                                this.ExecuteCreateDatabaseFile();

                                // The table check returns false instead of throwing, so it is
                                // turned into an exception here to reach the cleanup path.
                                if (!this.ValidatedNewDatabase())
                                {
                                    throw new Exception("DatabaseManager.CreateNewDatabase Error in Database creation.");
                                }
                            }
                            catch (Exception ex)
                            {
                                clsLog.UpdateLog("DatabaseManager.CreateNewDatabase Exception In Execute database file");
                                clsLog.UpdateLog(ex.Message);
                                if (ex.InnerException != null)
                                {
                                    clsLog.UpdateLog(ex.InnerException.Message);
                                }
                                this.DropDatabase(this.DatabaseName);
                                throw ex;
                            }
                        }
                        else
                        {
                            clsLog.UpdateLog("DatabaseManager.CreateNewDatabase Database already exists");
                            throw new Exception("Database already exists");
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Every failure is logged again here on its way out, after the inner block's
                    // own lines, including the already-exists case.
                    clsLog.UpdateLog("DatabaseManager.CreateNewDatabase Exception");
                    clsLog.UpdateLog(ex.Message);
                    if (ex.InnerException != null)
                    {
                        clsLog.UpdateLog(ex.InnerException.Message);
                    }
                    throw ex;
                }
            }
            else
            {
                clsLog.UpdateLog("DatabaseManager.CreateNewDatabase DatabaseServer not specified");
                throw new Exception("DatabaseServer not specified");
            }
            clsLog.UpdateLog("DatabaseManager.CreateNewDatabase Ended");
        }

        /// <summary>
        /// executes posblankdb.sql file 
        /// to update the database with required tables and procedures
        /// </summary>
        private void ExecuteCreateDatabaseFile()
        {
            clsLog.UpdateLog("DatabaseManager.ExecuteCreateDatabaseFile ------------------Start execution of database script : Create New Database file----------------");

            // Example: script path C:\inetpub\wwwroot\App gives
            // C:\inetpub\wwwroot\App\Attachment\DatabaseManager\posblankdb.sql. A missing file
            // throws before the try below, so CreateNewDatabase logs it instead.
            string dbscript = DatabaseScriptPath + "\\Attachment\\DatabaseManager\\posblankdb.sql";
            StreamReader databse1 = File.OpenText(dbscript);
            string dbscript1 = databse1.ReadToEnd();
            databse1.Close();
            databse1.Dispose();

            try
            {
                // The whole file runs as one command against the new database; SQL errors are
                // logged with the inner stack trace and rethrown.
                this.ExecuteQueryCommand(dbscript1);
                clsLog.UpdateLog("DatabaseManager.ExecuteCreateDatabaseFile Successfully Done");
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.ExecuteCreateDatabaseFile" + ex.Message + System.Environment.NewLine); ;
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog("DatabaseManager.ExecuteCreateDatabaseFile" + ex.InnerException.Message + System.Environment.NewLine);
                    clsLog.UpdateLog("DatabaseManager.ExecuteCreateDatabaseFile" + ex.InnerException.StackTrace);
                }

                throw ex;
            }
            clsLog.UpdateLog("------------------End execution of database script----------------");

        }

        /// <summary>
        /// validates database tables created by each file
        /// </summary>
        /// <returns></returns>
        public bool ValidatedNewDatabase()
        {
            clsLog.UpdateLog("DatabaseManager.ValidatedNewDatabase Started");
            SqlConnection cnnConnection = null;
            SqlCommand cmdCommand = null;
            try
            {
                cnnConnection = new SqlConnection(GetConnectionString());
                cnnConnection.Open();

                // Each select fails if its table is missing, so success means the script created
                // at least AbsenceBookings and WorkingRules; ExecuteNonQuery runs the select
                // without reading any rows.
                string queryString = "select * from [AbsenceBookings]";
                cmdCommand = new SqlCommand(queryString, cnnConnection);
                cmdCommand.ExecuteNonQuery();

                queryString = "select * from [WorkingRules]";
                cmdCommand = new SqlCommand(queryString, cnnConnection);
                cmdCommand.ExecuteNonQuery();

                return true;
            }
            catch (Exception ex)
            {
                clsLog.UpdateLog("DatabaseManager.ValidatedNewDatabase Exception");
                clsLog.UpdateLog(ex.Message);
                if (ex.InnerException != null)
                {
                    clsLog.UpdateLog(ex.InnerException.Message);
                }
                return false;
            }
            finally
            {
                if (cmdCommand != null)
                {
                    cmdCommand.Dispose();
                }
                // Close is skipped when the connection never opened or is already closed.
                if (cnnConnection != null && cnnConnection.State != ConnectionState.Closed)
                {
                    cnnConnection.Close();
                }
                cnnConnection.Dispose();
                clsLog.UpdateLog("DatabaseManager.ValidatedNewDatabase Ended");
            }
        }

    }
}
