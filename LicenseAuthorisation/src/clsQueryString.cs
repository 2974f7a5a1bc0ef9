using System;
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using TAClientCommon;

/// <summary>Names of values packed into the encoded "Data" query string.</summary>
public enum QueryStringEnum
{
    IsMobileMenu,
    IsPopup,
    ClassificationID,
    ClassificationValueIdRef,
    Period,
    WID,
}

/// <summary>
/// Reads and writes the encoded "Data" query string; the encoding itself is clsCommon's.
/// </summary>
public static class clsQueryString
{
    public static string QueryStringEncode(string value)
    {
        return clsCommon.QueryStringEncode(value);
    }

    public static string QueryStringDecode(string value)
    {
        return clsCommon.QueryStringDecode(clsCheckDBNull.ToStr(value));
    }

    /// <summary>One value of an encoded "Data" query string, or "" when it is missing or tampered with.</summary>
    public static string GetValueFromQueryString(string data, string key)
    {
        Hashtable values = clsCommon.GetQueryString(QueryStringDecode(data));
        return clsCheckDBNull.ToStr(values[key]);
    }

    /// <summary>The decoded "Data" query string of the current request.</summary>
    public static string GetQuearyStringFromQuearyString()
    {
        return QueryStringDecode(HttpContext.Current.Request.QueryString["Data"]);
    }

    /// <summary>Values that the application keeps for the whole session, such as the menu mode chosen at sign-in.</summary>
    public static NameValueCollection AppQueryString
    {
        get { return (HttpContext.Current.Session["AppQueryString"] as NameValueCollection) ?? new NameValueCollection(); }
        set { HttpContext.Current.Session["AppQueryString"] = value; }
    }
}
