using System.Data;
using EAL;

namespace DAL
{
    public class clsPayrollCalendarDAL : clsDALBase
    {
        public DataSet Select(clsPayrollCalendarEAL objEAL)
        {
            return GetDataSet("SELECT PayrollCalendarID, PayrollCalendarName FROM PayrollCalendar ORDER BY PayrollCalendarName");
        }
    }
}
