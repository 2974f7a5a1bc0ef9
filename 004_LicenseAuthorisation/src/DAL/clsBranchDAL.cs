using System.Data;
using EAL;

namespace DAL
{
    public class clsBranchDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsBranchEAL objEAL)
        {
            return GetTable("SELECT BranchId, BranchName FROM Branch ORDER BY BranchName");
        }
    }
}
