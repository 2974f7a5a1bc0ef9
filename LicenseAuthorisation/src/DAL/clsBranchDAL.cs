/*
 * Serves the Branch screens by passing the branch table and column names, with the entity's
 * values, to the generic code-and-name helpers of clsDALBase, so the only SQL of its own is the
 * list query.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsBranchDAL : clsDALBase
    {
        public DataTable SelectByCriteria(clsBranchEAL objEAL)
        {
            // The WHERE condition comes from UserScope for the BranchId column, and its @UserIdRef
            // is bound to the entity's UserIdRef.
            return GetTable("SELECT BranchId, BranchName FROM Branch WHERE " + UserScope("BranchId", "Branch") + " ORDER BY BranchName", "@UserIdRef", objEAL.UserIdRef);
        }

        public DataSet PagingData(int pageIndex, int pageSize, string sortExpression, string sortDirection, clsBranchEAL objEAL)
        {
            return PageCodeNameTable("Branch", "Branch", pageIndex, pageSize, sortExpression, sortDirection, objEAL.BranchCode, objEAL.BranchName, objEAL.UserIdRef);
        }

        public decimal Insert(clsBranchEAL objEAL)
        {
            return InsertCodeName("Branch", objEAL.BranchCode, objEAL.BranchName, objEAL.CreatedBy, objEAL.CreatedDate);
        }

        public decimal Update(clsBranchEAL objEAL)
        {
            return UpdateCodeName("Branch", objEAL.BranchId, objEAL.BranchCode, objEAL.BranchName, objEAL.ModifiedBy, objEAL.ModifiedDate);
        }

        public void Delete(clsBranchEAL objEAL)
        {
            DeleteById("Branch", "Branch", objEAL.BranchId);
        }
    }
}
