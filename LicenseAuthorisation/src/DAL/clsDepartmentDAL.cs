/*
 * Reads and saves departments for the department screens through the shared helpers of clsDALBase.
 * Lists are limited to the departments the user's UserDepartment rows allow, or all of them when
 * the user has none. Paging searches by code and name. Insert and Update return the row's id, or 0
 * for a code already taken, and Delete throws while other rows refer to the department.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsDepartmentDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsDepartmentEAL objEAL)
        {
            return GetTable("SELECT d.DepartmentId, d.DepartmentName FROM Department d WHERE " + UserScope("d.DepartmentId", "Department") + " ORDER BY d.DepartmentName", "@UserIdRef", objEAL.UserIdRef);
        }

        /// <summary>Departments of the companies in a comma-separated list, with those of no company.</summary>
        public DataTable SelectByCompanyId(string companyIdList, decimal userId)
        {
            // FIND_IN_SET matches the company id against the list's comma-separated items as text,
            // so ids padded with spaces do not match. A null or empty list leaves only the
            // departments with no company.
            return GetTable("SELECT d.DepartmentId, d.DepartmentName FROM Department d WHERE (d.CompanyIdRef IS NULL OR FIND_IN_SET(d.CompanyIdRef, @CompanyIdList))"
                + " AND " + UserScope("d.DepartmentId", "Department") + " ORDER BY d.DepartmentName", "@CompanyIdList", companyIdList, "@UserIdRef", userId);
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsDepartmentEAL objEAL)
        {
            return PageCodeNameTable("Department", "Department", pageIndex, pageSize, sortExpression, sortDirection, objEAL.DepartmentCode, objEAL.DepartmentName, objEAL.UserIdRef);
        }

        public decimal Insert(clsDepartmentEAL objEAL)
        {
            return InsertCodeName("Department", objEAL.DepartmentCode, objEAL.DepartmentName, objEAL.CreatedBy, objEAL.CreatedDate);
        }

        public decimal Update(clsDepartmentEAL objEAL)
        {
            return UpdateCodeName("Department", objEAL.DepartmentId, objEAL.DepartmentCode, objEAL.DepartmentName, objEAL.ModifiedBy, objEAL.ModifiedDate);
        }

        public void Delete(clsDepartmentEAL objEAL)
        {
            DeleteById("Department", "Department", objEAL.DepartmentId);
        }
    }
}
