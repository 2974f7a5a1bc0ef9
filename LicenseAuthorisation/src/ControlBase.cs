using System;
using System.Data;
using System.Web.UI;
using TAClientCommon;

/// <summary>
/// Base page of the sign-in screens: the licence check, the access service check and the
/// product variant switches.
/// </summary>
public class ControlBase : Page
{
    /// <summary>
    /// Asks the licence service (through clsLicenseAuthorisation) when checkOnline is set, then
    /// reads the stored outcome: "" when the licence is approved, else the message to show.
    /// </summary>
    public string CheckLicense(bool checkOnline)
    {
        if (checkOnline)
        {
            clsLicenseAuthorisation.CheckAuthorization();
        }
        DAL.clsLicenseInfoDAL objDAL = new DAL.clsLicenseInfoDAL();
        DataTable dtbl = objDAL.SelectAll();
        clsCommon.DisposeOf(objDAL);
        if (dtbl.Rows.Count == 0)
        {
            return Resources.ApplicationMessage.NoAdminUsers;
        }
        clsEncryptionDecryption objCrypto = new clsEncryptionDecryption();
        if (objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtbl.Rows[0]["LoginStatus"])) == "Approved")
        {
            return string.Empty;
        }
        string message = objCrypto.GetDecrypt(clsCheckDBNull.ToStr(dtbl.Rows[0]["LicenseMessage"]));
        return string.Format(Resources.ApplicationMessage.LicenseNotApproved, message == string.Empty ? clsEnum.LicenseMessage.NotConnected.ToString() : message);
    }

    /// <summary>A licence has been registered: its row holds a customer.</summary>
    public bool IsValiedLicense()
    {
        DAL.clsLicenseInfoDAL objDAL = new DAL.clsLicenseInfoDAL();
        DataTable dtbl = objDAL.SelectAll();
        clsCommon.DisposeOf(objDAL);
        return dtbl.Rows.Count > 0 && clsCheckDBNull.ToStr(dtbl.Rows[0]["CustomerId"]) != string.Empty;
    }

    /// <summary>Asks the access service whether this site may be used.</summary>
    public TAWebServices.clsAccess CheckTAWebServiceAccess()
    {
        TAWebServices.TAWebService objService = new TAWebServices.TAWebService();
        objService.Url = ApplicationConfiguration.AdminSiteURL.Trim('/') + "/TAWebServices/TAWebService.asmx";
        return objService.CheckAccess(ApplicationConfiguration.SiteURL);
    }

    public bool getProductVariantValue(ProductVariantKeys key)
    {
        return clsGeneral.getProductVariantValue(key);
    }
}
