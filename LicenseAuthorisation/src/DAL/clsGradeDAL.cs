/*
 * Reads and writes Grade rows by passing the table name, the code, name and audit fields and the
 * user id to shared clsDALBase helpers; only the list query writes its SQL here.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsGradeDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsGradeEAL objEAL)
        {
            // The WHERE condition comes from UserScope over GradeId and Grade, with @UserIdRef
            // bound to the caller's user id; rows come back sorted by name.
            return GetTable("SELECT GradeId, GradeName FROM Grade WHERE " + UserScope("GradeId", "Grade") + " ORDER BY GradeName", "@UserIdRef", objEAL.UserIdRef);
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsGradeEAL objEAL)
        {
            return PageCodeNameTable("Grade", "Grade", pageIndex, pageSize, sortExpression, sortDirection, objEAL.GradeCode, objEAL.GradeName, objEAL.UserIdRef);
        }

        public decimal Insert(clsGradeEAL objEAL)
        {
            return InsertCodeName("Grade", objEAL.GradeCode, objEAL.GradeName, objEAL.CreatedBy, objEAL.CreatedDate);
        }

        public decimal Update(clsGradeEAL objEAL)
        {
            return UpdateCodeName("Grade", objEAL.GradeId, objEAL.GradeCode, objEAL.GradeName, objEAL.ModifiedBy, objEAL.ModifiedDate);
        }

        public void Delete(clsGradeEAL objEAL)
        {
            DeleteById("Grade", "Grade", objEAL.GradeId);
        }
    }
}
