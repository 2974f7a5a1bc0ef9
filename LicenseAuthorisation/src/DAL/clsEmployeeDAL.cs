/*
 * Data access for employee records: searches and lists in the user's company scope, reading one
 * employee with its detail tables, adding and saving, terminating and deleting, leave totals, the
 * holiday planner, the names export and a file import. The searches share the EmployeeFilter
 * condition and the values FilterParameters supplies for it. Insert and Update both go through
 * Save, which checks code and clocking number, writes the Employee row from EmployeeColumns and
 * then rewrites the leave, working rule and device details through SaveDetails.
 * ImportEmployeeListFile calls Insert row by row, so imported employees meet the same checks and
 * result codes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EAL;

namespace DAL
{
    public partial class clsEmployeeDAL : clsDALBase
    {
        /// <summary>
        /// Empty text matches everything through LIKE '%%', and an id of 0 or an empty status means
        /// any. The clocking number is wrapped in IFNULL so employees without one still match an
        /// empty search. Code and names are not wrapped, so a NULL there drops the row.
        /// </summary>
        private const string EmployeeFilter = "e.EmployeeCode LIKE CONCAT('%', @EmployeeCode, '%') AND e.FirstName LIKE CONCAT('%', @FirstName, '%')"
            + " AND e.LastName LIKE CONCAT('%', @LastName, '%') AND IFNULL(e.ClockingNumber, '') LIKE CONCAT('%', @ClockingNumber, '%')"
            + " AND (@BranchIdRef = 0 OR e.BranchIdRef = @BranchIdRef) AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef)"
            + " AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef) AND (@EmployeeStatus = '' OR e.EmployeeStatus = @EmployeeStatus)";

        /// <summary>Active employees of the companies in the user's scope.</summary>
        public DataSet SelectAllActive(decimal userId)
        {
            // Status 'T' is the one TerminateEmployee sets. Employees without a company are listed
            // for every user.
            return GetDataSet("SELECT EmployeeId, CONCAT(FirstName, ' ', LastName) AS EmployeeName FROM Employee WHERE EmployeeStatus <> 'T'"
                + " AND (CompanyIdRef IS NULL OR " + UserScope("CompanyIdRef", "Company") + ") ORDER BY EmployeeName", "@UserIdRef", userId);
        }

        /// <summary>"registered employees,licensed employees", the limit as the licence stores it (encrypted).</summary>
        public string ValidateEmployeeLimit()
        {
            // Gives the count of employees not terminated, a comma, then the stored licence value
            // as it is; with no licence row the result ends at the comma, e.g. "42,".
            return Convert.ToString(Scalar("SELECT CONCAT((SELECT COUNT(*) FROM Employee WHERE EmployeeStatus <> 'T'), ',', IFNULL((SELECT NoOfEmployee FROM LicenseInfo LIMIT 1), ''))"));
        }

        /// <summary>The employee of the code, for the employee information sign-in, with the user linked to it (0 when none).</summary>
        public DataTable SelectForEmployeeLogin(string employeeCode)
        {
            // When several users are linked to the employee, the lowest user id is given. An
            // unknown code gives an empty table.
            return GetTable("SELECT e.EmployeeId, e.Password, e.IsAllowEmployeeInformation, IFNULL((SELECT MIN(u.UserID) FROM Users u WHERE u.EmployeeId = e.EmployeeId), 0) AS UserID"
                + " FROM Employee e WHERE e.EmployeeCode = @EmployeeCode", "@EmployeeCode", employeeCode);
        }

        /// <summary>
        /// The employee's leave periods, newest first, keyed by EmployeeLeaveID and labelled
        /// "dd/mm/yyyy - dd/mm/yyyy" from their start and end dates.
        /// </summary>
        public DataTable SelectLeaveEntitlementPeriodsByEmployeeId(clsEmployeeEAL objEAL)
        {
            return GetTable("SELECT EmployeeLeaveID, CONCAT(DATE_FORMAT(StartDate, '%d/%m/%Y'), ' - ', DATE_FORMAT(EndDate, '%d/%m/%Y')) AS LeaveEntitlementPeriod"
                + " FROM EmployeeLeave WHERE EmployeeIdRef = @EmployeeId ORDER BY StartDate DESC", "@EmployeeId", objEAL.EmployeeId);
        }

        /// <summary>
        /// The employee and, in this order, its leave entitlements, working rules, face scanners
        /// (all active ones, IsChecked where the employee is enrolled) and applied patterns.
        /// </summary>
        public DataSet Select(decimal employeeId)
        {
            // Five statements are read back as tables 0 to 4. CurrentRowId numbers the working
            // rules oldest first while they are listed newest first, so with three rules the top
            // row has CurrentRowId 3. The device list joins every active configuration whose
            // ClockingDeviceIDref is 2 with the employee's enrolment, giving id 0 where there is
            // none. Entitlement days are cast to text.
            DataSet ds = GetDataSet("SELECT * FROM Employee WHERE EmployeeId = @Id;"
                + " SELECT EmployeeLeaveID, EmployeeIdRef AS EmployeeIDref, StartDate, EndDate, CAST(HolidayEntitlementInDays AS CHAR) AS HolidayEntitlementInDays,"
                + " CAST(SickDaysInDays AS CHAR) AS SickDaysInDays, HolidayEntitlementInHours, SickDaysInHours, '' AS HolidayLeaveLeft, '' AS SickLeaveLeft"
                + " FROM EmployeeLeave WHERE EmployeeIdRef = @Id ORDER BY StartDate DESC;"
                + " SELECT ROW_NUMBER() OVER (ORDER BY e.EffectiveStartDate) AS CurrentRowId, e.EmployeeWorkingRuleID, e.EmployeeIdRef AS EmployeeIDref, e.WorkingRuleIDref,"
                + " w.WorkingRuleName, e.EffectiveStartDate, e.EffectiveEndDate FROM EmployeeWorkingRule e JOIN WorkingRule w ON w.WorkingRuleID = e.WorkingRuleIDref"
                + " WHERE e.EmployeeIdRef = @Id ORDER BY e.EffectiveStartDate DESC;"
                + " SELECT IFNULL(e.EmployeeDeviceConfigurationID, 0) AS EmployeeDeviceConfigurationID, @Id AS EmployeeIDref, c.ClockingDeviceConfigurationID AS ClockingDeviceConfigurationIDRef,"
                + " c.TerminalName, e.CreatedBy, e.CreatedDate, e.ModifiedBy, e.ModifiedDate FROM ClockingDeviceConfiguration c"
                + " LEFT JOIN EmployeeDeviceConfiguration e ON e.ClockingDeviceConfigurationIDRef = c.ClockingDeviceConfigurationID AND e.EmployeeIDref = @Id"
                + " WHERE c.ClockingDeviceIDref = 2 AND c.IsActive = 1 ORDER BY c.TerminalName;"
                + " SELECT a.AppliedPatternID, a.SchedulePatternID, a.EmployeeIDref, p.PatternName, a.PatternStartDate, a.PatternEndDate"
                + " FROM AppliedPattern a JOIN SchedulePattern p ON p.SchedulePatternID = a.SchedulePatternID WHERE a.EmployeeIDref = @Id ORDER BY a.PatternStartDate DESC", "@Id", employeeId);
            // IsChecked is derived, not stored: an id above 0 means an enrolment row exists.
            // SaveDetails later writes back only the checked rows.
            DataTable devices = ds.Tables[3];
            devices.Columns.Add("IsChecked", typeof(bool));
            foreach (DataRow row in devices.Rows)
            {
                row["IsChecked"] = Convert.ToDecimal(row["EmployeeDeviceConfigurationID"]) > 0;
            }
            return ds;
        }

        /// <summary>Adds an employee with its details: its id, 0 for a taken employee code, -1 for a taken clocking number, -2 at the employee limit.</summary>
        public decimal Insert(clsEmployeeEAL objEAL)
        {
            // The limit is checked first, against employees not terminated. For example, with a
            // limit of 50 and 50 current employees the result is -2 before the code or clocking
            // number is looked at.
            if (Convert.ToInt64(Scalar("SELECT COUNT(*) FROM Employee WHERE EmployeeStatus <> 'T'")) >= objEAL.NoOfEmployeeLimit)
            {
                return -2;
            }
            // CreatedBy and CreatedDate are set only here; Update sets the Modified columns
            // instead.
            return Save(objEAL, "INSERT INTO Employee SET " + EmployeeColumns + ", CreatedBy = @CreatedBy, CreatedDate = @CreatedDate");
        }

        /// <summary>Saves an employee with its details; the return values are those of Insert.</summary>
        public decimal Update(clsEmployeeEAL objEAL)
        {
            // No employee limit is checked here, only the code and clocking number checks in Save.
            // The id must be above 0 for Save to take the update path.
            return Save(objEAL, "UPDATE Employee SET " + EmployeeColumns + ", ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE EmployeeId = @EmployeeId");
        }

        /// <summary>
        /// Column list shared by the insert and the update, so every parameter named here must be
        /// in the array Save builds. NULLIF stores a company, branch, department, designation or
        /// grade id of 0 as NULL.
        /// </summary>
        private const string EmployeeColumns = "EmployeeCode = @EmployeeCode, Title = @Title, FirstName = @FirstName, MiddleNameInitial = @MiddleNameInitial, LastName = @LastName,"
            + " ClockingNumber = @ClockingNumber, CompanyIdRef = NULLIF(@CompanyIdRef, 0), BranchIdRef = NULLIF(@BranchIdRef, 0), DepartmentIdRef = NULLIF(@DepartmentIdRef, 0),"
            + " DesignationIdRef = NULLIF(@DesignationIdRef, 0), GradeIdRef = NULLIF(@GradeIdRef, 0), BirthDate = @BirthDate, StartDate = @StartDate, Gender = @Gender,"
            + " MaritalStatus = @MaritalStatus, Children = @Children, Religion = @Religion, PayrollNumber = @PayrollNumber, Nationality = @Nationality, Email = @Email,"
            + " Mobile = @Mobile, UserName = @UserName, Password = @Password, IsAllowEmployeeClocking = @IsAllowEmployeeClocking,"
            + " IsAllowEmployeeInformation = @IsAllowEmployeeInformation, Address = @Address, PostalCode = @PostalCode, Telephone1 = @Telephone1, Telephone2 = @Telephone2,"
            + " EmploymentType = @EmploymentType, NextOfKin_FirstName = @NextOfKin_FirstName, NextOfKin_LastName = @NextOfKin_LastName,"
            + " NextOfKin_Telephone = @NextOfKin_Telephone, NextOfKin_Address = @NextOfKin_Address, NextOfKin_Mobile = @NextOfKin_Mobile,"
            + " NextOfKin_PostCode = @NextOfKin_PostCode, NextOfKin_FirstName2 = @NextOfKin_FirstName2, NextOfKin_LastName2 = @NextOfKin_LastName2,"
            + " NextOfKin_Telephone2 = @NextOfKin_Telephone2, NextOfKin_Address2 = @NextOfKin_Address2, NextOfKin_Mobile2 = @NextOfKin_Mobile2,"
            + " NextOfKin_PostCode2 = @NextOfKin_PostCode2, ResignedDate = @ResignedDate, ReasonForResignation = @ReasonForResignation,"
            + " SignedContract = @SignedContract, WorkingTimeDirectiveWaiver = @WorkingTimeDirectiveWaiver, EmployeeStatus = @EmployeeStatus";

        /// <summary>
        /// DateTime.MinValue, the value of an unset date, becomes null so that no date is written
        /// in its place.
        /// </summary>
        private static object DateOrNull(DateTime date)
        {
            return date == DateTime.MinValue ? (object)null : date;
        }

        /// <summary>
        /// Returns 0 when another employee has the code and -1 when another has the clocking
        /// number, checked in that order. Excluding EmployeeId lets an employee keep its own values
        /// on update, while a new employee with id 0 is compared with everyone. An empty clocking
        /// number is not checked, so any number of employees can have none.
        /// </summary>
        private decimal Save(clsEmployeeEAL e, string sql)
        {
            if (Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Employee WHERE EmployeeCode = @Code AND EmployeeId <> @Id", "@Code", e.EmployeeCode, "@Id", e.EmployeeId)) > 0)
            {
                return 0;
            }
            if (!string.IsNullOrEmpty(e.ClockingNumber) && Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Employee WHERE ClockingNumber = @Number AND EmployeeId <> @Id", "@Number", e.ClockingNumber, "@Id", e.EmployeeId)) > 0)
            {
                return -1;
            }
            // Name-value pairs for every parameter of EmployeeColumns plus both audit pairs, so
            // one array serves both statements. Unset dates pass through DateOrNull, and an empty
            // status is saved as "C".
            object[] parameters = {
                "@EmployeeId", e.EmployeeId, "@EmployeeCode", e.EmployeeCode, "@Title", e.Title, "@FirstName", e.FirstName, "@MiddleNameInitial", e.MiddleNameInitial,
                "@LastName", e.LastName, "@ClockingNumber", e.ClockingNumber, "@CompanyIdRef", e.CompanyIdRef, "@BranchIdRef", e.BranchIdRef,
                "@DepartmentIdRef", e.DepartmentIdRef, "@DesignationIdRef", e.DesignationIdRef, "@GradeIdRef", e.GradeIdRef, "@BirthDate", DateOrNull(e.BirthDate),
                "@StartDate", DateOrNull(e.StartDate), "@Gender", e.Gender, "@MaritalStatus", e.MaritalStatus, "@Children", e.Children, "@Religion", e.Religion,
                "@PayrollNumber", e.PayrollNumber, "@Nationality", e.Nationality, "@Email", e.Email, "@Mobile", e.Mobile, "@UserName", e.UserName, "@Password", e.Password,
                "@IsAllowEmployeeClocking", e.IsAllowEmployeeClocking, "@IsAllowEmployeeInformation", e.IsAllowEmployeeInformation, "@Address", e.Address,
                "@PostalCode", e.PostalCode, "@Telephone1", e.Telephone1, "@Telephone2", e.Telephone2, "@EmploymentType", e.EmploymentType,
                "@NextOfKin_FirstName", e.NextOfKin_FirstName, "@NextOfKin_LastName", e.NextOfKin_LastName, "@NextOfKin_Telephone", e.NextOfKin_Telephone,
                "@NextOfKin_Address", e.NextOfKin_Address, "@NextOfKin_Mobile", e.NextOfKin_Mobile, "@NextOfKin_PostCode", e.NextOfKin_PostCode,
                "@NextOfKin_FirstName2", e.NextOfKin_FirstName2, "@NextOfKin_LastName2", e.NextOfKin_LastName2, "@NextOfKin_Telephone2", e.NextOfKin_Telephone2,
                "@NextOfKin_Address2", e.NextOfKin_Address2, "@NextOfKin_Mobile2", e.NextOfKin_Mobile2, "@NextOfKin_PostCode2", e.NextOfKin_PostCode2,
                "@ResignedDate", DateOrNull(e.ResignedDate), "@ReasonForResignation", e.ReasonForResignation, "@SignedContract", e.SignedContract,
                "@WorkingTimeDirectiveWaiver", e.WorkingTimeDirectiveWaiver, "@EmployeeStatus", string.IsNullOrEmpty(e.EmployeeStatus) ? "C" : e.EmployeeStatus,
                "@CreatedBy", e.CreatedBy, "@CreatedDate", e.CreatedDate, "@ModifiedBy", e.ModifiedBy, "@ModifiedDate", e.ModifiedDate };
            // An id above 0 takes the update path, otherwise a new row is inserted; detail rows
            // are written only when the returned id is above 0.
            decimal id = e.EmployeeId > 0 ? UpdateRow(e.EmployeeId, sql, parameters) : InsertRow(sql, parameters);
            if (id > 0)
            {
                SaveDetails(id, e);
            }
            return id;
        }

        /// <summary>Replaces the employee's leave entitlements, working rules and face scanners by those of the screen, keeping the ids of rows that had one.</summary>
        private void SaveDetails(decimal id, clsEmployeeEAL e)
        {
            // All three detail sets are deleted first and rebuilt from the screen's tables. A null
            // table yields no rows, so that set is left empty: saving with
            // dtLeaveEntitlementDetails null removes all the employee's leave entitlements.
            Execute("DELETE FROM EmployeeLeave WHERE EmployeeIdRef = @Id; DELETE FROM EmployeeWorkingRule WHERE EmployeeIdRef = @Id; DELETE FROM EmployeeDeviceConfiguration WHERE EmployeeIDref = @Id", "@Id", id);
            foreach (DataRow row in Rows(e.dtLeaveEntitlementDetails))
            {
                // An id of 0 and an empty days value are passed as NULL through NULLIF; hours are
                // written as given.
                Execute("INSERT INTO EmployeeLeave (EmployeeLeaveID, EmployeeIdRef, StartDate, EndDate, HolidayEntitlementInDays, SickDaysInDays, HolidayEntitlementInHours, SickDaysInHours)"
                    + " VALUES (NULLIF(@RowId, 0), @Id, @StartDate, @EndDate, NULLIF(@HolidayDays, ''), NULLIF(@SickDays, ''), @HolidayHours, @SickHours)",
                    "@RowId", row["EmployeeLeaveID"], "@Id", id, "@StartDate", row["StartDate"], "@EndDate", row["EndDate"], "@HolidayDays", row["HolidayEntitlementInDays"],
                    "@SickDays", row["SickDaysInDays"], "@HolidayHours", row["HolidayEntitlementInHours"], "@SickHours", row["SickDaysInHours"]);
            }
            foreach (DataRow row in Rows(e.dtWorkingRuleDetails))
            {
                Execute("INSERT INTO EmployeeWorkingRule (EmployeeWorkingRuleID, EmployeeIdRef, WorkingRuleIDref, EffectiveStartDate, EffectiveEndDate)"
                    + " VALUES (NULLIF(@RowId, 0), @Id, @WorkingRuleId, @StartDate, @EndDate)",
                    "@RowId", row["EmployeeWorkingRuleID"], "@Id", id, "@WorkingRuleId", row["WorkingRuleIDref"], "@StartDate", row["EffectiveStartDate"], "@EndDate", row["EffectiveEndDate"]);
            }
            foreach (DataRow row in Rows(e.dtEmployeeDeviceConfig))
            {
                // Only checked scanners are added back; an unchecked one stays deleted, which is
                // how an enrolment is removed. Audit values come from the device row.
                if (Convert.ToBoolean(row["IsChecked"]))
                {
                    Execute("INSERT INTO EmployeeDeviceConfiguration (EmployeeIDref, ClockingDeviceConfigurationIDRef, CreatedBy, CreatedDate, ModifiedBy, ModifiedDate)"
                        + " VALUES (@Id, @DeviceId, @CreatedBy, @CreatedDate, @ModifiedBy, @ModifiedDate)", "@Id", id, "@DeviceId", row["ClockingDeviceConfigurationIDRef"],
                        "@CreatedBy", row["CreatedBy"], "@CreatedDate", row["CreatedDate"], "@ModifiedBy", row["ModifiedBy"], "@ModifiedDate", row["ModifiedDate"]);
                }
            }
        }

        private static DataRowCollection Rows(DataTable dt)
        {
            // Lets the loops above run over a table that may be null.
            return (dt ?? new DataTable()).Rows;
        }

        /// <summary>The first working rule, which a new employee gets when none is chosen.</summary>
        public DataTable SelectDefaultWorkingRule()
        {
            // Gives an empty table when no working rule exists.
            return GetTable("SELECT WorkingRuleID, WorkingRuleName FROM WorkingRule ORDER BY WorkingRuleID LIMIT 1");
        }

        /// <summary>The absence an employee booked between two dates, by the entitlement it reduces (1 holidays, 2 sick days).</summary>
        public DataSet EmployeeLeaveSelectByEmployeeIDAndDateRange(decimal employeeId, DateTime startDate, DateTime endDate)
        {
            // Both dates are inclusive and compared by date only. The result has one row per
            // Reduce_E_H_S_DayUnit value found, and none when nothing is booked.
            return GetDataSet("SELECT c.Reduce_E_H_S_DayUnit, SUM(b.LeaveMinutes) AS LeaveMinutes, SUM(b.LeaveDays) AS leaveDays FROM AbsenceBooking b"
                + " JOIN AbsenceCode c ON c.AbsenceCodeID = b.AbsenceCodeIDref WHERE b.EmployeeIdRef = @Id AND b.AbsenceDate BETWEEN @StartDate AND @EndDate"
                + " GROUP BY c.Reduce_E_H_S_DayUnit", "@Id", employeeId, "@StartDate", startDate.Date, "@EndDate", endDate.Date);
        }

        /// <summary>
        /// Current employees in the user's company scope for the absence wizard's list: the one whose
        /// id is set (-1 matches none), or those found by code, department or company.
        /// </summary>
        public DataTable SelectCustomRecords(clsEmployeeEAL objEAL, decimal userId)
        {
            // EmployeeFilter's status filter still applies on top of excluding 'T'. The parameters
            // start from FilterParameters, and the initializer appends the id pair, keeping
            // name-value order.
            return GetTable("SELECT e.EmployeeId, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, c.CompanyName, d.DepartmentName FROM Employee e"
                + " LEFT JOIN Company c ON c.CompanyID = e.CompanyIdRef LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef"
                + " WHERE e.EmployeeStatus <> 'T' AND (@EmployeeId = 0 OR e.EmployeeId = @EmployeeId) AND " + EmployeeFilter
                + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ") ORDER BY e.EmployeeCode",
                new List<object>(FilterParameters(objEAL, userId)) { "@EmployeeId", objEAL.EmployeeId }.ToArray());
        }

        /// <summary>
        /// The shift wizard's employees: current ones in the user's scope working on the day under the
        /// rule (any rule when 0), the one whose id is set (-1 none) or those found by code,
        /// department or company, with the rule they work under that day.
        /// </summary>
        public DataTable SelectCustomRecordsByWorkingRuleAndDate(clsEmployeeEAL objEAL, decimal userId)
        {
            // An employee is joined to every rule assignment covering the shift date, with an open
            // end counting as 9999-12-31. Two overlapping assignments would list the employee
            // twice, once per rule.
            return GetTable("SELECT e.EmployeeId, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, w.WorkingRuleName, r.WorkingRuleIDref, c.CompanyName, d.DepartmentName"
                + " FROM Employee e JOIN EmployeeWorkingRule r ON r.EmployeeIdRef = e.EmployeeId AND @ShiftDate BETWEEN r.EffectiveStartDate AND IFNULL(r.EffectiveEndDate, '9999-12-31')"
                + " JOIN WorkingRule w ON w.WorkingRuleID = r.WorkingRuleIDref LEFT JOIN Company c ON c.CompanyID = e.CompanyIdRef LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef"
                + " WHERE e.EmployeeStatus <> 'T' AND (@WorkingRuleIDref = 0 OR r.WorkingRuleIDref = @WorkingRuleIDref) AND (@EmployeeId = 0 OR e.EmployeeId = @EmployeeId) AND " + EmployeeFilter
                + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ") ORDER BY e.EmployeeCode",
                new List<object>(FilterParameters(objEAL, userId)) { "@EmployeeId", objEAL.EmployeeId, "@WorkingRuleIDref", objEAL.WorkingRuleIDref, "@ShiftDate", objEAL.ShiftDate.Date }.ToArray());
        }

        public DataTable SelectById(decimal employeeId, decimal userId)
        {
            // Every other filter of the new object is empty or 0 and so matches all. An id of 0
            // therefore lists every current employee in scope, and a terminated employee gives no
            // row.
            return SelectCustomRecords(new clsEmployeeEAL { EmployeeId = employeeId }, userId);
        }

        /// <summary>
        /// For each employee of the list, the holiday entitlement of its leave period that holds the
        /// start date, the holiday absence booked in that period and what is left (minutes when the
        /// settings show hours, else days), and the days of the booking asked for.
        /// </summary>
        public DataTable SelectLeaveTotalByEmployeeIdList(string employeeIdList, DateTime startDate, DateTime endDate, string bookingHours)
        {
            // InList adds the list's values to this same list after @StartDate, so the whole list
            // goes to the query.
            List<object> parameters = new List<object> { "@StartDate", startDate.Date };
            // The leave period used is the one holding the start date. Absence counts only
            // bookings whose code has Reduce_E_H_S_DayUnit 1 and that fall within that period.
            // Without such a period the entitlement is NULL and both sums come to 0.
            DataTable dt = GetTable("SELECT e.EmployeeId, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, l.HolidayEntitlementInDays, l.HolidayEntitlementInHours,"
                + " (SELECT IFNULL(SUM(b.LeaveMinutes), 0) FROM AbsenceBooking b JOIN AbsenceCode c ON c.AbsenceCodeID = b.AbsenceCodeIDref WHERE b.EmployeeIdRef = e.EmployeeId"
                + " AND c.Reduce_E_H_S_DayUnit = 1 AND b.AbsenceDate BETWEEN l.StartDate AND l.EndDate) AS AbsenceMinutes,"
                + " (SELECT IFNULL(SUM(b.LeaveDays), 0) FROM AbsenceBooking b JOIN AbsenceCode c ON c.AbsenceCodeID = b.AbsenceCodeIDref WHERE b.EmployeeIdRef = e.EmployeeId"
                + " AND c.Reduce_E_H_S_DayUnit = 1 AND b.AbsenceDate BETWEEN l.StartDate AND l.EndDate) AS AbsenceDays"
                + " FROM Employee e LEFT JOIN EmployeeLeave l ON l.EmployeeIdRef = e.EmployeeId AND @StartDate BETWEEN l.StartDate AND l.EndDate"
                + " WHERE e.EmployeeId IN " + InList(employeeIdList, "Id", parameters) + " ORDER BY e.EmployeeCode", parameters.ToArray());
            // The session's display unit decides whether entitlement, absence and remaining are in
            // minutes or days.
            bool inHours = SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes;
            DataTable dtTotals = new DataTable();
            dtTotals.Columns.Add("EmployeeId", typeof(decimal));
            dtTotals.Columns.Add("EmployeeCode", typeof(string));
            dtTotals.Columns.Add("EmployeeName", typeof(string));
            dtTotals.Columns.Add("HolidayEntitlement", typeof(decimal));
            dtTotals.Columns.Add("TotalAbsence", typeof(decimal));
            dtTotals.Columns.Add("TotalRemaining", typeof(decimal));
            dtTotals.Columns.Add("CurrentBookingDays", typeof(int));
            dtTotals.Columns.Add("CurrentBookingHours", typeof(string));
            foreach (DataRow dr in dt.Rows)
            {
                string[] hours = Convert.ToString(dr["HolidayEntitlementInHours"]).Split(':');
                int part;
                // Hours are stored as "h:mm" text and turned into minutes: "37:30" gives 37*60+30
                // = 2250, "40" gives 2400, and empty or unreadable parts count as 0. In days mode
                // a NULL entitlement counts as 0.
                decimal entitlement = inHours ? (int.TryParse(hours[0], out part) ? part * 60 : 0) + (hours.Length > 1 && int.TryParse(hours[1], out part) ? part : 0)
                    : (dr["HolidayEntitlementInDays"] == DBNull.Value ? 0 : Convert.ToDecimal(dr["HolidayEntitlementInDays"]));
                decimal absence = Convert.ToDecimal(inHours ? dr["AbsenceMinutes"] : dr["AbsenceDays"]);
                // Remaining is entitlement minus absence, e.g. 2250 - 450 = 1800 minutes, and it
                // can go below 0. Booking days count both ends, so the 3rd to the 5th gives 3.
                // bookingHours is copied into every row unchanged.
                dtTotals.Rows.Add(dr["EmployeeId"], dr["EmployeeCode"], dr["EmployeeName"], entitlement, absence, entitlement - absence, (endDate.Date - startDate.Date).Days + 1, bookingHours);
            }
            return dtTotals;
        }

        /// <summary>
        /// The holiday planner: one page of the current employees of the company, department and
        /// payroll calendar (0 for all) in the order asked for, their count, and their bookings of the
        /// codes listed within the dates, by month and day, in the code's colour.
        /// </summary>
        public DataSet SelectHolidayPlanningDetails(clsEmployeeEAL objEAL, decimal userId)
        {
            List<object> parameters = new List<object> { "@CompanyIdRef", objEAL.CompanyIdRef, "@DepartmentIdRef", objEAL.DepartmentIdRef, "@PayrollCalendarIdref", objEAL.PayrollCalendarIdref,
                "@UserIdRef", userId, "@FromDate", objEAL.FromDate.Date, "@ToDate", objEAL.ToDate.Date };
            // A company, department or payroll calendar of 0 means any.
            string employees = "FROM Employee e WHERE e.EmployeeStatus <> 'T' AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef) AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef)"
                + " AND (@PayrollCalendarIdref = 0 OR e.PayrollCalendarIdref = @PayrollCalendarIdref) AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")";
            // Only the three named columns are accepted as the sort; anything else, null included,
            // sorts by name, so ORDER BY always gets a known column.
            string sort = Array.IndexOf(new[] { "EmployeeName", "ClockingNumber", "EmployeeCode" }, objEAL.SortExpression) >= 0 ? objEAL.SortExpression : "EmployeeName";
            // PageIndex 2 with PageRecord 25 gives LIMIT 25, 25; PageIndex 0 or 1 starts at 0.
            string page = "SELECT e.EmployeeId, e.EmployeeCode, e.ClockingNumber, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName " + employees
                + " ORDER BY " + sort + " LIMIT " + Math.Max(objEAL.PageIndex - 1, 0) * objEAL.PageRecord + ", " + objEAL.PageRecord;
            // The page query is reused as a derived table, so only bookings of the employees on
            // this page are returned, and it shares the same parameters. Month and day are given
            // without the year. InList adds the absence code parameters to the list before it
            // becomes an array.
            return GetDataSet(page + "; SELECT COUNT(*) " + employees + ";"
                + " SELECT b.AbsenceBookingHeaderIDref AS AbsenceBookingID, b.EmployeeIdRef AS EmployeeIdref, MONTH(b.AbsenceDate) AS AbsenceMonth, DAY(b.AbsenceDate) AS AbsenceDay, c.DisplayColor"
                + " FROM AbsenceBooking b JOIN AbsenceCode c ON c.AbsenceCodeID = b.AbsenceCodeIDref JOIN (" + page + ") p ON p.EmployeeId = b.EmployeeIdRef"
                + " WHERE b.AbsenceDate BETWEEN @FromDate AND @ToDate AND b.AbsenceCodeIDref IN " + InList(objEAL.AbsenceCodeList, "Code", parameters), parameters.ToArray());
        }

        private static object[] FilterParameters(clsEmployeeEAL e, decimal userId)
        {
            // Null text filters become "" so LIKE '%%' matches all; ids and status pass as given,
            // with 0 and "" meaning any in EmployeeFilter.
            return new object[] { "@EmployeeCode", e.EmployeeCode ?? "", "@FirstName", e.FirstName ?? "", "@LastName", e.LastName ?? "", "@ClockingNumber", e.ClockingNumber ?? "",
                "@BranchIdRef", e.BranchIdRef, "@DepartmentIdRef", e.DepartmentIdRef, "@CompanyIdRef", e.CompanyIdRef, "@EmployeeStatus", e.EmployeeStatus ?? "", "@UserIdRef", userId };
        }

        /// <summary>One page of the employees found by the list's search, in the user's company scope.</summary>
        public DataSet SelectCustomPagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsEmployeeEAL objEAL, decimal userId)
        {
            // Unlike the other searches, this one includes terminated employees unless
            // EmployeeStatus asks otherwise. The names after the page size are the columns the
            // page may be sorted by.
            return GetPage("SELECT e.EmployeeId, e.EmployeeCode, e.FirstName, e.LastName, e.ClockingNumber, e.EmployeeStatus, c.CompanyName, b.BranchName, d.DepartmentName,"
                + " g.DesignationName, e.StartDate FROM Employee e LEFT JOIN Company c ON c.CompanyID = e.CompanyIdRef LEFT JOIN Branch b ON b.BranchId = e.BranchIdRef"
                + " LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef LEFT JOIN Designation g ON g.DesignationId = e.DesignationIdRef",
                "WHERE " + EmployeeFilter + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")",
                sortExpression, sortDirection, pageIndex, pageSize,
                new[] { "EmployeeCode", "FirstName", "LastName", "ClockingNumber", "EmployeeStatus", "CompanyName", "BranchName", "DepartmentName", "DesignationName", "StartDate" },
                FilterParameters(objEAL, userId));
        }

        /// <summary>Marks the employee terminated (as of today unless a leaving date is set) and frees its clocking number.</summary>
        public void TerminateEmployee(clsEmployeeEAL objEAL)
        {
            // Clearing the clocking number lets it be given to another employee, since Save only
            // rejects a number another employee holds. An existing ResignedDate is kept; otherwise
            // ModifiedDate is used.
            Execute("UPDATE Employee SET EmployeeStatus = 'T', ClockingNumber = '', ResignedDate = IFNULL(ResignedDate, @ModifiedDate), ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE EmployeeId = @Id",
                "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@Id", objEAL.EmployeeId);
        }

        /// <summary>Deletes the employee with its details; "1", and nothing deleted, while patterns, shifts or absence refer to it.</summary>
        public string DeleteEmployee(clsEmployeeEAL objEAL)
        {
            // The four counts are added, so any single applied pattern, pattern, shift or absence
            // booking blocks the delete.
            if (Convert.ToInt32(Scalar("SELECT (SELECT COUNT(*) FROM AppliedPattern WHERE EmployeeIDref = @Id) + (SELECT COUNT(*) FROM SchedulePattern WHERE EmployeeIDref = @Id)"
                + " + (SELECT COUNT(*) FROM ShiftSchedule WHERE EmployeeIdRef = @Id) + (SELECT COUNT(*) FROM AbsenceBooking WHERE EmployeeIdRef = @Id)", "@Id", objEAL.EmployeeId)) > 0)
            {
                return "1";
            }
            // The detail rows are deleted before the employee row in one batch, and "" tells the
            // caller the delete happened.
            Execute("DELETE FROM EmployeeLeave WHERE EmployeeIdRef = @Id; DELETE FROM EmployeeWorkingRule WHERE EmployeeIdRef = @Id;"
                + " DELETE FROM EmployeeDeviceConfiguration WHERE EmployeeIDref = @Id; DELETE FROM Employee WHERE EmployeeId = @Id", "@Id", objEAL.EmployeeId);
            return string.Empty;
        }

        /// <summary>
        /// The names file of the employees found by the list's search: for each of NoOfTerminals
        /// terminals, one row an employee with a clocking number (terminal, clocking number, name);
        /// then, as a second table, the export folder of the system settings.
        /// </summary>
        public DataSet SelectEmployeeExportData(clsEmployeeEAL objEAL, decimal userId)
        {
            object[] parameters = FilterParameters(objEAL, userId);
            // Two slots are added after the filter values for the terminal count pair.
            Array.Resize(ref parameters, parameters.Length + 2);
            parameters[parameters.Length - 2] = "@NoOfTerminals";
            parameters[parameters.Length - 1] = objEAL.NoOfTerminals;
            // The recursive query counts 1 to NoOfTerminals, and the JOIN without ON pairs each
            // terminal with each employee: 3 terminals and 10 numbered employees give 30 rows,
            // grouped by terminal. With 0 the recursion still yields terminal 1, so @NoOfTerminals
            // > 0 is what makes the result empty. Employees without a clocking number are left
            // out.
            return GetDataSet("WITH RECURSIVE Terminal (TerminalNo) AS (SELECT 1 UNION ALL SELECT TerminalNo + 1 FROM Terminal WHERE TerminalNo < @NoOfTerminals)"
                + " SELECT t.TerminalNo, e.ClockingNumber, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName FROM Terminal t JOIN Employee e"
                + " WHERE @NoOfTerminals > 0 AND IFNULL(e.ClockingNumber, '') <> '' AND " + EmployeeFilter + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")"
                + " ORDER BY t.TerminalNo, e.ClockingNumber; SELECT EmployeeExportFilePath FROM SystemSettings ORDER BY SystemSettingsID LIMIT 1", parameters);
        }

        /// <summary>
        /// Adds the employees of an import file, each with its company, branch and department
        /// (found by name) and working rule (the default one when none is given), within the
        /// employee limit. Returns the rows refused, with the reason in ErrorMessage, and as a
        /// second table the number of employees added.
        /// </summary>
        public DataSet ImportEmployeeListFile(DataTable dtEmployees, string fileName, string userId, long noOfEmployeeLimit)
        {
            // Clone copies the columns only, so refused rows keep the file's layout. The file's
            // table must have an ErrorMessage column for the reason to be stored.
            DataTable dtRefused = dtEmployees.Clone();
            int saved = 0;
            foreach (DataRow row in dtEmployees.Rows)
            {
                string error = "";
                // Each lookup appends to error. A blank cell gives null and no error, so that
                // reference is left empty.
                object companyId = FindId("Company", "CompanyID", "CompanyName", row["Company"], "Company", ref error);
                object branchId = FindId("Branch", "BranchId", "BranchName", row["Branch"], "Branch", ref error);
                object departmentId = FindId("Department", "DepartmentId", "DepartmentName", row["Department"], "Department", ref error);
                // A blank working rule falls back to the lowest-id rule; a given one is looked up
                // by its id, since the search column passed is the id itself.
                object workingRuleId = row["WorkingRuleId"] == DBNull.Value ? SelectDefaultWorkingRule().Rows[0]["WorkingRuleID"]
                    : FindId("WorkingRule", "WorkingRuleID", "WorkingRuleID", row["WorkingRuleId"], "Working rule", ref error);
                if (error == "")
                {
                    // A one-row working rule table for SaveDetails: id 0 so a new row is made,
                    // starting on the given working rule start date or else the employee's start
                    // date, with no end.
                    DataTable dtWorkingRule = new DataTable();
                    dtWorkingRule.Columns.Add("EmployeeWorkingRuleID");
                    dtWorkingRule.Columns.Add("WorkingRuleIDref");
                    dtWorkingRule.Columns.Add("EffectiveStartDate", typeof(DateTime));
                    dtWorkingRule.Columns.Add("EffectiveEndDate", typeof(DateTime));
                    dtWorkingRule.Rows.Add(0, workingRuleId, row["WorkingRuleStartDate"] == DBNull.Value ? row["StartDate"] : row["WorkingRuleStartDate"], DBNull.Value);
                    // Insert checks the limit again for each row, so once the limit is reached
                    // every later row is refused. The user id string must be numeric for
                    // Convert.ToDecimal.
                    decimal id = Insert(new clsEmployeeEAL
                    {
                        EmployeeCode = Convert.ToString(row["EmpNumber"]), ClockingNumber = Convert.ToString(row["CardNumber"]), FirstName = Convert.ToString(row["FirstName"]),
                        LastName = Convert.ToString(row["Surname"]), CompanyIdRef = Convert.ToDecimal(companyId ?? 0m), BranchIdRef = Convert.ToDecimal(branchId ?? 0m),
                        DepartmentIdRef = Convert.ToDecimal(departmentId ?? 0m), StartDate = Convert.ToDateTime(row["StartDate"]), CreatedBy = Convert.ToDecimal(userId),
                        CreatedDate = DateTime.Now, NoOfEmployeeLimit = noOfEmployeeLimit, dtWorkingRuleDetails = dtWorkingRule
                    });
                    // Insert's result codes become messages, and any id above 0 counts as saved.
                    error = id == 0 ? "Employee number already exists." : id == -1 ? "Card number already exists." : id == -2 ? "Employee limit is reached." : "";
                    saved += id > 0 ? 1 : 0;
                }
                if (error != "")
                {
                    DataRow refused = dtRefused.Rows.Add(row.ItemArray);
                    // Lookup errors each start with a comma, so trimming leaves e.g. "Company 'X'
                    // does not exist.,Branch 'Y' does not exist."
                    refused["ErrorMessage"] = error.TrimStart(',');
                }
            }
            DataSet ds = new DataSet();
            ds.Tables.Add(dtRefused);
            // The second table holds one row with one column: the number of employees added.
            ds.Tables.Add().Columns.Add("Saved", typeof(int));
            ds.Tables[1].Rows.Add(saved);
            return ds;
        }

        /// <summary>The id of the row whose column holds the value (null for no value); a missing one adds its reason to error.</summary>
        private object FindId(string table, string idColumn, string column, object value, string label, ref string error)
        {
            // A blank cell is an allowed empty reference, not an error.
            if (value == DBNull.Value)
            {
                return null;
            }
            // Table and column names go into the SQL as the caller gives them; only the value is a
            // parameter. When names repeat, the first matching row's id is used.
            object id = Scalar("SELECT " + idColumn + " FROM " + table + " WHERE " + column + " = @Value LIMIT 1", "@Value", value);
            // A value with no match appends ",<label> '<value>' does not exist." and returns null.
            if (id == null)
            {
                error += "," + label + " '" + value + "' does not exist.";
            }
            return id;
        }
    }
}
