using System.Data;
using EAL;

namespace DAL
{
    public class clsGradeDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsGradeEAL objEAL)
        {
            return GetTable("SELECT GradeId, GradeName FROM Grade ORDER BY GradeName");
        }
    }
}
