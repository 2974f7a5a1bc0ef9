// STAND-IN for Enterprise Library Data's DatabaseFactory (the library can't be had here). Written
// from its callers: CreateDatabase() gives the database of the default connection string, the one
// named "Default" in the configuration file (the name the installer writes).
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        public static Database CreateDatabase()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings["Default"];
            return new Database(settings.ConnectionString, settings.ProviderName);
        }
    }
}
