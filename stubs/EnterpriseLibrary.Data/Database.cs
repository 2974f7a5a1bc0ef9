// STAND-IN for Enterprise Library Data's Database (the library can't be had here). Written from its
// callers, with only the members they use. Each call opens a connection through the ADO.NET provider
// that the connection string names (DbProviderFactories, registered in <system.data>), runs the
// command and closes the connection again.
using System.Data;
using System.Data.Common;

namespace Microsoft.Practices.EnterpriseLibrary.Data
{
    public class Database
    {
        private readonly string connectionString;
        private readonly DbProviderFactory factory;

        public Database(string connectionString, string providerName)
        {
            this.connectionString = connectionString;
            this.factory = DbProviderFactories.GetFactory(providerName);
        }

        public int ExecuteNonQuery(CommandType commandType, string commandText)
        {
            using (DbConnection connection = this.OpenConnection())
            {
                return this.CreateCommand(connection, commandType, commandText).ExecuteNonQuery();
            }
        }

        public DataSet ExecuteDataSet(CommandType commandType, string commandText)
        {
            using (DbConnection connection = this.OpenConnection())
            using (DbDataAdapter adapter = this.factory.CreateDataAdapter())
            {
                DataSet dataSet = new DataSet();
                adapter.SelectCommand = this.CreateCommand(connection, commandType, commandText);
                adapter.Fill(dataSet);
                return dataSet;
            }
        }

        private DbConnection OpenConnection()
        {
            DbConnection connection = this.factory.CreateConnection();
            connection.ConnectionString = this.connectionString;
            connection.Open();
            return connection;
        }

        private DbCommand CreateCommand(DbConnection connection, CommandType commandType, string commandText)
        {
            DbCommand command = connection.CreateCommand();
            command.CommandType = commandType;
            command.CommandText = commandText;
            return command;
        }
    }
}
