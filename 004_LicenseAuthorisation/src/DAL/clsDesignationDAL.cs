using System.Data;
using System.Linq;
using EAL;

namespace DAL
{
    public class clsDesignationDAL : clsDALBase
    {
        /// <summary>Designations, narrowed to the departments of DepartmentIdList when it is given.</summary>
        public DataTable SelectByCriteria(clsDesignationEAL objEAL, bool isActiveOnly)
        {
            DataTable dt = GetTable("SELECT DesignationId, DesignationName, DepartmentIdRef FROM Designation ORDER BY DesignationName");
            if (!string.IsNullOrEmpty(objEAL.DepartmentIdList))
            {
                string[] departments = objEAL.DepartmentIdList.Split(',').Select(id => id.Trim()).ToArray();
                foreach (DataRow row in dt.Select())
                {
                    if (!departments.Contains(TAClientCommon.clsCheckDBNull.ToDecimal(row["DepartmentIdRef"]).ToString()))
                    {
                        dt.Rows.Remove(row);
                    }
                }
            }
            return dt;
        }
    }
}
