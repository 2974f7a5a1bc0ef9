/*
 * Serves the administrator sign-in page. On load it applies configuration-driven display switches
 * and fills the language list. Users whose remember-my-credentials setting is on are sent straight
 * to employee/default.aspx, and a license message is shown when the license check fails. Both
 * login buttons run the same sequence: license check, then web-service access check, then
 * credential validation through AdminClass, then a redirect. The redirect goes to the decoded data
 * query value only when IsLocalUrl accepts it, and to Admin/Company.aspx otherwise. Each failing
 * stage writes its message to lblsuccessMsg, and a license message takes priority over an access
 * message.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Web.Util;
using TimeAttendanceClient;
using System.Collections.Specialized;
using DAL;
using TAClientCommon;

public partial class AdminLogin : ControlBase
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The demo alert needs both the IsDemo flag and a DemoMessage entry, and it is registered
        // as a startup script so it appears once the page has rendered.
        if (ConfigurationSettings.AppSettings["IsDemo"] == "Y" && ConfigurationSettings.AppSettings["DemoMessage"] != null)
        {
            System.Web.UI.ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('" + ConfigurationSettings.AppSettings["DemoMessage"] + "');", true);
        }
        // The handler flag shows exactly one of the two images, but the organisation check below
        // can turn imgResultedProduct back on, so both may end up visible.
        if (ConfigurationSettings.AppSettings["UseLogodotNetHandler"] == "Y")
        {
            imgLogo.Visible = true;
            imgResultedProduct.Visible = false;
        }
        else
        {
            imgLogo.Visible = false;
            imgResultedProduct.Visible = true;
        }

        if (ConfigurationSettings.AppSettings["LogodotNetHandlerOrganization"] == "Contoso-Partners")
        {
            imgResultedProduct.Visible = true;
        }

        // The list filling and the remembered-credentials redirect run only on the first request,
        // not on postbacks from the login buttons.
        if (!IsPostBack)
        {   
             ApplicationSettingssDAL objApplicationSettingssDAL = new ApplicationSettingssDAL();
            // Languages are bound with LanguageCode as the value that is later passed to
            // ValidateLogin and LanguageDescpription as the visible text.
            clsCommon.FillDropDownList(drpLanguage, objApplicationSettingssDAL.SelectLanguages(1), "LanguageCode", "LanguageDescpription");
            clsCommon.DisposeOf(objApplicationSettingssDAL);
            clsCookieMgmt objClass = new clsCookieMgmt();

            if (!clsGeneral.getProductVariantValue(ProductVariantKeys.EnableLanguageSelection))
            {
                drpLanguage.Visible = false;
                lblLanguage.Visible = false;
            }

            // When the cookie manager reports remembered credentials, the form is skipped; passing
            // true to Redirect ends the response, so nothing after it runs in this request.
            if (objClass.GetRememberMyCredentialSettings() == true)
            {
                Response.Redirect("employee/default.aspx",true);
            }
            clsCommon.DisposeOf(objClass);
        }

        // This runs on every request, postbacks included; without a valid license the NoAdminUsers
        // text is placed in the message label.
        if (this.IsLic)
        {
            lblHeader.Text ="1";
            lblsuccessMsg.Text = string.Empty;
            lblsuccessMsg.Visible = false;
        }
        else
        {
            lblHeader.Text = "2";
            lblsuccessMsg.Text = Resources.ApplicationMessage.NoAdminUsers;
        }
    }

    private bool IsLocalUrl(string url)
    {
        if (string.IsNullOrEmpty(url))
        {
            return false;
        }
        string strUrl = url.Trim();
        if (strUrl.StartsWith("//") || strUrl.StartsWith("/\\") || strUrl.StartsWith("\\"))
        {
            return false;
        }
        Uri uri;
        if (Uri.TryCreate(strUrl, UriKind.Relative, out uri))
        {
            return true;
        }
        return Uri.TryCreate(strUrl, UriKind.Absolute, out uri)
            && (uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
            && string.Equals(uri.Authority, Request.Url.Authority, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Runs the base-class license check again on every read rather than caching the result.
    /// </summary>
    private bool IsLic
    {
        get
        {
            return this.IsValiedLicense();
        }
    }

    /// <summary>
    /// Credentials are tried only when the license message is empty and web-service access is
    /// enabled; the license check runs first.
    /// </summary>
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        try
        {
            AdminClass objTpmClass = new AdminClass();

            string Licensemsg = "";
            Licensemsg = this.CheckLicense(true);
            TAWebServices.clsAccess objTAWebAccess = this.CheckTAWebServiceAccess();

            clsCookieMgmt objClass = new clsCookieMgmt();
            if (Licensemsg == string.Empty && objTAWebAccess.IsAccessEnabled)
            {
                bool IsChecked = chkRememberMe.Checked;

                // ValidateLogin receives the selected language and the remember-me flag along with
                // the credentials; when it returns false, its ValidationMessage is shown instead.
                if (objTpmClass.ValidateLogin(txtUsername.Text, txtPassword.Text, clsCheckDBNull.ToStr(drpLanguage.SelectedValue), IsChecked))
                {
                    // The data value is an encoded return address that is decoded and then vetted
                    // by IsLocalUrl, so a decoded value such as //otherhost falls back to
                    // Admin/Company.aspx.
                    if (Request.QueryString["data"] != null)
                    {
                        string strData = "";
                        strData = Request.QueryString["data"];

                        string strRedirectUrl = clsQueryString.QueryStringDecode(strData);
                        Response.Redirect(IsLocalUrl(strRedirectUrl) ? strRedirectUrl : "Admin/Company.aspx");
                    }
                    else
                    {
                        Response.Redirect("Admin/Company.aspx");
                    }

                    if (!getProductVariantValue(ProductVariantKeys.EnableLanguageSelection))
                    {
                        drpLanguage.Visible = false;
                        lblLanguage.Visible = false;
                    }

                    if (this.chkRememberMe.Checked == true)
                    {
                        Session["strusername"] = txtUsername.Text;
                    }
                    else
                    {
                        clsCookieMgmt obj = new clsCookieMgmt();
                        obj.SetRememberMyCredentials(false, "", "");
                        clsCommon.DisposeOf(obj);
                    }

                    NameValueCollection nvc = new NameValueCollection();
                    nvc.Add(QueryStringEnum.IsMobileMenu.ToString(), clsCheckDBNull.ToStr(chkIsMenuList.Checked));
                    clsQueryString.AppQueryString = nvc;
                }
                else
                {
                    lblsuccessMsg.Text = objTpmClass.ValidationMessage;
                    lblsuccessMsg.Visible = true;
                }

            }
            else if (Licensemsg != string.Empty)
            {
                // This branch is reached whenever the license check returned text, even if access
                // is also disabled.
                lblsuccessMsg.Text = Licensemsg;
                lblsuccessMsg.Visible = true;
            }
            else if (objTAWebAccess.IsAccessEnabled == false)
            {
                // This branch is reached only when the license is fine but the web-service access
                // check reports access disabled.
                lblsuccessMsg.Text = objTAWebAccess.AccessMessage;
                lblsuccessMsg.Visible = true;
            }

            clsCommon.DisposeOf(objTpmClass);
            clsCommon.DisposeOf(objClass);
        }
        catch (Exception ex)
        {
            // Any exception from the checks, validation or data layers is reduced to the generic
            // login error, and its details are not shown.
            lblsuccessMsg.Text = Resources.ErrorMessage.UNABLE_TO_LOGIN;
            lblsuccessMsg.Visible = true;
        }
    }

    /// <summary>
    /// This is the image-button twin of btnLogin_Click and runs the identical license, access,
    /// validation and redirect sequence, so a change to one handler must be mirrored in the other.
    /// </summary>
    protected void imgLogin_Click(object sender, EventArgs e)
    {
        try
        {
            AdminClass objTpmClass = new AdminClass();

            string Licensemsg = "";
            Licensemsg = this.CheckLicense(true);
            TAWebServices.clsAccess objTAWebAccess = this.CheckTAWebServiceAccess();

            clsCookieMgmt objClass = new clsCookieMgmt();
            if (Licensemsg == string.Empty && objTAWebAccess.IsAccessEnabled)
            {
                bool IsChecked = chkRememberMe.Checked;

                if (objTpmClass.ValidateLogin(txtUsername.Text, txtPassword.Text, clsCheckDBNull.ToStr(drpLanguage.SelectedValue), IsChecked))
                {
                    if (Request.QueryString["data"] != null)
                    {
                        string strData = "";
                        strData = Request.QueryString["data"];

                        string strRedirectUrl = clsQueryString.QueryStringDecode(strData);
                        Response.Redirect(IsLocalUrl(strRedirectUrl) ? strRedirectUrl : "Admin/Company.aspx");
                    }
                    else
                    {
                        Response.Redirect("Admin/Company.aspx");
                    }
                    
                    if (!getProductVariantValue(ProductVariantKeys.EnableLanguageSelection))
                    {
                        drpLanguage.Visible = false;
                        lblLanguage.Visible = false;
                    }

                    if (this.chkRememberMe.Checked == true)
                    {
                        Session["strusername"] = txtUsername.Text;
                    }
                    else
                    {
                        clsCookieMgmt obj = new clsCookieMgmt();
                        obj.SetRememberMyCredentials(false, "", "");
                        clsCommon.DisposeOf(obj);
                    }

                    NameValueCollection nvc = new NameValueCollection();
                    nvc.Add(QueryStringEnum.IsMobileMenu.ToString(), clsCheckDBNull.ToStr(chkIsMenuList.Checked));
                    clsQueryString.AppQueryString = nvc;
                }
                else
                {
                    lblsuccessMsg.Text = objTpmClass.ValidationMessage;
                    lblsuccessMsg.Visible = true;
                }

            }
            else if (Licensemsg != string.Empty)
            {
                lblsuccessMsg.Text = Licensemsg;
                lblsuccessMsg.Visible = true;
            }
            else if (objTAWebAccess.IsAccessEnabled == false)
            {
                lblsuccessMsg.Text = objTAWebAccess.AccessMessage;
                lblsuccessMsg.Visible = true;
            }

            clsCommon.DisposeOf(objTpmClass);
            clsCommon.DisposeOf(objClass);
        }
        catch (Exception ex)
        {
            lblsuccessMsg.Text = Resources.ErrorMessage.UNABLE_TO_LOGIN;
            lblsuccessMsg.Visible = true;
        }
    }

}
