/*
 * Reads and replaces a user's per-menu rights: one row per user and menu, with five flags. Save
 * deletes all of the user's rows and inserts the rows passed in, so the table given must hold
 * every menu that should keep rights.
 */
using System;
using System.Data;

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
            // FIND_IN_SET compares ids as text, so the list must be ids separated by commas with
            // no spaces. Menus with no row for the user do not appear in the result.
            return GetTable("SELECT MenuIdRef, IsAllow, IsView, IsInsert, IsUpdate, IsDelete FROM UserRightsDetail WHERE UserIdRef = @UserIdRef AND FIND_IN_SET(MenuIdRef, @MenuIdList)",
                "@UserIdRef", userId, "@MenuIdList", menuIdList);
        }

        /// <summary>Every menu with the user's rights on it (none where the user has no row yet).</summary>
        public DataTable GetUserMenuRightsDetail(decimal userId)
        {
            // Keeping the user test in the ON clause lets the LEFT JOIN list every menu, with
            // IFNULL turning missing flags into 0. IsSystemAdmin repeats the user's flag on each
            // row and is 0 for an unknown user.
            return GetTable("SELECT IFNULL(r.UserRightsDetailID, 0) AS UserRightsDetailId, m.MenuID AS MenuId, m.MenuName,"
                + " IFNULL(r.IsAllow, 0) AS IsAllow, IFNULL(r.IsView, 0) AS IsView, IFNULL(r.IsInsert, 0) AS IsInsert, IFNULL(r.IsUpdate, 0) AS IsUpdate,"
                + " IFNULL(r.IsDelete, 0) AS IsDelete, IFNULL((SELECT IsSystemAdmin FROM Users WHERE UserID = @UserId), 0) AS IsSystemAdmin"
                + " FROM Menu m LEFT JOIN UserRightsDetail r ON r.MenuIdRef = m.MenuID AND r.UserIdRef = @UserId ORDER BY m.MenuID", "@UserId", userId);
        }

        /// <summary>Replaces the user's rights with the rows given: MenuId, IsAllow, IsView, IsInsert, IsUpdate, IsDelete.</summary>
        public void Save(decimal userId, decimal modifiedBy, DataTable dtRights)
        {
            // An empty table leaves the user with no rights rows.
            Execute("DELETE FROM UserRightsDetail WHERE UserIdRef = @UserId", "@UserId", userId);
            foreach (DataRow row in dtRights.Rows)
            {
                // Convert.ToBoolean throws on a DBNull flag, so every row needs all five flags
                // filled in.
                Execute("INSERT INTO UserRightsDetail (UserIdRef, MenuIdRef, IsAllow, IsView, IsInsert, IsUpdate, IsDelete) VALUES (@UserId, @MenuId, @IsAllow, @IsView, @IsInsert, @IsUpdate, @IsDelete)",
                    "@UserId", userId, "@MenuId", Convert.ToDecimal(row["MenuId"]), "@IsAllow", Convert.ToBoolean(row["IsAllow"]), "@IsView", Convert.ToBoolean(row["IsView"]),
                    "@IsInsert", Convert.ToBoolean(row["IsInsert"]), "@IsUpdate", Convert.ToBoolean(row["IsUpdate"]), "@IsDelete", Convert.ToBoolean(row["IsDelete"]));
            }
        }
    }
}
