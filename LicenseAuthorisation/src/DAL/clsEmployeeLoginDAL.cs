using System.Data;
using EAL;

namespace DAL
{
    public class clsEmployeeLoginDAL : clsDALBase
    {
        /// <summary>Where a clocking (actual, or the one a rounded clocking came from) was made, with its employee; only clockings with a location.</summary>
        public DataTable SelectLocation(clsEmployeeLoginEAL objEAL)
        {
            return GetTable("SELECT c.Location_Lat, c.Location_Long, c.OriginalClockingDateTime, e.EmployeeCode, e.FirstName, e.LastName FROM ClockingData c"
                + " JOIN Employee e ON e.EmployeeId = c.EmployeeIDref WHERE c.Location_Lat IS NOT NULL AND c.Location_Long IS NOT NULL AND (c.ActualClockingID = @Id"
                + " OR c.ActualClockingID = (SELECT ActualClockingIDref FROM RoundedClockingData WHERE CAST(RoundedClockingID AS CHAR) = @Id))", "@Id", objEAL.ActualClockingID ?? "");
        }
    }
}
