/*
 * Stores users and their scope. Five link tables, one per entry in ScopeKinds, hold the ids of the
 * branches, companies, departments, designations and grades tied to a user. SaveUser and
 * UpdateUser write the Users row first and then rebuild every link table through SaveScope, which
 * reads objEAL.UserId. getUserDetails returns the same kinds, in the same order, as extra tables.
 */
using System;
using System.Data;
using EAL;

namespace DAL
{
    public class clsUserDAL : clsDALBase
    {
        public bool UserExists(clsUserEAL objEAL)
        {
            return Convert.ToInt32(Scalar("SELECT COUNT(*) FROM Users WHERE UserName = @UserName", "@UserName", objEAL.UserName)) > 0;
        }

        /// <summary>The user's row with its stored password and e-mail address.</summary>
        public DataTable getPassWord(string userName)
        {
            // An unknown name gives a table with no rows.
            return GetTable("SELECT UserID, UserName, Password, EmailAddress, IsSystemAdmin, IsActive, EmployeeId FROM Users WHERE UserName = @UserName", "@UserName", userName);
        }

        public DataTable SelectUsersForDropdown()
        {
            return GetTable("SELECT UserID AS UserId, UserName FROM Users WHERE IsActive = 1 ORDER BY UserName");
        }

        /// <summary>
        /// The order of the kinds must match the list order in SaveScope, and it sets the table
        /// order of getUserDetails. Each kind also builds the names User&lt;kind&gt;,
        /// &lt;kind&gt;IdRef and &lt;kind&gt;Id.
        /// </summary>
        private static readonly string[] ScopeKinds = { "Branch", "Company", "Department", "Designation", "Grade" };

        /// <summary>
        /// All users, or with a UserId the one user followed by its scope: branches, companies,
        /// departments, designations and grades, a table each.
        /// </summary>
        public DataSet getUserDetails(clsUserEAL objEAL)
        {
            string sql = "SELECT UserID AS UserId, UserName, Password, FirstName, LastName, EmailAddress, IsActive, IsSystemAdmin FROM Users WHERE @UserId = 0 OR UserID = @UserId ORDER BY UserName;";
            // For UserId 0 the test @UserId = 0 lists every user and no scope queries are added.
            // For UserId 5 the DataSet holds six tables: the user at index 0, then the Branch
            // through Grade id lists at 1 to 5.
            if (objEAL.UserId > 0)
            {
                foreach (string kind in ScopeKinds)
                {
                    sql += " SELECT " + kind + "IdRef AS " + kind + "Idref FROM User" + kind + " WHERE UserIdRef = @UserId;";
                }
            }
            return GetDataSet(sql, "@UserId", objEAL.UserId);
        }

        public void SaveUser(clsUserEAL objEAL)
        {
            // The new id is written into the EAL before SaveScope runs, because SaveScope links
            // the scope rows to objEAL.UserId.
            objEAL.UserId = InsertRow("INSERT INTO Users (UserName, Password, FirstName, LastName, EmailAddress, IsActive, CreatedBy, CreatedDate)"
                + " VALUES (@UserName, @Password, @FirstName, @LastName, @EmailAddress, @IsActive, @CreatedBy, @CreatedDate)",
                "@UserName", objEAL.UserName, "@Password", objEAL.Password, "@FirstName", objEAL.FirstName, "@LastName", objEAL.LastName,
                "@EmailAddress", objEAL.EmailAddress, "@IsActive", objEAL.IsActive, "@CreatedBy", objEAL.CreatedBy, "@CreatedDate", objEAL.CreatedDate);
            SaveScope(objEAL);
        }

        /// <summary>Saves the user's details and scope; the user name stays as it is.</summary>
        public void UpdateUser(clsUserEAL objEAL)
        {
            // The IF keeps a system administrator active whatever IsActive is sent.
            Execute("UPDATE Users SET Password = @Password, FirstName = @FirstName, LastName = @LastName, EmailAddress = @EmailAddress,"
                + " IsActive = IF(IsSystemAdmin = 1, 1, @IsActive), ModifiedBy = @ModifiedBy, ModifiedDate = @ModifiedDate WHERE UserID = @UserId",
                "@Password", objEAL.Password, "@FirstName", objEAL.FirstName, "@LastName", objEAL.LastName, "@EmailAddress", objEAL.EmailAddress,
                "@IsActive", objEAL.IsActive, "@ModifiedBy", objEAL.ModifiedBy, "@ModifiedDate", objEAL.ModifiedDate, "@UserId", objEAL.UserId);
            SaveScope(objEAL);
        }

        /// <summary>Replaces the user's scope with the comma-separated id lists of the EAL.</summary>
        private void SaveScope(clsUserEAL objEAL)
        {
            // The lists pair with ScopeKinds by index.
            string[] lists = { objEAL.UserBranchList, objEAL.UserCompanyList, objEAL.UserDepartmentList, objEAL.UserDesignationList, objEAL.UserGradeList };
            for (int i = 0; i < ScopeKinds.Length; i++)
            {
                string kind = ScopeKinds[i];
                // Old links are deleted and new ones are selected from the kind's own table. Ids
                // not found there are dropped, and a repeated id is stored once. FIND_IN_SET
                // compares text, so "3,7" matches ids 3 and 7 but "3, 7" misses 7. A null list
                // leaves no links.
                Execute("DELETE FROM User" + kind + " WHERE UserIdRef = @UserId; INSERT INTO User" + kind + " (UserIdRef, " + kind + "IdRef)"
                    + " SELECT @UserId, " + kind + "Id FROM " + kind + " WHERE FIND_IN_SET(" + kind + "Id, @IdList)",
                    "@UserId", objEAL.UserId, "@IdList", lists[i] ?? "");
            }
        }
    }
}
