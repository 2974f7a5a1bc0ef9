/*
 * Reads and writes the Role table through the shared base helpers, and builds one report.
 * SelectNoOfHoursForRole starts from the base's report parameters, adds one parameter per listed
 * role name, and puts their names in an IN clause alongside the base's date and filter fragments.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsRoleDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsRoleEAL objEAL)
        {
            return GetTable("SELECT RoleId, RoleName FROM Role ORDER BY RoleName");
        }

        public DataTable SelectAll()
        {
            return SelectByCriteria(new clsRoleEAL());
        }

        /// <summary>
        /// For each role of the list (role names, comma separated) and employee: the shifts with that
        /// role calculated between the dates and the hours worked on them, in the user's company scope.
        /// </summary>
        public DataSet SelectNoOfHoursForRole(decimal userId, string employee, DateTime fromDate, DateTime toDate, string roleList, int companyIdRef, int departmentIdRef)
        {
            System.Collections.Generic.List<object> parameters = ReportParameters(employee, companyIdRef, departmentIdRef, userId, fromDate, toDate);
            string roles = "";
            // A null or empty list still yields one entry, so at least one role parameter is
            // always added.
            foreach (string role in (roleList ?? "").Split(','))
            {
                // Names come from the running count, which grows by two per role, so each is
                // unique. For example, with 12 entries already present, "A, B" becomes @Role12 and
                // @Role14.
                roles += (roles == "" ? "" : ", ") + "@Role" + parameters.Count;
                // Count is read before AddRange, so this name matches the one just written into
                // the SQL.
                parameters.AddRange(new object[] { "@Role" + parameters.Count, role.Trim() });
            }
            // The summed TotalHours are returned as Minutes and also shown as H:MM, so 135 becomes
            // "2:15".
            return GetDataSet("SELECT r.RoleName, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, COUNT(*) AS NoOfShifts, SUM(y.TotalHours) AS Minutes,"
                + " CONCAT(FLOOR(SUM(y.TotalHours) / 60), ':', LPAD(SUM(y.TotalHours) % 60, 2, '0')) AS Hours FROM ClockingDaySummary y JOIN ShiftSchedule sh ON sh.ShiftScheduleID = y.ShiftScheduleIDref"
                + " JOIN Role r ON r.RoleId = sh.Role JOIN Employee e ON e.EmployeeId = y.EmployeeIDref WHERE r.RoleName IN (" + roles + ")"
                + " AND y.ClockingDate" + ReportDates + " AND" + ReportFilter
                + " GROUP BY r.RoleName, e.EmployeeCode, EmployeeName ORDER BY r.RoleName, e.EmployeeCode", parameters.ToArray());
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsRoleEAL objEAL)
        {
            return PageCodeNameTable("Role", null, pageIndex, pageSize, sortExpression, sortDirection, objEAL.RoleCode, objEAL.RoleName, objEAL.UserIdRef);
        }

        public decimal Insert(clsRoleEAL objEAL)
        {
            return InsertCodeName("Role", objEAL.RoleCode, objEAL.RoleName, objEAL.CreatedBy, objEAL.CreatedDate);
        }

        public decimal Update(clsRoleEAL objEAL)
        {
            return UpdateCodeName("Role", objEAL.RoleId, objEAL.RoleCode, objEAL.RoleName, objEAL.ModifiedBy, objEAL.ModifiedDate);
        }

        public void Delete(clsRoleEAL objEAL)
        {
            DeleteById("Role", "Role", objEAL.RoleId);
        }
    }
}
