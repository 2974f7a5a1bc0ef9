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
    }
}
