/*
 * Reads and writes the AbsenceCode table through the query helpers inherited from clsDALBase,
 * binding each value as a named parameter given as alternating name and value arguments. The list
 * and lookup queries share the Columns list, and SelectById reuses SelectCustomRecords with only
 * the id set. Insert and Update build their parameters through Parameters, which supplies the
 * eight editable fields and appends the audit fields each statement adds. Delete turns an
 * InvalidOperationException from the base class into a false result.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsAbsenceCodeDAL : clsDALBase
    {
        /// <summary>
        /// Column list shared by SelectCustomRecords, and so by SelectById; a column added here
        /// shows up in both results.
        /// </summary>
        private const string Columns = "AbsenceCodeID, AbsenceCode, Description, TimeCategoryIDref, AbsenceBookingOption, BookingHours, Reduce_E_H_S_DayUnit, DisplayColor, IsAllowleaveType, IsFixed";

        /// <summary>Absence codes, or the one whose id is set; displayAll also lists the inactive ones.</summary>
        public DataTable SelectCustomRecords(clsAbsenceCodeEAL objEAL, bool displayAll)
        {
            // An id of 0 turns the id test off, so an entity with no id set lists all codes; with
            // displayAll false only rows whose IsActive is 1 come back.
            return GetTable("SELECT " + Columns + " FROM AbsenceCode WHERE (@DisplayAll = 1 OR IsActive = 1) AND (@Id = 0 OR AbsenceCodeID = @Id) ORDER BY AbsenceCode",
                "@DisplayAll", displayAll, "@Id", objEAL.AbsenceCodeId);
        }

        /// <summary>Every absence code (the warning codes of the warnings report).</summary>
        public static DataSet GetAllAbsenceCode()
        {
            // clsDALBase is disposable, so this static helper makes its own instance and the using
            // block disposes it once the DataSet has been read.
            using (clsAbsenceCodeDAL dal = new clsAbsenceCodeDAL())
            {
                // The id is aliased to AbsenceCodeId, so readers of this DataSet see that spelling
                // rather than the table's.
                return dal.GetDataSet("SELECT AbsenceCodeID AS AbsenceCodeId, AbsenceCode FROM AbsenceCode ORDER BY AbsenceCode");
            }
        }

        /// <summary>The code with the given id (displayAll: also when inactive).</summary>
        public DataTable SelectById(decimal absenceCodeId, bool displayAll)
        {
            // Only the id is set, so for example id 12 with displayAll false returns the row for
            // 12 only if it is active, and an empty table otherwise.
            return SelectCustomRecords(new clsAbsenceCodeEAL { AbsenceCodeId = absenceCodeId }, displayAll);
        }

        /// <summary>Absence codes that employees may request leave with.</summary>
        public DataTable SelectCustomRecordsForLeaveRequests(clsAbsenceCodeEAL objEAL, bool displayAll)
        {
            return GetTable("SELECT AbsenceCodeID, AbsenceCode FROM AbsenceCode WHERE IsAllowleaveType = 1 AND (@DisplayAll = 1 OR IsActive = 1) ORDER BY AbsenceCode", "@DisplayAll", displayAll);
        }

        /// <summary>One page of the codes, searched by code and time category (0 for all).</summary>
        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsAbsenceCodeEAL objEAL)
        {
            // The LEFT JOIN keeps codes that have no time category, with CategoryName and
            // CategoryCode then null.
            return GetPage("SELECT a.AbsenceCodeID, a.AbsenceCode, a.Description, a.DisplayColor, a.IsFixed, a.AbsenceBookingOption, a.Reduce_E_H_S_DayUnit, a.IsAllowleaveType, t.CategoryName, t.CategoryCode FROM AbsenceCode a LEFT JOIN TimeCategory t ON t.TimeCategoryID = a.TimeCategoryIDref",
                "WHERE a.AbsenceCode LIKE CONCAT('%', @AbsenceCode, '%') AND (@TimeCategoryIDref = 0 OR a.TimeCategoryIDref = @TimeCategoryIDref)",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "AbsenceCode", "Description", "CategoryName", "AbsenceBookingOption", "Reduce_E_H_S_DayUnit", "IsAllowleaveType", "AbsenceCodeID" },
                "@AbsenceCode", objEAL.AbsenceCode ?? "", "@TimeCategoryIDref", objEAL.TimeCategoryIDref);
        }

        /// <summary>
        /// Builds one flat array of alternating names and values: the eight shared pairs first,
        /// then the pairs in more. Insert passes two more pairs, giving 16 + 4 = 20 entries; Update
        /// passes three, giving 22.
        /// </summary>
        private static object[] Parameters(clsAbsenceCodeEAL objEAL, params object[] more)
        {
            // A time category of 0 or less is sent as null instead of 0, and a null description as
            // an empty string; the code itself is passed as it is.
            object[] values = { "@AbsenceCode", objEAL.AbsenceCode, "@Description", objEAL.Description ?? "", "@TimeCategoryIDref", objEAL.TimeCategoryIDref > 0 ? (object)objEAL.TimeCategoryIDref : null,
                "@AbsenceBookingOption", objEAL.AbsenceBookingOption, "@BookingHours", objEAL.BookingHours, "@Reduce_E_H_S_DayUnit", objEAL.Reduce_E_H_S_DayUnit,
                "@DisplayColor", objEAL.DisplayColor, "@IsAllowleaveType", objEAL.IsAllowleaveType };
            // CopyTo keeps the order, so the shared pairs stay ahead of the extras and every name
            // stays next to its value.
            object[] all = new object[values.Length + more.Length];
            values.CopyTo(all, 0);
            more.CopyTo(all, values.Length);
            return all;
        }

        /// <summary>Adds the code; its id, or 0 when the code exists already.</summary>
        public decimal Insert(clsAbsenceCodeEAL objEAL)
        {
            return InsertRow("INSERT INTO AbsenceCode (AbsenceCode, Description, TimeCategoryIDref, AbsenceBookingOption, BookingHours, Reduce_E_H_S_DayUnit, DisplayColor, IsAllowleaveType, CreatedBy, CreatedDate)"
                + " VALUES (@AbsenceCode, @Description, @TimeCategoryIDref, @AbsenceBookingOption, @BookingHours, @Reduce_E_H_S_DayUnit, @DisplayColor, @IsAllowleaveType, @CreatedBy, @CreatedDate)",
                Parameters(objEAL, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate));
        }

        /// <summary>Saves the code; its id, or 0 when the new code belongs to another row.</summary>
        public decimal Update(clsAbsenceCodeEAL objEAL)
        {
            return UpdateRow(objEAL.AbsenceCodeId, "UPDATE AbsenceCode SET AbsenceCode = @AbsenceCode, Description = @Description, TimeCategoryIDref = @TimeCategoryIDref, AbsenceBookingOption = @AbsenceBookingOption,"
                + " BookingHours = @BookingHours, Reduce_E_H_S_DayUnit = @Reduce_E_H_S_DayUnit, DisplayColor = @DisplayColor, IsAllowleaveType = @IsAllowleaveType, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE AbsenceCodeID = @Id",
                Parameters(objEAL, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@Id", objEAL.AbsenceCodeId));
        }

        /// <summary>Deletes the code; false while bookings use it.</summary>
        public bool Delete(decimal absenceCodeId)
        {
            try
            {
                DeleteById("AbsenceCode", "Absence code", absenceCodeId);
                return true;
            }
            catch (InvalidOperationException)
            {
                // Only an InvalidOperationException from DeleteById becomes false; any other
                // exception still reaches the caller.
                return false;
            }
        }
    }
}
