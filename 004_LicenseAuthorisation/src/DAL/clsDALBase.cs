using System;
using System.Configuration;
using System.Data;
using MySqlConnector;

namespace DAL
{
    /// <summary>
    /// Opens the "Default" connection of web.config and runs parameterised SQL for the data
    /// access classes. Parameters are given as name, value pairs: ("@ID", 5, "@Name", "x").
    /// </summary>
    public abstract class clsDALBase : IDisposable
    {
        protected static string ConnectionString
        {
            get { return ConfigurationManager.ConnectionStrings["Default"].ConnectionString; }
        }

        private static MySqlCommand NewCommand(MySqlConnection con, string sql, object[] parameters)
        {
            MySqlCommand cmd = new MySqlCommand(sql, con);
            for (int i = 0; i + 1 < parameters.Length; i += 2)
            {
                cmd.Parameters.AddWithValue((string)parameters[i], parameters[i + 1] ?? DBNull.Value);
            }
            return cmd;
        }

        protected DataSet GetDataSet(string sql, params object[] parameters)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            using (MySqlDataAdapter da = new MySqlDataAdapter(NewCommand(con, sql, parameters)))
            {
                DataSet ds = new DataSet();
                da.Fill(ds);
                return ds;
            }
        }

        protected DataTable GetTable(string sql, params object[] parameters)
        {
            DataSet ds = GetDataSet(sql, parameters);
            return ds.Tables.Count > 0 ? ds.Tables[0] : new DataTable();
        }

        protected int Execute(string sql, params object[] parameters)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                return NewCommand(con, sql, parameters).ExecuteNonQuery();
            }
        }

        protected object Scalar(string sql, params object[] parameters)
        {
            using (MySqlConnection con = new MySqlConnection(ConnectionString))
            {
                con.Open();
                return NewCommand(con, sql, parameters).ExecuteScalar();
            }
        }

        /// <summary>Rows of one page and, as a second table, the count of all rows, as the grids' pagers read them.</summary>
        protected DataSet GetPage(string select, string where, string sortExpression, string sortDirection, int pageIndex, int pageSize, string[] sortColumns, params object[] parameters)
        {
            string sort = Array.IndexOf(sortColumns, sortExpression) >= 0 ? sortExpression : sortColumns[0];
            string direction = string.Equals(sortDirection, "Desc", StringComparison.OrdinalIgnoreCase) ? "DESC" : "ASC";
            int offset = Math.Max(pageIndex - 1, 0) * pageSize;
            return GetDataSet(select + " " + where + " ORDER BY " + sort + " " + direction + " LIMIT " + offset + ", " + pageSize + ";"
                + " SELECT COUNT(*) FROM (" + select + " " + where + ") AS t;", parameters);
        }

        public void Dispose()
        {
        }
    }
}
