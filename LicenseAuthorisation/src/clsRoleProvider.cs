/*
 * Plugs into ASP.NET role management as a custom RoleProvider in which only GetRolesForUser works.
 * It reports the single role Admin for any user name, and every other member throws
 * NotImplementedException.
 */
using System;
using System.Web.Security;

public class clsRoleProvider : RoleProvider
{
    public clsRoleProvider()
    {

    }

    #region RoleProvider Override

    public override void AddUsersToRoles(string[] usernames, string[] roleNames)
    {
        throw new NotImplementedException();
    }

    public override string ApplicationName
    {
        get
        {
            // Even reading ApplicationName throws, so any code that queries it gets
            // NotImplementedException.
            throw new NotImplementedException();
        }
        set
        {
            throw new NotImplementedException();
        }
    }

    public override void CreateRole(string roleName)
    {
        throw new NotImplementedException();
    }

    public override bool DeleteRole(string roleName, bool throwOnPopulatedRole)
    {
        throw new NotImplementedException();
    }

    public override string[] FindUsersInRole(string roleName, string usernameToMatch)
    {
        throw new NotImplementedException();
    }

    public override string[] GetAllRoles()
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// The username is ignored, so every caller, including one with an empty or unknown name, gets
    /// the same one-element array.
    /// </summary>
    public override string[] GetRolesForUser(string username)
    {
        string[] array = { "Admin" };
        return array;
    }

    public override string[] GetUsersInRole(string roleName)
    {
        throw new NotImplementedException();
    }

    /// <summary>
    /// Role checks made through this member throw, so they must rely on GetRolesForUser instead.
    /// </summary>
    public override bool IsUserInRole(string username, string roleName)
    {
        throw new NotImplementedException();
    }

    public override void RemoveUsersFromRoles(string[] usernames, string[] roleNames)
    {
        throw new NotImplementedException();
    }

    public override bool RoleExists(string roleName)
    {
        throw new NotImplementedException();
    }
    #endregion
}
