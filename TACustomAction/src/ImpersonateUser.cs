/*
 * Logs a Windows account on through advapi32, duplicates its token and makes the current thread
 * impersonate it. It keeps the impersonation context so UndoImpersonation can end it later.
 * ImpersonateValidUser first drops any impersonation already in place, and each native step must
 * report success (a nonzero result) before the next one runs; true comes back only when all of
 * them and Impersonate succeed.
 */
using System;
using System.Security.Principal;
using System.Runtime.InteropServices; 

public class ImpersonateUser
{
    /// <summary>
    /// Logon type handed to LogonUserA; LOGON32_PROVIDER_DEFAULT is never assigned, so 0 is passed
    /// as the provider.
    /// </summary>
    private int LOGON32_LOGON_INTERACTIVE = 2;
    private int LOGON32_PROVIDER_DEFAULT;
    /// <summary>
    /// Set only by a successful ImpersonateValidUser; UndoImpersonation calls Undo on it directly,
    /// so it must not run before that.
    /// </summary>
    private WindowsImpersonationContext impersonationContext;

    [DllImport("advapi32.dll", CharSet = CharSet.Ansi, SetLastError = true)]
    public static extern int LogonUserA(String lpszUsername,
       String lpszDomain, String lpszPassword, int dwLogonType,
       int dwLogonProvider, ref IntPtr phToken);
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern int DuplicateToken(IntPtr ExistingTokenHandle,
       int ImpersonationLevel, ref IntPtr DuplicateTokenHandle);
    [DllImport("advapi32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern long RevertToSelf();
    [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern long CloseHandle(IntPtr handle);
 
    public bool ImpersonateValidUser(String domain, String userName, String password)
    {

        WindowsIdentity tempWindowsIdentity;
        IntPtr tempadmintoken = System.IntPtr.Zero;
        IntPtr admintoken = System.IntPtr.Zero;

        bool ret= false;

        if (Convert.ToBoolean(RevertToSelf()))
        {
            if (LogonUserA(userName, domain, password, LOGON32_LOGON_INTERACTIVE,
                LOGON32_PROVIDER_DEFAULT, ref tempadmintoken) != 0)
            {
                if (DuplicateToken(tempadmintoken, 2, ref admintoken) != 0)
                {
                    tempWindowsIdentity = new WindowsIdentity(admintoken);
                    impersonationContext = tempWindowsIdentity.Impersonate();
                    if (impersonationContext != null)
                    {
                        ret = true;
                    }
                }
            }
        }

        // Both handles are closed on success and failure alike; a handle still at zero means that
        // step never produced one.
        if (!admintoken.Equals(System.IntPtr.Zero))
            CloseHandle(admintoken);
        if (!tempadmintoken.Equals(System.IntPtr.Zero))
            CloseHandle(tempadmintoken);

        return ret;
    }

    public void UndoImpersonation() 
    {
        impersonationContext.Undo();  
    } 
} 
