/*
 * Static helpers shared by the site's pages, covering configuration values, sign-out, mail, image
 * resizing, query-string signing, list filling, duration formatting, proxy and license-service
 * setup, logging and Excel export. Most list fillers build a DAL object and a filter object,
 * usually scoped by SessionUtility.UserID, then hand the resulting DataTable to the eight-argument
 * FillDropDownList, which clears, binds, optionally sorts, adds a leading placeholder and sets
 * tooltips. The duration helpers read SessionUtility.DurationDisplayUnit to choose between colon
 * "HH:mm" text and dot-separated decimal-hour text, and SetHourMasking sets up the matching input
 * masks. SetProxySetting writes the appSettings keys and defaultProxy section that
 * SetLicenseServiceProxySetting later reads when SetLicenseAuthorisationURL builds the license
 * client. The log folder and log file name are static fields fixed when the class is first used,
 * and many members depend on HttpContext.Current and session values.
 */
using System;
using System.Collections;
using System.Configuration;
using System.IO;
using System.Data;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml;
using System.Management;
using System.Net.Mail;
using System.Net;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using AjaxControlToolkit;
using System.ServiceModel;
using System.ServiceModel.Channels;
using TAClientCommon;

/// <summary>
/// Holds no instance state: every member is static, and apart from the two log fields, values come
/// from configuration, the session or the current HTTP context at call time.
/// </summary>
public class clsCommon
{ 
    /// <summary>
    /// Mapped through HttpContext.Current once, when the class is first initialized, so the first
    /// use of any clsCommon member must happen inside a request; otherwise the static initializer
    /// throws and the type cannot be used for the rest of the process.
    /// </summary>
    private static string strDatabaseErrorLogPath = System.Web.HttpContext.Current.Server.MapPath("~/Attachment/DatabaseManager/ErrorLog");
    /// <summary>
    /// Computed once at type initialization, so every UpdateLog call writes to the file named after
    /// the month, day and year on which the class was first used, not the date of each write.
    /// </summary>
    private static string strDatabaseErrorLogFileName = System.DateTime.Now.ToString("MMddyyyy");
    public static string SiteURL
    {
        get
        {
            // The key must exist in appSettings: a missing key makes the indexer return null and
            // ToString throw. SupportEmail, CCSupportEmail and GUIDKey below read their keys the
            // same way.
            return ConfigurationManager.AppSettings["SiteURL"].ToString();
        }
    }
    public static string SupportEmail
    {
        get
        {
            return ConfigurationManager.AppSettings["SupportEmail"].ToString();
        }
    }
    public static string CCSupportEmail
    {
        get
        {
            return ConfigurationManager.AppSettings["CCSupportEmail"].ToString();
        }
    }
    public static string GUIDKey
    {
        get
        {
            // Used as the MAC key by QueryStringEncode and QueryStringDecode, so changing it makes
            // every previously issued encoded query string decode to an empty string.
            return ConfigurationManager.AppSettings["GUIDKey"].ToString();
        }
    }
    public static string MainShiftBgColor
    {
        // Fixed hex colour strings rather than configuration values; changing a shift colour needs
        // a code change here.
        get { return "#1b76a6"; }
    }
    public static string OptionalShiftBgColor
    {
        get { return "#78e1ff"; }
    }
       /// <summary>
    /// used to close session
    /// </summary>
    public static void Logout()
    {
        // Adding an empty session cookie to the response overwrites the browser's copy, so the old
        // session id is no longer sent on later requests.
        HttpContext.Current.Response.Cookies.Add(new HttpCookie("ASP.NET_SessionId", ""));
        // Removes only a session item whose key is the session's own id; the whole session is
        // ended by the Abandon calls below.
        HttpContext.Current.Session.Remove(HttpContext.Current.Session.SessionID);
        // SignOut removes the forms-authentication ticket cookie, so the next request is no longer
        // authenticated.
        FormsAuthentication.SignOut();
        HttpContext.Current.Session.Abandon();
        HttpContext.Current.Session.Abandon();
        HttpContext.Current.Session.Clear();
        HttpContext.Current.Session.RemoveAll();
        // The single-argument Redirect ends the current response, so code placed after a call to
        // Logout does not run.
        HttpContext.Current.Response.Redirect(FormsAuthentication.LoginUrl);
    } 
    
    /// <summary>
    /// Destroys any object that has a Dispose method on it.
    /// </summary>
    /// <param name="object"></param>
    public static void DisposeOf(object obj)
    {
        // Null is ignored, and objects that do not implement IDisposable pass through untouched,
        // which lets the list fillers hand it DAL, EAL and DataTable objects alike without
        // checking their types.
        if (obj != null)
        {
            if (obj is IDisposable)
            {
                ((IDisposable)(obj)).Dispose();
            }

            obj = null;
        }
    }

    /// <summary>
    /// used to send generic information mail
    /// </summary>
    /// <param name="EmailTo"></param>
    /// <param name="EmailFrom"></param>
    /// <param name="EmailSubject"></param>
    /// <param name="EmailBody"></param>
    /// <param name="EmailCc"></param>
    /// <returns></returns>
    public static bool SendMail(string EmailTo, string EmailFrom, string EmailSubject, string EmailBody, string EmailCc)
    {
        // An empty recipient or sender makes the method return false without building a message or
        // contacting the mail server.
        if (EmailTo == string.Empty)
        {
            return false;
        }

        if ((EmailFrom == "") || (EmailTo == ""))
        {
            return false;
        }

        MailMessage objMessage = new MailMessage();
        // A parameterless SmtpClient takes its host, port and credentials from the mailSettings
        // section of the application configuration.
        SmtpClient objSMTPClient = new SmtpClient();
        MailAddress messageFrom = new MailAddress(EmailFrom);
        objMessage.From = messageFrom;
        try
        {
            // To.Add accepts a comma-separated list but throws on a semicolon-separated one, so
            // the catch retries with commas; "first;second" becomes "first,second".
            objMessage.To.Add(EmailTo);
        }
        catch
        {
            objMessage.To.Add(EmailTo.Replace(";", ","));
        }

        // The CC list is added only when non-empty and gets no semicolon retry, so it must already
        // be comma-separated or a single address.
        if (EmailCc != "")
        {
            objMessage.CC.Add(EmailCc);
        }

        objMessage.Subject = EmailSubject;
        // The body is sent as HTML, so callers passing user-entered text should escape it first,
        // for example with stripHTML.
        objMessage.IsBodyHtml = true;
        objMessage.Body = EmailBody;

        try
        {
            // True is returned only after Send completes; any send exception leads to the false
            // return at the end, and the exception message is not kept.
            objSMTPClient.Send(objMessage);
            return true;
        }
        catch (Exception ex)
        {
            ex.Message.ToString();
            objMessage.Dispose(); objMessage = null;
        }

        return false;
    }

    public static string GetDateString(object value)
    {
        // Returns an empty string for null and for any value that converts to DateTime.MinValue;
        // otherwise the value is parsed with the session culture but printed with
        // ToShortDateString, which uses the current thread culture.
        if (value == null || ToFormatedDate(value) == DateTime.MinValue )
            return string.Empty;

        return ToFormatedDate(value).ToShortDateString();
    }

    public static System.Drawing.Image ResizeImage(int bmpW, int bmpH, Stream upFileStream)
    {
        // tw and th start as the target box; one side stays fixed and the other is derived from
        // the source aspect ratio in the branches below.
        int tw = bmpW;
        int th = bmpH;

        //Create a bitmap based on the uploaded file
        System.Drawing.Bitmap originalPic = new System.Drawing.Bitmap(new System.Drawing.Bitmap(upFileStream));

        //Figure out what to resize image
        int imgSourceWidth = originalPic.Width;
        int imgSourceHeight = originalPic.Height;

        decimal resizeFactor = 0;

        // Landscape source: width is fixed at bmpW and height scaled to match; an 800x600 image
        // into a 200x200 box gives factor 0.25 and a 200x150 result.
        if (imgSourceWidth > imgSourceHeight)
        {
            resizeFactor = (decimal)tw / (decimal)imgSourceWidth;
            th = System.Convert.ToInt32((decimal)imgSourceHeight * resizeFactor);
            System.Convert.ToInt32((bmpH - th) / 2);
        }
        else if (imgSourceWidth < imgSourceHeight)
        {
            // Portrait source: height is fixed at bmpH and width scaled; a 600x800 image into a
            // 200x200 box gives factor 0.25 and a 150x200 result.
            resizeFactor = (decimal)th / (decimal)imgSourceHeight;
            tw = System.Convert.ToInt32((decimal)imgSourceWidth * resizeFactor);
            System.Convert.ToInt32((bmpW - tw) / 2);
        }
        else if (imgSourceWidth == imgSourceHeight)
        {
            // Square source: both sides become bmpH and bmpW plays no part; a 500x500 image into a
            // 300x200 box gives factor 0.4 and a 200x200 result.
            resizeFactor = (decimal)th / (decimal)imgSourceHeight;
            tw = System.Convert.ToInt32((decimal)imgSourceWidth * resizeFactor);
            System.Convert.ToInt32((bmpW - tw) / 2);
            System.Convert.ToInt32((bmpH - th) / 2);
        }

        // The output canvas is exactly tw by th, with no padding up to the full box, and it keeps
        // the source DPI so the printed size scales with the pixel size.
        System.Drawing.Bitmap resizedBmp = new System.Drawing.Bitmap(tw, th);
        resizedBmp.SetResolution(originalPic.HorizontalResolution, originalPic.VerticalResolution);

        System.Drawing.Graphics Graphic = System.Drawing.Graphics.FromImage(resizedBmp);

        // Any exception while drawing is swallowed, and the bitmap is still returned, holding only
        // the transparent background.
        try
        {
            //Background colour
            Graphic.Clear(System.Drawing.Color.Transparent);

            //Specify picture quality
            Graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            Graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            //New width and height based on aspect ratio
            Graphic.DrawImage(originalPic, 0, 0, tw, th);



        }
#pragma warning disable 0168
        catch
        {

        }
#pragma warning restore 0168
        finally
        {
            // The source bitmap and the Graphics object are released here, but the returned bitmap
            // is not: the caller owns it and must dispose it.
            originalPic.Dispose();
            Graphic.Dispose();
        }

        return resizedBmp;
    }

    public static string TimeAttendanceStringEncode(string value, string key)
    {
        // hashing
        var encrypt = new MACTripleDES();
        // Hashing the UTF-8 key with MD5 yields 16 bytes, a length TripleDES accepts as a key, so
        // any key string of any length can be used.
        var md5 = new MD5CryptoServiceProvider();
        encrypt.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));

        // The result is base64 of the UTF-8 text, a hyphen, then base64 of its MAC. Base64 never
        // contains a hyphen, so the decoder can split on it; the first part decodes straight back
        // to the plain text, so the value is tagged, not hidden.
        return Convert.ToBase64String(Encoding.UTF8.GetBytes(value)) + Convert.ToChar("-") + Convert.ToBase64String(encrypt.ComputeHash(Encoding.UTF8.GetBytes(value)));
    }

    public static string TimeAttendanceStringDecode(string value, string key)
    {

        string strID;
        string strHash;
        string strHashRes;

        strID = "";
        strHash = "";
        strHashRes = "";

        // hashing
        var encrypt = new MACTripleDES();
        var md5 = new MD5CryptoServiceProvider();
        // The key must be derived exactly as in TimeAttendanceStringEncode, or every MAC
        // comparison fails.
        encrypt.Key = md5.ComputeHash(Encoding.UTF8.GetBytes(key));

        try
        {
            // string parser
            strID = Encoding.UTF8.GetString(Convert.FromBase64String(value.Split(Convert.ToChar("-"))[0]));
            // Decoding and re-encoding the received MAC turns it into canonical base64 before the
            // string comparison; malformed base64 throws FormatException here.
            strHash = Convert.ToBase64String(Convert.FromBase64String(value.Split(Convert.ToChar("-"))[1]));

            // hash compare
            strHashRes = Convert.ToBase64String(encrypt.ComputeHash(Encoding.UTF8.GetBytes(strID)));

            // A mismatch is raised as an exception only so that it follows the same path as parse
            // failures.
            if (strHash != strHashRes) { throw new ArgumentException("Hash value does not match"); }
        }
        catch (Exception ex)
        {
            // Every failure, whether a missing separator, bad base64 or a wrong MAC, returns an
            // empty string, so callers test the result for empty instead of catching exceptions.
            strID = string.Empty;
        }

        return strID;
    }

    /// <summary>
    /// Base64 output can contain '/' and '=' as well as '+', and all three are escaped by UrlEncode
    /// so the value survives as one query-string parameter.
    /// </summary>
    public static string QueryStringEncode(string value)
    {
        //Query string encoding + URL encode(to avoid + sign)
        return HttpUtility.UrlEncode(clsCommon.TimeAttendanceStringEncode(value, clsCommon.GUIDKey));
    }
    /// <summary>
    /// No URL decoding happens here, so the value passed in must be the decoded form of what
    /// QueryStringEncode produced.
    /// </summary>
    public static string QueryStringDecode(string value)
    {
        return clsCommon.TimeAttendanceStringDecode(value, clsCommon.GUIDKey);
    }
    /// <summary>
    /// Splits "a=1&amp;b=2" into keys a and b with values 1 and 2; "a=b=c" keeps only "b" as the
    /// value for a, because only the first piece after the first '=' is stored.
    /// </summary>
    public static Hashtable GetQueryString(string DataValue)
    {
        string[] split1 = DataValue.Split(new Char[] { '&' });
        Hashtable hashtable = new Hashtable();
        try
        {
            if (split1.Length > 0)
            {
                for (int i = 0; i <= split1.Length - 1; i++)
                {
                    string[] split2 = split1[i].Split(new Char[] { '=' });
                    // A pair with no '=' or a repeated key throws, and the catch returns the pairs
                    // collected so far; an empty input yields an empty table, because its single
                    // empty piece has no second part.
                    hashtable.Add(split2[0], split2[1]);
                }
            }
        }
        catch (Exception ex)
        {
            return hashtable;
        }
        return hashtable;
    }
    public static string stripHTML(string htmlText)
    {
        string strMessage = TAClientCommon.clsCheckDBNull.ToStr(htmlText);

        // Only angle brackets are replaced: "a<b>" becomes "a&lt;b&gt;", while ampersands and
        // quotes pass through unchanged.
        strMessage = strMessage.Replace("<", "&lt;");
        strMessage = strMessage.Replace(">", "&gt;");

        return strMessage;
    }

    //**********************************Custom dropdown fill**************************
    public static void CustomBindDropDown(DropDownList drpList,DataTable dtDropdown,string dataText,string dataValue, bool blnAddSelectRow)
    {
        // DataBind replaces the list's items, so the "Select" entry with value -1 is inserted
        // after binding; inserting it first would lose it.
        drpList.DataSource = dtDropdown;
        drpList.DataTextField=dataText;
        drpList.DataValueField=dataValue;
        drpList.DataBind();
        if (blnAddSelectRow)
        {
            drpList.Items.Insert(0, new ListItem("Select", "-1"));
        }
    }
    /// <summary>
    /// Same as the DataTable overload, but the view's own sort and filter decide which rows appear
    /// and in what order.
    /// </summary>
    public static void CustomBindDropDown(DropDownList drpList, DataView dvDropdown, string dataText, string dataValue, bool blnAddSelectRow)
    {
        drpList.DataSource = dvDropdown;
        drpList.DataTextField = dataText;
        drpList.DataValueField = dataValue;
        drpList.DataBind();
        if (blnAddSelectRow)
        {
            drpList.Items.Insert(0, new ListItem("Select", "-1"));
        }
    }
    public static string Imagepath
    {
        get
        {        
            // Plain concatenation with no separator: SiteURL must end with a slash for the result
            // to point inside App_Themes.
            return clsCommon.SiteURL + "App_Themes/AdminTheme/images/";
        }
    }
    public static void FillCheckBoxList(CheckBoxList cblList, DataTable dtSource, string strTextField, string strValueField, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        if (dtSource != null)
        {
            // Sorting DefaultView changes the table's shared default view, so any other code
            // reading dtSource.DefaultView afterwards sees rows ordered by the text column.
            DataView dv = dtSource.DefaultView;
            dv.Sort = strTextField + " ASC";
            cblList.DataSource = dv;
            cblList.DataTextField = strTextField;
            cblList.DataValueField = strValueField;
            cblList.DataBind();
        }
        // The placeholder is added even when dtSource is null, in which case it becomes the only
        // entry in the list.
        if (blnSelectMessage == true)
        {
            cblList.Items.Insert(0, new ListItem(strSelectString, strSelectValue));
        }
    }
    public static void FillDropDownList(DropDownList ddlList, DataTable dtSource, string strTextField, string strValueField, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        // Same flow as FillCheckBoxList, but no items are cleared first, so a null source leaves
        // whatever the list already held.
        if (dtSource != null)
        {
            DataView dv = dtSource.DefaultView;
            dv.Sort = strTextField + " ASC";
            ddlList.DataSource = dv;
            ddlList.DataTextField = strTextField;
            ddlList.DataValueField = strValueField;
            ddlList.DataBind();
        }

        if (blnSelectMessage == true)
        {
            ddlList.Items.Insert(0, new ListItem(strSelectString, strSelectValue));
        }
        // Tooltips are set after the placeholder insert, so the placeholder gets a title too.
        BindTooltip(ddlList);
    }
    /// <summary>
    /// Fills a list without a "select" entry; the value field comes first, as the sign-in page's
    /// language list passes it.
    /// </summary>
    public static void FillDropDownList(DropDownList ddlList, DataTable dtSource, string strValueField, string strTextField)
    {
        // Passes an empty placeholder and isSort false, so the rows keep the order the query
        // returned.
        FillDropDownList(ddlList, dtSource, strTextField, strValueField, "", "", false, false);
    }
    public static void FillDropDownList(DropDownList ddlList, DataTable dtSource, string strTextField, string strValueField, string strSelectString, string strSelectValue, bool blnSelectMessage,bool isSort)
    {
        // Clearing first matters because binding is skipped when there are no rows; without it,
        // items from an earlier fill would remain. dtSource must not be null, since Rows is read
        // directly.
        ddlList.Items.Clear();
        if (dtSource.Rows.Count > 0)
        {
            DataView dv = dtSource.DefaultView;
            // With isSort true the table's shared DefaultView is sorted by the text column, which
            // affects other users of that view as in FillCheckBoxList.
            if (isSort)
            {
                dv.Sort = strTextField + " ASC";
            }
            ddlList.DataSource = dv;
            ddlList.DataTextField = strTextField;
            ddlList.DataValueField = strValueField;
            ddlList.DataBind();
        }

        // The placeholder goes in after DataBind so binding cannot replace it, and with no rows it
        // becomes the only item.
        if (blnSelectMessage == true)
        {
            ddlList.Items.Insert(0, new ListItem(strSelectString, strSelectValue));
        }
        BindTooltip(ddlList);
    }

    private static void BindTooltip(DropDownList lc)
    {
        // Copies each item's text into a title attribute so browsers show the full text on hover.
        // ListItem attributes are not kept in view state, so the tooltips must be set again
        // whenever the list is rebuilt on postback.
        for (int li = 0; li < lc.Items.Count; li++)
        {
            lc.Items[li].Attributes.Add("title", lc.Items[li].Text);
        }
    }
    public static void FillEmployeeDropdown(DropDownList ddlDropdown, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        // Lists active employees for the session user, sorted by name, and reads only the first
        // table of the returned DataSet.
        FillDropDownList(ddlDropdown, objEmployeeDAL.SelectAllActive(SessionUtility.UserID).Tables[0], "EmployeeName", "EmployeeId", strSelectString, strSelectValue, blnSelectMessage, true);
    }


    public static void FillCompanyDropdown(DropDownList ddlCompany, string strSelectString, string strSelectValue = "", bool blnSelectMessage = true)
    {

        DAL.clsCompanyDAL objCompanyDAL = new DAL.clsCompanyDAL();
        EAL.clsCompanyEAL objCompanyEAL = new EAL.clsCompanyEAL();
        // The session user id scopes the company query; with the default arguments a placeholder
        // with an empty value is shown.
        objCompanyEAL.UserIdRef = SessionUtility.UserID;
        FillDropDownList(ddlCompany, objCompanyDAL.SelectCustomRecords(objCompanyEAL).Tables[0], "CompanyName", "CompanyID", strSelectString, strSelectValue, blnSelectMessage, true);

        DisposeOf(objCompanyDAL);
    }

    public static void FillFilterDepartmentDropdown(DropDownList ddlDepartment)
    {
        DAL.clsDepartmentDAL objDepartmentDAL = new DAL.clsDepartmentDAL();

        EAL.clsDepartmentEAL objDepartmentEAL = new EAL.clsDepartmentEAL();
        objDepartmentEAL.UserIdRef = SessionUtility.UserID;
        // Filter pages get an "All Department" entry with an empty value, while
        // FillDepartmentDropdown runs the same query with a "Select Department" label; both use ""
        // as the placeholder value.
        FillDropDownList(ddlDepartment, objDepartmentDAL.SelectByCriteria(objDepartmentEAL), "DepartmentName", "DepartmentId", "All Department", "", true, true);

        DisposeOf(objDepartmentDAL);
        DisposeOf(objDepartmentEAL);
    }
    public static void FillDepartmentDropdown(DropDownList ddlDepartment)
    {
        DAL.clsDepartmentDAL objDepartmentDAL = new DAL.clsDepartmentDAL();

        EAL.clsDepartmentEAL objDepartmentEAL = new EAL.clsDepartmentEAL();
        objDepartmentEAL.UserIdRef = SessionUtility.UserID;
        FillDropDownList(ddlDepartment, objDepartmentDAL.SelectByCriteria(objDepartmentEAL), "DepartmentName", "DepartmentId", "Select Department", "", true, true);

        DisposeOf(objDepartmentDAL);
        DisposeOf(objDepartmentEAL);
    }
    public static void FillDepartmentDropdownByCompany(DropDownList ddlDepartment, decimal CompanyId, string SelectMessage)
    {
        DAL.clsDepartmentDAL objDepartmentDAL = new DAL.clsDepartmentDAL();
        EAL.clsDepartmentEAL objDepartmentEAL = new EAL.clsDepartmentEAL();

        // The company id is passed to the query as text along with the session user id, and the
        // list always gets the "Select Department" placeholder.
        FillDropDownList(ddlDepartment, objDepartmentDAL.SelectByCompanyId(CompanyId.ToString(), SessionUtility.UserID), "DepartmentName", "DepartmentId", "Select Department", "", true, true);

        DisposeOf(objDepartmentDAL);
        DisposeOf(objDepartmentEAL);
    }
    public static void FillUsersDropdown(DropDownList ddlList)
    {
        DAL.clsUserDAL objUserDAL = new DAL.clsUserDAL();
        // The user list comes straight from the DAL with no session-user filter object.
        DataTable dtUsers = objUserDAL.SelectUsersForDropdown();
        FillDropDownList(ddlList, dtUsers, "UserName", "UserId", "Select User", "", true, true);

        DisposeOf(objUserDAL);
        DisposeOf(dtUsers);
    }
    public static void FillUsersDropdownForScheduleReport(DropDownList ddlList)
    {
        DAL.clsUserDAL objUserDAL = new DAL.clsUserDAL();
        EAL.clsUserEAL objUserEAL = new EAL.clsUserEAL();
        // The filter object is passed with no session user set on it, and only the first table of
        // the DataSet is bound.
        DataSet dsUsers = objUserDAL.getUserDetails(objUserEAL);

        FillDropDownList(ddlList, dsUsers.Tables[0], "UserName", "UserId", "Select User", "", true, true);

        DisposeOf(objUserDAL);
        DisposeOf(dsUsers.Tables[0]);
    }
    
    public static void FillFilterBranchDropdown(DropDownList ddlBranch)
    {
        DAL.clsBranchDAL objBranchDAL = new DAL.clsBranchDAL();

        EAL.clsBranchEAL objBranchEAL = new EAL.clsBranchEAL();
        objBranchEAL.UserIdRef = SessionUtility.UserID;

        // Same pattern as the department fillers: the session user scopes the query, and "All
        // Branch" is the filter-page placeholder.
        FillDropDownList(ddlBranch, objBranchDAL.SelectByCriteria(objBranchEAL), "BranchName", "BranchId", "All Branch", "", true, true);

        DisposeOf(objBranchDAL);
        DisposeOf(objBranchEAL);
    }
    public static void FillBranchDropdown(DropDownList ddlBranch)
    {
        DAL.clsBranchDAL objBranchDAL = new DAL.clsBranchDAL();

        EAL.clsBranchEAL objBranchEAL = new EAL.clsBranchEAL();
        objBranchEAL.UserIdRef = SessionUtility.UserID;

        // Same query as FillFilterBranchDropdown, with a "Select Branch" placeholder.
        FillDropDownList(ddlBranch, objBranchDAL.SelectByCriteria(objBranchEAL), "BranchName", "BranchId", "Select Branch", "", true, true);

        DisposeOf(objBranchDAL);
        DisposeOf(objBranchEAL);
    }
    public static void FillFilterDesignationDropdown(DropDownList ddlDesignation, decimal DepartmentIdRef)
    {
        DAL.clsDesignationDAL objDesignationDAL = new DAL.clsDesignationDAL();
        EAL.clsDesignationEAL objDesignationEAL = new EAL.clsDesignationEAL();
        // A department id of 0 leaves DepartmentIdList unset so designations are not narrowed by
        // department; any other value restricts the list to that one department.
        if (DepartmentIdRef != 0)
        {
            objDesignationEAL.DepartmentIdList = DepartmentIdRef.ToString();
        }
        objDesignationEAL.UserIdRef = SessionUtility.UserID;

        FillDropDownList(ddlDesignation, objDesignationDAL.SelectByCriteria(objDesignationEAL, true), "DesignationName", "DesignationId", "All Designation", "", true, true);

        DisposeOf(objDesignationDAL);
        DisposeOf(objDesignationEAL);
    }
    public static void FillDesignationDropdown(DropDownList ddlDesignation, decimal DepartmentIdRef)
    {
        DAL.clsDesignationDAL objDesignationDAL = new DAL.clsDesignationDAL();
        EAL.clsDesignationEAL objDesignationEAL = new EAL.clsDesignationEAL();
        // Unlike the filter version, the department id is always set, so 0 is passed on as the
        // text "0".
        objDesignationEAL.DepartmentIdList = DepartmentIdRef.ToString();
        objDesignationEAL.UserIdRef = SessionUtility.UserID;

        FillDropDownList(ddlDesignation, objDesignationDAL.SelectByCriteria(objDesignationEAL, true), "DesignationName", "DesignationId", "Select Designation", "", true, true);

        DisposeOf(objDesignationDAL);
        DisposeOf(objDesignationEAL);
    }
    public static void FillFilterGradeDropdown(DropDownList ddlGrade)
    {
        DAL.clsGradeDAL objGradeDAL = new DAL.clsGradeDAL();

        EAL.clsGradeEAL objGradeEAL = new EAL.clsGradeEAL();
        objGradeEAL.UserIdRef = SessionUtility.UserID;
        // Grades are scoped by the session user and placed under an "All Grade" placeholder for
        // filter pages.
        FillDropDownList(ddlGrade, objGradeDAL.SelectByCriteria(objGradeEAL), "GradeName", "GradeId", "All Grade", "", true, true);

        DisposeOf(objGradeDAL);
        DisposeOf(objGradeEAL);
    }
    public static void FillGradeDropdown(DropDownList ddlGrade)
    {
        DAL.clsGradeDAL objGradeDAL = new DAL.clsGradeDAL();

        EAL.clsGradeEAL objGradeEAL = new EAL.clsGradeEAL();
        objGradeEAL.UserIdRef = SessionUtility.UserID;
        FillDropDownList(ddlGrade, objGradeDAL.SelectByCriteria(objGradeEAL), "GradeName", "GradeId", "Select Grade", "", true, true);

        DisposeOf(objGradeDAL);
        DisposeOf(objGradeEAL);
    }
    public static void FillRoleDropdown(DropDownList ddlRole)
    {
        DAL.clsRoleDAL objRoleDAL = new DAL.clsRoleDAL();

        EAL.clsRoleEAL objRoleEAL = new EAL.clsRoleEAL();
        objRoleEAL.UserIdRef = SessionUtility.UserID;
        // Roles are scoped by the session user and always get the "Select Role" placeholder.
        FillDropDownList(ddlRole, objRoleDAL.SelectByCriteria(objRoleEAL), "RoleName", "RoleId", "Select Role", "", true, true);

        DisposeOf(objRoleDAL);
        DisposeOf(objRoleEAL);
    }
   
    public static void FillFilterWorkingRulesDropdown(DropDownList drpWorkingRules)
    {
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();

        // The filter object is passed with no session user set, and the list always gets the
        // "Select Working Rule" placeholder.
        FillDropDownList(drpWorkingRules, objWorkingRuleDAL.SelectByCriteria(objWorkingRuleEAL), "WorkingRuleName", "WorkingRuleID", "Select Working Rule", "", true, true);

        DisposeOf(objWorkingRuleEAL);
        DisposeOf(objWorkingRuleDAL);
    }
    public static void FillFilterWorkingRulesDropdownForEmployeePortal(DropDownList drpWorkingRules, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();

        // Scoped by the session's employee rather than the session user, and the value field is
        // WorkingRuleIDref instead of WorkingRuleID.
        objWorkingRuleEAL.EmployeeId = SessionUtility.EmployeeId;
        FillDropDownList(drpWorkingRules, objWorkingRuleDAL.FillEmployeeWorkingRuleDropdown(objWorkingRuleEAL), "WorkingRuleName", "WorkingRuleIDref", strSelectString, strSelectValue, blnSelectMessage, true);

        DisposeOf(objWorkingRuleEAL);
        DisposeOf(objWorkingRuleDAL);
    }

    public static void FillFilterWorkingRulesDropdown(DropDownList drpWorkingRules, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();

        // The rules are queried once to check for rows and queried again for the bind below.
        DataTable dt = objWorkingRuleDAL.SelectByCriteria(objWorkingRuleEAL);
        // Three outcomes: rows give a normal fill; no rows with a non-empty placeholder gives just
        // that placeholder; otherwise a "No working rule found" entry. The two no-row cases insert
        // at the top without clearing existing items.
        if (dt.Rows.Count > 0)
            FillDropDownList(drpWorkingRules, objWorkingRuleDAL.SelectByCriteria(objWorkingRuleEAL), "WorkingRuleName", "WorkingRuleID", strSelectString, strSelectValue, blnSelectMessage, true);
        else if(blnSelectMessage && strSelectString.Length > 0)
            drpWorkingRules.Items.Insert(0, new ListItem(strSelectString, strSelectValue));  
        else
            drpWorkingRules.Items.Insert(0, new ListItem("No working rule found", ""));

        DisposeOf(objWorkingRuleEAL);
        DisposeOf(objWorkingRuleDAL);
    }

    public static void FillFilterPatternDropdown(DropDownList drpAppliedPattern, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();

        // Same three-way handling as FillFilterWorkingRulesDropdown, using applied schedule
        // patterns and a "No applied pattern found" fallback.
        DataTable dt = objWorkingRuleDAL.SelectByCriteriaPattern(objWorkingRuleEAL);
        if (dt.Rows.Count > 0)
            FillDropDownList(drpAppliedPattern, objWorkingRuleDAL.SelectByCriteriaPattern(objWorkingRuleEAL), "PatternName", "SchedulePatternID", strSelectString, strSelectValue, blnSelectMessage, true);
        else if (blnSelectMessage && strSelectString.Length > 0)
            drpAppliedPattern.Items.Insert(0, new ListItem(strSelectString, strSelectValue));
        else
            drpAppliedPattern.Items.Insert(0, new ListItem("No applied pattern found", ""));

        DisposeOf(objWorkingRuleEAL);
        DisposeOf(objWorkingRuleDAL);
    }

    /// <summary>
    /// used to fill Working Rule Date Period Dropdown
    /// </summary>
    /// <param name="strSelectString"></param>
    /// <param name="strSelectValue"></param>
    /// <param name="blnSelectMessage"></param>
    public static void FillWorkingRuleDatePeriodDropdown(DropDownList drpWorkingPeriod, decimal WorkingRuleIDref, string strSelectString, string strSelectValue, bool blnSelectMessage, bool setCurrentPeriod)
    {
        // A non-positive rule id inserts a "Select working rule" entry at the top without clearing
        // the list or querying anything.
        if (WorkingRuleIDref > 0)
        {
            DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
            EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();
            objWorkingRuleEAL.WorkingRuleID = WorkingRuleIDref;

            DataTable dt = objWorkingRuleDAL.SelectDatePeriods(objWorkingRuleEAL);
            // Bound with no placeholder: each item shows ClockingPeriod and carries ClockingDate
            // as its value.
            drpWorkingPeriod.DataSource = dt;
            drpWorkingPeriod.DataTextField = "ClockingPeriod";
            drpWorkingPeriod.DataValueField = "ClockingDate";
            drpWorkingPeriod.DataBind();

            DisposeOf(objWorkingRuleDAL);
            DisposeOf(objWorkingRuleEAL);

            //Set Current Period selected
            if (setCurrentPeriod)
            {
                // Filtering the table's default view finds the current period; its ClockingDate
                // becomes the selected value, which matches an item because the list was bound
                // from the same table.
                DataView dv = dt.DefaultView;
                dv.RowFilter = "IsCurrentPeriod=1";

                if (dv.Count > 0)
                    drpWorkingPeriod.SelectedValue = clsCheckDBNull.ToStr(dv[0]["ClockingDate"]);

                // Clearing the filter returns the table's shared default view to all rows for any
                // later reader.
                dv.RowFilter = "";
            }

        }
        else
        {
            drpWorkingPeriod.Items.Insert(0, "Select working rule");
        }
    }
    public static void FillTimeCategoryDropdown(DropDownList ddlTimeCategory, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsTimeCategoryDAL objTimeCategoryDAL = new DAL.clsTimeCategoryDAL();
        EAL.clsTimeCategoryEAL objTimeCategoryEAL = new EAL.clsTimeCategoryEAL();
        // Time categories are bound with sorting on, and the caller controls the placeholder.
        FillDropDownList(ddlTimeCategory, objTimeCategoryDAL.SelectByCriteria(objTimeCategoryEAL), "CategoryName", "TimeCategoryID", strSelectString, strSelectValue, blnSelectMessage, true);

        DisposeOf(objTimeCategoryDAL);
        DisposeOf(objTimeCategoryEAL);
    }
    public static void FillAbsenceBookOptionDropdown(DropDownList ddl, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        // Each insert goes to index 0, so the final order is reversed: placeholder (if requested),
        // then "Use Hours For booking", then "Calculate Hours From Daily Settings". Values are the
        // enum members' GetHashCode results, which for an int-based enum equal their numeric
        // values.
        ddl.Items.Insert(0, new ListItem(ClearTextFromEnum(clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings.ToString()), clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings.GetHashCode().ToString()));
        ddl.Items.Insert(0, new ListItem(ClearTextFromEnum(clsEnum.AbsenceBookingOption.Use_Hours_For_booking.ToString()), clsEnum.AbsenceBookingOption.Use_Hours_For_booking.GetHashCode().ToString()));
        if (blnSelectMessage == true)
        {
            ddl.Items.Insert(0, new ListItem(strSelectString, strSelectValue));
        }
    }
    public static void FillReduce_E_H_S_DayUnitDropdown(DropDownList ddl, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        // Same reversal applies: the list ends up as placeholder, "Reduce Employee Sick days",
        // "Reduce Employee Holidays", "No Reduction".
        ddl.Items.Insert(0, new ListItem(ClearTextFromEnum(clsEnum.Reduce_E_H_S_DayUnit.No_Reduction.ToString()), clsEnum.Reduce_E_H_S_DayUnit.No_Reduction.GetHashCode().ToString()));
        ddl.Items.Insert(0, new ListItem(ClearTextFromEnum(clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Holidays.ToString()), clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Holidays.GetHashCode().ToString()));
        ddl.Items.Insert(0, new ListItem(ClearTextFromEnum(clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Sick_days.ToString()), clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Sick_days.GetHashCode().ToString()));

        if (blnSelectMessage == true)
        {
            ddl.Items.Insert(0, new ListItem(strSelectString, strSelectValue));
        }
    }

    public static void FillAbsenceCodeDropdown(DropDownList ddlCode, string strSelectString, string strSelectValue, bool blnSelectMessage, bool DisplayAll = true)
    {
        DAL.clsAbsenceCodeDAL objAbsenceCodeDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objAbsenceCodeEAL = new EAL.clsAbsenceCodeEAL();
        // DisplayAll is passed straight to the DAL query; it defaults to true.
        FillDropDownList(ddlCode, objAbsenceCodeDAL.SelectCustomRecords(objAbsenceCodeEAL, DisplayAll), "AbsenceCode", "AbsenceCodeID", strSelectString, strSelectValue, blnSelectMessage, true);

        DisposeOf(objAbsenceCodeDAL);
        DisposeOf(objAbsenceCodeEAL);
    }

    public static void FillAbsenceCodeDropdownForLeaveRequests(DropDownList ddlCode, string strSelectString, string strSelectValue, bool blnSelectMessage, bool DisplayAll = true)
    {
        DAL.clsAbsenceCodeDAL objAbsenceCodeDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objAbsenceCodeEAL = new EAL.clsAbsenceCodeEAL();
        // Same binding as FillAbsenceCodeDropdown, but rows come from the leave-request query.
        FillDropDownList(ddlCode, objAbsenceCodeDAL.SelectCustomRecordsForLeaveRequests(objAbsenceCodeEAL, DisplayAll), "AbsenceCode", "AbsenceCodeID", strSelectString, strSelectValue, blnSelectMessage, true);

        DisposeOf(objAbsenceCodeDAL);
        DisposeOf(objAbsenceCodeEAL);
    }

    public static void FillFixedAbsenceCodeDropdown(DropDownList ddlCode, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsAbsenceCodeDAL objAbsenceCodeDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objAbsenceCodeEAL = new EAL.clsAbsenceCodeEAL();
        // Always passes true as the DAL's DisplayAll argument.
        FillDropDownList(ddlCode, objAbsenceCodeDAL.SelectCustomRecords(objAbsenceCodeEAL, true), "AbsenceCode", "AbsenceCodeID", strSelectString, strSelectValue, blnSelectMessage, true);

        DisposeOf(objAbsenceCodeDAL);
        DisposeOf(objAbsenceCodeEAL);
    }

    public static void BindGridPaging(DataTable dtSource, ref GridView gvSource, int intPageSize, int intCurrentPage)
    {
        // The whole table is handed over through its default view, so any sort or filter on that
        // view carries into the grid; PageSize limits the rows shown per page.
        PagedDataSource objPage = new PagedDataSource();
        objPage.DataSource = dtSource.DefaultView;
        objPage.AllowPaging = true;
        objPage.PageSize = intPageSize;

        // Cell spacing is 1 when there are rows and 0 when the grid is empty.
        if (dtSource != null && dtSource.Rows.Count > 0)
        {
            gvSource.CellSpacing = 1;
        }
        else
        {
            gvSource.CellSpacing = 0;
        }
        gvSource.DataSource = objPage;
        gvSource.DataBind();
    }

     public static LicenseAuthorisation.LicenseAuthorisationClient SetLicenseAuthorisationURL()
    {
        LicenseAuthorisation.LicenseAuthorisationClient objLicenseAuthorisationClient = null;
        // With no admin site URL configured, null is returned and no client is created, so callers
        // must check for null.
        if (ApplicationConfiguration.AdminSiteURL != string.Empty)
        {
            // Slashes are trimmed from both ends before the service path is appended, so the base
            // URL works with or without a trailing slash.
            Uri address = new Uri(clsCheckDBNull.ToStr(ApplicationConfiguration.AdminSiteURL).Trim(new char[] { '/' }) + "/WCF_Service/LicenseAuthorisation.svc", UriKind.RelativeOrAbsolute);
            EndpointAddress BMEndpoint = new EndpointAddress(address);
            // Plain HTTP binding with no security mode, streamed responses, the largest allowed
            // message size and 50-minute open, close and receive timeouts.
            objLicenseAuthorisationClient = new LicenseAuthorisation.LicenseAuthorisationClient(new BasicHttpBinding()
            {
                Security =
                {
                    Mode = BasicHttpSecurityMode.None
                },
                MaxReceivedMessageSize = 2147483647,
                MaxBufferSize = int.MaxValue,
                TransferMode = TransferMode.StreamedResponse,
                CloseTimeout = new TimeSpan(0, 50, 0),
                OpenTimeout = new TimeSpan(0, 50, 0),
                ReceiveTimeout = new TimeSpan(0, 50, 0),
            }, BMEndpoint);

            // Proxy settings are applied after the binding is built, because they modify that
            // binding in place.
            SetLicenseServiceProxySetting(ref objLicenseAuthorisationClient);
        }
        return objLicenseAuthorisationClient;
    }

     public static void SetLicenseServiceProxySetting(ref LicenseAuthorisation.LicenseAuthorisationClient objLicenseAuthorisationClient)
     {
         // web.config is opened directly, so the values SetProxySetting wrote are read from the
         // file.
         System.Configuration.Configuration config = System.Web.Configuration.WebConfigurationManager.OpenWebConfiguration("~");

         AppSettingsSection appSettings = (AppSettingsSection)config.GetSection("appSettings");
         bool proxySettingEnable = false, proxyNetworkCredentialEnable = false;
         string proxyUserName = string.Empty, proxyPassword = string.Empty;

         // Each of the four keys must exist once appSettings is present, since Value is read
         // without a null check; SetProxySetting writes all four at its start.
         if (appSettings != null)
         {
             proxySettingEnable = clsCheckDBNull.ToBool(appSettings.Settings["ProxySettingEnable"].Value);
             proxyNetworkCredentialEnable = clsCheckDBNull.ToBool(appSettings.Settings["ProxyNetworkCredentialEnable"].Value);
             proxyUserName = clsCheckDBNull.ToStr(appSettings.Settings["ProxyUserName"].Value);
             proxyPassword = clsCheckDBNull.ToStr(appSettings.Settings["ProxyPassword"].Value);
         }

         // With the proxy disabled the binding keeps its defaults and no proxy credentials are
         // set.
         if (proxySettingEnable == true)
         {
             System.Net.Configuration.DefaultProxySection proxySection = (System.Net.Configuration.DefaultProxySection)config.GetSection("system.net/defaultProxy");
             // A binding's Name defaults to its type name; the client built in
             // SetLicenseAuthorisationURL uses BasicHttpBinding, so the second branch is the one
             // taken for it.
             if (objLicenseAuthorisationClient.Endpoint.Binding.Name == "WSHttpBinding")
             {
                 WSHttpBinding binding = (WSHttpBinding)objLicenseAuthorisationClient.Endpoint.Binding;
                 binding.ProxyAddress = proxySection.Proxy.ProxyAddress;
                 binding.BypassProxyOnLocal = false;
                 binding.UseDefaultWebProxy = false;
             }
             else if (objLicenseAuthorisationClient.Endpoint.Binding.Name == "BasicHttpBinding")
             {
                 BasicHttpBinding binding = (BasicHttpBinding)objLicenseAuthorisationClient.Endpoint.Binding;
                 // The address comes from the defaultProxy section written by SetProxySetting;
                 // UseDefaultWebProxy must be false for a binding's ProxyAddress to be used.
                 binding.ProxyAddress = proxySection.Proxy.ProxyAddress;
                 binding.BypassProxyOnLocal = false;
                 binding.UseDefaultWebProxy = false;
             }

             // Credentials are set only when the credential flag is on, which SetProxySetting sets
             // only when both user name and password are non-empty.
             if (proxyNetworkCredentialEnable == true)
             {
                 objLicenseAuthorisationClient.ClientCredentials.UserName.UserName = proxyUserName;
                 objLicenseAuthorisationClient.ClientCredentials.UserName.Password = proxyPassword;
             }
             DisposeOf(proxySection);
         }
         DisposeOf(config);
         DisposeOf(appSettings);
     }

   //**************For Error Logging  Functions And Classes********************************  
    public static void UpdateLog(string strSourcePageName, string logText)
    {
        try
        {
            // CreateDirectory does nothing if the folder already exists, so it is safe to call
            // before every write.
            Directory.CreateDirectory(strDatabaseErrorLogPath);
            string strFileName = strDatabaseErrorLogPath + "\\" + strDatabaseErrorLogFileName + ".txt";


            string strNewLineCharacter = Environment.NewLine;

            StreamWriter logger = null;

            // Opened in append mode, so every call adds a line to the day's file instead of
            // replacing it.
            logger = new StreamWriter(strFileName, true);

            // Each entry is the local time, the source page, a hyphen and the text, followed by a
            // newline.
            logger.Write(System.DateTime.Now.ToString() + " " + strSourcePageName + " - " + logText);
            logger.Write(strNewLineCharacter);
            logger.Close();
            logger.Dispose();

        }
#pragma warning disable 0168
        catch (Exception ex)
        {

        }
#pragma warning restore 0168
    }
    public static string UniqueNo()
    {
        ManagementObjectSearcher searcher = null;
        System.Management.ManagementObjectCollection theNICs = null;
        System.Management.ObjectQuery query = null;

        string strMACAddress = "";

        // Skips adapters with no manufacturer and those whose manufacturer is the vendor named in
        // the query, then takes the first remaining adapter that reports a MAC address.
        query = new System.Management.ObjectQuery("SELECT * FROM Win32_NetworkAdapter Where (Manufacturer IS Not NULL) And (Manufacturer <>'Microsoft')");
        searcher = new ManagementObjectSearcher(query);
        try
        {
            // The WMI query runs only when Get is called, which is why only this call sits inside
            // the try.
            theNICs = searcher.Get();
        }
        catch (NotImplementedException)
        {
            // Mono has no WMI: the first network adapter with an address gives the MAC address.
            foreach (System.Net.NetworkInformation.NetworkInterface nic in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
            {
                string mac = nic.GetPhysicalAddress().ToString();
                // Trimming zeros rejects empty and all-zero addresses. This path returns hex with
                // no separators, while the WMI path below returns colon-separated text, so the
                // same machine gives differently formatted results on the two paths.
                if (mac.Trim('0') != string.Empty)
                {
                    return mac;
                }
            }
            return strMACAddress;
        }

        // Adapters without a MACAddress are skipped; if none qualifies, an empty string is
        // returned.
        foreach (ManagementObject currentNIC in theNICs)
        {
            if (currentNIC["MACAddress"] != null)
            {
                strMACAddress = currentNIC["MACAddress"].ToString();
                break;
            }
        }

        query = null;
        searcher.Dispose();
        theNICs.Dispose();

        return strMACAddress;
    }

    #region "Set Proxy Setting"

    /// <summary>
    /// Set proxy setting into web.config
    /// </summary>
    /// <param name="host">Proxy ip address</param>
    /// <param name="port">Proxy port number</param>
    /// <param name="username">Proxy server username</param>
    /// <param name="password">Proxy server password</param>
    /// <returns>return blank if success else error message</returns>
    public static string SetProxySetting(string host, int port, string username, string password)
    {
        try
        {
            // All four settings are reset first, so an empty host, or a failure further on, leaves
            // the proxy disabled with no stored credentials.
            ApplicationConfiguration.SetSetting("ProxySettingEnable", "False");
            ApplicationConfiguration.SetSetting("ProxyNetworkCredentialEnable", "False");
            ApplicationConfiguration.SetSetting("ProxyUserName", string.Empty);
            ApplicationConfiguration.SetSetting("ProxyPassword", string.Empty);

            WebProxy proxyObject = null;
            if (host != string.Empty && port.ToString() != string.Empty)
            {
                // The host and port form the proxy URI; host must be a bare host name or IP
                // address, or WebProxy throws and its message is returned.
                proxyObject = new WebProxy(host, port);
            }
            else if (host != string.Empty)
            {
                proxyObject = new WebProxy(host);
            }
            string url = string.Empty;
            if (proxyObject != null)
            {
                // Credentials are stored only when both user name and password are given;
                // otherwise the reset values from the start stay in place.
                if (username != string.Empty && password != string.Empty)
                {
                    ApplicationConfiguration.SetSetting("ProxyNetworkCredentialEnable", "True");
                    ApplicationConfiguration.SetSetting("ProxyUserName", username);
                    ApplicationConfiguration.SetSetting("ProxyPassword", password);
                }
                // The address text taken from the WebProxy decides below whether a proxy section
                // is written or removed.
                url = proxyObject.Address.ToString();
            }

            // Written as XML: Mono's Configuration.Save loses other sections of web.config.
            if (url != string.Empty)
            {
                // The proxy address is written into the defaultProxy element, and only then is the
                // flag set on, so SetLicenseServiceProxySetting never sees the flag without an
                // address.
                ApplicationConfiguration.SetWebConfigValue("system.net/defaultProxy/proxy", "proxyaddress", new Uri(url).ToString());
                ApplicationConfiguration.SetSetting("ProxySettingEnable", "True");
            }

            // This block runs only when no proxy was given; it removes any stale defaultProxy
            // element left from an earlier setting.
            string webConfigPath = HttpContext.Current.Server.MapPath("~/web.config");
            System.IO.FileInfo webConfigFile = new System.IO.FileInfo(webConfigPath);
            if (webConfigFile.Exists)
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(webConfigFile.FullName);

                XmlNode systemNetNode = xmlDoc.SelectSingleNode("configuration//system.net");
                // The system.net node is searched anywhere under configuration; with no node, or
                // with a proxy just set, nothing is removed.
                if (systemNetNode != null && url == string.Empty)
                {
                    XmlNode systemNetProxyNode = systemNetNode.SelectSingleNode("defaultProxy");

                    if (systemNetProxyNode != null)
                    {
                        systemNetNode.RemoveChild(systemNetProxyNode);
                        // Saved only when changed: a changed web.config restarts the site.
                        xmlDoc.Save(webConfigFile.FullName);
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // On failure the exception message is returned instead of thrown; an empty string
            // means success.
            return ex.Message.ToString();
        }

        return string.Empty;
    }

    #endregion

    public static string ClearTextFromEnum(string EnumValue)
    {
        string strReturn = string.Empty;
        // "_and_" is replaced before single underscores, so "Book_and_Unbook" becomes "Book &
        // Unbook"; with the order reversed the "_and_" pattern would already be gone.
        strReturn = clsCheckDBNull.ToStr(EnumValue).Replace("_and_", " & ").Replace("_", " ");
        return strReturn;
    }

    public static void FillPayPeriodDropdown(DropDownList ddlPayPeriodSearch)
    {
        DAL.clsPayrollCalendarDAL objPayrollCalendarDAL = new DAL.clsPayrollCalendarDAL();

        EAL.clsPayrollCalendarEAL objPayrollCalendarEAL = new EAL.clsPayrollCalendarEAL();
        // Payroll calendars come from the first table of the returned DataSet with a "Select
        // Payroll Period" placeholder; the filter version below differs only in its "All Payroll
        // Period" label.
        FillDropDownList(ddlPayPeriodSearch, objPayrollCalendarDAL.Select(objPayrollCalendarEAL).Tables[0], "PayrollCalendarName", "PayrollCalendarID", "Select Payroll Period", "", true, true);

        DisposeOf(objPayrollCalendarDAL);
        DisposeOf(objPayrollCalendarEAL);
    }

    public static void FillFilterPayPeriodDropdown(DropDownList ddlPayPeriodSearch)
    {
        DAL.clsPayrollCalendarDAL objPayrollCalendarDAL = new DAL.clsPayrollCalendarDAL();

        EAL.clsPayrollCalendarEAL objPayrollCalendarEAL = new EAL.clsPayrollCalendarEAL();
        FillDropDownList(ddlPayPeriodSearch, objPayrollCalendarDAL.Select(objPayrollCalendarEAL).Tables[0], "PayrollCalendarName", "PayrollCalendarID", "All Payroll Period", "", true, true);

        DisposeOf(objPayrollCalendarDAL);
        DisposeOf(objPayrollCalendarEAL);
    }

    public static DateTime ToFormatedDate(Object readField)
    {
        // Parsing uses the session's DefaultUICulture, which SetCurrentCalture loads from system
        // settings, so the same text can give different dates for different culture settings.
        return clsCheckDBNull.ToDateTime(readField, SessionUtility.DefaultUICulture);
    }

    /// <summary>
    /// Convert every time value to time24 format
    /// </summary>
    /// <param name="strTimeValue">Value to be converted to time24 format</param>
    /// <returns>Converted value</returns>
    public static string ConvertToTime24(string strTimeValue)
    {
        string time24 = "";
        // Underscores are the blank mask positions left by the masked editors, which keep their
        // mask on lost focus; removing them lets a half-filled "8_:3_" be read as "8:3".
        strTimeValue = strTimeValue.Replace("_", "");
        string strHours = "00", strMinutes = "00";
        string[] hrMinSpilt;

        // The separator depends on the session's display unit: a dot in decimal-hour mode, a colon
        // otherwise.
        if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            hrMinSpilt = strTimeValue.Split('.');
        }
        else
        {
            hrMinSpilt = strTimeValue.Split(':');
        }
        strHours = hrMinSpilt[0];
        strHours = strHours.Trim().PadLeft(2, '0');

        if (hrMinSpilt.Length > 1)
        {
            // Decimal hours are read as hundredths and padded on the right: "8.5" becomes "50" and
            // 60 * 50 / 100 = 30 minutes, giving "08:30". Integer division truncates, so "8.33"
            // gives 1980 / 100 = 19 minutes.
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                //Example on weekly hours to minute calculation. Values comes from only weekly summary screen
                //38.75 = 38 then calculate left 75 decimal hours to decimal minutes

                //Decimal Minutes 75 =>60 - multiply by 75 - divided by 100 = 45
                strMinutes = ((60 * clsCheckDBNull.ToInt(hrMinSpilt[1].Trim().PadRight(2, '0'))) / 100).ToString();
            }
            else
            {
                strMinutes = hrMinSpilt[1];
            }

            // A missing or zero minute part becomes "00", so "8:" and "8:0" both give "08:00"; a
            // value with no separator at all keeps the initial "00".
            if (strMinutes == "0" || strMinutes == "")
            {
                strMinutes = "00";
            }
        }

        strMinutes = strMinutes.Trim().PadLeft(2, '0');
        // The assembled "HH:mm" text is handed to clsCheckDBNull.ToTime24 with the en-US culture
        // for the final formatting.
        time24 = clsCheckDBNull.ToTime24(strHours + ":" + strMinutes, "en-US");
        return time24;
    }


    public static string ConvertToTime24Fix_Hours_and_Minutes(string strTimeValue)
    {
        string time24 = "";
        // Always colon-separated, whatever the session display unit: a masked "_7:3_" becomes
        // "7:3", then "07:03".
        strTimeValue = strTimeValue.Replace("_", "");
        string strHours = "00", strMinutes = "00";
        string[] hrMinSpilt;
        hrMinSpilt = strTimeValue.Split(':');
        strHours = hrMinSpilt[0];
        strHours = strHours.Trim().PadLeft(2, '0');
        if (hrMinSpilt.Length > 1)
        {
            strMinutes = hrMinSpilt[1];
            if (strMinutes == "0" || strMinutes == "")
            {
                strMinutes = "00";
            }
        }

        strMinutes = strMinutes.Trim().PadLeft(2, '0');
        time24 = clsCheckDBNull.ToTime24(strHours + ":" + strMinutes, "en-US");
        return time24;
    }
       /// <summary>
    /// Converts weekly hour to time format and return value in "HH:mm" format
    /// </summary>
    /// <param name="time"></param>
    /// <param name="Fix_Hours_and_Minutes"></param>
    /// <returns></returns>
    public static string ConvertWeeklyHoursToTimeFormat(string strTimeValue, bool Fix_Hours_and_Minutes = false)
    {
        // Unlike ConvertToTime24 the result is not passed through a time-of-day conversion, so
        // weekly totals above 23 hours survive; "120:30" stays "120:30".
        string time_HH_mm = string.Empty;
        strTimeValue = strTimeValue.Replace("_", "");
        // The "000" starting value is always replaced, since the first split part is read
        // unconditionally.
        string strHours = "000", strMinutes = "00";
        string[] hrMinSpilt;

        // The fixed flag forces colon parsing even when the session display unit is decimal.
        if (Fix_Hours_and_Minutes)
        {
            hrMinSpilt = strTimeValue.Split(':');
        }
        else if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            hrMinSpilt = strTimeValue.Split('.');
        }
        else
        {
            hrMinSpilt = strTimeValue.Split(':');
        }
        strHours = hrMinSpilt[0];
        // Hours are padded to at least two digits and never cut, so "7" becomes "07" and "120" is
        // unchanged.
        strHours = strHours.Trim().PadLeft(2, '0');

        if (hrMinSpilt.Length > 1)
        {
            if (Fix_Hours_and_Minutes)
            {
                strMinutes = hrMinSpilt[1];
            }
            else if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                //Example on weekly hours to minute calculation. Values comes from only weekly summary screen
                //38.75 = 38 then calculate left 75 decimal hours to decimal minutes

                //Decimal Minutes 75 =>60 - multiply by 75 - divided by 100 = 45
                strMinutes = ((60 * clsCheckDBNull.ToInt(hrMinSpilt[1].Trim().PadRight(2, '0'))) / 100).ToString();
            }
            else
            {
                strMinutes = hrMinSpilt[1];
            }

            if (strMinutes == "0" || strMinutes == "")
            {
                strMinutes = "00";
            }
        }

        strMinutes = strMinutes.Trim().PadLeft(2, '0');
        // In decimal mode "38.5" becomes "38" and "50", then 60 * 50 / 100 = 30, giving "38:30".
        time_HH_mm = strHours + ":" + strMinutes;
        return time_HH_mm;
    }

    public static string ConvertTime24ToDecimalEquivalent(string time24)
    {
        string strReturn = string.Empty;

        // An empty input gives "00.00" without parsing.
        if (time24 != "")
        {
            string[] arrHrs = time24.Split(':');
            if (arrHrs.Length > 1)
            {
                // Minutes become hundredths of an hour with integer division: "07:20" gives 100 *
                // 20 / 60 = 33, so "07.33"; "07:05" gives 8, padded to "08", so "07.08".
                var decimalMinutes = (100 * clsCheckDBNull.ToInt(arrHrs[1])) / 60;
                string strMinutes = decimalMinutes.ToString();
                if (strMinutes == "0")
                {
                    strMinutes = "00";
                }
                else
                {
                    strMinutes = strMinutes.Trim().PadLeft(2, '0');
                }

                // The hour part is used as given, with no padding, so "7:30" becomes "7.50".
                strReturn = arrHrs[0] + "." + strMinutes.ToString();
            }
            else
            {
                // Input with no colon is treated as whole hours: "7" becomes "7.00".
                strReturn = time24.Trim() + ".00";
            }
        }
        else
        {
            strReturn = "00.00";
        }

        return strReturn;
    }

    /// <summary>
    /// Converts weekly time to decimal and return value in "HH.mm" format
    /// </summary>
    /// <param name="time24"></param>
    /// <returns></returns>
    public static string ConvertWeeklyTimeToDecimalEquivalent(string time24)
    {
        string strReturn = string.Empty;

        if (time24 != "")
        {
            string[] arrHrs = time24.Split(':');
            // Unlike ConvertTime24ToDecimalEquivalent, the hour part is trimmed and padded to two
            // digits, so "9" and "09" both lead with "09".
            string strHoursWithPadding = arrHrs[0].Trim().PadLeft(2, '0');
            if (arrHrs.Length > 1)
            {
                //Example on weekly hours to minute calculation. Values comes from only weekly summary screen
                //38:45 = 38 then calculate left 45 minutes to decimal equivalent

                //Decimal Minute 45 =>100 - multiply by 45 - divided by 60 = 75
                var decimalMinutes = (100 * clsCheckDBNull.ToInt(arrHrs[1])) / 60;
                // "09:20" gives 100 * 20 / 60 = 33 and so "09.33"; zero minutes give "00".
                string strMinutes = decimalMinutes.ToString();
                if (strMinutes == "0")
                {
                    strMinutes = "00";
                }
                else
                {
                    strMinutes = strMinutes.Trim().PadLeft(2, '0');
                }

                strReturn = strHoursWithPadding + "." + strMinutes.ToString();
            }
            else
            {
                // Whole hours with no colon get ".00", so "40" becomes "40.00".
                strReturn = strHoursWithPadding + ".00";
            }
        }
        else
        {
            strReturn = "00.00";
        }

        return strReturn;
    }

    /// <summary>
    /// Display hours according to the duration display unit of system settings
    /// </summary>
    /// <param name="dtClockingDateTime"></param>
    /// <param name="isDateTimeParam"></param>
    /// <param name="Fix_Hours_and_Minutes"></param>
    /// <returns></returns>
    public static string DisplayHoursBasedOnSystemSettings(object dtClockingDateTime, bool isDateTimeParam = true, bool Fix_Hours_and_Minutes = false)
    {
        // The fixed flag ignores the session display unit and always gives colon time; for date
        // values only the time of day, formatted as "HH:mm", is used.
        if (Fix_Hours_and_Minutes)
        {
            if (isDateTimeParam)
            {
                DateTime dtClocking = clsCheckDBNull.ToDateTime(dtClockingDateTime);
                return ConvertToTime24Fix_Hours_and_Minutes(dtClocking.ToString("HH:mm"));
            }
            return ConvertToTime24Fix_Hours_and_Minutes(clsCheckDBNull.ToStr(dtClockingDateTime));
        }

        // For date values the date part is dropped and "HH:mm" goes to the decimal or the colon
        // converter, depending on the session display unit.
        if (isDateTimeParam)
        {
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                DateTime dtClocking = clsCheckDBNull.ToDateTime(dtClockingDateTime);
                return ConvertTime24ToDecimalEquivalent(dtClocking.ToString("HH:mm"));
            }
            return ConvertToTime24(clsCheckDBNull.ToDateTime(dtClockingDateTime).ToString("HH:mm"));
        }

        // Non-date values are treated as text already in "HH:mm" form and converted the same way.
        if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            return ConvertTime24ToDecimalEquivalent(clsCheckDBNull.ToStr(dtClockingDateTime));
        }
        return ConvertToTime24(clsCheckDBNull.ToStr(dtClockingDateTime));
    }

    /// <summary>
    /// Display weekly hours according to the duration display unit of system settings
    /// </summary>
    /// <param name="dtClockingDateTime"></param>
    /// <param name="Fix_Hours_and_Minutes"></param>
    /// <returns></returns>
    public static string DisplayWeeklyHoursBasedOnSystemSettings(string dtClockingDateTime, bool Fix_Hours_and_Minutes = false)
    {
        // Weekly values are text; the fixed flag forces "HH:mm" output whatever the session
        // display unit.
        if (Fix_Hours_and_Minutes)
        {
            return ConvertWeeklyHoursToTimeFormat(dtClockingDateTime, Fix_Hours_and_Minutes);
        }

        // In decimal mode the colon total is turned into decimal hours, otherwise it is normalised
        // to "HH:mm".
        if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            return ConvertWeeklyTimeToDecimalEquivalent(dtClockingDateTime);
        }
        return ConvertWeeklyHoursToTimeFormat(dtClockingDateTime, false);
    }

    public static string DisplayDisplayUnit(object dtClockingDateTime)
    {
        // Converts the value to text and always uses the display-unit setting, never the fixed
        // format.
        return DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToStr(dtClockingDateTime), false);
    }

    #region "Convert Minute to Hours"

    /// <summary>
    /// Convert minute to hours
    /// </summary>
    /// <param name="intMinutes">Minutes to be converted</param>
    /// <returns>Converted time value</returns>
    public static string ConvertMinuteToHour(int intMinutes)
    {
        int intHours = 0;
        // 135 minutes gives 2 hours and 135 - 120 = 15, so "2:15"; the minute part is not padded,
        // so 65 gives "1:5".
        intHours = intMinutes / 60;
        return clsCheckDBNull.ToStr(intHours) + ":" + clsCheckDBNull.ToStr(intMinutes - (intHours * 60));
    }

    #endregion

    #region "Get Minutes"

    /// <summary>
    /// Get minutes from time of Time Format
    /// </summary>
    /// <param name="strTime">Time value</param>
    /// <returns></returns>
    public static decimal GetMinutes(string strTime)
    {
        decimal decMinutes;
        // An empty string gives 0. Any other input must contain the separator for the current
        // display unit, because the second part is read without a length check.
        if (strTime != string.Empty)
        {
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                string[] hrMinSpilt = strTime.Split('.');
                decMinutes = clsCheckDBNull.ToDecimal(hrMinSpilt[0]) * 60;
                return (decMinutes + clsCheckDBNull.ToDecimal(hrMinSpilt[1]));
            }
            else
            {
                // Colon mode: "1:30" gives 1 * 60 + 30 = 90 minutes.
                string[] hrMinSpilt = strTime.Split(':');
                decMinutes = clsCheckDBNull.ToDecimal(hrMinSpilt[0]) * 60;
                return (decMinutes + clsCheckDBNull.ToDecimal(hrMinSpilt[1]));
            }
        }
        else
        {
            return 0;
        }
    }

    #endregion

    #region "SetHourMasking"

    /// <summary>
    /// Set Hour Masking according to setting
    /// </summary>
    /// <param name="meeHours"></param>
    public static void SetHourMasking(MaskedEditExtender meeHours, RequiredFieldValidator rfvHours = null, bool Fix_Hours_and_Minutes = false)
    {
        // The fixed-format and default branches set identical 24-hour "99:99" masks; only decimal
        // mode differs.
        if (Fix_Hours_and_Minutes)
        {
            if (rfvHours != null)
            {
                // The validator's initial value equals the empty mask text, so a box showing only
                // "__:__" counts as not filled in.
                rfvHours.InitialValue = "__:__";
            }

            meeHours.MaskType = MaskedEditType.Time;
            meeHours.UserTimeFormat = MaskedEditUserTimeFormat.TwentyFourHour;
            meeHours.AcceptAMPM = false;
            meeHours.CultureName = "en-US";
            meeHours.Mask = "99:99";
            meeHours.AutoComplete = false;
            meeHours.ClearMaskOnLostFocus = false;

        }
        else if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            if (rfvHours != null)
            {
                rfvHours.InitialValue = "__.__";
            }
            // Decimal mode uses a plain "99.99" mask with no time validation, so the mask itself
            // does not stop minute digits of 60 or more; ValidateTime24BySystemSettings checks
            // them.
            meeHours.MaskType = MaskedEditType.None;
            meeHours.CultureName = "en-US";
            meeHours.Mask = "99.99";
            meeHours.UserTimeFormat = MaskedEditUserTimeFormat.None;
            meeHours.AutoComplete = false;
            meeHours.ClearMaskOnLostFocus = false;
        }
        else
        {
            if (rfvHours != null)
            {
                rfvHours.InitialValue = "__:__";
            }
            meeHours.MaskType = MaskedEditType.Time;
            meeHours.UserTimeFormat = MaskedEditUserTimeFormat.TwentyFourHour;
            meeHours.AcceptAMPM = false;
            meeHours.CultureName = "en-US";
            meeHours.Mask = "99:99";
            meeHours.AutoComplete = false;
            meeHours.ClearMaskOnLostFocus = false;
        }

    }
  
       /// <summary>
    /// Set weekly hour masking
    /// </summary>
    /// <param name="meeHours"></param>
    /// <param name="rfvHours"></param>
    public static void SetWeeklyHourMasking(MaskedEditExtender meeHours, RequiredFieldValidator rfvHours = null)
    {
        // Weekly masks allow three hour digits, up to 999, and neither branch uses a time mask
        // type, so totals are not limited to 24 hours.
        if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            if (rfvHours != null)
            {
                rfvHours.InitialValue = "___.__";
            }

            meeHours.MaskType = MaskedEditType.None;
            // As with the daily mask, the validator's initial value equals the empty mask text so
            // an untouched box fails the required check.
            meeHours.Mask = "999.99";
            meeHours.CultureName = "en-US";
            meeHours.UserTimeFormat = MaskedEditUserTimeFormat.None;
            meeHours.AutoComplete = false;
            meeHours.ClearMaskOnLostFocus = false;

        }
        else
        {
            if (rfvHours != null)
            {
                rfvHours.InitialValue = "___:__";
            }

            // Colon weekly totals use a plain "999:99" mask rather than a time type, which is what
            // lets hours above 23 be entered.
            meeHours.MaskType = MaskedEditType.None;
            meeHours.UserTimeFormat = MaskedEditUserTimeFormat.None;
            meeHours.AcceptAMPM = false;
            meeHours.CultureName = "en-US";
            meeHours.Mask = "999:99";
            meeHours.AutoComplete = false;
            meeHours.ClearMaskOnLostFocus = false;
        }

    }


    #endregion

    public static void RedirectToErrorPage(string PageTitle)
    {
        // The page title travels in an encoded Data parameter, and passing true ends the current
        // response so nothing after the call runs.
        HttpContext.Current.Response.Redirect("~/ErrorLog/errorunauthorizeuser.aspx?Data=" + clsQueryString.QueryStringEncode("ReturnPageTitle=" + PageTitle),true);
    }

    public static string GetFormatedDate(DateTime dateValue)
    {
        // The session culture name must be valid, or the CultureInfo constructor throws; "d" is
        // that culture's short date pattern.
        CultureInfo objCultureInfo = new CultureInfo(SessionUtility.DefaultUICulture);
        return dateValue.ToString("d", objCultureInfo); 
    }

    public static string GetIPAddress()
    {
        string strHostName;
        // Reads the addresses of the server's own host name, not the client's.
        strHostName = System.Net.Dns.GetHostName();

        System.Net.IPHostEntry ipEntry = System.Net.Dns.GetHostEntry(strHostName);
        System.Net.IPAddress[] addr = ipEntry.AddressList;
        for (int i = 0; i <= addr.Length - 1; i++)
        {
            string strAddr = addr[i].ToString();

            //this will return only IPv4 type IP address
            if (!(strAddr.Contains(":")))
            {
                // The first address without a colon, meaning an IPv4 address, is returned; if the
                // host has only IPv6 addresses the result is an empty string.
                return strAddr;
            }
        }
        return "";
    }

    public static decimal GetMenuIdByPageURL(string RequestPage)
    {
        decimal intMenuID = 0;
        // The match is case-sensitive on the bare file name, so callers must pass the lower-case
        // page name without a path.
        switch (RequestPage)
        {
            case "errorunauthorizeuser.aspx":
            case "default.aspx":
            case "absencecolorcodelist.aspx":
            case "clockingdatakeyinfo.aspx":
            case "clockingdatasymbol.aspx":
            case "whosinpopup.aspx":
            case "popupemailreport.aspx":
                // These pages map to -1 rather than a menu id.
                intMenuID = -1; break;

            case "mylicense.aspx": intMenuID = clsEnum.Menu.License_Details.GetHashCode(); break;

            case "systemsettings.aspx":
            case "popupfacescanners.aspx":
                intMenuID = clsEnum.Menu.System_Settings.GetHashCode(); break;

            case "classifications.aspx":
            case "company.aspx":
                intMenuID = clsEnum.Menu.Classifications.GetHashCode(); break;

            case "timecategory.aspx":
                intMenuID = clsEnum.Menu.Categories.GetHashCode(); break;

            case "workingschedule.aspx":
            case "workingrulelist.aspx":
            case "manageworkingrulebreak1.aspx":
            case "manageworkingruleovertimeoptions.aspx":
            case "recurrencetargets.aspx":
            case "managetimebandsforeachday.aspx":
                intMenuID = clsEnum.Menu.Working_Rules.GetHashCode(); break;
            case "absencecode.aspx":
            case "manageabsencecode.aspx":
                intMenuID = clsEnum.Menu.Absence_Codes.GetHashCode(); break;

            case "manageusers.aspx":
            case "user.aspx":
                intMenuID = clsEnum.Menu.Manage_Users.GetHashCode(); break;
            case "usermenurights.aspx":
                intMenuID = clsEnum.Menu.User_Menu_Rights.GetHashCode(); break;

            case "importtafile.aspx":
                intMenuID = clsEnum.Menu.Import_Clocking_Data.GetHashCode(); break;

            case "manageemployee.aspx":
            case "employee.aspx":
            case "employeeexportpopup.aspx":
            case "applypatterntabforemployeepopup.aspx":
            case "normaltimeovertimepopupforemployee.aspx":
                intMenuID = clsEnum.Menu.Manage_Employee.GetHashCode(); break;

            case "absencewizard.aspx":
            case "viewbookedabsences.aspx":
                intMenuID = clsEnum.Menu.Book_UnBook_Absence.GetHashCode(); break;

            case "leaveplanner.aspx":
            case "holidayplanner.aspx":
            case "employeeleaverequestlist.aspx":
            case "holidayplanninginfopopup.aspx":
                intMenuID = clsEnum.Menu.Leave_Planner.GetHashCode(); break;

            case "viewamenddata.aspx":
            case "employeewarningsandclockingerrorlist.aspx":
            case "manageclockingdata.aspx":
            case "viewamenddataemployee.aspx":
                intMenuID = clsEnum.Menu.View_Employee_Timesheet.GetHashCode(); break;

            case "shiftplanner.aspx":
            case "shiftwizard.aspx":
            case "copypasteandapplypatternpopup.aspx":
            case "normaltimeovertimepopup.aspx":
            case "shiftschedule.aspx":
            case "scheduledpatternlist.aspx":
            case "employeepattern.aspx":
                intMenuID = clsEnum.Menu.Schedule_Planner.GetHashCode(); break;

            case "timesheetsummary.aspx":
                intMenuID = clsEnum.Menu.Timesheet_Summary.GetHashCode(); break;

            case "rptemployeelist.aspx":
                intMenuID = clsEnum.Menu.Employee_List.GetHashCode(); break;

            case "errorreport.aspx":
                intMenuID = clsEnum.Menu.Error_Report.GetHashCode(); break;

            case "employeewarning.aspx":
                intMenuID = clsEnum.Menu.Employee_Warning.GetHashCode(); break;

            case "timesheetsummaryreport.aspx":
                intMenuID = clsEnum.Menu.Timesheet_Summary_Reoport.GetHashCode(); break;

            case "employeetimesheetreport.aspx":
                intMenuID = clsEnum.Menu.Employee_Timesheet.GetHashCode(); break;

            case "leavereport.aspx":
                intMenuID = clsEnum.Menu.Employee_Leave_Report.GetHashCode(); break;

            case "leavesummaryreport.aspx":
                intMenuID = clsEnum.Menu.Leave_Summary_Report.GetHashCode(); break;

            case "addaclocking.aspx":
                intMenuID = clsEnum.Menu.Add_a_Clocking.GetHashCode(); break;

            case "sagepayrollreport.aspx":
            case "sagepayrollwizard.aspx":
                intMenuID = clsEnum.Menu.Sage_Payroll_Report.GetHashCode(); break;

            case "timesheetreport.aspx":
                intMenuID = clsEnum.Menu.TimeSheet_Report.GetHashCode(); break;

            case "roletrackinganalysis.aspx":
                intMenuID = clsEnum.Menu.RoleTrackingAnalysis_Report.GetHashCode(); break;

            case "timesheetreport_manuallyadjustedclockings.aspx":
                intMenuID = clsEnum.Menu.TimeSheetReport_ManuallyAdjustedClockings.GetHashCode(); break;

            case "employeetimesheetwithclassification.aspx":
                intMenuID = clsEnum.Menu.EmployeeTimesheetWithClassification.GetHashCode(); break;

            case "importemployeelist.aspx":
                intMenuID = clsEnum.Menu.ImportEmployeeList.GetHashCode(); break;

            case "calculatebulkclockings.aspx":
                intMenuID = clsEnum.Menu.CalculateBulkClockings.GetHashCode(); break;

            case "schedulereports.aspx":
                intMenuID = clsEnum.Menu.ScheduleReports.GetHashCode(); break;

            case "manageschedulereports.aspx":
                intMenuID = clsEnum.Menu.ManageScheduleReports.GetHashCode(); break;

            // Unlisted pages map to 0, kept apart from the -1 group above.
            default:
                intMenuID = 0; break;
        }

        return intMenuID;
    }


    /// <summary>
    /// validate whether total overtime targets exceed maximum hours
    /// </summary>
    /// <param name="objDataTable"></param>
    /// <returns></returns>
    public static string ValidateTotalTargetHours(DataTable dtOvertimeTarget, string targetColumnName, int ValidHours, string PayrollCalenderType = "", bool IsdtOvertimeTargetWeekday = false, int MinimumOverTimeTarget = 2)
    {
        string strErrMsg = string.Empty;

        // Unless the weekday flag is set, too few rows is an error on its own; the default minimum
        // is two.
        if (!IsdtOvertimeTargetWeekday && dtOvertimeTarget.Rows.Count < MinimumOverTimeTarget)
        {
            if (PayrollCalenderType != "")
            {
                strErrMsg = "There must be atleast " + MinimumOverTimeTarget + " rate(s) specified to complete " + PayrollCalenderType + " target overtime rule. \n Please enter another target.";

            }
            else
            {
                strErrMsg = "You must specify atleast two overtime target.";
            }
            return strErrMsg;
        }

        bool isSuccess = true;
        int totalHrs = 0;
        int minutes = 0;
        for (int i = 0; i < dtOvertimeTarget.Rows.Count; i++)
        {
            string strTgtHrs = clsCheckDBNull.ToStr(dtOvertimeTarget.Rows[i][targetColumnName]);
            string[] arry = strTgtHrs.Split(':');
            // Left-padding the hour part does not change its numeric value, so "7" and "007" both
            // read as 7 hours.
            int curHours = clsCheckDBNull.ToInt(arry[0].Trim().PadLeft(3, '0'));
            int curMinutes = 0;
            if (arry.Length > 1)
            {
                curMinutes = clsCheckDBNull.ToInt(arry[1].Trim());
            }
            totalHrs += curHours;
            minutes += curMinutes;

            // Minutes carry into hours as they build up: targets "10:30" and "12:45" give 10 hours
            // 30 minutes, then 22 hours 75 minutes, which becomes 23 hours 15 minutes.
            int deciHrs = minutes / 60;
            minutes -= (deciHrs * 60);
            totalHrs += deciHrs;

            //check the each hour component is less than or equal to the validationHour. If not exit the for loop immidiately - it means the value is not validated

            if (curHours > ValidHours || ((curHours == ValidHours) && (curMinutes > 0)))
            {
                // A single target above ValidHours, or equal to it with any minutes, stops the
                // loop; the per-target message then wins over the total check.
                isSuccess = false;
                break;
            }
        }

        // The total is checked only when every target passed; with ValidHours 24, a total of 23:15
        // is accepted and 24:01 is rejected. An empty string means valid.
        if (!isSuccess)
        {
            if (PayrollCalenderType != "")
            {
                strErrMsg = "Please enter valid ovetime target hours for " + PayrollCalenderType + " payroll type.";
            }
            else
            {
                strErrMsg = "Please enter valid ovetime target hours.";
            }
        }
        else if (totalHrs > ValidHours || ((totalHrs == ValidHours) && (minutes > 0)))
        {
            if (PayrollCalenderType != "")
            {
                strErrMsg = "Invalid total ovetime target hours for " + PayrollCalenderType + " payroll type, It can not be more than " + ValidHours.ToString() + " hours.";
            }
            else
            {
                strErrMsg = "Invalid total ovetime target hours, It can not be more than " + ValidHours.ToString() + " hours.";
            }
        }

        return strErrMsg;
    }

    /// <summary>
    /// Retrun if shift or leave can be assigned to the date which lies before current lock date
    /// </summary>
    /// <param name="dtDate"></param>
    /// <returns></returns>
    public static bool IsShiftOrLeaveDateValidForCurrentLockDate(DateTime dtDate)
    {
        // Dates are blocked only when the lock is enabled and a lock date is set; a date equal to
        // the lock date, including its time, is still allowed.
        if (SessionUtility.IsCurrentLockDateEnable && SessionUtility.CurrentLockDate != DateTime.MinValue)
        {
            if (dtDate < SessionUtility.CurrentLockDate)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Create directory if not exists
    /// </summary>
    /// <param name="dirPath"></param>
    public static void CreateDirectoryIfNotExists(string dirPath)
    {
        // The virtual path is mapped to a physical folder before the existence check.
        string importDirPath = HttpContext.Current.Server.MapPath(dirPath);
        if (!Directory.Exists(importDirPath))
        {
            Directory.CreateDirectory(importDirPath);
        }
    }
    public static void DownloadFile(string PhysFilePath, System.Web.UI.Page currentPage)
    {
        // An empty path or a missing file does nothing, so the page renders normally.
        if (PhysFilePath.Length > 0)
        {

            System.IO.FileInfo objFileInfo = new System.IO.FileInfo(PhysFilePath);
            if (objFileInfo.Exists)
            {
                // Anything already buffered for the page is discarded, so only the file is sent.
                currentPage.Response.Clear();

                currentPage.Response.AddHeader("content-disposition", "attachment; filename=" + System.IO.Path.GetFileName(PhysFilePath));

                currentPage.Response.AddHeader("Content-Length", objFileInfo.Length.ToString());

                currentPage.Response.ContentType = "application/octet-stream";

                currentPage.Response.WriteFile(PhysFilePath);

                // End stops the page there, so no page markup follows the file bytes.
                currentPage.Response.End();
            }
        }
    }
    public static void CalculateLastClockingDate(ref DateTime dtLastCalculationDate, ref DateTime dtNewLastCalculationDate, ref bool isCalculationDone)
    {
        DAL.clsCompanyDAL objCompanyDAL = new DAL.clsCompanyDAL();
        clsEncryptionDecryption objEncrypt = new clsEncryptionDecryption();
        // Only the first row is used; with no rows the three ref arguments keep the values the
        // caller passed in.
        DataTable dt = objCompanyDAL.SelectLastCalculationDate(0);
        if (dt != null && dt.Rows.Count > 0)
        {
            dtLastCalculationDate = clsCheckDBNull.ToDateTime(dt.Rows[0]["LastCalculationDate"]);

            // With no last calculation date stored, the decrypted registration date is used
            // instead, if it converts to a real date.
            if (dtLastCalculationDate == DateTime.MinValue)
            {
                if (clsCheckDBNull.ToDateTime(objEncrypt.GetDecrypt(clsCheckDBNull.ToStr(dt.Rows[0]["RegistrationDate"]))) != DateTime.MinValue)
                {
                    dtLastCalculationDate = clsCheckDBNull.ToDateTime(objEncrypt.GetDecrypt(clsCheckDBNull.ToStr(dt.Rows[0]["RegistrationDate"])));
                }
            }

            // The stored done-flag is read as is, then overridden below.
            dtNewLastCalculationDate = clsCheckDBNull.ToDateTime(dt.Rows[0]["NewLastCalculationDate"]);
            isCalculationDone = clsCheckDBNull.ToBool(dt.Rows[0]["IsCalculationDone"]);

            // A known last date earlier than the new last date forces the done-flag to false,
            // meaning a calculation is still pending.
            if ((dtLastCalculationDate != DateTime.MinValue) && (dtLastCalculationDate < dtNewLastCalculationDate))
            {
                isCalculationDone = false;
            }
        }
    }
    public static void InsertLastCalculationDate(DateTime dtCalculationDate)
    {
        DAL.clsCompanyDAL objCompanyDAL = new DAL.clsCompanyDAL();
        objCompanyDAL.InsertLastCalculationDate(dtCalculationDate);
    }
    #region "Fill Clocking Device Dropdown"

    /// <summary>
    /// Fill Clocking Device Dropdown
    /// </summary>
    /// <param name="ddlDepartment">DropDownList ddlDevice</param>
    /// <param name="strSelectString">string strSelectString</param>
    /// <param name="strSelectValue">string strSelectValue</param>
    /// <param name="blnSelectMessage">Boolean blnSelectMessage</param>
    public static void FillClockingDeviceDropdown(DropDownList ddlDevice, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsClockingDataStatusDAL objClockingDataDAL = new DAL.clsClockingDataStatusDAL();
        // Devices are bound with sorting on, and the caller controls the placeholder.
        FillDropDownList(ddlDevice, objClockingDataDAL.SelectClockingDevices(), "ClockingDeviceName", "ClockingDeviceID", strSelectString, strSelectValue, blnSelectMessage, true);
        DisposeOf(objClockingDataDAL);
    }

    #endregion

    #region "Fill Clocking Device Supported File Type Dropdown"

    /// <summary>
    /// Fill Clocking Device Supported File Type Dropdown
    /// </summary>
    /// <param name="ddlDepartment">DropDownList ddlDeviceFiletype</param>
    /// <param name="strSelectString">string strSelectString</param>
    /// <param name="strSelectValue">string strSelectValue</param>
    /// <param name="blnSelectMessage">Boolean blnSelectMessage</param>
    public static void FillClockingDeviceSupportedFileTypeDropdown(DropDownList ddlDeviceFiletype, decimal ClockingDeviceID, string strSelectString, string strSelectValue, bool blnSelectMessage)
    {
        DAL.clsClockingDataStatusDAL objClockingDataDAL = new DAL.clsClockingDataStatusDAL();
        // File types are fetched for the given device, with 0 as the second argument, and each
        // item's value is FileIDref.
        FillDropDownList(ddlDeviceFiletype, objClockingDataDAL.SelectClockingDeviceSupportedFileTypes(ClockingDeviceID, 0), "FileName", "FileIDref", strSelectString, strSelectValue, blnSelectMessage, true);
        DisposeOf(objClockingDataDAL);
    }
    #endregion

    public static bool ValidateEmployeeLimit()
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        string strReturn = objEmployeeDAL.ValidateEmployeeLimit();
        DisposeOf(objEmployeeDAL);

        // The DAL result is "registeredCount,encryptedLimit".
        string[] strValues = strReturn.Split(',');
        if (strValues.Length > 0)
        {
            clsEncryptionDecryption encrypt = new clsEncryptionDecryption();
            Int64 RegisteredEmpCount = clsCheckDBNull.ToLong(strValues[0]);
            Int64 EmpLimit = 0;
            if (strValues.Length > 1)
            {
                // The second part is decrypted before reading it as a number; without a second
                // part the limit stays 0 and the method returns false.
                EmpLimit = clsCheckDBNull.ToLong(encrypt.GetDecrypt(strValues[1]));
            }
            // Returns true only while the count is strictly below the limit: 45 against 50 is
            // true, 50 against 50 is false.
            if (RegisteredEmpCount < EmpLimit)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>
    /// Used To Get No Of Employee Registered By Admin
    /// </summary>
    /// <returns></returns>
    public static Int64 GetNoOfEmployeeLimit()
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        string strReturn = objEmployeeDAL.ValidateEmployeeLimit();
        DisposeOf(objEmployeeDAL);

        // Parses the same "count,encryptedLimit" result as ValidateEmployeeLimit but returns only
        // the decrypted limit, or 0 when there is no second part.
        Int64 EmpLimit = 0;
        string[] strValues = strReturn.Split(',');
        if (strValues.Length > 0)
        {
            clsEncryptionDecryption encrypt = new clsEncryptionDecryption();
            Int64 RegisteredEmpCount = clsCheckDBNull.ToLong(strValues[0]);

            if (strValues.Length > 1)
            {
                EmpLimit = clsCheckDBNull.ToLong(encrypt.GetDecrypt(strValues[1]));
            }

        }

        return EmpLimit;
    }

    #region "SetCurrentPayPeriod"

    /// <summary>
    /// Set current pay period
    /// </summary>
    /// <param name="ddlPayPeriod"></param>
    public static void SetCurrentPayPeriod(DropDownList ddlPayPeriod)
    {
        DateTime curDate = System.DateTime.Now;
    }

    /// <summary>
    /// Validate time value according to the duration display unit of system settings
    /// </summary>
    /// <param name="strTime"></param>
    /// <param name="Fix_Hours_and_Minutes"></param>
    /// <returns></returns>
    public static bool ValidateTime24BySystemSettings(string strTime, bool Fix_Hours_and_Minutes = false)
    {
        int intHours = 0;
        int intMinutes = 0;
        bool isValid = true;

        // Each branch needs the separator, because the second split part is read without a length
        // check.
        if (Fix_Hours_and_Minutes)
        {
            intHours = clsCheckDBNull.ToInt(strTime.Split(':')[0]);
            intMinutes = clsCheckDBNull.ToInt(strTime.Split(':')[1]);
            if (intMinutes >= 60)
            {
                isValid = false;
            }
        }
        else if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            // Decimal mode accepts fractional parts up to 99, so "23.99" is valid while "23.100"
            // is not.
            intHours = clsCheckDBNull.ToInt(strTime.Split('.')[0]);
            intMinutes = clsCheckDBNull.ToInt(strTime.Split('.')[1]);
            if (intMinutes >= 100)
            {
                isValid = false;
            }
        }
        else
        {
            intHours = clsCheckDBNull.ToInt(strTime.Split(':')[0]);
            intMinutes = clsCheckDBNull.ToInt(strTime.Split(':')[1]);
            if (intMinutes >= 60)
            {
                isValid = false;
            }
        }

        // Hours of 24 or more fail in every mode: "23:59" is valid, while "24:00" and "12:60" are
        // not.
        if (intHours >= 24)
        {
            isValid = false;
        }

        return isValid;
    }

    public static void FillLeaveEntitlementPeriodsDropdown(DropDownList drpLeaveEntitlementPeriod, decimal EmployeeIdref)
    { 
        // Cleared first, so each call leaves either the bound periods or a single placeholder,
        // never both.
        drpLeaveEntitlementPeriod.Items.Clear(); 
        if (EmployeeIdref>0)
        {  

            DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
            EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();
            objEmployeeEAL.EmployeeId = EmployeeIdref;

            DataTable dtEmpLeaveEntitlementPeriods = objEmployeeDAL.SelectLeaveEntitlementPeriodsByEmployeeId(objEmployeeEAL);
            // Bound periods get no placeholder; an employee with no periods gets only the "Select
            // Leave Entitlement Period" entry with an empty value.
            if (dtEmpLeaveEntitlementPeriods.Rows.Count > 0)
            { 
                drpLeaveEntitlementPeriod.DataSource = dtEmpLeaveEntitlementPeriods;
                drpLeaveEntitlementPeriod.DataTextField = "LeaveEntitlementPeriod";
                drpLeaveEntitlementPeriod.DataValueField = "EmployeeLeaveID";
                drpLeaveEntitlementPeriod.DataBind();  
            }
            else
            {
                ListItem liItem = new ListItem("Select Leave Entitlement Period", "");
                drpLeaveEntitlementPeriod.Items.Insert(0, liItem);
            }


            DisposeOf(objEmployeeDAL);
            DisposeOf(objEmployeeEAL);
        }
        else
        {
            // A non-positive employee id skips the query and shows only the placeholder.
            ListItem liItem = new ListItem("Select Leave Entitlement Period", "");
            drpLeaveEntitlementPeriod.Items.Insert(0, liItem); 
        }
    }

    #endregion
    /// <summary>
    /// Walks the control tree, replacing inputs, links and images with literal text so the rendered
    /// HTML shows plain values, and dropping pagers, validators, calendar extenders, hidden fields
    /// and HTML images. Each replacement is inserted at the removed control's index so the layout
    /// order is kept.
    /// </summary>
    public static void PrepareControlForExport(Control control)
    {
        StringWriter sw = new StringWriter();
        HtmlTextWriter htw = new HtmlTextWriter(sw);
        for (int i = 0; i < control.Controls.Count; i++)
        {
            Control current = control.Controls[i];

            // The pager user control is identified by its ID "ucPager" and removed with no
            // replacement.
            if (current.ID == "ucPager")
            {
                control.Controls.Remove(current);
            }
            else if (current is LinkButton)
            {
                control.Controls.Remove(current);
                // Pager arrow buttons, in entity or literal form, are dropped; every other link
                // button becomes its text.
                if (((LinkButton)current).Text != "&laquo;&laquo;" && ((LinkButton)current).Text != "&laquo;" && ((LinkButton)current).Text != "&raquo;" && ((LinkButton)current).Text != "&raquo;&raquo;" && ((LinkButton)current).Text != "««" && ((LinkButton)current).Text != "«" && ((LinkButton)current).Text != "»" && ((LinkButton)current).Text != "»»")
                    control.Controls.AddAt(i, new LiteralControl(((LinkButton)current).Text));
            }
            else if (current is ImageButton)
            {
                control.Controls.Remove(current);
                control.Controls.AddAt(i, new LiteralControl(((ImageButton)current).AlternateText));
            }
            else if (current is System.Web.UI.WebControls.Image)
            {
                control.Controls.Remove(current);
                control.Controls.AddAt(i, new LiteralControl(((System.Web.UI.WebControls.Image)current).AlternateText));
            }
            else if (current is HyperLink)
            {
                control.Controls.Remove(current);
                control.Controls.AddAt(i, new LiteralControl(((HyperLink)current).Text));
            }
            else if (current is DropDownList)
            {
                control.Controls.Remove(current);
                // A drop-down list is replaced by the text of its selected item.
                control.Controls.AddAt(i, new LiteralControl(((DropDownList)current).SelectedItem.Text));
            }
            else if (current is CheckBox)
            {
                control.Controls.Remove(current);
                control.Controls.AddAt(i, new LiteralControl(((CheckBox)current).Checked ? "True" : "False"));
            }
            else if (current is HtmlAnchor)
            {
                control.Controls.Remove(current);
                control.Controls.AddAt(i, new LiteralControl(((HtmlAnchor)current).InnerText.Replace("\r", "").Replace("\n", "")));
            }
            else if (current is GridView)
            {
                // A grid is prepared row by row, nested grids with rows get a black solid border,
                // grey background and no footer, then the grid is rendered to HTML and put back as
                // a literal.
                control.Controls.Remove(current);
                GridView gvSource = (GridView)current;
                if (gvSource.HeaderRow != null)
                    PrepareControlForExport(gvSource.HeaderRow);

                foreach (GridViewRow gvRow in gvSource.Rows)
                {
                    foreach (System.Web.UI.Control cnt in gvRow.Controls)
                    {
                        // The child list is copied into an ArrayList first, because the recursive
                        // calls add and remove controls, which would break an enumerator over the
                        // live collection.
                        foreach (System.Web.UI.Control childCnt in new ArrayList(cnt.Controls))
                        {
                            if (childCnt is GridView)
                            {
                                if (((GridView)childCnt).Rows.Count > 0)
                                {
                                    ((GridView)childCnt).BackColor = System.Drawing.Color.LightGray;
                                    ((GridView)childCnt).GridLines = GridLines.Both;
                                    ((GridView)childCnt).BorderStyle = BorderStyle.Solid;
                                    ((GridView)childCnt).BorderWidth = Unit.Pixel(1);
                                    ((GridView)childCnt).BorderColor = System.Drawing.Color.Black;
                                    ((GridView)childCnt).HeaderStyle.ForeColor = System.Drawing.Color.Black;
                                    ((GridView)childCnt).ShowFooter = false;
                                    foreach (GridViewRow gvcRow in ((GridView)childCnt).Rows)
                                    {
                                        foreach (System.Web.UI.Control cntchild in gvcRow.Controls)
                                        {
                                            if (!(cntchild is GridView))
                                            {
                                                PrepareControlForExport(cntchild);
                                            }
                                        }
                                    }
                                }
                            }
                            else
                            {
                                PrepareControlForExport(gvRow);
                            }
                        }
                    }
                }
                // The grid's rendered markup replaces it at the same index, so what follows it
                // keeps its place.
                gvSource.RenderControl(htw);
                control.Controls.AddAt(i, new LiteralControl(htw.InnerWriter.ToString()));
            }
            else if (current is TextBox)
            {
                control.Controls.Remove(current);
                control.Controls.AddAt(i, new LiteralControl(((TextBox)current).Text));
            }
            else if (current is RequiredFieldValidator)
            {
                control.Controls.Remove(current);
            }
            else if (current is CustomValidator)
            {
                control.Controls.Remove(current);
            }
            else if (current is CalendarExtender)
            {
                control.Controls.Remove(current);
            }
            else if (current is HtmlImage)
            {
                control.Controls.Remove(current);
            }
            else if (current is HiddenField)
            {
                control.Controls.Remove(current);
            }
            // Recursion always continues into the original control's children, so nested content
            // is processed at every depth.
            if (current.HasControls())
            {
                PrepareControlForExport(current);
            }
        }
    }
    private static void PrepareGridViewForExport(Control gridView)
    {
        // A narrower version used for a single grid: only link buttons, image buttons, hyperlinks,
        // drop-down lists and check boxes are replaced, and nothing is removed without a
        // replacement.
        for (int i = 0; i < gridView.Controls.Count; i++)
        {
            Control current = gridView.Controls[i];
            if (current is LinkButton)
            {
                gridView.Controls.Remove(current);
                gridView.Controls.AddAt(i, new LiteralControl(((LinkButton)current).Text));
            }
            else if (current is ImageButton)
            {
                gridView.Controls.Remove(current);
                gridView.Controls.AddAt(i, new LiteralControl(((ImageButton)current).AlternateText));
            }
            else if (current is HyperLink)
            {
                gridView.Controls.Remove(current);
                gridView.Controls.AddAt(i, new LiteralControl(((HyperLink)current).Text));
            }
            else if (current is DropDownList)
            {
                gridView.Controls.Remove(current);
                gridView.Controls.AddAt(i, new LiteralControl(((DropDownList)current).SelectedItem.Text));
            }
            else if (current is CheckBox)
            {
                gridView.Controls.Remove(current);
                gridView.Controls.AddAt(i, new LiteralControl(((CheckBox)current).Checked ? "True" : "False"));
            }
            if (current.HasControls())
            {
                PrepareGridViewForExport(current);
            }
        }
    }
    public static void ExportPanelToExcel(Panel pnlExport, string fileName)
    {
        HtmlForm frm = new HtmlForm();
        frm.Controls.Clear();
        System.IO.StringWriter stringWrite = new System.IO.StringWriter();
        HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);

        // The panel's controls are rewritten in place before rendering, so the page's own copy is
        // changed; the response is ended below, so that changed page is not sent.
        PrepareControlForExport(pnlExport);
        pnlExport.RenderControl(htmlWrite);

        // Everything buffered so far is discarded so the download holds only the exported markup.
        HttpContext.Current.Response.Clear();
        HttpContext.Current.Response.AddHeader("content-disposition", string.Format("attachment; filename={0}", fileName));
        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
        HttpContext.Current.Response.Charset = "utf-8";
        // The HTML is sent as an Excel download. The opening tag of hidden data cells is stripped,
        // leaving their content and closing tag, and hidden header cells that hold only a
        // non-breaking space are removed whole.
        HttpContext.Current.Response.Write(stringWrite.ToString().Replace("<td class=\"gvHide\" style=\"width:0px;\">", "").Replace("<th class=\"gvHide\" scope=\"col\" style=\"width:0px;\">&nbsp;</th>", ""));

        HttpContext.Current.Response.Flush();
        // Flush sends the data, then End stops the page so no page markup follows.
        HttpContext.Current.Response.End();
    }
    public static void ExportGridToExcel(GridView gvExport, string fileName)
    {
        HtmlForm frm = new HtmlForm();
        frm.Controls.Clear();
        System.IO.StringWriter stringWrite = new System.IO.StringWriter();
        HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
        // Same download flow as ExportPanelToExcel, but the grid is prepared with
        // PrepareGridViewForExport.
        PrepareGridViewForExport(gvExport);
        gvExport.RenderControl(htmlWrite);

        HttpContext.Current.Response.Clear();
        HttpContext.Current.Response.AddHeader("content-disposition", string.Format("attachment; filename={0}", fileName));
        HttpContext.Current.Response.ContentType = "application/ms-excel";
        HttpContext.Current.Response.ContentEncoding = System.Text.Encoding.UTF8;
        HttpContext.Current.Response.Charset = "utf-8";
        HttpContext.Current.Response.Write(stringWrite.ToString().Replace("<td class=\"gvHide\" style=\"width:0px;\">", "").Replace("<th class=\"gvHide\" scope=\"col\" style=\"width:0px;\">&nbsp;</th>",""));
        HttpContext.Current.Response.Flush();
        HttpContext.Current.Response.End();
    }
    /// <summary>
    /// Return true if same rule is applied for every single day between given dates
    /// </summary>
    /// <param name="EmployeeIDRef"></param>
    /// <param name="StartDate"></param>
    /// <param name="EndDate"></param>
    /// <returns></returns>
    public static bool IsSingleWorkingRule(decimal EmployeeIDRef, DateTime StartDate, DateTime EndDate)
    {
        DAL.clsShiftSchedulesDAL objShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();

        DataTable dtShiftSchedules = objShiftSchedulesDAL.SelectWorkingRuleListByDateRangeAndEmployeeId(EmployeeIDRef, StartDate, EndDate);

        // Reduces the rows to distinct WorkingRuleID values, so one rule over the whole range
        // leaves one row.
        dtShiftSchedules = dtShiftSchedules.DefaultView.ToTable(true, new string[] { "WorkingRuleID" });

        if (dtShiftSchedules != null)
        {
            // More than one distinct rule returns false; a range with no schedules at all returns
            // true.
            if (dtShiftSchedules.Rows.Count > 1)
            {
                return false;
            }
        }

        return true;
    }

    public static void PrepareControlForExport()
    {      
    }

    /// <summary>
    /// Set Current selected culture for language support
    /// </summary>
    public static void SetCurrentCalture()
    {
        DAL.clsSystemSettingsDAL objSystemSettingsDAL = new DAL.clsSystemSettingsDAL();
        DataTable dt = objSystemSettingsDAL.Select();
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // Only the first settings row is read, and its DateCulture becomes the session
                // culture used by ToFormatedDate and GetFormatedDate; an empty table leaves the
                // session value unchanged.
                SessionUtility.DefaultUICulture = clsCheckDBNull.ToStr(dt.Rows[0]["DateCulture"]);
            }
        }
    }

}
