using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsEmployeeDAL : clsDALBase
    {
        /// <summary>Active employees of the companies in the user's scope.</summary>
        public DataSet SelectAllActive(decimal userId)
        {
            return GetDataSet("SELECT EmployeeId, CONCAT(FirstName, ' ', LastName) AS EmployeeName FROM Employee WHERE IsActive = 1"
                + " AND (CompanyIdRef IS NULL OR " + UserScope("CompanyIdRef", "Company") + ") ORDER BY EmployeeName", "@UserIdRef", userId);
        }

        /// <summary>"registered employees,licensed employees", the limit as the licence stores it (encrypted).</summary>
        public string ValidateEmployeeLimit()
        {
            return Convert.ToString(Scalar("SELECT CONCAT((SELECT COUNT(*) FROM Employee WHERE IsActive = 1), ',', IFNULL((SELECT NoOfEmployee FROM LicenseInfo LIMIT 1), ''))"));
        }

        public DataTable SelectLeaveEntitlementPeriodsByEmployeeId(clsEmployeeEAL objEAL)
        {
            return GetTable("SELECT EmployeeLeaveID, CONCAT(DATE_FORMAT(StartDate, '%d/%m/%Y'), ' - ', DATE_FORMAT(EndDate, '%d/%m/%Y')) AS LeaveEntitlementPeriod"
                + " FROM EmployeeLeave WHERE EmployeeIdRef = @EmployeeId ORDER BY StartDate DESC", "@EmployeeId", objEAL.EmployeeId);
        }
    }
}
