using System.Data;
using EAL;

namespace DAL
{
    public class clsDepartmentDAL : clsDALBase
    {
        private const string UserScope = "(d.CompanyIdRef IS NULL OR NOT EXISTS (SELECT 1 FROM UserCompany WHERE UserIdRef = @UserIdRef)"
            + " OR d.CompanyIdRef IN (SELECT CompanyIdRef FROM UserCompany WHERE UserIdRef = @UserIdRef))";

        public DataTable SelectByCriteria(clsDepartmentEAL objEAL)
        {
            return GetTable("SELECT d.DepartmentId, d.DepartmentName FROM Department d WHERE " + UserScope + " ORDER BY d.DepartmentName", "@UserIdRef", objEAL.UserIdRef);
        }

        public DataTable SelectByCompanyId(string companyId, decimal userId)
        {
            return GetTable("SELECT d.DepartmentId, d.DepartmentName FROM Department d WHERE d.CompanyIdRef = @CompanyIdRef AND " + UserScope + " ORDER BY d.DepartmentName",
                "@CompanyIdRef", companyId, "@UserIdRef", userId);
        }
    }
}
