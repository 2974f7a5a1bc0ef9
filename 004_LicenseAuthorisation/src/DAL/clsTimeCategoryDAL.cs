using System.Data;
using EAL;

namespace DAL
{
    public class clsTimeCategoryDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsTimeCategoryEAL objEAL)
        {
            return GetTable("SELECT TimeCategoryID, CategoryName FROM TimeCategory ORDER BY CategoryName");
        }
    }
}
