/*
 * Read-only page that shows the stored license. It reads the license table through SelectAll,
 * wraps it in an entity and decrypts each field before writing it to a text box. The decrypted
 * type decides whether the demo expiry row is shown. The view-right check runs on every request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using System.Web.UI.WebControls.WebParts;
using TAClientCommon;
using System.ServiceModel;

public partial class Admin_MyLicense : AdminBaseClass
{
    #region Page Events
    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "My License";
        if (!Page.IsPostBack)
        {
            FillControls();
        }
        // Runs after FillControls, so on first load the license is read and decrypted before a
        // user without view rights is redirected.
        SetPageAccessRights();
    }
    #endregion

    #region Private Methods

    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(Title);
        }
    }
    //BindControls With Data
    private void FillControls()
    {
        DAL.clsLicenseInfoDAL objDAL = new DAL.clsLicenseInfoDAL();
        EAL.clsLicenseInfoEAL objLicenseInfo = new EAL.clsLicenseInfoEAL();
        clsEncryptionDecryption objDecryption = new clsEncryptionDecryption();

        DataTable dt = objDAL.SelectAll();

        objLicenseInfo = new EAL.clsLicenseInfoEAL(dt);

        txtCompanyName.Text = objDecryption.GetDecrypt(objLicenseInfo.CompanyName);
        txtCustomerCode.Text = objDecryption.GetDecrypt(objLicenseInfo.CustomerCode);
        txtCustomerName.Text = objDecryption.GetDecrypt(objLicenseInfo.CustomerName);
        txtWebsite.Text = objDecryption.GetDecrypt(objLicenseInfo.Website);
        txtEmail.Text = objDecryption.GetDecrypt(objLicenseInfo.Email);

        txtNoOfEmployee.Text = objDecryption.GetDecrypt(objLicenseInfo.NoOfEmployee);

        // Only a date other than DateTime.MinValue is written, so otherwise the text box keeps its
        // markup value.
        if (clsCheckDBNull.ToDateTime(objDecryption.GetDecrypt(objLicenseInfo.RegistrationDate)) != DateTime.MinValue)
        {
            txtRegistrationDate.Text = clsCommon.GetFormatedDate(clsCheckDBNull.ToDateTime(objDecryption.GetDecrypt(objLicenseInfo.RegistrationDate)));
        }
        // Key1 is shown as stored, without decryption.
        txtKey1.Text = objLicenseInfo.Key1;

        // The decrypted type is compared with the numeric value of Demo as a string. Any other
        // value, including an empty one, is shown as Full and hides the expiry row.
        if (objDecryption.GetDecrypt(objLicenseInfo.Type) == ((int)clsEnum.Type.Demo).ToString())
        {
            txtType.Text = clsEnum.Type.Demo.ToString();

            txtNoOfDays.Text = objDecryption.GetDecrypt(objLicenseInfo.NoOfDays);

            if (clsCheckDBNull.ToDateTime(objDecryption.GetDecrypt(objLicenseInfo.ExpiryDate)) != DateTime.MinValue)
            {
                txtExpiredDate.Text = clsCommon.GetFormatedDate(clsCheckDBNull.ToDateTime(objDecryption.GetDecrypt(objLicenseInfo.ExpiryDate)));
            }
            trExpiry.Visible = true;
        }
        else
        {
            txtType.Text = clsEnum.Type.Full.ToString();
            trExpiry.Visible = false;
        }

        // Releases the helper, entity and DAL objects once all text boxes are filled.
        clsCommon.DisposeOf(objDecryption);
        clsCommon.DisposeOf(objLicenseInfo);
        clsCommon.DisposeOf(objDAL);
    }
    #endregion
}
