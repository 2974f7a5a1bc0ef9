/*
 * Registers this installation with a remote license authorisation service in two steps. First the
 * user requests Key 2: GetKey2WebServices optionally applies proxy settings, then sends the
 * encrypted company name, email, keys and a machine number. It puts the decrypted reply in txtKey2
 * unless SetMessage recognises it as an error. With Key 2 filled, the Register button calls
 * RegistrationWebServices, which sends the same data plus an IP address. LicenseEntry splits a
 * non-error reply into license fields and saves them through clsLicenseInfoDAL, after which the
 * page redirects. Service failures are logged and shown as a connection message.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Profile;
using TAClientCommon;
using DAL;
using EAL;

public partial class User_Controls_UCRegistration : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        clsCommon.UpdateLog("UCRegistration", "UCRegistration.Page_Load Started");

        // Clears any earlier error on every request, so a message shows only for the request that
        // set it.
        lblErrMsg.Text = "";

        // Both proxy panels get their visibility again from the checkbox states on every request,
        // so a postback renders them to match the boxes; the onclick handlers below toggle them on
        // the client between requests.
        if (chkProxyParameter.Checked == false)
        {
            divProxyAuthenication.Attributes.Add("style", "display:none");
        }
        else
        {
            divProxyAuthenication.Attributes.Add("style", "display:block");
        }

        if (chkProxyRequireAuthenication.Checked == false)
        {
            divProxySettings.Attributes.Add("style", "display:none");
        }
        else
        {
            divProxySettings.Attributes.Add("style", "display:block");
        }


        chkProxyParameter.Attributes.Add("onclick", "javascript:OnClick('" + divProxySettings.ClientID + "','" + chkProxyParameter.ClientID + "');");
        chkProxyRequireAuthenication.Attributes.Add("onclick", "javascript:OnClick('" + divProxyAuthenication.ClientID + "','" + chkProxyRequireAuthenication.ClientID + "');");

        clsCommon.UpdateLog("UCRegistration", "UCRegistration.Page_Load Ended");
    }


    protected void btnGetKey2_Click(object sender, EventArgs e)
    {
        clsCommon.UpdateLog("UCRegistration", "UCRegistration.btnGetKey2_Click Started");

        GetKey2WebServices();

        // An empty txtKey2 means the call failed or returned a recognised error, so the user can
        // retry; otherwise both keys are locked and Get Key2 gives way to Register.
        if (txtKey2.Text == "")
        {
            btnReg.Visible = false;
            btnGetKey2.Visible = true;
            txtKey2.ReadOnly = false;
        }
        else
        {
            btnReg.Visible = true;
            txtKey2.ReadOnly = true;
            txtKey2.Enabled = true;
            txtKey1.ReadOnly = true;
            btnGetKey2.Visible = false;
        }

        clsCommon.UpdateLog("UCRegistration", "UCRegistration.btnGetKey2_Click Ended");
    }

    protected void btnReg_Click(object sender, EventArgs e)
    {
        clsCommon.UpdateLog("UCRegistration", "UCRegistration.btnReg_Click Started");

        string strMsg = "";
        bool rslt;
        rslt = RegistrationWebServices(ref strMsg);
        if (rslt == true)
        {
            // Response.Redirect with only a URL ends the response, so the "Ended" entry below is
            // logged only when registration does not succeed.
            Response.Redirect("Default.aspx?msg=RCS");
        }

        clsCommon.UpdateLog("UCRegistration", "UCRegistration.btnReg_Click Ended");
    }

    #region "Functions"
    /// <summary>
    /// Get Value for Key2
    /// </summary>
    private void GetKey2WebServices()
    {
        clsCommon.UpdateLog("UCRegistration", "UCRegistration.GetKey2WebServices Started");

        try
        {
            if (chkProxyParameter.Checked == true)
            {
                clsCommon.UpdateLog("UCRegistration", "UCRegistration.Apply Proxy Settings");
                // Server, port and user are logged, but the password is written as asterisks.
                clsCommon.UpdateLog("UCRegistration", "UCRegistration.Server :" + txtProxyServer.Text.Trim() + " ; Port :" + txtProxyPort.Text.Trim() + " ; User :" + txtProxyUser.Text.Trim() + "   ;Password : ****  ; ");
                // The port text is converted through clsCheckDBNull.ToInt before the proxy is set.
                clsCommon.SetProxySetting(txtProxyServer.Text.Trim(), clsCheckDBNull.ToInt(txtProxyPort.Text.Trim()), txtProxyUser.Text.Trim(), txtProxyPassword.Text.Trim());
            }

            clsCommon.UpdateLog("UCRegistration", "UCRegistration.Set Webservice Settings");
            LicenseAuthorisation.LicenseAuthorisationClient objClient = clsCommon.SetLicenseAuthorisationURL();

            clsEncryptionDecryption objCrypto = new clsEncryptionDecryption();

            clsCommon.UpdateLog("UCRegistration", "UCRegistration.Set Webservice Property Settings");
            LicenseAuthorisation.LicenseAuthorisationProperty objProperty = new LicenseAuthorisation.LicenseAuthorisationProperty();
            // Every value sent is encrypted, and the reply is decrypted, by the same
            // clsEncryptionDecryption instance.
            objProperty.CompanyName = objCrypto.GetEncrypt(txtCompanyName.Text.Trim());
            objProperty.Email = objCrypto.GetEncrypt(txtEmail.Text.Trim());
            objProperty.Key1 = objCrypto.GetEncrypt(txtKey1.Text.Trim());
            objProperty.MacAddress = objCrypto.GetEncrypt(clsCommon.UniqueNo());
            // Key 2 is sent as well, even on this request when txtKey2 may still be empty.
            objProperty.Key2 = objCrypto.GetEncrypt(txtKey2.Text.Trim());

            string strMesssage = "";
            clsCommon.UpdateLog("UCRegistration", "UCRegistration.Call Get Key2 Service ");
            // The decrypted reply is either one of the LicenseMessage names checked in SetMessage
            // or the Key 2 value itself.
            strMesssage = objCrypto.GetDecrypt(objClient.GenKey2(objProperty));

            clsCommon.DisposeOf(objClient);
            clsCommon.DisposeOf(objProperty);

            // A recognised error returns with lblErrMsg set and txtKey2 unchanged;
            // btnGetKey2_Click then sets the buttons from txtKey2.
            if (SetMessage(strMesssage))
            {
                return;
            }

            clsCommon.UpdateLog("UCRegistration", "UCRegistration.GetKey2WebServices setting data into txtKey2 started");

            //#Set Key2 Value
            txtKey2.Text = strMesssage;
            clsCommon.UpdateLog("UCRegistration", "UCRegistration.GetKey2WebServices setting data into txtKey2 done");
        }
        catch (Exception ex)
        {
            clsCommon.UpdateLog("UCRegistration", "Exception Occured");
            clsCommon.UpdateLog("UCRegistration", ex.Message);
            clsCommon.UpdateLog("UCRegistration", clsCheckDBNull.ToStr(ex.StackTrace));
            if (ex.InnerException != null)
            {
                clsCommon.UpdateLog("UCRegistration", clsCheckDBNull.ToStr(ex.InnerException.Message));
                clsCommon.UpdateLog("UCRegistration", clsCheckDBNull.ToStr(ex.InnerException.StackTrace));
            }
            clsCommon.UpdateLog("UCRegistration", "Exception Logged");
            // Any exception in the block ends here, including one from encryption or the proxy
            // settings; the user sees a generic message and the details go only to the log.
            lblErrMsg.Text = "Can not connect with webservice.";
        }
        finally
        {
            clsCommon.UpdateLog("UCRegistration", "UCRegistration.GetKey2WebServices Ended");
        }
    }

    /// <summary>
    /// Registration WebService
    /// </summary>
    /// <param name="strMessage"></param>
    /// <returns></returns>
    private bool RegistrationWebServices(ref string strMessage)
    {
        clsCommon.UpdateLog("UCRegistration", "UCRegistration.RegistrationWebServices Started");

        try
        {
            if (chkProxyParameter.Checked == true)
            {
                clsCommon.SetProxySetting(txtProxyServer.Text.Trim(), clsCheckDBNull.ToInt(txtProxyPort.Text.Trim()), txtProxyUser.Text.Trim(), txtProxyPassword.Text.Trim());
            }
            LicenseAuthorisation.LicenseAuthorisationClient objClient = clsCommon.SetLicenseAuthorisationURL();

            clsEncryptionDecryption objCrypto = new clsEncryptionDecryption();
            LicenseAuthorisation.LicenseAuthorisationProperty objProperty = new LicenseAuthorisation.LicenseAuthorisationProperty();
            objProperty.CompanyName = objCrypto.GetEncrypt(txtCompanyName.Text.Trim());
            objProperty.Email = objCrypto.GetEncrypt(txtEmail.Text.Trim());
            objProperty.Key1 = objCrypto.GetEncrypt(txtKey1.Text.Trim());
            objProperty.MacAddress = objCrypto.GetEncrypt(clsCommon.UniqueNo());
            objProperty.Key2 = objCrypto.GetEncrypt(txtKey2.Text.Trim());
            // Unlike the Key 2 request, registration also sends the encrypted IP address.
            objProperty.IpAddress = objCrypto.GetEncrypt(clsCommon.GetIPAddress());
            strMessage = objCrypto.GetDecrypt(objClient.Registration(objProperty));
            clsCommon.DisposeOf(objClient);
            clsCommon.DisposeOf(objProperty);

            //#Check Message is Get From Other Side any Message
            if (SetMessage(strMessage))
            {
                return false;
            }
            // Only a reply that matched none of the error names reaches LicenseEntry, which parses
            // it as license data.
            LicenseEntry(strMessage);
            return true;
        }
        catch (Exception ex)
        {
            clsCommon.UpdateLog("UCRegistration", "Exception Occured");
            clsCommon.UpdateLog("UCRegistration", ex.Message);        
            clsCommon.UpdateLog("UCRegistration", clsCheckDBNull.ToStr(ex.StackTrace));
            if (ex.InnerException != null)
            {
                clsCommon.UpdateLog("UCRegistration", clsCheckDBNull.ToStr(ex.InnerException.Message));
                clsCommon.UpdateLog("UCRegistration", clsCheckDBNull.ToStr(ex.InnerException.StackTrace));
            }
            clsCommon.UpdateLog("UCRegistration", "Exception Logged");
            lblErrMsg.Text = "Can not connect with webservice.";
            return false;
        }
        finally
        {
            clsCommon.UpdateLog("UCRegistration", "UCRegistration.RegistrationWebServices Ended");
        }
    }


    /// <summary>
    /// Method To Set message from License Authorisation
    /// </summary>
    /// <param name="strMessage"></param>
    /// <returns></returns>
    private bool SetMessage(string strMessage)
    {
        clsCommon.UpdateLog("Registration", "Registration.SetMessage Started");
        // Starts true so that every matched branch reports an error; only the final else clears
        // it.
        bool blnResult = true;
        // Compares the reply with enum member names: a reply of "EmailNotValid" sets "Email is not
        // valid." and returns true, and any other text returns false.
        if (strMessage == clsEnum.LicenseMessage.CompanyIsNotValid.ToString())
        {
            lblErrMsg.Text = "Company is Invalid.";
        }
        else if (strMessage == clsEnum.LicenseMessage.EmailNotValid.ToString())
        {
            lblErrMsg.Text = "Email is not valid.";
        }
        else if (strMessage == clsEnum.LicenseMessage.InActive.ToString())
        {
            lblErrMsg.Text = "Information provided is not active or may be wrong.";
        }
        else if (strMessage == clsEnum.LicenseMessage.NotValidKey1.ToString())
        {
            lblErrMsg.Text = "Key 1 is not active.";
        }
        else if (strMessage == clsEnum.LicenseMessage.NotValidKey2.ToString())
        {
            lblErrMsg.Text = "Key 2 is not active.";
        }
        else
        {
            blnResult = false;
        }
        clsCommon.UpdateLog("Registration", "Registration.SetMessage Ended");
        return blnResult;
    }

    /// <summary>
    /// Method to Entry in Saas PMApplication Database
    /// </summary>
    /// <param name="strMessage"></param>
    private void LicenseEntry(string strMessage)
    {
        clsCommon.UpdateLog("UCRegistration", "UCRegistration.SAASLicenseEntry Started");
        clsEncryptionDecryption objCrypto = new clsEncryptionDecryption();
        // All four separators split the reply alike, and the fields come from every fourth
        // element, indexes 0 through 60, which gives sixteen values.
        string[] strLicense = strMessage.Split('$', '#', '%', '^');
        clsLicenseInfoEAL objEAL = new clsLicenseInfoEAL();
        clsLicenseInfoDAL objDAL = new clsLicenseInfoDAL();
        if (strLicense.Length > 0)
        {
            objEAL.CustomerId = strLicense[0];
            objEAL.ExpiredInDays = strLicense[4];
            objEAL.ExpiryDate = strLicense[8];
            objEAL.CustomerCode = strLicense[12];
            objEAL.NoOfEmployee = strLicense[16];
            objEAL.NoOfDays = strLicense[20];
            // UserName and Password are encrypted again inside the reply and are decrypted here,
            // while the other fields are stored as received.
            objEAL.UserName = objCrypto.GetDecrypt(strLicense[24]);
            objEAL.Password = objCrypto.GetDecrypt(strLicense[28]);
            objEAL.CustomerName = strLicense[32];
            objEAL.Website = strLicense[36];
            objEAL.Type = strLicense[40];
            objEAL.RegistrationDate = strLicense[44];
            objEAL.IsViewWhosIn = strLicense[48];
            objEAL.IsAllowEmployeeClocking = strLicense[52];
            objEAL.IsEnableRosterToRoll = strLicense[56];
            objEAL.IsAllowEmployeeInformation = strLicense[60];

        }
        // Company, email, keys and machine number are encrypted again from the form rather than
        // taken from the reply, and EmailDecrpted keeps the email as plain text.
        objEAL.CompanyName = objCrypto.GetEncrypt(txtCompanyName.Text.Trim());
        objEAL.Email = objCrypto.GetEncrypt(txtEmail.Text.Trim());
        objEAL.Key1 = objCrypto.GetEncrypt(txtKey1.Text.Trim());
        objEAL.Key2 = objCrypto.GetEncrypt(txtKey2.Text.Trim());
        objEAL.MacAddress = objCrypto.GetEncrypt(clsCommon.UniqueNo());

        objEAL.EmailDecrpted = txtEmail.Text.Trim();

        //#Entry Into Saas
        string strResult = objDAL.Registration(objEAL);
        // The string returned by the registration insert is only written to the log.
        clsCommon.UpdateLog("UCRegistration", strResult + " Inserted.");


        clsCommon.DisposeOf(objEAL);
        clsCommon.DisposeOf(objDAL);

        clsCommon.UpdateLog("UCRegistration", "UCRegistration.SAASLicenseEntry Ended");
    }
    #endregion

}
