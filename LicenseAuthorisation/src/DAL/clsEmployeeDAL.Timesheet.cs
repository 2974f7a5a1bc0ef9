/*
 * Reads the stored results of the clocking calculation for the view-and-amend timesheet, one
 * employee at a time within a working rule's pay period, plus per-employee summaries by category
 * and by role and a day-by-day schedule listing. SelectClockingDataWithEmployee first finds the
 * employee for the page. It then runs a second batch for that employee alone and appends its
 * tables in a fixed order through AddTable, which names each table by its position. AddTable and
 * StatusColour are also used by the summary part of the class. Periods run from the chosen date to
 * PeriodEnd for the rule, both ends included.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EAL;

namespace DAL
{
    /// <summary>The timesheet (view and amend clocking data): what the clocking calculation stored, by employee and pay period.</summary>
    public partial class clsEmployeeDAL
    {
        /// <summary>
        /// SQL expression giving a colour name for the status id of the ClockingDataStatus row
        /// aliased s, so queries using it must give that table the alias s. Ids not listed,
        /// including NULL when no status row joined, give ''.
        /// </summary>
        private const string StatusColour = "CASE s.ClockingDataStatusID WHEN 2 THEN 'Orange' WHEN 3 THEN 'Yellow' WHEN 4 THEN 'Red' WHEN 5 THEN 'Silver' ELSE '' END";

        /// <summary>
        /// One employee (a page of one) under the rule in the pay period, found by company, department,
        /// status and code or name (or the one whose id is set), their count, and for the period: the
        /// actual clockings, the rounded ones, the hours by time category, the warnings, the role
        /// hours, its days and the booked absences.
        /// </summary>
        public DataSet SelectClockingDataWithEmployee(clsEmployeeEAL objEAL, decimal userId)
        {
            DateTime start = objEAL.WorkingRulePeriodDate.Date, end = PeriodEnd(objEAL.WorkingRuleIDref, start);
            // Unlike the summary's fragment, this one also filters by status ("" for any) and by a
            // single employee id (0 for any), and it joins the department to get its name.
            List<object> parameters = new List<object> { "@RuleId", objEAL.WorkingRuleIDref, "@Start", start, "@End", end, "@CompanyIdRef", objEAL.CompanyIdRef,
                "@DepartmentIdRef", objEAL.DepartmentIdRef, "@EmployeeStatus", objEAL.EmployeeStatus ?? "", "@Search", objEAL.EmployeeSearchString ?? "", "@EmployeeId", objEAL.EmployeeId, "@UserIdRef", userId };
            string employees = "FROM Employee e LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef WHERE EXISTS (SELECT 1 FROM EmployeeWorkingRule r WHERE r.EmployeeIdRef = e.EmployeeId"
                + " AND r.WorkingRuleIDref = @RuleId AND r.EffectiveStartDate <= @End AND IFNULL(r.EffectiveEndDate, '9999-12-31') >= @Start) AND (@EmployeeId = 0 OR e.EmployeeId = @EmployeeId)"
                + " AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef) AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef) AND (@EmployeeStatus = '' OR e.EmployeeStatus = @EmployeeStatus)"
                + " AND (e.EmployeeCode LIKE CONCAT('%', @Search, '%') OR CONCAT(e.FirstName, ' ', e.LastName) LIKE CONCAT('%', @Search, '%'))"
                + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")";
            // PageIndex picks the employee itself through LIMIT PageIndex-1, 1. PageIndex 5
            // returns the fifth employee by name, and PageIndex 0 or 1 returns the first. The
            // count lets the caller step through the employees.
            DataSet ds = GetDataSet("SELECT e.EmployeeId, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, e.ClockingNumber, d.DepartmentName " + employees
                + " ORDER BY EmployeeName LIMIT " + Math.Max(objEAL.PageIndex - 1, 0) + ", 1; SELECT COUNT(*) " + employees, parameters.ToArray());
            // When the filters match nobody, 0 is used; the second batch then runs with employee
            // id 0 and the days table stays empty.
            decimal employeeId = ds.Tables[0].Rows.Count > 0 ? Convert.ToDecimal(ds.Tables[0].Rows[0]["EmployeeId"]) : 0;
            // Returns six tables for the chosen employee: actual clockings; rounded clockings with
            // the day's status colour and whether the actual clocking has a latitude; minutes per
            // category (uncategorised ones as 'Uncategorised'); warnings; role minutes of the
            // calculated days; and absences. Absence minutes read as h:mm, e.g. 90 gives "1:30",
            // and 0 gives ''.
            DataSet dsPeriod = GetDataSet(
                "SELECT c.ActualClockingID, c.EmployeeIDref, c.ClockingDate, c.ClockingDateTime, c.IsDeleted, c.IsChanged, '' AS DisplayColor, '' AS ClockingDataStatus"
                + " FROM ClockingData c WHERE c.EmployeeIDref = @EmployeeId AND c.ClockingDate BETWEEN @Start AND @End ORDER BY c.ClockingDateTime;"
                + " SELECT r.RoundedClockingID, r.EmployeeIDref, r.ClockingDate, r.ClockingDateTime, r.ShiftNumber, IFNULL(c.IsChanged, 0) AS IsChanged, IFNULL(" + StatusColour + ", '') AS DisplayColor,"
                + " IFNULL(s.StatusName, '') AS ClockingDataStatus, c.Location_Lat IS NOT NULL AS IsLocationFound FROM RoundedClockingData r"
                + " LEFT JOIN ClockingData c ON c.ActualClockingID = r.ActualClockingIDref LEFT JOIN ClockingDaySummary y ON y.EmployeeIDref = r.EmployeeIDref AND y.ClockingDate = r.ClockingDate"
                + " LEFT JOIN ClockingDataStatus s ON s.ClockingDataStatusID = y.ClockingDataStatusIDref WHERE r.EmployeeIDref = @EmployeeId AND r.ClockingDate BETWEEN @Start AND @End ORDER BY r.ClockingDateTime;"
                + " SELECT h.ClockingDate, h.EmployeeIDref, IFNULL(t.CategoryName, 'Uncategorised') AS CategoryName, CAST(h.Minutes AS SIGNED) AS Minutes FROM ClockingCategoryHours h"
                + " LEFT JOIN TimeCategory t ON t.TimeCategoryID = h.TimeCategoryIDref WHERE h.EmployeeIDref = @EmployeeId AND h.ClockingDate BETWEEN @Start AND @End;"
                + " SELECT w.ClockingDate, w.EmployeeIDref, s.StatusName AS ClockingDataStatus, " + StatusColour + " AS DisplayColor FROM EmployeeWarning w"
                + " JOIN ClockingDataStatus s ON s.ClockingDataStatusID = w.ClockingDataStatusIDref WHERE w.EmployeeIDref = @EmployeeId AND w.ClockingDate BETWEEN @Start AND @End;"
                + " SELECT y.ClockingDate, y.EmployeeIDref, r.RoleName, CAST(y.TotalHours AS SIGNED) AS Minutes FROM ClockingDaySummary y JOIN ShiftSchedule sh ON sh.ShiftScheduleID = y.ShiftScheduleIDref"
                + " JOIN Role r ON r.RoleId = sh.Role WHERE y.EmployeeIDref = @EmployeeId AND y.ClockingDate BETWEEN @Start AND @End;"
                + " SELECT b.AbsenceDate, b.EmployeeIdRef AS EmployeeId, c.AbsenceCode, IF(b.LeaveMinutes > 0, CONCAT(FLOOR(b.LeaveMinutes / 60), ':', LPAD(b.LeaveMinutes % 60, 2, '0')), '') AS AbsentHours,"
                + " b.LeaveDays AS AbsentDays FROM AbsenceBooking b JOIN AbsenceCode c ON c.AbsenceCodeID = b.AbsenceCodeIDref WHERE b.EmployeeIdRef = @EmployeeId AND b.AbsenceDate BETWEEN @Start AND @End",
                "@EmployeeId", employeeId, "@Start", start, "@End", end);
            // Copy is required because a DataTable can belong to only one DataSet. The tables land
            // at positions 2 to 6, named Result2 to Result6, and callers index them in this order.
            foreach (DataTable dt in new[] { dsPeriod.Tables[0], dsPeriod.Tables[1], dsPeriod.Tables[2], dsPeriod.Tables[3], dsPeriod.Tables[4] })
            {
                AddTable(ds, dt.Copy());
            }
            DataTable dtDays = new DataTable();
            dtDays.Columns.Add("ClockingDate", typeof(DateTime));
            // One row per day with both ends included: a period from the 1st to the 7th gives 7
            // rows.
            for (DateTime day = start; employeeId > 0 && day <= end; day = day.AddDays(1))
            {
                dtDays.Rows.Add(day);
            }
            // The days table goes in at position 7, and the absences follow last at position 8.
            AddTable(ds, dtDays);
            AddTable(ds, dsPeriod.Tables[5].Copy());
            return ds;
        }

        /// <summary>
        /// Names each table after its index at the moment it is added; a table added to a set
        /// already holding two becomes "Result2".
        /// </summary>
        private static void AddTable(DataSet ds, DataTable dt)
        {
            dt.TableName = "Result" + ds.Tables.Count;
            ds.Tables.Add(dt);
        }

        /// <summary>The employee's minutes in the pay period by time category.</summary>
        public DataTable SelectSummary(clsEmployeeEAL objEAL, bool isEnableRosterToRoll)
        {
            // Rows with no category are grouped together under 'Uncategorised', and casting to
            // SIGNED makes the sum an integer.
            return GetTable("SELECT IFNULL(t.CategoryName, 'Uncategorised') AS CategoryName, CAST(SUM(h.Minutes) AS SIGNED) AS Minutes, 0 AS AbsentDays FROM ClockingCategoryHours h"
                + " LEFT JOIN TimeCategory t ON t.TimeCategoryID = h.TimeCategoryIDref WHERE h.EmployeeIDref = @EmployeeId AND h.ClockingDate BETWEEN @Start AND @End GROUP BY t.CategoryName ORDER BY CategoryName",
                "@EmployeeId", objEAL.EmployeeId, "@Start", objEAL.WorkingRulePeriodDate.Date, "@End", PeriodEnd(objEAL.WorkingRuleIDref, objEAL.WorkingRulePeriodDate.Date));
        }

        /// <summary>The employee's minutes in the pay period by the role of the shifts worked.</summary>
        public DataTable RoleHours_SelectSummary(clsEmployeeEAL objEAL, bool isEnableRosterToRoll)
        {
            // Only calculated days linked to a shift with a role count, since both joins are
            // inner.
            return GetTable("SELECT r.RoleName, CAST(SUM(y.TotalHours) AS SIGNED) AS Minutes, 0 AS AbsentDays FROM ClockingDaySummary y JOIN ShiftSchedule sh ON sh.ShiftScheduleID = y.ShiftScheduleIDref"
                + " JOIN Role r ON r.RoleId = sh.Role WHERE y.EmployeeIDref = @EmployeeId AND y.ClockingDate BETWEEN @Start AND @End GROUP BY r.RoleName ORDER BY r.RoleName",
                "@EmployeeId", objEAL.EmployeeId, "@Start", objEAL.WorkingRulePeriodDate.Date, "@End", PeriodEnd(objEAL.WorkingRuleIDref, objEAL.WorkingRulePeriodDate.Date));
        }

        /// <summary>For each day of the dates with a shift or a calculation: the hours worked and paid breaks ("h:mm"), the shift's and unpaid breaks' minutes and the shift's times.</summary>
        public DataTable SelectScheduleInfo(clsEmployeeEAL objEAL)
        {
            // Format template with {0} replaced by a minutes expression, rendering e.g. 495 as
            // "8:15".
            const string hours = "CONCAT(FLOOR({0} / 60), ':', LPAD({0} % 60, 2, '0'))";
            // The dates are the UNION of calculated days and scheduled days between the two dates,
            // duplicates removed, so each date appears once. The shift shown is the one the
            // calculation used, otherwise the main shift with the lowest id that day. Without a
            // calculation, ShiftTime falls back to the shift's span in minutes, e.g. 09:00 to
            // 17:30 gives 510. The second start and end are returned only for split shifts.
            return GetTable("SELECT d.ClockingDate, " + string.Format(hours, "IFNULL(y.TotalHours, 0)") + " AS TotalHours, " + string.Format(hours, "IFNULL(y.PaidBreaks, 0)") + " AS PaidBreaks,"
                + " IFNULL(y.ShiftTime, IFNULL(TIMESTAMPDIFF(MINUTE, s.StartTime, s.EndTime), 0)) AS ShiftTime, IFNULL(y.UnPaidBreaks, 0) AS UnPaidBreaks, s.StartTime AS ScheduleStartTime,"
                + " s.EndTime AS ScheduleEndTime, IF(s.IsSplitShift, s.StartTime2, NULL) AS ScheduleStartTime2, IF(s.IsSplitShift, s.EndTime2, NULL) AS ScheduleEndTime2"
                + " FROM (SELECT ClockingDate FROM ClockingDaySummary WHERE EmployeeIDref = @EmployeeId AND ClockingDate BETWEEN @From AND @To UNION"
                + " SELECT ScheduleDate FROM ShiftSchedule WHERE EmployeeIdRef = @EmployeeId AND ScheduleDate BETWEEN @From AND @To) d"
                + " LEFT JOIN ClockingDaySummary y ON y.EmployeeIDref = @EmployeeId AND y.ClockingDate = d.ClockingDate"
                + " LEFT JOIN ShiftSchedule s ON s.ShiftScheduleID = IFNULL(y.ShiftScheduleIDref, (SELECT MIN(x.ShiftScheduleID) FROM ShiftSchedule x WHERE x.EmployeeIdRef = @EmployeeId"
                + " AND x.ScheduleDate = d.ClockingDate AND x.IsMainShift = 1))", "@EmployeeId", objEAL.EmployeeId, "@From", objEAL.FromDate.Date, "@To", objEAL.ToDate.Date);
        }
    }
}
