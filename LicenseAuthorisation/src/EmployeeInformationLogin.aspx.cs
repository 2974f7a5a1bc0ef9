/*
 * Handles the employee portal sign-in button. The licence check runs first, then the web service
 * access check, and only if both pass are the employee code and password validated; success
 * redirects to the information page.
 */
using System;
using TAClientCommon;

/// <summary>The employee information sign-in: the licence check as AdminLogin makes it, then the employee's code and password.</summary>
public partial class EmployeeInformationLogin : ControlBase
{
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        // Both checks run before any branch, so each click calls the licence and access checks
        // even when the first has already failed.
        string licenseMessage = this.CheckLicense(true);
        TAWebServices.clsAccess objTAWebAccess = this.CheckTAWebServiceAccess();
        AdminClass objAdminClass = new AdminClass();
        if (licenseMessage != string.Empty)
        {
            lblMessage.Text = licenseMessage;
        }
        else if (!objTAWebAccess.IsAccessEnabled)
        {
            lblMessage.Text = objTAWebAccess.AccessMessage;
        }
        else if (objAdminClass.ValidateEmployeeLogin(txtEmployeeCode.Text, txtPassword.Text))
        {
            Response.Redirect("EmployeeInformation.aspx");
        }
        else
        {
            lblMessage.Text = objAdminClass.ValidationMessage;
        }
        clsCommon.DisposeOf(objAdminClass);
    }
}
