/*
 * Reads and writes the sign-in page's remember-me cookie: the named values Remember, UserName, and
 * the password encrypted by clsEncryptionDecryption, kept for 30 days. Dispose does nothing.
 */
using System;
using System.Web;
using TAClientCommon;

/// <summary>The "remember my credentials" cookie of the sign-in page.</summary>
public class clsCookieMgmt : IDisposable
{
    private const string CookieName = "RememberMyCredentials";

    public bool GetRememberMyCredentialSettings()
    {
        HttpCookie cookie = HttpContext.Current.Request.Cookies[CookieName];
        return cookie != null && clsCheckDBNull.ToBool(cookie["Remember"]);
    }

    public void SetRememberMyCredentials(bool remember, string userName, string password)
    {
        HttpCookie cookie = new HttpCookie(CookieName);
        cookie.HttpOnly = true;
        if (remember)
        {
            cookie["Remember"] = "true";
            cookie["UserName"] = userName;
            cookie["Password"] = new clsEncryptionDecryption().GetEncrypt(password);
            cookie.Expires = DateTime.Now.AddDays(30);
        }
        else
        {
            // An expiry in the past makes the browser delete the cookie it already holds, which is
            // how forgetting the credentials works.
            cookie.Expires = DateTime.Now.AddDays(-1);
        }
        HttpContext.Current.Response.Cookies.Add(cookie);
    }

    public void Dispose()
    {
    }
}
