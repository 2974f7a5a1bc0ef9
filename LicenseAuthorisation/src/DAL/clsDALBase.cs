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

        /// <summary>
        /// Rows whose id column is in the signed-in user's scope of that kind (UserCompany,
        /// UserBranch, ...): all rows unless the user is limited to some. Reads @UserIdRef.
        /// </summary>
        protected static string UserScope(string idColumn, string kind)
        {
            return "(NOT EXISTS (SELECT 1 FROM User" + kind + " WHERE UserIdRef = @UserIdRef) OR " + idColumn
                + " IN (SELECT " + kind + "IdRef FROM User" + kind + " WHERE UserIdRef = @UserIdRef))";
        }

        /// <summary>Employees found by code or name (or clocking number), company and department, in the user's company scope.</summary>
        protected static readonly string ReportFilter = " (e.EmployeeCode LIKE CONCAT('%', @Search, '%') OR CONCAT(e.FirstName, ' ', e.LastName) LIKE CONCAT('%', @Search, '%')"
            + " OR IFNULL(e.ClockingNumber, '') LIKE CONCAT('%', @Search, '%')) AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef)"
            + " AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef) AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")";

        /// <summary>The parameters of ReportFilter and ReportDates (a date not given is open).</summary>
        protected static System.Collections.Generic.List<object> ReportParameters(string search, decimal companyIdRef, decimal departmentIdRef, decimal userId, DateTime from, DateTime to)
        {
            return new System.Collections.Generic.List<object> { "@Search", search ?? "", "@CompanyIdRef", companyIdRef, "@DepartmentIdRef", departmentIdRef, "@UserIdRef", userId,
                "@From", from == DateTime.MinValue ? (object)null : from.Date, "@To", to == DateTime.MinValue ? (object)null : to.Date };
        }

        protected const string ReportDates = " BETWEEN IFNULL(@From, '1000-01-01') AND IFNULL(@To, '9999-12-31')";

        /// <summary>Runs an INSERT and returns the new row's id, or 0 when its code is taken already.</summary>
        protected decimal InsertRow(string sql, params object[] parameters)
        {
            try
            {
                return Convert.ToDecimal(Scalar(sql + "; SELECT LAST_INSERT_ID();", parameters));
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                return 0;
            }
        }

        /// <summary>Runs an UPDATE of the row with the given id and returns the id, or 0 when the new code is taken already.</summary>
        protected decimal UpdateRow(decimal id, string sql, params object[] parameters)
        {
            try
            {
                Execute(sql, parameters);
                return id;
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.DuplicateKeyEntry)
            {
                return 0;
            }
        }

        /// <summary>
        /// One page of a code-and-name table (branches, departments, grades, roles), searched by
        /// code and name and limited to the user's scope of that kind when scopeKind is given.
        /// </summary>
        protected DataSet PageCodeNameTable(string kind, string scopeKind, int pageIndex, int pageSize, string sortExpression, string sortDirection, string code, string name, decimal userId)
        {
            return GetPage("SELECT " + kind + "Id, " + kind + "Code, " + kind + "Name FROM " + kind,
                "WHERE " + kind + "Code LIKE CONCAT('%', @Code, '%') AND " + kind + "Name LIKE CONCAT('%', @Name, '%')" + (scopeKind == null ? "" : " AND " + UserScope(kind + "Id", scopeKind)),
                sortExpression, sortDirection, pageIndex, pageSize, new[] { kind + "Id", kind + "Code", kind + "Name" },
                "@Code", code ?? "", "@Name", name ?? "", "@UserIdRef", userId);
        }

        /// <summary>Adds a row to a code-and-name table; its id, or 0 when the code exists already.</summary>
        protected decimal InsertCodeName(string kind, string code, string name, decimal createdBy, DateTime createdDate)
        {
            return InsertRow("INSERT INTO " + kind + " (" + kind + "Code, " + kind + "Name, CreatedBy, CreatedDate) VALUES (@Code, @Name, @CreatedBy, @CreatedDate)",
                "@Code", code, "@Name", name, "@CreatedBy", createdBy, "@CreatedDate", createdDate);
        }

        /// <summary>Saves a row of a code-and-name table; its id, or 0 when the new code belongs to another row.</summary>
        protected decimal UpdateCodeName(string kind, decimal id, string code, string name, decimal modifiedBy, DateTime modifiedDate)
        {
            return UpdateRow(id, "UPDATE " + kind + " SET " + kind + "Code = @Code, " + kind + "Name = @Name, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE " + kind + "Id = @Id",
                "@Code", code, "@Name", name, "@ModifiedBy", modifiedBy, "@ModifiedDate", modifiedDate, "@Id", id);
        }

        /// <summary>Deletes a row of a table whose key is kind + "Id"; refused while other rows refer to it.</summary>
        protected void DeleteById(string kind, string label, decimal id)
        {
            try
            {
                Execute("DELETE FROM " + kind + " WHERE " + kind + "Id = @Id", "@Id", id);
            }
            catch (MySqlException ex) when (ex.ErrorCode == MySqlErrorCode.RowIsReferenced2)
            {
                throw new InvalidOperationException(label + " is already in use so you can not delete it.");
            }
        }

        /// <summary>"(@name0, @name1, ...)" for the numbers of a comma-separated list, their values added to the parameters; "(NULL)" when it holds none.</summary>
        protected static string InList(string numbers, string name, System.Collections.Generic.List<object> parameters)
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            foreach (string number in (numbers ?? "").Split(','))
            {
                decimal value;
                if (decimal.TryParse(number.Trim(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out value))
                {
                    names.Add("@" + name + names.Count);
                    parameters.Add(names[names.Count - 1]);
                    parameters.Add(value);
                }
            }
            return names.Count == 0 ? "(NULL)" : "(" + string.Join(", ", names) + ")";
        }

        public void Dispose()
        {
        }
    }
}
