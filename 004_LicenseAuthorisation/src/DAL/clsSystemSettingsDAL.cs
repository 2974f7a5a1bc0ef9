using System.Data;

namespace DAL
{
    public class clsSystemSettingsDAL : clsDALBase
    {
        public DataTable Select()
        {
            return GetTable("SELECT * FROM SystemSettings ORDER BY SystemSettingsID LIMIT 1");
        }
    }
}
