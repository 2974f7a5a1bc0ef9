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
