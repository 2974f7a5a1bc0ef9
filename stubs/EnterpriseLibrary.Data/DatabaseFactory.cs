// STAND-IN for Enterprise Library Data's DatabaseFactory (the library can't be had here). Written
// from its callers: CreateDatabase() gives the database of the default connection string, the one
// named "Default" in the configuration file (the name the installer writes).
using System;
using System.Configuration;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public static class DatabaseFactory
    {
        private const string DefaultConnectionStringName = "Default";

        public static Database CreateDatabase()
        {
            ConnectionStringSettings settings = ConfigurationManager.ConnectionStrings[DefaultConnectionStringName];
            if (settings == null)
            {
                throw new ConfigurationErrorsException("The connection string \"" + DefaultConnectionStringName + "\" is not in the configuration file.");
            }
            if (string.IsNullOrEmpty(settings.ProviderName))
            {
                throw new ConfigurationErrorsException("The connection string \"" + DefaultConnectionStringName + "\" names no providerName.");
            }
            return new Database(settings.ConnectionString, settings.ProviderName);
        }
    }
}
