using System.Data;
using EAL;

namespace DAL
{
    public class clsAbsenceCodeDAL : clsDALBase
    {
        /// <summary>Absence codes; displayAll also lists the inactive ones.</summary>
        public DataTable SelectCustomRecords(clsAbsenceCodeEAL objEAL, bool displayAll)
        {
            return GetTable("SELECT AbsenceCodeID, AbsenceCode FROM AbsenceCode WHERE @DisplayAll = 1 OR IsActive = 1 ORDER BY AbsenceCode", "@DisplayAll", displayAll);
        }

        /// <summary>Absence codes that employees may request leave with.</summary>
        public DataTable SelectCustomRecordsForLeaveRequests(clsAbsenceCodeEAL objEAL, bool displayAll)
        {
            return GetTable("SELECT AbsenceCodeID, AbsenceCode FROM AbsenceCode WHERE IsAllowLeaveRequest = 1 AND (@DisplayAll = 1 OR IsActive = 1) ORDER BY AbsenceCode", "@DisplayAll", displayAll);
        }
    }
}
