/*
 * Shows either the company list or an edit panel, depending on whether the query string carries
 * Data. The panel's ID from Data picks adding (0) or editing. On first display it loads the stored
 * code and name. Saving checks the master's insert or edit right, writes through clsCompanyDAL and
 * returns to the list.
 */
using System;
using System.Data;
using DAL;
using EAL;
using TAClientCommon;

/// <summary>
/// Where sign-in lands: the company list (ucCompany); with Data=ID=n it adds (ID 0) or edits
/// one company, then goes back to the list.
/// </summary>
public partial class Admin_Company : AdminBaseClass
{
    private decimal CompanyID
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID")); }
    }

    private bool IsEditing
    {
        get { return Request.QueryString["Data"] != null; }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        Title = "Company";
        ucCompany1.Visible = !IsEditing;
        pnlCompany.Visible = IsEditing;
        // Fields load only on the first request, so a postback keeps what the user typed; an id of
        // 0 leaves them blank for a new company.
        if (IsEditing && !IsPostBack && CompanyID > 0)
        {
            clsCompanyDAL objDAL = new clsCompanyDAL();
            DataTable dt = objDAL.SelectById(CompanyID);
            if (dt.Rows.Count > 0)
            {
                txtCompanyCode.Text = clsCheckDBNull.ToStr(dt.Rows[0]["CompanyCode"]);
                txtCompanyName.Text = clsCheckDBNull.ToStr(dt.Rows[0]["CompanyName"]);
            }
            clsCommon.DisposeOf(objDAL);
        }
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        IMasterPage master = (IMasterPage)Master;
        // Id 0 needs the insert right and a positive id the edit right; otherwise the message
        // shows on the panel and nothing is saved.
        if ((CompanyID == 0 && !master.HasInsertRights) || (CompanyID > 0 && !master.HasEditRights))
        {
            lblMessage.Text = "You do not have sufficient rights to save this company.";
            return;
        }
        clsCompanyEAL objEAL = new clsCompanyEAL();
        objEAL.CompanyID = CompanyID;
        objEAL.CompanyCode = txtCompanyCode.Text.Trim();
        objEAL.CompanyName = txtCompanyName.Text.Trim();
        clsCompanyDAL objDAL = new clsCompanyDAL();
        objDAL.Save(objEAL);
        clsCommon.DisposeOf(objDAL);
        Response.Redirect("Company.aspx");
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("Company.aspx");
    }
}
