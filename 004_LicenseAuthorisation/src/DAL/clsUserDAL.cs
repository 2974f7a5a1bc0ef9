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
            return GetTable("SELECT UserID, UserName, Password, EmailAddress, IsSystemAdmin, IsActive, EmployeeId FROM Users WHERE UserName = @UserName", "@UserName", userName);
        }

        public DataTable SelectUsersForDropdown()
        {
            return GetTable("SELECT UserID AS UserId, UserName FROM Users WHERE IsActive = 1 ORDER BY UserName");
        }

        public DataSet getUserDetails(clsUserEAL objEAL)
        {
            return GetDataSet("SELECT UserID AS UserId, UserName, EmailAddress FROM Users WHERE (@UserName IS NULL OR UserName = @UserName) ORDER BY UserName", "@UserName", objEAL.UserName);
        }
    }
}
