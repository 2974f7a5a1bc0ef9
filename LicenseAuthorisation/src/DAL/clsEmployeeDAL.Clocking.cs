using System;
using System.Collections.Generic;
using System.Data;
using EAL;

namespace DAL
{
    /// <summary>Clocking data: the clockings as recorded and amended, the warnings, and who is in.</summary>
    public partial class clsEmployeeDAL
    {
        private const string ClockingColumns = "EmployeeIDref, 0 AS IsNewAdded, IsChanged, Location_Lat, Location_Long, ClockingType FROM ClockingData";

        /// <summary>
        /// The employee's clockings of the day in the version asked for (clsEnum.ClockingVersion):
        /// deleted, original (as first recorded), actual (as amended) or rounded by the calculation.
        /// </summary>
        public DataTable SelectClockingData(clsEmployeeEAL objEAL)
        {
            string sql;
            switch ((clsEnum.ClockingVersion)objEAL.ClockingVersion)
            {
                case clsEnum.ClockingVersion.DeletedClocking:
                    sql = "SELECT ActualClockingID, ClockingDateTime, " + ClockingColumns + " WHERE IsDeleted = 1 AND";
                    break;
                case clsEnum.ClockingVersion.OriginalClocking:
                    sql = "SELECT ActualClockingID, OriginalClockingDateTime AS ClockingDateTime, " + ClockingColumns + " WHERE ClockingType = 1 AND";
                    break;
                case clsEnum.ClockingVersion.RoundedClocking:
                    sql = "SELECT CAST(RoundedClockingID AS CHAR) AS ActualClockingID, ClockingDateTime, EmployeeIDref, 0 AS IsNewAdded, 0 AS IsChanged, CAST(NULL AS DECIMAL(10,6)) AS Location_Lat,"
                        + " CAST(NULL AS DECIMAL(10,6)) AS Location_Long, 1 AS ClockingType FROM RoundedClockingData WHERE";
                    break;
                default:
                    sql = "SELECT ActualClockingID, ClockingDateTime, " + ClockingColumns + " WHERE IsDeleted = 0 AND";
                    break;
            }
            return GetTable(sql + " EmployeeIDref = @EmployeeId AND ClockingDate = @Date ORDER BY ClockingDateTime", "@EmployeeId", objEAL.EmployeeId, "@Date", objEAL.ClockingDate.Date);
        }

        /// <summary>Marks a clocking deleted (it shows among the deleted ones; a row of the rounded view stands for the clocking it was rounded from); nothing for an id not stored.</summary>
        public int DeleteClockingData(string actualClockingId)
        {
            return Execute("UPDATE ClockingData SET IsDeleted = 1, ModifiedDate = @Now WHERE ActualClockingID = @Id", "@Id", ActualClockingId(actualClockingId), "@Now", DateTime.Now);
        }

        /// <summary>The id of the clocking that the rounded view's row of the id was rounded from, else the id itself.</summary>
        private object ActualClockingId(object id)
        {
            return Scalar("SELECT ActualClockingIDref FROM RoundedClockingData WHERE CAST(RoundedClockingID AS CHAR) = @Id", "@Id", id) ?? id;
        }

        /// <summary>
        /// Saves the changed clockings of the grid (IsChanged): a stored one takes the time given (a row of
        /// the rounded view stands for the clocking it was rounded from), a new one is added by hand.
        /// </summary>
        public void InsertClockingDataBulk(clsEmployeeEAL objEAL)
        {
            if (objEAL.EmployeeId <= 0 || objEAL.ClockingDate == DateTime.MinValue)
            {
                return;
            }
            foreach (DataRow dr in objEAL.dtClockingData.Rows)
            {
                if (!Convert.ToBoolean(dr["IsChanged"]))
                {
                    continue;
                }
                DateTime time = Convert.ToDateTime(dr["ClockingDateTime"]);
                object id = ActualClockingId(dr["ActualClockingID"]);
                object[] parameters = { "@Id", id, "@EmployeeId", objEAL.EmployeeId, "@Date", time.Date, "@Time", time, "@IsChanged", dr["IsChanged"],
                    "@Lat", dr.Table.Columns.Contains("Location_Lat") && Convert.ToDouble(dr["Location_Lat"]) != 0 ? dr["Location_Lat"] : null,
                    "@Long", dr.Table.Columns.Contains("Location_Long") && Convert.ToDouble(dr["Location_Long"]) != 0 ? dr["Location_Long"] : null,
                    "@Type", dr.Table.Columns.Contains("ClockingType") ? dr["ClockingType"] : (object)(int)clsEnum.ClockingType.ManualAdded, "@Now", DateTime.Now };
                if (Execute("UPDATE ClockingData SET ClockingDate = @Date, ClockingDateTime = @Time, IsChanged = IsChanged OR @IsChanged, ModifiedDate = @Now WHERE ActualClockingID = @Id", parameters) == 0)
                {
                    Execute("INSERT INTO ClockingData (ActualClockingID, EmployeeIDref, ClockingNumber, ClockingDate, ClockingDateTime, OriginalClockingDateTime, ClockingType, Location_Lat, Location_Long,"
                        + " IsChanged, CreatedDate) SELECT @Id, EmployeeId, ClockingNumber, @Date, @Time, @Time, @Type, @Lat, @Long, 1, @Now FROM Employee WHERE EmployeeId = @EmployeeId", parameters);
                }
            }
        }

        /// <summary>Adds the clockings of the quick add, by hand.</summary>
        public void InsertClockingDataBulkQuickAdd(clsEmployeeEAL objEAL)
        {
            InsertClockingDataBulk(objEAL);
        }

        /// <summary>Makes the calculated (rounded) clockings of the day the actual ones: each clocking the calculation rounded takes its rounded time, amended.</summary>
        public void UpdteActualClockings(decimal employeeId, DateTime clockingDate)
        {
            Execute("UPDATE ClockingData c JOIN RoundedClockingData r ON r.ActualClockingIDref = c.ActualClockingID SET c.ClockingDateTime = r.ClockingDateTime, c.IsChanged = 1,"
                + " c.ModifiedDate = @Now WHERE r.EmployeeIDref = @EmployeeId AND r.ClockingDate = @Date AND c.ClockingDateTime <> r.ClockingDateTime",
                "@EmployeeId", employeeId, "@Date", clockingDate.Date, "@Now", DateTime.Now);
        }

        /// <summary>
        /// One page of the warnings the calculation found (clocking errors only when asked), of the
        /// employee, rule and period given (0 or none for all), in the user's company scope, each with
        /// the working rule its day was calculated under, and their count.
        /// </summary>
        public DataSet SelectEmployeeWarningsCustomRecords(clsEmployeeEAL objEAL, bool displayOnlyClockingErrors, decimal userId, int classificationId, int classificationValueIdRef)
        {
            return GetPage("SELECT w.EmployeeIDref, e.EmployeeCode, e.FirstName, e.LastName, w.ClockingDate, s.StatusName AS WarningDescription, d.WorkingRuleIDref FROM EmployeeWarning w"
                + " JOIN Employee e ON e.EmployeeId = w.EmployeeIDref JOIN ClockingDataStatus s ON s.ClockingDataStatusID = w.ClockingDataStatusIDref"
                + " LEFT JOIN ClockingDaySummary d ON d.EmployeeIDref = w.EmployeeIDref AND d.ClockingDate = w.ClockingDate",
                "WHERE (@ErrorsOnly = 0 OR w.IsClockingError = 1) AND (@EmployeeId = 0 OR w.EmployeeIDref = @EmployeeId) AND (@From IS NULL OR w.ClockingDate >= @From)"
                + " AND (@WorkingRuleId = 0 OR d.WorkingRuleIDref = @WorkingRuleId)"
                + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")",
                objEAL.SortExpression, objEAL.SortDirection, objEAL.PageIndex, objEAL.PageRecord, new[] { "EmployeeCode", "FirstName", "LastName", "ClockingDate", "WarningDescription" },
                "@ErrorsOnly", displayOnlyClockingErrors, "@EmployeeId", objEAL.EmployeeId, "@WorkingRuleId", objEAL.WorkingRuleIDref,
                "@From", objEAL.WorkingRulePeriodDate == DateTime.MinValue ? (object)null : objEAL.WorkingRulePeriodDate.Date, "@UserIdRef", userId);
        }

        /// <summary>
        /// Who is in: the current employees (of the department, when set) whose last clocking today,
        /// counted among today's clockings, is an odd one (in), with where it was made; and their count.
        /// </summary>
        public DataSet SelectWhoIsClockedIn(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsEmployeeEAL objEAL, decimal userId)
        {
            return GetPage("SELECT e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, e.ClockingNumber, d.DepartmentName, c.ClockingDateTime,"
                + " CAST(c.Location_Lat AS CHAR) AS Location_lat, CAST(c.Location_Long AS CHAR) AS Location_long FROM Employee e LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef"
                + " JOIN ClockingData c ON c.EmployeeIDref = e.EmployeeId AND c.IsDeleted = 0 AND c.ClockingDateTime = (SELECT MAX(l.ClockingDateTime) FROM ClockingData l"
                + " WHERE l.EmployeeIDref = e.EmployeeId AND l.IsDeleted = 0 AND l.ClockingDate = CURDATE())",
                "WHERE e.EmployeeStatus <> 'T' AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef) AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")"
                + " AND MOD((SELECT COUNT(*) FROM ClockingData t WHERE t.EmployeeIDref = e.EmployeeId AND t.IsDeleted = 0 AND t.ClockingDate = CURDATE()), 2) = 1",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "ClockingDateTime", "EmployeeCode", "EmployeeName", "ClockingNumber", "DepartmentName" },
                "@DepartmentIdRef", objEAL.DepartmentIdRef, "@UserIdRef", userId);
        }
    }
}
