using System;
using System.Data;
using System.Linq;

namespace DAL
{
    public class clsUserRightsDetailDAL : clsDALBase
    {
        public DataTable GetMenuRightsByUserIdAndMenuId(decimal userId, decimal menuId)
        {
            return GetTable("SELECT MenuIdRef, IsAllow, IsView, IsInsert, IsUpdate, IsDelete FROM UserRightsDetail WHERE UserIdRef = @UserIdRef AND MenuIdRef = @MenuIdRef",
                "@UserIdRef", userId, "@MenuIdRef", menuId);
        }

        /// <summary>Rights of the user on each menu of a comma-separated list of menu ids.</summary>
        public DataTable GetQuickMenuRightsByUserIdAndMenuIdList(decimal userId, string menuIdList)
        {
            decimal[] menuIds = menuIdList.Split(',').Select(id => Convert.ToDecimal(id.Trim())).ToArray();
            DataTable dt = GetTable("SELECT MenuIdRef, IsAllow, IsView, IsInsert, IsUpdate, IsDelete FROM UserRightsDetail WHERE UserIdRef = @UserIdRef", "@UserIdRef", userId);
            foreach (DataRow row in dt.Select())
            {
                if (!menuIds.Contains(Convert.ToDecimal(row["MenuIdRef"])))
                {
                    dt.Rows.Remove(row);
                }
            }
            return dt;
        }
    }
}
