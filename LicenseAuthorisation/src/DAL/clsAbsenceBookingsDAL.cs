using System;
using System.Collections.Generic;
using System.Data;
using EAL;

namespace DAL
{
    /// <summary>
    /// Absence bookings: a header a booked employee and date range, with one AbsenceBooking row a day
    /// (in minutes when booked in hours, in days when booked as full or half days); and the
    /// employees' leave requests, which a booking made from them marks as booked.
    /// </summary>
    public class clsAbsenceBookingsDAL : clsDALBase
    {
        private const string HeaderColumns = "h.EmployeeIdref, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, h.AbsenceCodeIDref, c.AbsenceCode,"
            + " h.AbsenceStartDate, h.AbsenceEndDate, h.BookingOption, h.IsFullDay, h.IsHalfDay, h.BookingInTime, h.Note, h.CreatedDate";

        /// <summary>The booking with the given header id, with its employee's code and its absence code.</summary>
        public DataTable SelectByHeaderId(decimal absenceBookingHeaderId)
        {
            return GetTable("SELECT h.AbsenceBookingHeaderID, " + HeaderColumns + " FROM AbsenceBookingHeader h JOIN Employee e ON e.EmployeeId = h.EmployeeIdref"
                + " JOIN AbsenceCode c ON c.AbsenceCodeID = h.AbsenceCodeIDref WHERE h.AbsenceBookingHeaderID = @Id", "@Id", absenceBookingHeaderId);
        }

        /// <summary>The leave request with the given id, as SelectByHeaderId gives a booking.</summary>
        public DataTable SelectByHeaderId_ForLeaveRequests(decimal absenceBookingHeaderRequestId)
        {
            return GetTable("SELECT h.AbsenceBookingHeaderRequestID, h.Status, " + HeaderColumns + " FROM AbsenceBookingHeaderRequest h JOIN Employee e ON e.EmployeeId = h.EmployeeIdref"
                + " JOIN AbsenceCode c ON c.AbsenceCodeID = h.AbsenceCodeIDref WHERE h.AbsenceBookingHeaderRequestID = @Id", "@Id", absenceBookingHeaderRequestId);
        }

        /// <summary>The leave requests not yet booked or unbooked, of the employees in the user's company scope.</summary>
        public DataTable SelectPendingLeaveRequests(decimal userId)
        {
            return GetTable("SELECT h.AbsenceBookingHeaderRequestID, " + HeaderColumns + " FROM AbsenceBookingHeaderRequest h JOIN Employee e ON e.EmployeeId = h.EmployeeIdref"
                + " JOIN AbsenceCode c ON c.AbsenceCodeID = h.AbsenceCodeIDref WHERE h.Status = 1 AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")"
                + " ORDER BY h.AbsenceStartDate", "@UserIdRef", userId);
        }

        private static object[] HeaderParameters(clsAbsenceBookingsEAL b, object employeeId)
        {
            return new object[] { "@EmployeeIdref", employeeId, "@AbsenceCodeIDref", b.AbsenceCodeIDref, "@AbsenceStartDate", b.FromDate.Date, "@AbsenceEndDate", b.ToDate.Date,
                "@BookingOption", b.BookingOption, "@IsFullDay", b.IsFullDay, "@IsHalfDay", b.IsHalfDay, "@BookingInTime", b.BookingInTime, "@Note", b.Note,
                "@RequestId", b.AbsenceBookingHeaderRequestID > 0 ? (object)b.AbsenceBookingHeaderRequestID : null, "@CreatedBy", b.CreatedBy, "@CreatedDate", b.CreatedDate };
        }

        /// <summary>
        /// Books the absence for each employee of the table: from the first day on, the days not
        /// booked for the employee already, as many as its CurrentBookingDays (all when 0). Editing a
        /// booking (header id set) books it again; a booking made from a leave request marks it booked.
        /// </summary>
        public void Booking(clsAbsenceBookingsEAL objEAL, DataTable dtEmployees)
        {
            if (objEAL.AbsenceBookingHeaderID > 0)
            {
                Execute("DELETE FROM AbsenceBookingHeader WHERE AbsenceBookingHeaderID = @Id", "@Id", objEAL.AbsenceBookingHeaderID);
            }
            int minutes = 0;
            if (objEAL.BookingOption != 1)
            {
                TimeSpan time;
                minutes = TimeSpan.TryParse(objEAL.BookingInTime, out time) ? (int)time.TotalMinutes : 0;
            }
            decimal days = objEAL.BookingOption == 1 ? (objEAL.IsHalfDay == true ? 0.5m : 1m) : 0m;
            foreach (DataRow drEmployee in dtEmployees.Rows)
            {
                decimal headerId = InsertRow("INSERT INTO AbsenceBookingHeader (EmployeeIdref, AbsenceCodeIDref, AbsenceStartDate, AbsenceEndDate, BookingOption, IsFullDay, IsHalfDay,"
                    + " BookingInTime, Note, AbsenceBookingHeaderRequestID, CreatedBy, CreatedDate) VALUES (@EmployeeIdref, @AbsenceCodeIDref, @AbsenceStartDate, @AbsenceEndDate,"
                    + " @BookingOption, @IsFullDay, @IsHalfDay, @BookingInTime, @Note, @RequestId, @CreatedBy, @CreatedDate)", HeaderParameters(objEAL, drEmployee["EmployeeId"]));
                int limit = Convert.ToInt32(drEmployee["CurrentBookingDays"] == DBNull.Value ? 0 : drEmployee["CurrentBookingDays"]), booked = 0;
                for (DateTime day = objEAL.FromDate.Date; day <= objEAL.ToDate.Date && (limit <= 0 || booked < limit); day = day.AddDays(1))
                {
                    booked += Execute("INSERT INTO AbsenceBooking (AbsenceBookingHeaderIDref, EmployeeIdRef, AbsenceCodeIDref, AbsenceDate, LeaveMinutes, LeaveDays)"
                        + " SELECT @HeaderId, @EmployeeId, @AbsenceCodeIDref, @Day, @Minutes, @Days FROM DUAL WHERE NOT EXISTS"
                        + " (SELECT 1 FROM AbsenceBooking WHERE EmployeeIdRef = @EmployeeId AND AbsenceDate = @Day)",
                        "@HeaderId", headerId, "@EmployeeId", drEmployee["EmployeeId"], "@AbsenceCodeIDref", objEAL.AbsenceCodeIDref, "@Day", day, "@Minutes", minutes, "@Days", days);
                }
                if (booked == 0)
                {
                    Execute("DELETE FROM AbsenceBookingHeader WHERE AbsenceBookingHeaderID = @Id", "@Id", headerId);
                }
            }
            SetRequestStatus(objEAL, (int)clsEnum.Status.Approved);
        }

        /// <summary>
        /// Unbooks the booking whose header id is set, or else the employees' days of the absence code
        /// within the dates (bookings left without days go); a leave request given is marked unbooked.
        /// </summary>
        public void UnBooking(clsAbsenceBookingsEAL objEAL, DataTable dtEmployees)
        {
            if (objEAL.AbsenceBookingHeaderID > 0)
            {
                Execute("DELETE FROM AbsenceBookingHeader WHERE AbsenceBookingHeaderID = @Id", "@Id", objEAL.AbsenceBookingHeaderID);
            }
            else
            {
                foreach (DataRow drEmployee in dtEmployees.Rows)
                {
                    Execute("DELETE FROM AbsenceBooking WHERE EmployeeIdRef = @EmployeeId AND AbsenceCodeIDref = @AbsenceCodeIDref AND AbsenceDate BETWEEN @FromDate AND @ToDate;"
                        + " DELETE FROM AbsenceBookingHeader WHERE EmployeeIdref = @EmployeeId AND NOT EXISTS (SELECT 1 FROM AbsenceBooking b WHERE b.AbsenceBookingHeaderIDref = AbsenceBookingHeaderID)",
                        "@EmployeeId", drEmployee["EmployeeId"], "@AbsenceCodeIDref", objEAL.AbsenceCodeIDref, "@FromDate", objEAL.FromDate.Date, "@ToDate", objEAL.ToDate.Date);
                }
            }
            SetRequestStatus(objEAL, (int)clsEnum.Status.Rejected);
        }

        private void SetRequestStatus(clsAbsenceBookingsEAL objEAL, int status)
        {
            if (objEAL.AbsenceBookingHeaderRequestID > 0)
            {
                Execute("UPDATE AbsenceBookingHeaderRequest SET Status = @Status WHERE AbsenceBookingHeaderRequestID = @Id", "@Status", status, "@Id", objEAL.AbsenceBookingHeaderRequestID);
            }
        }

        /// <summary>Stores an employee's leave request (the employee portal's booking) for each employee of the table, or saves the pending one whose request id is set.</summary>
        public void BookingForLeaveRequest(clsAbsenceBookingsEAL objEAL, DataTable dtEmployees)
        {
            foreach (DataRow drEmployee in dtEmployees.Rows)
            {
                object[] parameters = HeaderParameters(objEAL, drEmployee["EmployeeId"]);
                if (objEAL.AbsenceBookingHeaderRequestID > 0)
                {
                    Array.Resize(ref parameters, parameters.Length + 2);
                    parameters[parameters.Length - 2] = "@Id";
                    parameters[parameters.Length - 1] = objEAL.AbsenceBookingHeaderRequestID;
                    Execute("UPDATE AbsenceBookingHeaderRequest SET AbsenceCodeIDref = @AbsenceCodeIDref, AbsenceStartDate = @AbsenceStartDate, AbsenceEndDate = @AbsenceEndDate,"
                        + " BookingOption = @BookingOption, IsFullDay = @IsFullDay, IsHalfDay = @IsHalfDay, BookingInTime = @BookingInTime, Note = @Note"
                        + " WHERE AbsenceBookingHeaderRequestID = @Id AND EmployeeIdref = @EmployeeIdref AND Status = 1", parameters);
                }
                else
                {
                    Execute("INSERT INTO AbsenceBookingHeaderRequest (EmployeeIdref, AbsenceCodeIDref, AbsenceStartDate, AbsenceEndDate, BookingOption, IsFullDay, IsHalfDay, BookingInTime, Note,"
                        + " CreatedBy, CreatedDate) VALUES (@EmployeeIdref, @AbsenceCodeIDref, @AbsenceStartDate, @AbsenceEndDate, @BookingOption, @IsFullDay, @IsHalfDay, @BookingInTime, @Note,"
                        + " @CreatedBy, @CreatedDate)", parameters);
                }
            }
        }

        /// <summary>
        /// One page of the bookings made within the dates (open when not given), searched by company,
        /// department, employee code or name and absence codes, with what each booked and the
        /// entitlement it reduces; the count of all as a second table.
        /// </summary>
        public DataSet SelectBookedAbsenceDetails(clsAbsenceBookingsEAL objEAL, decimal userId)
        {
            List<object> parameters = new List<object> { "@FromDate", objEAL.FromDate == DateTime.MinValue ? new DateTime(1900, 1, 1) : objEAL.FromDate.Date,
                "@ToDate", objEAL.ToDate == DateTime.MinValue ? new DateTime(9999, 12, 31) : objEAL.ToDate.Date, "@CompanyIdRef", objEAL.CompanyIdRef,
                "@DepartmentIdRef", objEAL.DepartmentIdRef, "@Search", objEAL.EmployeeSearchString ?? "", "@UserIdRef", userId, "@Unit", SessionUtility.Holiday_SickDay_DisplayUnit };
            string codes = InList(objEAL.AbsenceCodeList, "Code", parameters);
            return GetPage("SELECT * FROM (SELECT h.AbsenceBookingHeaderID, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, d.DepartmentName, c.AbsenceCode,"
                + " h.AbsenceStartDate, h.AbsenceEndDate, @Unit AS Holiday_SickDay_DisplayUnit, CONCAT(LPAD(FLOOR(t.Minutes / 60), 2, '0'), ':', LPAD(t.Minutes % 60, 2, '0')) AS BookedHours,"
                + " t.Days AS BookedDays, CASE c.Reduce_E_H_S_DayUnit WHEN 1 THEN l.HolidayEntitlementInHours WHEN 2 THEN l.SickDaysInHours END AS EntitlementHours,"
                + " CASE c.Reduce_E_H_S_DayUnit WHEN 1 THEN l.HolidayEntitlementInDays WHEN 2 THEN l.SickDaysInDays END AS EntitlementDays, h.Note, h.CreatedDate"
                + " FROM AbsenceBookingHeader h JOIN Employee e ON e.EmployeeId = h.EmployeeIdref JOIN AbsenceCode c ON c.AbsenceCodeID = h.AbsenceCodeIDref"
                + " LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef"
                + " JOIN (SELECT AbsenceBookingHeaderIDref, SUM(LeaveMinutes) AS Minutes, SUM(LeaveDays) AS Days FROM AbsenceBooking GROUP BY AbsenceBookingHeaderIDref) t ON t.AbsenceBookingHeaderIDref = h.AbsenceBookingHeaderID"
                + " LEFT JOIN EmployeeLeave l ON l.EmployeeIdRef = h.EmployeeIdref AND h.AbsenceStartDate BETWEEN l.StartDate AND l.EndDate"
                + " WHERE h.AbsenceEndDate >= @FromDate AND h.AbsenceStartDate <= @ToDate AND (@CompanyIdRef = 0 OR e.CompanyIdRef = @CompanyIdRef)"
                + " AND (@DepartmentIdRef = 0 OR e.DepartmentIdRef = @DepartmentIdRef) AND (e.EmployeeCode LIKE CONCAT('%', @Search, '%') OR CONCAT(e.FirstName, ' ', e.LastName) LIKE CONCAT('%', @Search, '%'))"
                + " AND h.AbsenceCodeIDref IN " + codes + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")) AS b", "",
                objEAL.SortExpression, objEAL.SortDirection, objEAL.PageIndex, objEAL.PageRecord,
                new[] { "EmployeeCode", "EmployeeName", "DepartmentName", "AbsenceCode", "AbsenceStartDate", "AbsenceEndDate", "BookedHours", "BookedDays", "EntitlementHours", "EntitlementDays", "Note", "CreatedDate" },
                parameters.ToArray());
        }

        /// <summary>
        /// One page of the employee's leave requests (EmployeeIdref) within the dates (open when not
        /// given), of a status (all when 0) and of the absence codes listed (all when no list is given),
        /// with what each asks for and the entitlement it would reduce; the count of all as a second table.
        /// </summary>
        public DataSet SelectBookedAbsenceDetails_ForLeaveRequests(clsAbsenceBookingsEAL objEAL, decimal userId)
        {
            List<object> parameters = new List<object> { "@EmployeeIdref", objEAL.EmployeeIdref, "@Status", objEAL.Status, "@Unit", SessionUtility.Holiday_SickDay_DisplayUnit,
                "@FromDate", objEAL.FromDate == DateTime.MinValue ? new DateTime(1900, 1, 1) : objEAL.FromDate.Date, "@ToDate", objEAL.ToDate == DateTime.MinValue ? new DateTime(9999, 12, 31) : objEAL.ToDate.Date };
            string codes = objEAL.AbsenceCodeList == null ? "" : " AND h.AbsenceCodeIDref IN " + InList(objEAL.AbsenceCodeList, "Code", parameters);
            return GetPage("SELECT * FROM (SELECT h.AbsenceBookingHeaderRequestID, e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, d.DepartmentName, c.AbsenceCode,"
                + " h.AbsenceStartDate, h.AbsenceEndDate, @Unit AS Holiday_SickDay_DisplayUnit, h.BookingInTime AS BookedHours,"
                + " IF(h.BookingOption = 1, (DATEDIFF(h.AbsenceEndDate, h.AbsenceStartDate) + 1) * IF(h.IsHalfDay, 0.5, 1), 0) AS BookedDays,"
                + " CASE c.Reduce_E_H_S_DayUnit WHEN 1 THEN l.HolidayEntitlementInHours WHEN 2 THEN l.SickDaysInHours END AS EntitlementHours,"
                + " CASE c.Reduce_E_H_S_DayUnit WHEN 1 THEN l.HolidayEntitlementInDays WHEN 2 THEN l.SickDaysInDays END AS EntitlementDays, h.Note, h.CreatedDate, h.Status"
                + " FROM AbsenceBookingHeaderRequest h JOIN Employee e ON e.EmployeeId = h.EmployeeIdref JOIN AbsenceCode c ON c.AbsenceCodeID = h.AbsenceCodeIDref"
                + " LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef LEFT JOIN EmployeeLeave l ON l.EmployeeIdRef = h.EmployeeIdref AND h.AbsenceStartDate BETWEEN l.StartDate AND l.EndDate"
                + " WHERE h.EmployeeIdref = @EmployeeIdref AND (@Status = 0 OR h.Status = @Status) AND h.AbsenceEndDate >= @FromDate AND h.AbsenceStartDate <= @ToDate" + codes + ") AS b", "",
                objEAL.SortExpression, objEAL.SortDirection, objEAL.PageIndex, objEAL.PageRecord,
                new[] { "EmployeeCode", "AbsenceCode", "AbsenceStartDate", "AbsenceEndDate", "BookedHours", "BookedDays", "Note", "CreatedDate", "Status" }, parameters.ToArray());
        }

        /// <summary>The employee portal's home page: one page of all the employee's leave requests, and their count.</summary>
        public DataSet SelectBookedAbsenceDetails_ForDashboard(clsAbsenceBookingsEAL objEAL, decimal userId)
        {
            return SelectBookedAbsenceDetails_ForLeaveRequests(objEAL, userId);
        }
    }
}
