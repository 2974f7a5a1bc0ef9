/*
 * Covers payroll calendar rows: a name list, a filtered and sorted page, and insert, update and
 * delete. Each passes its SQL and named parameters as alternating name/value arguments to
 * clsDALBase helpers.
 */
using System.Data;
using EAL;

namespace DAL
{
    public class clsPayrollCalendarDAL : clsDALBase
    {
        public DataSet Select(clsPayrollCalendarEAL objEAL)
        {
            // Lists every calendar, ordered by name.
            return GetDataSet("SELECT PayrollCalendarID, PayrollCalendarName FROM PayrollCalendar ORDER BY PayrollCalendarName");
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsPayrollCalendarEAL objEAL)
        {
            // A null code or name filter becomes "", so CONCAT('%', '', '%') gives '%%' and that
            // side matches any non-null value. For example, code "MON" with no name finds every
            // calendar whose code contains MON. The column array uses the aliased names, such as
            // PayrollCalendarId.
            return GetPage("SELECT PayrollCalendarID AS PayrollCalendarId, PayrollCalendarCode, PayrollCalendarName, PayrollCalendarType, StartDate, EndDate FROM PayrollCalendar",
                "WHERE PayrollCalendarCode LIKE CONCAT('%', @PayrollCalendarCode, '%') AND PayrollCalendarName LIKE CONCAT('%', @PayrollCalendarName, '%')",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "PayrollCalendarId", "PayrollCalendarCode", "PayrollCalendarName", "PayrollCalendarType", "StartDate", "EndDate" },
                "@PayrollCalendarCode", objEAL.PayrollCalendarCode ?? "", "@PayrollCalendarName", objEAL.PayrollCalendarName ?? "");
        }

        /// <summary>Adds the calendar; returns its id, or 0 when the code exists already.</summary>
        public decimal Insert(clsPayrollCalendarEAL objEAL)
        {
            // Only the created-by fields are set on insert; ModifiedBy and ModifiedDate are left
            // out.
            return InsertRow("INSERT INTO PayrollCalendar (PayrollCalendarCode, PayrollCalendarName, PayrollCalendarType, StartDate, EndDate, CreatedBy, CreatedDate)"
                + " VALUES (@PayrollCalendarCode, @PayrollCalendarName, @PayrollCalendarType, @StartDate, @EndDate, @CreatedBy, @CreatedDate)",
                "@PayrollCalendarCode", objEAL.PayrollCalendarCode, "@PayrollCalendarName", objEAL.PayrollCalendarName, "@PayrollCalendarType", objEAL.PayrollCalendarType,
                "@StartDate", objEAL.StartDate, "@EndDate", objEAL.EndDate, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
        }

        /// <summary>Saves the calendar; returns its id, or 0 when the new code belongs to another calendar.</summary>
        public decimal Update(clsPayrollCalendarEAL objEAL)
        {
            // PayrollCalendarId is passed both as UpdateRow's first argument and as @Id for the
            // WHERE clause, so both point to the same row.
            return UpdateRow(objEAL.PayrollCalendarId, "UPDATE PayrollCalendar SET PayrollCalendarCode = @PayrollCalendarCode, PayrollCalendarName = @PayrollCalendarName,"
                + " PayrollCalendarType = @PayrollCalendarType, StartDate = @StartDate, EndDate = @EndDate, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE PayrollCalendarID = @Id",
                "@PayrollCalendarCode", objEAL.PayrollCalendarCode, "@PayrollCalendarName", objEAL.PayrollCalendarName, "@PayrollCalendarType", objEAL.PayrollCalendarType,
                "@StartDate", objEAL.StartDate, "@EndDate", objEAL.EndDate, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@Id", objEAL.PayrollCalendarId);
        }

        public void Delete(decimal payrollCalendarId)
        {
            // The first argument is the table name and the second is a readable label, just as
            // Grade passes "Grade".
            DeleteById("PayrollCalendar", "Payroll calendar", payrollCalendarId);
        }
    }
}
