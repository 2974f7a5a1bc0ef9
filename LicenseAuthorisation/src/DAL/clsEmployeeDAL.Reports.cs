using System;
using System.Collections.Generic;
using System.Data;
using EAL;

namespace DAL
{
    /// <summary>The rows of the reports (pages and scheduled e-mails) and the report schedules.</summary>
    public partial class clsEmployeeDAL
    {
        private const string ReportEmployee = "e.EmployeeCode, CONCAT(e.FirstName, ' ', e.LastName) AS EmployeeName, c.CompanyName, d.DepartmentName";
        private const string ReportJoins = " JOIN Employee e ON e.EmployeeId = {0} LEFT JOIN Company c ON c.CompanyID = e.CompanyIdRef LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef";

        /// <summary>The employee list report: employees by code, clocking number, company, department and status.</summary>
        public DataSet SelectForReport(decimal userId, string employeeCode, int companyIdRef, int departmentIdRef, string status, string clockingNumber)
        {
            clsEmployeeEAL objEAL = new clsEmployeeEAL { EmployeeCode = employeeCode, ClockingNumber = clockingNumber, CompanyIdRef = companyIdRef, DepartmentIdRef = departmentIdRef, EmployeeStatus = status };
            return GetDataSet("SELECT " + ReportEmployee + ", e.ClockingNumber, e.EmployeeStatus, e.StartDate FROM Employee e LEFT JOIN Company c ON c.CompanyID = e.CompanyIdRef"
                + " LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef WHERE " + EmployeeFilter + " AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ") ORDER BY e.EmployeeCode",
                FilterParameters(objEAL, userId));
        }

        /// <summary>The clocking errors (missing clockings) the calculation found between the dates.</summary>
        public DataSet SelectErrorReport(decimal userId, DateTime fromDate, DateTime toDate, int companyIdRef, int departmentIdRef)
        {
            return Warnings("w.IsClockingError = 1", ReportParameters("", companyIdRef, departmentIdRef, userId, fromDate, toDate));
        }

        /// <summary>
        /// The warnings the calculation found between the dates whose warning code (the absence code the
        /// settings give late, early out, missing clocking and absent) is one of the list's.
        /// </summary>
        public DataSet SelectEmployeeWarning(decimal userId, string employee, DateTime fromDate, DateTime toDate, string warningCodeList, int companyIdRef, int departmentIdRef)
        {
            List<object> parameters = ReportParameters(employee, companyIdRef, departmentIdRef, userId, fromDate, toDate);
            return Warnings("a.AbsenceCodeID IN " + InList(warningCodeList, "Code", parameters), parameters);
        }

        private DataSet Warnings(string condition, List<object> parameters)
        {
            return GetDataSet("SELECT " + ReportEmployee + ", w.ClockingDate, a.AbsenceCode AS WarningCode, s.StatusName AS WarningDescription FROM EmployeeWarning w"
                + string.Format(ReportJoins, "w.EmployeeIDref") + " JOIN ClockingDataStatus s ON s.ClockingDataStatusID = w.ClockingDataStatusIDref"
                + " LEFT JOIN AbsenceCode a ON a.AbsenceCodeID = (SELECT CASE w.ClockingDataStatusIDref WHEN 2 THEN WarningLateCode WHEN 3 THEN WarningEarlyOutCode"
                + " WHEN 4 THEN WarningForgottenCode WHEN 5 THEN WarningAbsentCode END FROM SystemSettings LIMIT 1)"
                + " WHERE " + condition + " AND w.ClockingDate" + ReportDates + " AND" + ReportFilter + " ORDER BY e.EmployeeCode, w.ClockingDate", parameters.ToArray());
        }

        /// <summary>The absence booked between the dates with the codes of the list, a row a day.</summary>
        public DataTable SelectLeaveReport(clsEmployeeEAL objEAL, decimal userId)
        {
            List<object> parameters = ReportParameters(objEAL.EmployeeSearchString, objEAL.CompanyIdRef, objEAL.DepartmentIdRef, userId, objEAL.FromDate, objEAL.ToDate);
            return GetTable("SELECT " + ReportEmployee + ", a.AbsenceCode, a.Description, b.AbsenceDate, b.LeaveDays, CONCAT(FLOOR(b.LeaveMinutes / 60), ':', LPAD(b.LeaveMinutes % 60, 2, '0')) AS LeaveHours"
                + " FROM AbsenceBooking b" + string.Format(ReportJoins, "b.EmployeeIdRef") + " JOIN AbsenceCode a ON a.AbsenceCodeID = b.AbsenceCodeIDref"
                + " WHERE b.AbsenceCodeIDref IN " + InList(objEAL.AbsenceCodeList, "Code", parameters) + " AND b.AbsenceDate" + ReportDates + " AND" + ReportFilter
                + " ORDER BY e.EmployeeCode, b.AbsenceDate", parameters.ToArray());
        }

        /// <summary>
        /// The leave period (the one chosen, else the one holding today) or the current quarter, and
        /// the absence booked in it; the employee's or every current one's in the user's scope.
        /// </summary>
        private const string LeavePeriod = " JOIN EmployeeLeave l ON l.EmployeeIdRef = e.EmployeeId AND (l.EmployeeLeaveID = @LeaveId OR @LeaveId = 0 AND @Day BETWEEN l.StartDate AND l.EndDate)";
        private const string LeaveBooked = " b.EmployeeIdRef = e.EmployeeId AND b.AbsenceDate BETWEEN IF(@Quarter, @Day, l.StartDate) AND IF(@Quarter, @QuarterEnd, l.EndDate)";

        private static object[] LeaveParameters(clsEmployeeEAL objEAL, bool isQuarter, decimal userId)
        {
            DateTime day = DateTime.Today;
            if (isQuarter)
            {
                day = new DateTime(day.Year, (day.Month - 1) / 3 * 3 + 1, 1);
            }
            return new object[] { "@EmployeeId", objEAL.EmployeeId, "@LeaveId", objEAL.EmployeeLeaveID, "@Day", day, "@QuarterEnd", day.AddMonths(3).AddDays(-1),
                "@Quarter", isQuarter, "@UserIdRef", userId };
        }

        /// <summary>Each employee's holiday and sick day entitlement of the period, what was booked against each and what is left.</summary>
        public DataTable SelectLeaveSummaryReport(clsEmployeeEAL objEAL, bool isQuarter, decimal userId)
        {
            const string booked = "(SELECT IFNULL(SUM(b.{0}), 0) FROM AbsenceBooking b JOIN AbsenceCode a ON a.AbsenceCodeID = b.AbsenceCodeIDref WHERE a.Reduce_E_H_S_DayUnit = {1} AND" + LeaveBooked + ")";
            // The hours left as the entitlement's hours are kept ("150:00"), from the minutes booked.
            const string hoursLeft = "TIME_FORMAT(SEC_TO_TIME(TIME_TO_SEC(l.{0}) - 60 * {1}), '%H:%i')";
            return GetTable("SELECT e.EmployeeId AS EmployeeIdref, " + ReportEmployee + ", IF(@Quarter, @Day, l.StartDate) AS StartDate, IF(@Quarter, @QuarterEnd, l.EndDate) AS EndDate,"
                + " l.HolidayEntitlementInDays, " + string.Format(booked, "LeaveDays", 1) + " AS HolidayDaysBooked, l.HolidayEntitlementInDays - " + string.Format(booked, "LeaveDays", 1) + " AS HolidayDaysLeft,"
                + " l.SickDaysInDays, " + string.Format(booked, "LeaveDays", 2) + " AS SickDaysBooked, l.SickDaysInDays - " + string.Format(booked, "LeaveDays", 2) + " AS SickDaysLeft,"
                + " l.HolidayEntitlementInHours, " + string.Format(booked, "LeaveMinutes", 1) + " AS HolidayMinutesBooked, " + string.Format(hoursLeft, "HolidayEntitlementInHours", string.Format(booked, "LeaveMinutes", 1)) + " AS HolidayHoursLeft,"
                + " l.SickDaysInHours, " + string.Format(booked, "LeaveMinutes", 2) + " AS SickMinutesBooked, " + string.Format(hoursLeft, "SickDaysInHours", string.Format(booked, "LeaveMinutes", 2)) + " AS SickHoursLeft"
                + " FROM Employee e LEFT JOIN Company c ON c.CompanyID = e.CompanyIdRef LEFT JOIN Department d ON d.DepartmentId = e.DepartmentIdRef" + LeavePeriod
                + " WHERE e.EmployeeStatus <> 'T' AND (@EmployeeId = 0 OR e.EmployeeId = @EmployeeId) AND (e.CompanyIdRef IS NULL OR " + UserScope("e.CompanyIdRef", "Company") + ")"
                + " ORDER BY e.EmployeeCode", LeaveParameters(objEAL, isQuarter, userId));
        }

        /// <summary>The summary's subreport: the employee's absence of the same period by code.</summary>
        public DataTable SelectLeaveSummarySubReport(clsEmployeeEAL objEAL, bool isQuarter, decimal userId)
        {
            return GetTable("SELECT a.AbsenceCode, a.Description, SUM(b.LeaveDays) AS LeaveDays, SUM(b.LeaveMinutes) AS LeaveMinutes FROM Employee e" + LeavePeriod
                + " JOIN AbsenceBooking b ON" + LeaveBooked + " JOIN AbsenceCode a ON a.AbsenceCodeID = b.AbsenceCodeIDref WHERE e.EmployeeId = @EmployeeId"
                + " GROUP BY a.AbsenceCode, a.Description ORDER BY a.AbsenceCode", LeaveParameters(objEAL, isQuarter, userId));
        }

        /// <summary>The timesheet summary of the rule's pay period, every employee on one page.</summary>
        public DataTable SelectTimesheetSummaryReport(clsEmployeeEAL objEAL, decimal userId, bool isPopupLevel)
        {
            objEAL.PageIndex = 1;
            objEAL.PageRecord = int.MaxValue;
            return SelectTimesheetSummary(objEAL, userId, isPopupLevel, 0, 0).Tables[0];
        }

        /// <summary>Each employee's calculated days of the rule's pay period.</summary>
        public DataTable SelectEmployeeTimesheetSummaryReport(clsEmployeeEAL objEAL, decimal userId)
        {
            return CalculatedDays(objEAL, userId, objEAL.WorkingRulePeriodDate, PeriodEnd(objEAL.WorkingRuleIDref, objEAL.WorkingRulePeriodDate.Date), "y.WorkingRuleIDref = @RuleId");
        }

        /// <summary>Each employee's calculated days between the dates.</summary>
        public DataTable SelectTimesheetReport(clsEmployeeEAL objEAL, decimal userId)
        {
            return CalculatedDays(objEAL, userId, objEAL.FromDate, objEAL.ToDate, "1 = 1");
        }

        /// <summary>Each employee's calculated days between the dates, with the branch, department, designation or grade grouped by (that one only when its id is given).</summary>
        public DataTable SelectEmployeeTimesheetWithClassification(clsEmployeeEAL objEAL, decimal userId)
        {
            string kind = new[] { "Branch", "Department", "Designation", "Grade" }[Math.Min(Math.Max((int)objEAL.GroupBy, 1), 4) - 1];
            decimal classificationId;
            decimal.TryParse(objEAL.ClassificationTypeName, out classificationId);
            return CalculatedDays(objEAL, userId, objEAL.FromDate, objEAL.ToDate, "(@ClassificationId = 0 OR e." + kind + "IdRef = @ClassificationId)",
                ", (SELECT " + kind + "Name FROM " + kind + " WHERE " + kind + "Id = e." + kind + "IdRef) AS Classification", "@ClassificationId", classificationId);
        }

        private DataTable CalculatedDays(clsEmployeeEAL objEAL, decimal userId, DateTime from, DateTime to, string condition, string columns = "", params object[] more)
        {
            List<object> parameters = ReportParameters(objEAL.EmployeeSearchString, objEAL.CompanyIdRef, objEAL.DepartmentIdRef, userId, from, to);
            parameters.AddRange(new object[] { "@RuleId", objEAL.WorkingRuleIDref, "@EmployeeStatus", objEAL.EmployeeStatus ?? "" });
            parameters.AddRange(more);
            return GetTable("SELECT " + ReportEmployee + columns + ", y.ClockingDate, s.StatusName, y.ShiftTime, y.TotalHours, y.PaidBreaks, y.UnPaidBreaks, y.AbsentDays FROM ClockingDaySummary y"
                + string.Format(ReportJoins, "y.EmployeeIDref") + " LEFT JOIN ClockingDataStatus s ON s.ClockingDataStatusID = y.ClockingDataStatusIDref WHERE " + condition
                + " AND (@EmployeeStatus = '' OR e.EmployeeStatus = @EmployeeStatus) AND y.ClockingDate" + ReportDates + " AND" + ReportFilter + " ORDER BY e.EmployeeCode, y.ClockingDate", parameters.ToArray());
        }

        /// <summary>The clockings added or changed by hand between the dates, with their original times.</summary>
        public DataTable SelectTimesheetReport_ManuallyAdjustedClockings(clsEmployeeEAL objEAL, decimal userId)
        {
            return GetTable("SELECT " + ReportEmployee + ", k.ClockingDate, k.OriginalClockingDateTime, k.ClockingDateTime, k.IsDeleted FROM ClockingData k" + string.Format(ReportJoins, "k.EmployeeIDref")
                + " WHERE k.IsChanged = 1 AND k.ClockingDate" + ReportDates + " AND" + ReportFilter + " ORDER BY e.EmployeeCode, k.ClockingDateTime",
                ReportParameters(objEAL.EmployeeSearchString, objEAL.CompanyIdRef, objEAL.DepartmentIdRef, userId, objEAL.FromDate, objEAL.ToDate).ToArray());
        }

        /// <summary>With 0, the schedules running today; else that schedule and its report filters.</summary>
        public DataSet SendEmailScheduleReports(decimal scheduleReportEmailId)
        {
            if (scheduleReportEmailId == 0)
            {
                return GetDataSet("SELECT * FROM ScheduleReportEmail WHERE ScheduleStartDate <= CURDATE() AND IFNULL(ScheduleEndDate, '9999-12-31') >= CURDATE() ORDER BY ScheduleReportEmailId");
            }
            return GetDataSet("SELECT * FROM ScheduleReportEmail WHERE ScheduleReportEmailId = @Id;"
                + " SELECT ReportParameterName, ReportParameterValue, ReportParameterValueName FROM ScheduleReportEmailParameter WHERE ScheduleReportEmailIdRef = @Id ORDER BY ScheduleReportEmailParameterId",
                "@Id", scheduleReportEmailId);
        }

        /// <summary>Records a schedule's send and moves its next send on by its duration in days, at its send time.</summary>
        public void ScheduleReportEmailUpdate(clsEmployeeEAL objEAL, DateTime sentDate)
        {
            Execute("UPDATE ScheduleReportEmail SET LastEmailSendDate = @Sent, NextEmailSendDate = TIMESTAMP(DATE_ADD(DATE(@Sent), INTERVAL @Duration DAY), @Time)"
                + " WHERE ScheduleReportEmailId = @Id", "@Sent", sentDate, "@Time", objEAL.EmailSendTime, "@Duration", objEAL.EmailSendDuration, "@Id", objEAL.ScheduleReportID);
        }
    }
}
