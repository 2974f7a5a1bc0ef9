/*
 * Reads and saves designations, each of which may belong to a department, for the designation
 * screens. Lists and pages are limited to the user's UserDesignation scope through @UserIdRef, and
 * a department id of 0 stands for none. Insert, Update and Delete go through the shared InsertRow,
 * UpdateRow and DeleteById of clsDALBase.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsDesignationDAL : clsDALBase
    {
        /// <summary>Designations, narrowed to the departments of DepartmentIdList when it is given.</summary>
        public DataTable SelectByCriteria(clsDesignationEAL objEAL, bool isActiveOnly)
        {
            // A null list becomes '', which keeps every designation; otherwise FIND_IN_SET keeps
            // those whose department id is one of the comma-separated items.
            return GetTable("SELECT DesignationId, DesignationName, DepartmentIdRef FROM Designation WHERE (@DepartmentIdList = '' OR FIND_IN_SET(DepartmentIdRef, @DepartmentIdList))"
                + " AND " + UserScope("DesignationId", "Designation") + " ORDER BY DesignationName", "@DepartmentIdList", objEAL.DepartmentIdList ?? "", "@UserIdRef", objEAL.UserIdRef);
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsDesignationEAL objEAL)
        {
            // The LEFT JOIN keeps designations without a department, with DepartmentName null. A
            // DepartmentIdRef of 0 drops the department filter, and a sort column outside the four
            // listed falls back to DesignationId.
            return GetPage("SELECT t.DesignationId, t.DesignationCode, t.DesignationName, t.DepartmentIdRef, d.DepartmentName FROM Designation t LEFT JOIN Department d ON d.DepartmentId = t.DepartmentIdRef",
                "WHERE t.DesignationCode LIKE CONCAT('%', @DesignationCode, '%') AND t.DesignationName LIKE CONCAT('%', @DesignationName, '%') AND " + UserScope("t.DesignationId", "Designation") + " AND (@DepartmentIdRef = 0 OR t.DepartmentIdRef = @DepartmentIdRef)",
                sortExpression, sortDirection, pageIndex, pageSize, new[] { "DesignationId", "DesignationCode", "DesignationName", "DepartmentName" },
                "@DesignationCode", objEAL.DesignationCode ?? "", "@DesignationName", objEAL.DesignationName ?? "", "@UserIdRef", objEAL.UserIdRef, "@DepartmentIdRef", objEAL.DepartmentIdRef);
        }

        /// <summary>Adds the row; returns its id, or 0 when the code exists already.</summary>
        public decimal Insert(clsDesignationEAL objEAL)
        {
            // NULLIF turns a DepartmentIdRef of 0 into NULL, so the row is stored with no
            // department.
            return InsertRow("INSERT INTO Designation (DesignationCode, DesignationName, DepartmentIdRef, CreatedBy, CreatedDate) VALUES (@DesignationCode, @DesignationName, NULLIF(@DepartmentIdRef, 0), @CreatedBy, @CreatedDate)",
                "@DesignationCode", objEAL.DesignationCode, "@DesignationName", objEAL.DesignationName, "@DepartmentIdRef", objEAL.DepartmentIdRef, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
        }

        /// <summary>Saves the row; returns its id, or 0 when the new code belongs to another row.</summary>
        public decimal Update(clsDesignationEAL objEAL)
        {
            // As in Insert, a DepartmentIdRef of 0 clears the department.
            return UpdateRow(objEAL.DesignationId, "UPDATE Designation SET DesignationCode = @DesignationCode, DesignationName = @DesignationName, DepartmentIdRef = NULLIF(@DepartmentIdRef, 0), ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE DesignationId = @Id",
                "@DesignationCode", objEAL.DesignationCode, "@DesignationName", objEAL.DesignationName, "@DepartmentIdRef", objEAL.DepartmentIdRef, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@Id", objEAL.DesignationId);
        }

        public void Delete(clsDesignationEAL objEAL)
        {
            // A row that other rows still refer to makes DeleteById throw
            // InvalidOperationException with the message 'Designation is already in use so you can
            // not delete it.'
            DeleteById("Designation", "Designation", objEAL.DesignationId);
        }
    }
}
