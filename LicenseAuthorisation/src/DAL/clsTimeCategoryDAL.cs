/*
 * Handles data access for time categories: a sorted list for dropdowns, a searched and paged grid,
 * and adding, saving, deleting and setting the pay element number. The methods hand SQL text, with
 * parameter names and values given in alternating order, to the base class helpers. Updates and
 * deletes are keyed on TimeCategoryId.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsTimeCategoryDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsTimeCategoryEAL objEAL)
        {
            // The criteria object is not read here, which is why SelectAll can pass null.
            return GetTable("SELECT TimeCategoryID, CategoryName FROM TimeCategory ORDER BY CategoryName");
        }

        public DataTable SelectAll()
        {
            return SelectByCriteria(null);
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsTimeCategoryEAL objEAL)
        {
            // Null search fields become empty strings, so LIKE '%%' matches every row whose code
            // and name are not NULL. Unlike SelectAll, this method needs a non-null objEAL.
            return GetPage("SELECT t.TimeCategoryID AS TimeCategoryId, t.CategoryCode, t.CategoryName, t.Description FROM TimeCategory t",
                "WHERE t.CategoryCode LIKE CONCAT('%', @CategoryCode, '%') AND t.CategoryName LIKE CONCAT('%', @CategoryName, '%')",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "TimeCategoryId", "CategoryCode", "CategoryName", "Description" },
                "@CategoryCode", objEAL.CategoryCode ?? "", "@CategoryName", objEAL.CategoryName ?? "");
        }

        /// <summary>Adds the row; returns its id, or 0 when the code exists already.</summary>
        public decimal Insert(clsTimeCategoryEAL objEAL)
        {
            return InsertRow("INSERT INTO TimeCategory (CategoryCode, CategoryName, Description, CreatedBy, CreatedDate) VALUES (@CategoryCode, @CategoryName, @Description, @CreatedBy, @CreatedDate)",
                "@CategoryCode", objEAL.CategoryCode, "@CategoryName", objEAL.CategoryName, "@Description", objEAL.Description, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
        }

        /// <summary>Saves the row; returns its id, or 0 when the new code belongs to another row.</summary>
        public decimal Update(clsTimeCategoryEAL objEAL)
        {
            return UpdateRow(objEAL.TimeCategoryId, "UPDATE TimeCategory SET CategoryCode = @CategoryCode, CategoryName = @CategoryName, Description = @Description, ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE TimeCategoryID = @Id",
                "@CategoryCode", objEAL.CategoryCode, "@CategoryName", objEAL.CategoryName, "@Description", objEAL.Description, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@Id", objEAL.TimeCategoryId);
        }

        /// <summary>Saves the category's pay element number.</summary>
        public int UpdateWithPayElementNumber(clsTimeCategoryEAL objEAL)
        {
            // Only PayElementNumber changes; the code, name, description and audit columns keep
            // their values.
            return Execute("UPDATE TimeCategory SET PayElementNumber = @PayElementNumber WHERE TimeCategoryID = @Id", "@PayElementNumber", objEAL.PayElementNumber, "@Id", objEAL.TimeCategoryId);
        }

        public void Delete(clsTimeCategoryEAL objEAL)
        {
            // Any exception DeleteById throws reaches the caller, unlike the working-rule delete,
            // which turns an InvalidOperationException into false.
            DeleteById("TimeCategory", "Time category", objEAL.TimeCategoryId);
        }
    }
}
