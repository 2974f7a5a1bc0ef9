/*
 * Code-behind for a page that creates a user account or edits one, with the user's branch,
 * company, department, designation and grade assignments, plus a GridView template class that
 * builds grid cells at runtime. Both the user ID and the calling-page marker come from one encoded
 * "Data" query-string value. On first load the page fills the five checkbox lists and then either
 * clears them or loads the stored user. Company selections drive which departments are listed, and
 * department selections drive which designations are listed. Saving packs each list's checked
 * values into a comma-separated string and then inserts or updates the user.
 */
#region "using"

using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using AjaxControlToolkit;

using DAL;
using EAL;
using TAClientCommon;

#endregion 

public partial class Admin_User : AdminBaseClass
{
    #region "Property"

    /// <summary>
    /// Read from the "ID" key of the encoded "Data" query value on every access, not cached. Zero
    /// selects new-user mode and a positive value selects edit mode, as Page_Load,
    /// SetPageAccessRights and btnSave_Click branch on it.
    /// </summary>
    private decimal UserID
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
        }
    }
    /// <summary>
    /// Read from the "from" key of the same encoded query value. "myaccount" switches the page to
    /// self-edit mode, and "manageusers" turns on the rights checks in btnSave_Click.
    /// </summary>
    private string FromPage
    {
        get
        {
            return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "from"));
        }
    }

    #endregion

    #region "Events"

    protected void Page_Load(object sender, EventArgs e)
    {
        // Messages are cleared on every request, so text shown after one postback does not carry
        // into the next.
        lblErrorMsg.Text = ""; lblSuccessMsg.Text = "";
        // The header and title are set on every request, because neither is restored from the
        // markup on postback.
        if (FromPage == "myaccount")
        {
            lblHeader.Text = "My Account";
            this.Title = "My Account";
        }
        // Rights are checked before any binding, so a user without rights is redirected before
        // data is loaded.
        SetPageAccessRights();
        // Lists are bound only on first load; on postback the checked items come back from view
        // state, and rebinding here would wipe the user's choices.
        if (!Page.IsPostBack)
        {
            BindControls();
            if (this.UserID > 0)
            {
                SetEditUserdetails();
            }
            else
                clearControls();

        }
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        Response.Redirect("ManageUsers.aspx");
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Save repeats the access check, but only when the page was opened from the manage-users
        // list; self-edit from "myaccount" skips it, as SetPageAccessRights does.
        if (!((IMasterPage)this.Page.Master).HasInsertRights && UserID == 0 && FromPage == "manageusers")//Check New Mode Rights
            clsCommon.RedirectToErrorPage(this.Page.Title);
        if (!((IMasterPage)this.Page.Master).HasEditRights && UserID > 0 && FromPage == "manageusers")//Check Edit Mode Rights
            clsCommon.RedirectToErrorPage(this.Page.Title);

        clsUserDAL objDAL = new clsUserDAL();
        clsUserEAL objEAL = new clsUserEAL();
        clsEncryptionDecryption obj = new clsEncryptionDecryption();
        objEAL.FirstName = txtfirstname.Text.ToString();
        objEAL.LastName = txtLastName.Text.ToString();
        objEAL.EmailAddress = txtEmail.Text.ToString();
        // The password is always encrypted here, even when blank; in edit mode a blank entry is
        // replaced below with the stored value.
        objEAL.Password = obj.GetEncrypt(txtPassword.Text.ToString());
        objEAL.UserName = txtsername.Text.ToString();
        objEAL.IsActive = clsCheckDBNull.ToInt(drpactiveuser.SelectedValue);

        // The current identity name is parsed as a numeric user ID and stamped as both creator and
        // modifier; UpdateUser and SaveUser decide which of the two they use.
        objEAL.CreatedBy = clsCheckDBNull.ToDecimal(HttpContext.Current.User.Identity.Name.ToString());
        objEAL.CreatedDate = System.DateTime.Now;

        objEAL.ModifiedBy = clsCheckDBNull.ToDecimal(HttpContext.Current.User.Identity.Name.ToString());
        objEAL.ModifiedDate = System.DateTime.Now;

        // Each list becomes a comma-separated string of checked values, e.g. "3,7", or "" when
        // nothing is checked.
        objEAL.UserBranchList = GetCheckBoxSelectedList(cblBranch);
        objEAL.UserCompanyList = GetCheckBoxSelectedList(cblCompany);
        objEAL.UserDepartmentList = GetCheckBoxSelectedList(cblDepartment);
        objEAL.UserDesignationList = GetCheckBoxSelectedList(cblDesignation);
        objEAL.UserGradeList = GetCheckBoxSelectedList(cblGrade);

        if (this.UserID == 0)
        {
            // Duplicate names are checked only for new users. In edit mode the user name textbox
            // is read-only, so the name cannot change.
            if ((objDAL.UserExists(objEAL)))
            {
                lblErrorMsg.Text = "User with this name already exist.";
                lblErrorMsg.Visible = true;
                return;
            }
            else
                objDAL.SaveUser(objEAL);

            
        }
        else if (this.UserID > 0)
        {
            objEAL.UserId = UserID;
            // An empty password box in edit mode keeps the stored (already encrypted) password by
            // reloading it from the first row of the user's details.
            if (txtPassword.Text == "")
                objEAL.Password = objDAL.getUserDetails(objEAL).Tables[0].Rows[0]["Password"].ToString();
            objDAL.UpdateUser(objEAL);
            
        }

        // Self-edit returns to this same page in myaccount mode with a freshly encoded query
        // value; otherwise control goes back to the user list.
        if (FromPage == "myaccount")
            Response.Redirect("User.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + UserID.ToString() + "&from=myaccount"));
        else
            Response.Redirect("ManageUsers.aspx");

        clsCommon.DisposeOf(objDAL);
        clsCommon.DisposeOf(objEAL);
        clsCommon.DisposeOf(obj);
    }

    protected void cblCompany_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the company selection reloads departments and then designations, because each
        // list is filtered by the one above it.
        BindDepartmentCheckList(true);
    }

    protected void chkCompanyAll_CheckedChanged(object sender, EventArgs e)
    {
        BindDepartmentCheckList(true);
    }

    protected void cblDepartment_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the department selection reloads only designations; companies and branches are
        // unaffected.
        BindDesignationCheckList();
    }

    protected void chkDepartmentAll_CheckedChanged(object sender, EventArgs e)
    {
        BindDesignationCheckList();
    }

    #endregion

    #region  Utility Function For Checkbox List

    /// <summary>
    /// Marks each list item as checked when dtList has a row whose KeyFieldName equals the item's
    /// value, and writes the checked item texts into the combo textbox. An empty table unchecks
    /// every item. dtList.Select builds a filter such as "BranchIdref = 5", so item values must be
    /// numeric for the expression to parse.
    /// </summary>
    private void SetCheckBoxList(CheckBoxList chkList, CheckBox chkAll, TextBox txtNameList, DataTable dtList, string KeyFieldName)
    {
        string selectedNameList = ""; int cnt = 0;
        if (dtList.Rows.Count > 0)
        {
            foreach (ListItem item in chkList.Items)
            {
                if (dtList.Select(KeyFieldName + " = " + item.Value).Length > 0)
                {
                    item.Selected = true; selectedNameList = selectedNameList + item.Text + ", ";
                }
                else
                    item.Selected = false;
            }
        }
        else
        {
            foreach (ListItem item in chkList.Items)
            {
                item.Selected = false;
            }
        }

        if (cnt == dtList.Rows.Count && dtList.Rows.Count > 0) chkAll.Checked = true;
        // TrimEnd() removes the trailing space and TrimEnd(',') the comma, e.g. "North, South, "
        // becomes "North, South".
        selectedNameList = selectedNameList.TrimEnd().TrimEnd(new char[] { ',' });
        txtNameList.Text = selectedNameList;
    }

    /// <summary>
    /// Returns the checked item values joined with commas, e.g. checked 3 and 7 gives "3,7," and
    /// then "3,7" after trimming. With nothing checked the result is "".
    /// </summary>
    private string GetCheckBoxSelectedList(CheckBoxList chkList)
    {
        string selectedList = "";
        foreach (ListItem item in chkList.Items)
            if (item.Selected)
                selectedList = selectedList + item.Value + ",";
        selectedList = selectedList.TrimEnd().TrimEnd(new char[] { ',' });
        return selectedList;
    }
    #endregion
    
    #region "Utility Function"

    /// <summary>
    /// The order matters: companies are bound before departments, and departments before
    /// designations, because each dependent list reads the current selection of the list above it.
    /// </summary>
    private void BindControls()
    {
        BindBranchCheckBoxList();
        BindCompanyCheckBoxList();
        BindDepartmentCheckList(false);
        BindDesignationCheckList();
        BindGradeCheckBoxList();
    }

    private void BindBranchCheckBoxList()
    {
        // Resetting the select-all box and hidden value keeps the client-side state in step with a
        // freshly filled list.
        chkBranchAll.Checked = false;
        hdnBranchVal.Value = "";

        clsBranchEAL objEAL = new clsBranchEAL();
        clsCommon.FillCheckBoxList(cblBranch, new clsBranchDAL().SelectByCriteria(objEAL), "BranchName", "BranchId", "", "", false);
        clsCommon.DisposeOf(objEAL);

        // The script calls get rendered ClientIDs, which differ from server IDs inside naming
        // containers such as a master page, so the client functions can find the select-all box,
        // the list, the summary textbox and the hidden field.
        cblBranch.Attributes.Add("onclick", "javascript:CheckItem('" + chkBranchAll.ClientID + "','" + cblBranch.ClientID + "','" + txtBranchCombo.ClientID + "','" + hdnBranchVal.ClientID + "');");
        chkBranchAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkBranchAll.ClientID + "','" + cblBranch.ClientID + "','" + txtBranchCombo.ClientID + "','" + hdnBranchVal.ClientID + "');");
    }

    private void BindCompanyCheckBoxList()
    {
        chkCompanyAll.Checked = false;
        hdnCompanyVal.Value = "";

        clsCompanyEAL objEAL = new clsCompanyEAL();
        // Companies come from the first table of the returned DataSet, while branches and grades
        // come straight from SelectByCriteria.
        clsCommon.FillCheckBoxList(cblCompany, new clsCompanyDAL().SelectCustomRecords(objEAL).Tables[0], "CompanyName", "CompanyId", "", "", false);
        clsCommon.DisposeOf(objEAL);

        cblCompany.Attributes.Add("onclick", "javascript:CheckItem('" + chkCompanyAll.ClientID + "','" + cblCompany.ClientID + "','" + txtCompanyCombo.ClientID + "','" + hdnCompanyVal.ClientID + "');");
        chkCompanyAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCompanyAll.ClientID + "','" + cblCompany.ClientID + "','" + txtCompanyCombo.ClientID + "','" + hdnCompanyVal.ClientID + "');");
    }

    private void BindGradeCheckBoxList()
    {
        chkGradeAll.Checked = false;
        hdnGradeVal.Value = "";

        clsGradeEAL objEAL = new clsGradeEAL();
        clsCommon.FillCheckBoxList(cblGrade, new clsGradeDAL().SelectByCriteria(objEAL), "GradeName", "GradeId", "", "", false);
        clsCommon.DisposeOf(objEAL);

        cblGrade.Attributes.Add("onclick", "javascript:CheckItem('" + chkGradeAll.ClientID + "','" + cblGrade.ClientID + "','" + txtGradeCombo.ClientID + "','" + hdnGradeVal.ClientID + "');");
        chkGradeAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkGradeAll.ClientID + "','" + cblGrade.ClientID + "','" + txtGradeCombo.ClientID + "','" + hdnGradeVal.ClientID + "');");
    }

    /// <summary>
    /// Departments are fetched for the comma-separated list of checked company IDs, so an empty
    /// company selection passes "". On first load refreshDesignationList is false because
    /// BindControls binds designations itself right after.
    /// </summary>
    private void BindDepartmentCheckList(bool refreshDesignationList = false)
    {
        txtDepartmentCombo.Text = "";
        hdnDepartmentVal.Value = "";

        chkDesignationAll.Checked = false;

        // FillCheckBoxList replaces the items, so any departments checked before this call are
        // lost and must be reapplied by the caller, as SetEditUserdetails does.
        clsCommon.FillCheckBoxList(cblDepartment, new clsDepartmentDAL().SelectByCompanyId(GetCheckBoxSelectedList(cblCompany), 0), "DepartmentName", "DepartmentId", "", "", false);

        cblDepartment.Attributes.Add("onclick", "javascript:CheckItem('" + chkDepartmentAll.ClientID + "','" + cblDepartment.ClientID + "','" + txtDepartmentCombo.ClientID + "','" + hdnDepartmentVal.ClientID + "');");
        chkDepartmentAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkDepartmentAll.ClientID + "','" + cblDepartment.ClientID + "','" + txtDepartmentCombo.ClientID + "','" + hdnDepartmentVal.ClientID + "');");

        if (refreshDesignationList) { BindDesignationCheckList(); }
        
    }

    /// <summary>
    /// Designations are filtered by the checked department IDs through DepartmentIdList, so the
    /// department list must be bound and its selections applied first.
    /// </summary>
    private void BindDesignationCheckList()
    {
        txtDesignationCombo.Text = "";
        hdnDesignationVal.Value = "";

        chkDesignationAll.Checked = false;

        clsDesignationEAL objEAL = new clsDesignationEAL();
        objEAL.DepartmentIdList = GetCheckBoxSelectedList(cblDepartment);

        clsCommon.FillCheckBoxList(cblDesignation, new clsDesignationDAL().SelectByCriteria(objEAL, false), "DesignationName", "DesignationId", "", "", false);
        clsCommon.DisposeOf(objEAL);

        cblDesignation.Attributes.Add("onclick", "javascript:CheckItem('" + chkDesignationAll.ClientID + "','" + cblDesignation.ClientID + "','" + txtDesignationCombo.ClientID + "','" + hdnDesignationVal.ClientID + "');");
        chkDesignationAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkDesignationAll.ClientID + "','" + cblDesignation.ClientID + "','" + txtDesignationCombo.ClientID + "','" + hdnDesignationVal.ClientID + "');");
    }

    /// <summary>
    /// Used for new-user mode. Passing empty tables to SetCheckBoxList unchecks every item and
    /// blanks each summary textbox.
    /// </summary>
    private void clearControls()
    {
        txtconfirmPassword.Text = "";
        txtEmail.Text = "";
        txtfirstname.Text = "";
        txtLastName.Text = "";
        txtPassword.Text = "";
        txtsername.Text = "";
        txtsername.Text = "";
        // Password textboxes do not keep their text across requests, so the value attribute is
        // cleared as well.
        txtPassword.Attributes["value"] = "";
        txtconfirmPassword.Attributes["value"] = "";
        lblErrorMsg.Text = ""; lblSuccessMsg.Text = "";

        SetCheckBoxList(cblBranch, chkBranchAll, txtBranchCombo, new System.Data.DataTable(), "BranchIdref");
        SetCheckBoxList(cblCompany, chkCompanyAll, txtCompanyCombo, new System.Data.DataTable(), "CompanyIdref");
        SetCheckBoxList(cblDepartment, chkDepartmentAll, txtDepartmentCombo, new System.Data.DataTable(), "DepartmentIdref");
        SetCheckBoxList(cblDesignation, chkDesignationAll, txtDesignationCombo, new System.Data.DataTable(), "DesignationIdref");
        SetCheckBoxList(cblGrade, chkGradeAll, txtGradeCombo, new System.Data.DataTable(), "GradeIdref");

    }

    /// <summary>
    /// Loads the user into the form. Tables[0] holds the user row, and Tables[1] to [5] hold the
    /// branch, company, department, designation and grade links, each keyed by an "Idref" column.
    /// </summary>
    private void SetEditUserdetails()
    {
        clsUserDAL objDAL = new clsUserDAL();
        clsUserEAL objEAL = new clsUserEAL();
        clsEncryptionDecryption obj = new clsEncryptionDecryption();
        objEAL.UserId = this.UserID;
        DataSet userDetailsDS = objDAL.getUserDetails(objEAL);
        DataTable dt = userDetailsDS.Tables[0];
        txtPassword.Attributes["value"] = "";
        txtconfirmPassword.Attributes["value"] = "";
        // A blank password on save keeps the stored one, so it is not required when editing.
        rfvpassword.Enabled = rfvconfirmpassword.Enabled = false;
        txtEmail.Text = dt.Rows[0]["EmailAddress"].ToString();
        txtfirstname.Text = dt.Rows[0]["FirstName"].ToString();
        txtLastName.Text = dt.Rows[0]["LastName"].ToString();
        txtsername.Text = dt.Rows[0]["UserName"].ToString();
        drpactiveuser.SelectedValue = clsCheckDBNull.ToBool(dt.Rows[0]["IsActive"].ToString()) ? "1" : "0";
        // The active/inactive choice is locked for system administrators.
        drpactiveuser.Enabled = clsCheckDBNull.ToBool(dt.Rows[0]["IsSystemAdmin"]) ? false : true;
        // The user name cannot be changed after creation, which is why btnSave_Click checks for
        // duplicates only on insert.
        txtsername.ReadOnly = true;

        if (userDetailsDS.Tables.Count > 1)
        {
            SetCheckBoxList(cblBranch, chkBranchAll, txtBranchCombo, userDetailsDS.Tables[1], "BranchIdref");
            SetCheckBoxList(cblCompany, chkCompanyAll, txtCompanyCombo, userDetailsDS.Tables[2], "CompanyIdref");
           
            // Departments are rebound only after the stored companies are checked, so the list
            // holds the departments of those companies before the stored department selections are
            // applied; designations follow the same pattern.
            BindDepartmentCheckList();
            SetCheckBoxList(cblDepartment, chkDepartmentAll, txtDepartmentCombo, userDetailsDS.Tables[3], "DepartmentIdref");

            BindDesignationCheckList();
            SetCheckBoxList(cblDesignation, chkDesignationAll, txtDesignationCombo, userDetailsDS.Tables[4], "DesignationIdref");

            SetCheckBoxList(cblGrade, chkGradeAll, txtGradeCombo, userDetailsDS.Tables[5], "GradeIdref");
            // For system administrators each summary box shows "All" and is disabled, overriding
            // the names written by SetCheckBoxList.
            if(clsCheckDBNull.ToBool(dt.Rows[0]["IsSystemAdmin"]))
            {
                txtCompanyCombo.Text ="All";
                txtCompanyCombo.Enabled = false;
                
                txtBranchCombo.Text ="All";
                txtBranchCombo.Enabled = false;

                txtDepartmentCombo.Text = "All";
                txtDepartmentCombo.Enabled = false;

                txtDesignationCombo.Text = "All";
                txtDesignationCombo.Enabled = false;

                txtGradeCombo.Text = "All";
                txtGradeCombo.Enabled = false;

            }
            else
            {
                txtCompanyCombo.Enabled = true;
                txtBranchCombo.Enabled = true;
                txtDepartmentCombo.Enabled = true;
                txtDesignationCombo.Enabled = true; 
                txtGradeCombo.Enabled = true;
            }
        }

        // In self-edit mode the status row, the cancel button and the user-rights tab are hidden,
        // so users cannot change their own access.
        if (FromPage == "myaccount")
        {
            this.trActiveInactive.Visible = false;
            btnCancel.Visible = false;
            this.tpUserRights.Visible = false;
        }

        clsCommon.DisposeOf(objDAL);
        clsCommon.DisposeOf(objEAL);
        clsCommon.DisposeOf(obj);
    }

    /// <summary>
    /// New mode needs insert rights and edit mode needs edit rights, both read from the master
    /// page. Self-edit from "myaccount" bypasses both checks.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (FromPage != "myaccount")
        {
            if (!((IMasterPage)this.Page.Master).HasInsertRights && UserID == 0)//Check New Mode Rights
                clsCommon.RedirectToErrorPage(this.Page.Title);
            if (!((IMasterPage)this.Page.Master).HasEditRights && UserID > 0)//Check Edit Mode Rights
                clsCommon.RedirectToErrorPage(this.Page.Title);
        }
    }

    #endregion

}

/// <summary>
/// Builds GridView template cells at runtime: a header label, an item control chosen by column
/// name, and a footer checkbox. Values are filled in by DataBinding handlers during grid binding.
/// </summary>
public class GridViewTemplate : ITemplate
{
    /// <summary>
    /// Chooses which part of the column InstantiateIn builds: header, item or footer.
    /// </summary>
    private ListItemType _templateType;
    /// <summary>
    /// The column's display name in the header, the lookup key into the row's DataRowView, and the
    /// selector for the item control.
    /// </summary>
    private string _columnName;

    public GridViewTemplate(ListItemType type, string colname)
    {
        _templateType = type;
        _columnName = colname;
    }
    /// <summary>
    /// Called once per row part. ListItemType values other than Header, Item and Footer add nothing
    /// to the container.
    /// </summary>
    void ITemplate.InstantiateIn(System.Web.UI.Control container)
    {
        switch (_templateType)
        {
            case ListItemType.Header:
                //Creates a new label control and add it to the container.
                Label lbl = new Label();                    //Allocates the new label object.
                lbl.Text = _columnName;                     //Assigns the name of the column in the lable.
                container.Controls.Add(lbl);                //Adds the newly created label control to the container.
                break;
            // "EditAction" gets two image buttons, "View" one, and "TotalHours" a centred label;
            // any other name gets a literal bound to that column's value.
            case ListItemType.Item:
                //Creates the item control for the column and add it to the container.
                if (_columnName == "EditAction")
                {
                    ImageButton ibApprove = new ImageButton();
                    ibApprove.ID = "ibApprove";
                    ibApprove.DataBinding += new EventHandler(ibApprove_DataBinding);           //Attaches the data binding event.
                    container.Controls.Add(ibApprove);                                       //Adds the newly created image button to the container.

                    ImageButton ibUnApprove = new ImageButton();
                    ibUnApprove.ID = "ibUnApprove";
                    ibUnApprove.DataBinding += new EventHandler(ibUnApprove_DataBinding);           //Attaches the data binding event.
                    container.Controls.Add(ibUnApprove);                                       //Adds the newly created image button to the container.
                }
                else if (_columnName == "View")
                {
                    ImageButton ibView = new ImageButton();
                    ibView.ID = "ibView";
                    ibView.DataBinding += new EventHandler(ibView_DataBinding);           //Attaches the data binding event.
                    container.Controls.Add(ibView);                                       //Adds the newly created image button to the container.
                }
                else if (_columnName == "TotalHours")
                {
                    Label lblRecords = new Label();                                         //Allocates the new label object.
                    lblRecords.ID = "lblTotalHours";
                    lblRecords.DataBinding += new EventHandler(Label_DataBinding);          //Attaches the data binding event.
                    lblRecords.Style.Add("text-align", "center");
                    container.Controls.Add(lblRecords);                                       //Adds the newly created label control to the container.
                }
                else
                {
                    Literal ltlRecords = new Literal();                                         //Allocates the new literal object.
                    ltlRecords.DataBinding += new EventHandler(Literal_DataBinding);          //Attaches the data binding event.
                    container.Controls.Add(ltlRecords);                                       //Adds the newly created literal control to the container.
                }
                break;
            case ListItemType.Footer:
                //Creates a new CheckBox control and add it to the container.
                CheckBox chkColumn = new CheckBox();                //Allocates the new CheckBox object.
                // The footer checkbox ID is prefixed with "Chk", e.g. "ChkMonday" for a column
                // named "Monday".
                chkColumn.ID = "Chk" + _columnName;
                container.Controls.Add(chkColumn);                  //Adds the newly created CheckBox to the container.
                break;
        }
    }

    private void ibApprove_DataBinding(Object sender, EventArgs e)
    {
        ImageButton ibApprove = (ImageButton)sender;
        GridViewRow row = (GridViewRow)ibApprove.NamingContainer; 
        ibApprove.ImageUrl = "~/App_Themes/AdminTheme/images/ic_correct.gif";

        // The command name arrives in the grid's RowCommand event, which tells approve apart from
        // un-approve.
        ibApprove.CommandName = "Approve";
        ibApprove.ToolTip = "Click here to approve this timesheet.";
    }

    private void ibUnApprove_DataBinding(Object sender, EventArgs e)
    {
        ImageButton ibUnApprove = (ImageButton)sender;
        GridViewRow row = (GridViewRow)ibUnApprove.NamingContainer;
        // Centres the whole row, not just this cell.
        row.HorizontalAlign = HorizontalAlign.Center;
        ibUnApprove.ImageUrl = "~/App_Themes/AdminTheme/images/ic_delete.png";


        ibUnApprove.CommandName = "UnApprove";
        ibUnApprove.ToolTip = "Click here to un-approve this timesheet.";
    }

    private void ibView_DataBinding(Object sender, EventArgs e)
    {
        ImageButton ibView = (ImageButton)sender;
        GridViewRow row = (GridViewRow)ibView.NamingContainer;
        row.HorizontalAlign = HorizontalAlign.Center;
        ibView.ImageUrl = "~/App_Themes/AdminTheme/images/ic_edit.png";


        // The "View" command name goes to the grid's RowCommand handler, as the approve buttons'
        // names do.
        ibView.CommandName = "View";
        ibView.ToolTip = "Click here to view employee timesheet.";
    }

    /// <summary>
    /// Reads this column from the row's DataRowView. The value is converted to a string before the
    /// DBNull comparison.
    /// </summary>
    private void Literal_DataBinding(Object sender, EventArgs e)
    {
        Literal ltlRecords = (Literal)sender;
        GridViewRow row = (GridViewRow)ltlRecords.NamingContainer;              //Retrieve the row, which causes the data binding event.
        object ob = ((DataRowView)(row.DataItem))[_columnName].ToString();      //Retrieve the value of the specified columnname from the row.      

        if (ob != System.DBNull.Value)
        {
            // Every column except the code, clocking number and name columns is treated as a count
            // of minutes: a cell holding "90" is parsed to 90, converted to hours and formatted by
            // the system display setting.
            if (_columnName != "EmployeeCode"
                        && _columnName != "ClockingNumber"
                        && _columnName != "EmployeeName")
            {
                // Display hours based on system settings
                ltlRecords.Text = clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(ob)), false);
                    
            }
            else
                ltlRecords.Text = ob.ToString();

        }
        else
            ltlRecords.Text = clsCheckDBNull.ToStr(ob);
    }

    /// <summary>
    /// Runs for the "TotalHours" label. It renames the label to "lbl" plus the column name, which
    /// matches the "lblTotalHours" ID it already had, and renders it blank.
    /// </summary>
    private void Label_DataBinding(Object sender, EventArgs e)
    {
        Label lblRecords = (Label)sender;
        GridViewRow row = (GridViewRow)lblRecords.NamingContainer;              //Retrieve the row, which causes the data binding event.

        lblRecords.ID = "lbl" + _columnName;
        lblRecords.Text = "";
    }
}
