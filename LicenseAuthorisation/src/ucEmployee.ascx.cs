/*
 * Edits one employee record through a user control. The form fields map onto an employee entity,
 * and four child lists (leave entitlements, working rules, clocking device selections and applied
 * shift patterns) are held as DataTables in ViewState between postbacks. The employee id comes
 * from the encoded Data query string: 0 means a new record, and a value above 0 is an existing
 * record that FillControls loads on the first request. The leave and working rule grids share one
 * cycle: add inserts a placeholder row at the top in edit mode, update validates it and writes it
 * into the table, cancel or save-time cleanup drops unfinished rows, and SaveRecord passes the
 * tables with the entity to the insert or update call. Applied patterns work differently: an
 * update may apply a pattern through the data layer straight away and a delete calls the data
 * layer at once, while overtime targets are held in session for the popup that collects them.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Linq;
using AjaxControlToolkit;
using TAClientCommon;
using EncryptionDecryption;

public partial class UserControl_ucEmployee : System.Web.UI.UserControl
{
    #region "Private Property"

    /// <summary>
    /// To get EmployeeID From QueryString
    /// </summary>
    private decimal EmployeeID
    {
        // Each read decodes the query string again. A result of 0 is treated throughout the
        // control as a new employee, and a value above 0 as an existing one to edit, for example
        // in the rights check and in the choice between insert and update.
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
        }
    }

    /// <summary>
    /// Stored in ViewState so the chosen column survives postbacks, with StartDate returned when
    /// nothing is stored. The leave sorting handler compares the clicked column against this value
    /// to decide whether to flip the direction.
    /// </summary>
    public string gvLeaveDetailListSortExpression
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvLeaveDetailListSortExpression"])))
            {
                return clsCheckDBNull.ToStr(ViewState["gvLeaveDetailListSortExpression"]);
            }
            else
            {
                return "StartDate";
            }
        }
        set { ViewState["gvLeaveDetailListSortExpression"] = value; }
    }

    /// <summary>
    /// An empty or missing entry gives Asc. The stored object is cast straight back to the enum, so
    /// this ViewState slot must hold only a SortDirectionType value.
    /// </summary>
    public clsEnum.SortDirectionType gvLeaveDetailListSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvLeaveDetailListSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvLeaveDetailListSortDirection"];
            }
            else
            {
                return clsEnum.SortDirectionType.Asc;
            }
        }
        set { ViewState["gvLeaveDetailListSortDirection"] = value; }
    }
    /// <summary>
    /// Holds the leave grid's state: "add" while a freshly inserted placeholder row is open, "edit"
    /// for an existing row, and empty otherwise. The cancel handler reads "add" to decide whether
    /// to remove the row, and the update writes EmployeeLeaveID 0 only in that mode.
    /// </summary>
    public string PageMode
    {
        get { return (string)ViewState["strMode"]; }
        set { ViewState["strMode"] = value; }
    }

    /// <summary>
    /// Property store Data table.
    /// </summary>
    public DataTable dtLeaveDetails
    {
        // Built lazily. The first read after the slot is null (ClearControls sets it so) stores an
        // empty typed table, so this getter does not return null to its callers.
        get
        {
            if (ViewState["dtLeaveDetails"] == null)
            {
                ViewState["dtLeaveDetails"] = CreateLeaveDetailTableStructure();
            }

            return (DataTable)ViewState["dtLeaveDetails"];
        }
        set
        {
            ViewState["dtLeaveDetails"] = value;
        }
    }
    /// <summary>
    /// Set while an applied-pattern row is bound in edit mode, from the working rules that cover
    /// that row's date range. It is 0 when no single usable rule is found, and it is sent both to
    /// ApplyPattern and in the overtime popup query strings.
    /// </summary>
    public decimal WorkingRuleIdRef
    {
        get { return clsCheckDBNull.ToDecimal(ViewState["WorkingRuleIdRef"]); }
        set { ViewState["WorkingRuleIdRef"] = value; }
    }
    private DataTable dtOvertimeTarget
    {
        get
        {
            // The table is held in session, not ViewState, and a fresh empty table is returned
            // whenever the session slot is null. Setting it to null resets the targets.
            if (SessionUtility.dtOvertimeTargetAppliedPattern == null)
            {
                // The fresh table is not stored back into session, so rows added to it are not
                // kept. Only a table assigned through the setter persists.
                return CreateOvertimeTargetTable();
            }
            else
            {
                return SessionUtility.dtOvertimeTargetAppliedPattern;
            }
        }
        // The table lives in session, so it outlives this control's ViewState. ClearControls and
        // FillControls set it to null so targets left from an earlier record are not carried over.
        set
        {
            SessionUtility.dtOvertimeTargetAppliedPattern = value;
        }
    }
    /// <summary>
    /// No column is given a type, so every column holds strings. The copy returned has the same
    /// columns and no rows.
    /// </summary>
    private DataTable CreateOvertimeTargetTable()
    {
        DataTable dtOvertimeTarget = new DataTable();
        dtOvertimeTarget.Columns.Add("RowID");
        dtOvertimeTarget.Columns.Add("ShiftShceduleID");
        dtOvertimeTarget.Columns.Add("OvertimeTargetID");
        dtOvertimeTarget.Columns.Add("TargetHours");
        dtOvertimeTarget.Columns.Add("Day");
        dtOvertimeTarget.Columns.Add("DayName");
        dtOvertimeTarget.Columns.Add("TimeCategoryIDref");
        dtOvertimeTarget.Columns.Add("TimeCategoryCode");
        dtOvertimeTarget.Columns.Add("ShiftTime");
        return dtOvertimeTarget.Copy();
    }
    /// <summary>
    /// Holds the overtime option of the working rule found for the applied-pattern row last bound
    /// in edit mode, or 0 when no single rule applies. drpPattern_SelectedIndexChanged reads it to
    /// decide whether to show the target button.
    /// </summary>
    public int OvertimeOption
    {
        get { return clsCheckDBNull.ToInt(ViewState["OvertimeOption"]); }
        set { ViewState["OvertimeOption"] = value; }
    }
    #region "ApplyForPattern"
    /// <summary>
    /// Falls back to PatternStartDate when nothing is stored. The applied-pattern sorting handler
    /// uses it to decide between flipping the direction and resetting to ascending.
    /// </summary>
    public string gvAppliedpatternListSortExpression
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvAppliedpatternListSortExpression"])))
            {
                return clsCheckDBNull.ToStr(ViewState["gvAppliedpatternListSortExpression"]);
            }
            else
            {
                return "PatternStartDate";
            }
        }
        set { ViewState["gvAppliedpatternListSortExpression"] = value; }
    }

    public clsEnum.SortDirectionType gvAppliedPatternListSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvAppliedPatternListSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvAppliedPatternListSortDirection"];
            }
            else
            {
                return clsEnum.SortDirectionType.Asc;
            }
        }
        set { ViewState["gvAppliedPatternListSortDirection"] = value; }
    }

    /// <summary>
    /// Property store Data table.
    /// </summary>
    public DataTable dtAppliedPatternDetails
    {
        // Lazily creates the empty typed table on the first read, like the leave table.
        // FillControls and each successful pattern update replace it with the table loaded from
        // the database.
        get
        {
            if (ViewState["dtAppliedPatternDetails"] == null)
            {
                ViewState["dtAppliedPatternDetails"] = CreateAppliedPatternDetailTableStructure();
            }

            return (DataTable)ViewState["dtAppliedPatternDetails"];
        }
        set
        {
            ViewState["dtAppliedPatternDetails"] = value;
        }
    }

    /// <summary>
    /// Same three states as the leave grid's mode. Cancel removes the placeholder row only in
    /// "add", and a successful add clears the session overtime targets.
    /// </summary>
    public string AppliedPatternMode
    {
        get { return (string)ViewState["AppliedPatternMode"]; }
        set { ViewState["AppliedPatternMode"] = value; }
    }
    /// <summary>
    /// DateTime.MinValue stands for "not set". SetWorkingRuleEndDate fills it, and it is read for
    /// the allowed-range message shown when a pattern end date is refused.
    /// </summary>
    private DateTime WorkingRuleStartDate
    {
        get
        {
            if (ViewState["WorkingRuleStartDate"] == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                return clsCheckDBNull.ToDateTime(ViewState["WorkingRuleStartDate"]);
            }
        }
        set
        {
            ViewState["WorkingRuleStartDate"] = value;
        }
    }

    /// <summary>
    /// MinValue means the current working rule has no end date, and then pattern end dates are not
    /// capped. SetWorkingRuleEndDate writes this only when the database returns an end date, so
    /// otherwise the value already in ViewState stays.
    /// </summary>
    private DateTime WorkingRuleEndDate
    {
        get
        {
            if (ViewState["WorkingRuleEndDate"] == null)
            {
                return DateTime.MinValue;
            }
            else
            {
                return clsCheckDBNull.ToDateTime(ViewState["WorkingRuleEndDate"]);
            }
        }
        set
        {
            ViewState["WorkingRuleEndDate"] = value;
        }
    }
    #endregion ApplyForPattern
    #region "WorkingRule"
    /// <summary>
    /// Falls back to EffectiveStartDate. It takes effect only when BindWorkingRuleDetailGrid is
    /// called with isSort set, which happens in the sorting handler.
    /// </summary>
    public string gvWorkingRulesSortExpression
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvWorkingRulesSortExpression"])))
            {
                return clsCheckDBNull.ToStr(ViewState["gvWorkingRulesSortExpression"]);
            }
            else
            {
                return "EffectiveStartDate";
            }
        }
        set { ViewState["gvWorkingRulesSortExpression"] = value; }
    }

    public clsEnum.SortDirectionType gvWorkingRulesSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvWorkingRulesSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvWorkingRulesSortDirection"];
            }
            else
            {
                return clsEnum.SortDirectionType.Asc;
            }
        }
        set { ViewState["gvWorkingRulesSortDirection"] = value; }
    }

    /// <summary>
    /// Tracks the working rule grid the same way PageMode tracks the leave grid: "add" for a new
    /// placeholder row, "edit" for an existing one, empty when no row is open.
    /// </summary>
    public string WorkingRuleGridMode
    {
        get { return (string)ViewState["WorkingRuleGridMode"]; }
        set { ViewState["WorkingRuleGridMode"] = value; }
    }

    /// <summary>
    /// Property store Data table.
    /// </summary>
    public DataTable dtWorkingRuleDetails
    {
        // Created lazily with the typed column set from CreateWorkingRuleDetailTableStructure when
        // the slot is null.
        get
        {

            if (ViewState["dtWorkingRuleDetails"] == null)
            {
                ViewState["dtWorkingRuleDetails"] = CreateWorkingRuleDetailTableStructure();
            }

            return (DataTable)ViewState["dtWorkingRuleDetails"];
        }
        set
        {
            ViewState["dtWorkingRuleDetails"] = value;
        }
    }

    /// <summary>
    /// The next CurrentRowId to give out. The getter casts directly, so the value must be set
    /// before the first read. Page_Load sets 1 on the first request, and FillControls raises it
    /// past the loaded rows.
    /// </summary>
    public int WorkingRuleRowIndex
    {
        get { return (int)ViewState["WorkingRuleRowIndex"]; }
        set { ViewState["WorkingRuleRowIndex"] = value; }
    }
    #endregion WorkingRule
    #region "Device Config"
    /// <summary>
    /// Property store Data table.
    /// </summary>
    public DataTable dtEmployeeDeviceConfig
    {
        // Unlike the other lazy tables, building this one queries the database for the device
        // list. Clearing it to null and reading it again rebuilds the default list, with every
        // device checked.
        get
        {
            if (ViewState["dtEmployeeDeviceConfig"] == null)
            {
                ViewState["dtEmployeeDeviceConfig"] = CreateEmployeeDeviceConfigTableStructure();
            }

            return (DataTable)ViewState["dtEmployeeDeviceConfig"];
        }
        set
        {
            ViewState["dtEmployeeDeviceConfig"] = value;
        }
    }

    #endregion
    #endregion Private Property
    #region "Page_Methods"
    /// <summary>
    /// Runs on every request. Access rights and pattern date limits are checked again each time,
    /// while dropdown filling and loading of the record happen only on the first request, so
    /// postback handlers work on the state restored from ViewState.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // A new employee gets today as the start date, and applied patterns are disabled until the
        // record exists.
        if (EmployeeID == 0)
        {
            ceStartDate.SelectedDate = DateTime.Today;
            tpAppliedPatterns.Enabled = false;
        }

        // Each label starts the request empty, so it shows only what this request's handlers set.
        // SetWorkingRuleEndDate runs afterwards and may put its note back into
        // lblAppliedPatternErrMsg.
        lblErrorMsg.Text = ""; lblErrmsg.Text = "";
        lblAppliedPatternErrMsg.Text = "";

        // A user without the right to add or edit is sent to the error page from here, before the
        // record is loaded.
        SetPageAccessRights();

        // This runs on every request, so the pattern date limits follow the working rule that is
        // current at request time.
        SetWorkingRuleEndDate();

        if (!Page.IsPostBack)
        {
            // Binding here first builds the default device list. FillControls or ClearControls
            // below then replace that table and bind the grid again.
            BindEmployeeDeviceConfigGrid();
            hdnIsLeaveChanged.Value = "0";
            hdnIsWorkingRuleChanged.Value = "0";
            // The birth date validator compares against today's date, formatted as a short date
            // string in the server's current culture.
            cvBirthDate.ValueToCompare = DateTime.Now.ToShortDateString();

            clsCommon.FillBranchDropdown(ddlBranch);
            clsCommon.FillCompanyDropdown(ddlCompany, "Select Company", "", true);
            // The department list depends on the selected company, and the designation list
            // depends on the department. These fills must therefore run in this order, and on
            // first load the default selection of each list drives the next one.
            clsCommon.FillDepartmentDropdownByCompany(ddlDepartment, clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue), "Select Department");
            clsCommon.FillDesignationDropdown(ddlDesignation, clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue));
            clsCommon.FillGradeDropdown(ddlGrade);

            // The readOnly attribute only stops typing in the browser. The posted Text is still
            // read and parsed on the server in SaveRecord.
            txtBirthDate.Attributes.Add("readOnly", "true");
            txtResignedDate.Attributes.Add("readOnly", "true");
            txtStartDate.Attributes.Add("readOnly", "true");
            
            // The counter starts at 1 for a new employee. FillControls resets it from the loaded
            // rows.
            WorkingRuleRowIndex = 1;

            // The clocking panel shows when either session flag allows it, and is hidden when
            // neither does.
            if (SessionUtility.IsAllowEmployeeInformation == true || (SessionUtility.IsAllowEmployeeClocking))
            {
                pnlClockingEmployee.Visible = true;
            }
            else
            {
                pnlClockingEmployee.Visible = false;
            }

            // An existing employee is loaded from the database. A new one gets a blank form and
            // empty grids.
            if (EmployeeID > 0)
            {
               FillControls();
            }
            else
            {
                ClearControls();
            }

        }
    }
    #endregion Page_Methods

    #region "CustomEvent"
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // The limit is checked again on save, but SaveRecord still runs. The database reports -2
        // if the limit is exceeded.
        if (clsCommon.ValidateEmployeeLimit() == false && EmployeeID == 0)
        {
            lblErrorMsg.Text = "System can not allow to insert more employee as per no. of employee limit.";
            btnSave.Enabled = false;
            btnSave.ToolTip = "System can not allow to insert more employee as per no. of employee limit.";
        }
        SaveRecord();
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Returns to the list page and passes the current query string on, re-encoded, as the Data
        // parameter. Nothing in the ViewState tables is written.
        Response.Redirect("ManageEmployee.aspx?Data=" +
            clsQueryString.QueryStringEncode(clsQueryString.GetQuearyStringFromQuearyString()));
    }
    /// <summary>
    /// Only the department list is refilled here. The designation list is refreshed when the
    /// department selection changes.
    /// </summary>
    protected void ddlCompany_SelectedIndexChanged(object sender, EventArgs e)
    { 
        clsCommon.FillDepartmentDropdownByCompany(ddlDepartment, clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue), "Select Department");
    }
    protected void ddlDepartment_SelectedIndexChanged(object sender, EventArgs e)
    {
        clsCommon.FillDesignationDropdown(ddlDesignation, clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue));
    }
    #endregion CustomEvent
    #region "Leave Entitlements"
    /// <summary>
    /// Inserts a placeholder row at position 0 and opens it for editing. Its MinValue dates mark it
    /// as empty, so RemoveAllEmptyRows drops it if it is never updated. The add button stays
    /// disabled until the row is saved or cancelled, which keeps one placeholder at a time.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        DataRow dr = dtLeaveDetails.NewRow();
        dr["EmployeeLeaveID"] = 0;
        dr["EmployeeIDref"] = 0;
        dr["StartDate"] = DateTime.MinValue;
        dr["EndDate"] = DateTime.MinValue;
       
        // The placeholder amounts follow the display formats: "00.00" for days, and an empty time
        // mask for hours, whose underscores ConvertToTime24 strips.
        dr["HolidayEntitlementInDays"] = "00.00"; 
        dr["SickDaysInDays"] = "00.00";

        dr["HolidayEntitlementInHours"] = "___:__";
        dr["SickDaysInHours"] = "";

        dr["HolidayLeaveLeft"] = "";  
        dr["SickLeaveLeft"] = "";

        dtLeaveDetails.Rows.InsertAt(dr, 0);
        gvLeaveDetailList.EditIndex = 0;
        hdnIsLeaveChanged.Value = "1";
        PageMode = "add";
        BindLeaveDetailGrid();

        AddButtonEnableDisable(false);
    }
    /// <summary>
    /// To set working rule end date
    /// </summary>
    private void SetWorkingRuleEndDate()
    {
        // Looks up the working rule in effect at the current server time for this employee. For a
        // new employee the id passed is 0.
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();

        // The returned row's start and end dates bound the range in which patterns may be applied.
        // A null end leaves that range unlimited.
        DataTable dtDate = objWorkingRuleDAL.GetWorkingRuleEnddate(EmployeeID, DateTime.Now);
        // When no row is returned, both stored dates keep whatever ViewState already held.
        if (dtDate != null && dtDate.Rows.Count > 0)
        {
            WorkingRuleStartDate = clsCommon.ToFormatedDate(dtDate.Rows[0]["EffectiveStartDate"]);
            if (clsCheckDBNull.ToStr(dtDate.Rows[0]["EffectiveEndDate"]) != string.Empty)
            {
                WorkingRuleEndDate = clsCommon.ToFormatedDate(dtDate.Rows[0]["EffectiveEndDate"]);
            }
            
            if (WorkingRuleEndDate != DateTime.MinValue)
            {
                // The note is added on every request that finds an end date, because Page_Load
                // clears the label just before this call.
                lblAppliedPatternErrMsg.Text = "Note: You can apply pattern up to " + clsCommon.GetDateString(clsCommon.ToFormatedDate(clsCheckDBNull.ToDateTime(dtDate.Rows[0]["EffectiveEndDate"]))) + " only.";
            }
        }
    }


    /// <summary>
    /// To Check whether user has access to page or not
    /// </summary>
    private void SetPageAccessRights()
    {
        // Restrict User If He has No rights
        if (clsCommon.ValidateEmployeeLimit() == false && EmployeeID == 0)
        {
            // For a new employee beyond the limit, Save is disabled on every request, not only
            // after Save is clicked.
            lblErrorMsg.Text = "System can not allow to insert more employee as per no. of employee limit.";
            btnSave.Enabled = false;
            btnSave.ToolTip = "System can not allow to insert more employee as per no. of employee limit.";
        }
        // Adding requires insert rights and editing requires edit rights. A missing right
        // redirects to the error page.
        if (((IMasterPage)Page.Master).HasInsertRights == false && EmployeeID <= 0)
        {
            clsCommon.RedirectToErrorPage(Page.Title);
        }
        if (((IMasterPage)Page.Master).HasEditRights == false && EmployeeID > 0)
        {
            clsCommon.RedirectToErrorPage(Page.Title);
        }
    }
    
    /// <summary>
    /// To save record in database
    /// </summary>
    private void SaveRecord()
    {
        // Empty rows are removed and edit modes are cancelled before validation. Rows left in edit
        // or with placeholder dates would otherwise be validated and saved.
        RemoveAllEmptyWorkingRuleRows();
        CancelWorkingRuleGridEditRows();
        RemoveAllEmptyRows();
        CancelGridEditRows();
        CancelAppliedPatternGridEditRows();

        // Only each rule's start date is checked here, against the joining date. Overlaps between
        // rules are checked when a row is updated in the grid, and are not checked again at save.
        bool isValid = true;
        string errMsg = "";

        // loop for check invalid working rule dates
        for (int index = 0; index < dtWorkingRuleDetails.Rows.Count; index++)
        {
            errMsg = "";
            // to check invalid working rule start date
            if (IsValidWorkingRuleStartDate(clsCheckDBNull.ToDateTime(dtWorkingRuleDetails.Rows[index]["EffectiveStartDate"]), ref errMsg) == false)
            {
                isValid = false;
                break;
            }
        }
        // The first failing row stops the loop and its message is shown. Nothing is written to the
        // database.
        if (isValid == false)
        {
            lblErrorMsg.Text = errMsg;
            return;
        }

        DAL.clsEmployeeDAL objDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL objEAL = new EAL.clsEmployeeEAL();
        clsEncryptionDecryption objEncDec = new clsEncryptionDecryption();

        objEAL.NoOfEmployeeLimit = clsCommon.GetNoOfEmployeeLimit();
        objEAL.EmployeeCode = txtEmployeeCode.Text;
        // The first item is skipped, which leaves Title unset on the entity.
        if (ddlTitle.SelectedIndex > 0)
        {
            objEAL.Title = ddlTitle.SelectedValue;
        }
        objEAL.FirstName = txtFirstName.Text;
        objEAL.MiddleNameInitial = txtMiddleInitial.Text;
        objEAL.LastName = txtLastName.Text;

        objEAL.ClockingNumber = clsCheckDBNull.ToStr(txtClockingNumber.Text);
        objEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
        objEAL.BranchIdRef = clsCheckDBNull.ToDecimal(ddlBranch.SelectedValue);
        objEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
        objEAL.DesignationIdRef = clsCheckDBNull.ToDecimal(ddlDesignation.SelectedValue);
        objEAL.GradeIdRef = clsCheckDBNull.ToDecimal(ddlGrade.SelectedValue);
        // Only a date other than MinValue is assigned, so a blank box leaves the entity's date at
        // its default.
        if (clsCommon.ToFormatedDate(txtBirthDate.Text) != DateTime.MinValue)
        {
            objEAL.BirthDate = clsCommon.ToFormatedDate(txtBirthDate.Text);
        }
        if (clsCommon.ToFormatedDate(txtStartDate.Text) != DateTime.MinValue)
        {
            objEAL.StartDate = clsCommon.ToFormatedDate(txtStartDate.Text);
        }
        objEAL.Gender = ddlGender.SelectedValue;
        objEAL.MaritalStatus = clsCheckDBNull.ToInt(ddlMaritalStatus.SelectedValue);
        objEAL.Children = clsCheckDBNull.ToInt(txtChildren.Text); // Now this EAL field is of type Int
        objEAL.Religion = txtReligion.Text;
        objEAL.PayrollNumber = txtPayrollNumber.Text;
        objEAL.Nationality = txtNationality.Text;
        objEAL.Email = txtEmail.Text;
        objEAL.Mobile = txtMobile.Text;

        objEAL.UserName = txtUsername.Text;
        // An edit with a blank password keeps the stored value as it is, so that value is not
        // encrypted a second time.
        if (EmployeeID > 0 && txtPassword.Text == "")
        {
            // keep the stored password when no new one is entered
            DataSet dsExistingEmployee = objDAL.Select(EmployeeID);
            // Table 0, row 0 is the same employee row that FillControls reads. The value taken is
            // already in its stored form.
            objEAL.Password = dsExistingEmployee.Tables[0].Rows[0]["Password"].ToString();
        }
        else
        {
            // Any password that is typed, for a new or an existing employee, is encrypted before
            // it goes on the entity. FillControls clears the password boxes, so an edit posts a
            // blank unless a new password is typed.
            objEAL.Password = objEncDec.GetEncrypt(txtPassword.Text.ToString());
        }

        objEAL.IsAllowEmployeeClocking = chkIsAllowEmployeeClocking.Checked;
        objEAL.IsAllowEmployeeInformation = chkIsAllowEmployeeInformation.Checked;

        objEAL.Address = txtAddress.Text;
        objEAL.PostalCode = txtPostalCode.Text;
        objEAL.Telephone1 = txtTelephone1.Text;
        objEAL.Telephone2 = txtTelephone2.Text;
        objEAL.EmploymentType = ddlEmploymentType.SelectedValue;

        objEAL.NextOfKin_FirstName = txtNKFirstName.Text;
        objEAL.NextOfKin_LastName = txtNKLastName.Text;
        objEAL.NextOfKin_Telephone = txtNKTelephone.Text;
        objEAL.NextOfKin_Address = txtNKAddress.Text;
        objEAL.NextOfKin_Mobile = txtNKMobile.Text;
        objEAL.NextOfKin_PostCode = txtNKPostalCode.Text;

        objEAL.NextOfKin_FirstName2 = txtNKFirstName2.Text;
        objEAL.NextOfKin_LastName2 = txtNKLastName2.Text;
        objEAL.NextOfKin_Telephone2 = txtNKTelephone2.Text;
        objEAL.NextOfKin_Address2 = txtNKAddress2.Text;
        objEAL.NextOfKin_Mobile2 = txtNKMobile2.Text;
        objEAL.NextOfKin_PostCode2 = txtNKPostalCode2.Text;
        // A resigned date is sent only when the status is "T". Any other status leaves it unset
        // even when the text box has a value.
        if (txtResignedDate.Text != "" && ddlStatus.SelectedValue == "T")
        {
            objEAL.ResignedDate = clsCommon.ToFormatedDate(txtResignedDate.Text);
        }
        objEAL.ReasonForResignation = clsCheckDBNull.ToStr(txtLeavingReason.Text);
        objEAL.SignedContract = clsCheckDBNull.ToStr(ddlSignedContract.SelectedValue);
        objEAL.WorkingTimeDirectiveWaiver = chkWorkingTimeDirectiveWaiver.Checked;

        objEAL.EmployeeStatus = ddlStatus.SelectedValue;
        if (ddlStatus.SelectedValue == "T")//if employee status = terminated then fill clocking no blank
        {
            objEAL.ClockingNumber = "";
        }

        // The three tables are handed over as they stand after the cleanup at the top of this
        // method, so rows that were in edit or still placeholders are already gone.
        objEAL.dtLeaveEntitlementDetails = dtLeaveDetails;
        objEAL.dtWorkingRuleDetails = dtWorkingRuleDetails;
        objEAL.dtAppliedPatternDetails = dtAppliedPatternDetails;

        // On an update these audit fields are overwritten each time. The null checks that follow
        // never apply, because the fields were just assigned.
        foreach (DataRow drDeviceConfig in dtEmployeeDeviceConfig.Rows)
        {
            if (EmployeeID > 0)
            {
                drDeviceConfig["CreatedBy"] = SessionUtility.UserID;
                drDeviceConfig["CreatedDate"] = DateTime.Now;
                drDeviceConfig["CreatedBy"] = drDeviceConfig["CreatedBy"] == null ? SessionUtility.UserID : drDeviceConfig["CreatedBy"];
                drDeviceConfig["CreatedDate"] = drDeviceConfig["CreatedDate"] == null ? DateTime.Now : drDeviceConfig["CreatedDate"];
                drDeviceConfig["ModifiedBy"] = SessionUtility.UserID;
                drDeviceConfig["ModifiedDate"] = DateTime.Now;
            }
            else
            {
                drDeviceConfig["CreatedBy"] = SessionUtility.UserID;
                drDeviceConfig["CreatedDate"] = DateTime.Now;
            }
        }

        // AcceptChanges marks every row Unchanged, so row state no longer tells edited rows apart
        // from loaded ones. The entity receives the whole list.
        dtEmployeeDeviceConfig.AcceptChanges();
        objEAL.dtEmployeeDeviceConfig = dtEmployeeDeviceConfig;

        decimal returnVal = 0;

        if (EmployeeID > 0)
        {
            objEAL.EmployeeId = EmployeeID;
            objEAL.ModifiedBy = SessionUtility.UserID;
            objEAL.ModifiedDate = DateTime.Now;
             returnVal = objDAL.Update(objEAL);
        }
        else
        {
            objEAL.CreatedBy = SessionUtility.UserID;
            objEAL.CreatedDate = DateTime.Now;
            // A new employee with no working rules gets a default rule from the database before
            // the insert.
            if (objEAL.dtWorkingRuleDetails.Rows.Count > 0)
            {
                returnVal = objDAL.Insert(objEAL);
            }
            else
            {
                AddDefualtWorkingRule();
                returnVal = objDAL.Insert(objEAL);
            }
        }

        // Insert and Update report failures through their return value: 0 means a duplicate
        // employee code, -1 a duplicate card number, and -2 that the employee limit was reached.
        if (returnVal == 0)
        {
            lblErrorMsg.Text = "Record with Employee code already exist.";
            return;
        }
        else if (returnVal == -1)
        {
            lblErrorMsg.Text = "Record with card number already exist.";
            return;
        }
        else if (returnVal == -2)
        {
            lblErrorMsg.Text = "System can not allow to insert more employee as per no. of employee limit.";
            return;
        }

        // Any return value other than 0, -1 and -2 counts as success and leaves the page.
        Response.Redirect("ManageEmployee.aspx?Data=" +
            clsQueryString.QueryStringEncode(clsQueryString.GetQuearyStringFromQuearyString()));
    }

    private void AddDefualtWorkingRule()
    {
        // The default rule takes its start from the joining date and is left open-ended, with a
        // null end date.
        DataRow dr = dtWorkingRuleDetails.NewRow();
        // The row takes the current counter value as its CurrentRowId. The counter itself is not
        // advanced here.
        dr["CurrentRowId"] = WorkingRuleRowIndex;
        dr["EmployeeWorkingRuleID"] = 0;
        dr["EmployeeIDref"] = 0;
        dr["WorkingRuleIDref"] = 0;
        dr["WorkingRuleName"] = "";
        dr["EffectiveStartDate"] = DateTime.MinValue;
        dr["EffectiveEndDate"] = DateTime.MinValue;

        dtWorkingRuleDetails.Rows.InsertAt(dr, 0);
        DateTime effectiveStartDate = DateTime.MinValue;


        if (clsCommon.ToFormatedDate(txtStartDate.Text) != DateTime.MinValue)
        {
            effectiveStartDate = clsCommon.ToFormatedDate(txtStartDate.Text);
        }
        DateTime effectiveEndDate = DateTime.MinValue;

        // On the only call path, the insert branch of SaveRecord, EmployeeID is not above 0.
        dtWorkingRuleDetails.Rows[0]["EmployeeIDref"] = EmployeeID;
        dtWorkingRuleDetails.Rows[0]["EffectiveStartDate"] = effectiveStartDate;
        if (effectiveEndDate != DateTime.MinValue)
        {
            dtWorkingRuleDetails.Rows[0]["EffectiveEndDate"] = effectiveEndDate;
        }
        else
        {
            dtWorkingRuleDetails.Rows[0]["EffectiveEndDate"] = System.DBNull.Value;
        }
        DAL.clsEmployeeDAL objDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL objEAL = new EAL.clsEmployeeEAL();

        DataTable dtWrRule = objDAL.SelectDefaultWorkingRule();
        // This assumes SelectDefaultWorkingRule returns at least one row.
        dtWorkingRuleDetails.Rows[0]["WorkingRuleIDref"] = dtWrRule.Rows[0]["WorkingRuleID"];
        dtWorkingRuleDetails.Rows[0]["WorkingRuleName"] = dtWrRule.Rows[0]["WorkingRuleName"];
        // Committing the inserted row makes it go to the insert like any other row in the table.
        dtWorkingRuleDetails.AcceptChanges();
        objEAL.dtWorkingRuleDetails = dtWorkingRuleDetails;



    }
    private void ClearControls()
    {
        // Resets every input to blank and the status to "C", drops the overtime targets and all
        // four ViewState tables, then rebinds the grids. The lazy getters supply empty tables, and
        // the device table is rebuilt from the device list.
        dtOvertimeTarget = null;
        txtEmployeeCode.Text = "";
        txtLastName.Text = "";
        txtFirstName.Text = "";
       
        // Setting SelectedValue to a value missing from a non-empty list throws, so each of these
        // dropdowns needs an item with an empty value.
        ddlBranch.SelectedValue = "";
        ddlDepartment.SelectedValue = "";
        ddlDesignation.SelectedValue = "";
        ddlGrade.SelectedValue = "";
        txtBirthDate.Text = "";

        txtChildren.Text = "";
        txtClockingNumber.Text = "";
        txtEmail.Text = "";
        txtMobile.Text = "";
        txtNationality.Text = "";
        txtPayrollNumber.Text = "";
        txtReligion.Text = "";

        txtStartDate.Text = "";
        ddlGender.SelectedValue = "";
        ddlMaritalStatus.SelectedValue = "";

        txtAddress.Text = "";
        txtPostalCode.Text = "";
        txtTelephone2.Text = "";
        txtTelephone1.Text = "";

        ddlEmploymentType.SelectedValue = "";

        txtPassword.Text = "";
        txtconfirmPassword.Text = "";

        // The value attribute is cleared as well as Text. A password-mode TextBox does not render
        // its Text, but a value attribute would be rendered.
        txtPassword.Attributes["value"] = "";
        txtconfirmPassword.Attributes["value"] = "";

        txtUsername.Text = "";

        chkIsAllowEmployeeClocking.Checked = false;
        chkIsAllowEmployeeInformation.Checked = false;

        ddlTitle.SelectedValue = "";
        txtMiddleInitial.Text = "";

        txtNKAddress.Text = "";
        txtNKAddress2.Text = "";
        txtNKFirstName.Text = "";
        txtNKFirstName2.Text = "";
        txtNKLastName.Text = "";
        txtNKLastName2.Text = "";
        txtNKMobile.Text = "";
        txtNKMobile2.Text = "";
        txtNKPostalCode.Text = "";
        txtNKPostalCode2.Text = "";
        txtNKTelephone.Text = "";
        txtNKTelephone2.Text = "";

        txtResignedDate.Text = "";
        ddlSignedContract.SelectedValue = "";
        chkWorkingTimeDirectiveWaiver.Checked = false;
        txtLeavingReason.Text = "";

        // New records start with status "C". Status "T" is the value SaveRecord tests for the
        // resigned date and the clocking number.
        ddlStatus.SelectedValue = "C";

        // Null makes each lazy getter build a fresh table on its next read, and the Bind calls
        // below trigger those reads.
        dtLeaveDetails = null;
        dtWorkingRuleDetails = null;
        dtEmployeeDeviceConfig = null;
        dtAppliedPatternDetails = null;

        BindLeaveDetailGrid();
        BindWorkingRuleDetailGrid();
        BindAppliedPatternDetailGrid();
        
        BindEmployeeDeviceConfigGrid();
    }
    /// <summary>
    /// To fill controls
    /// </summary>
    private void FillControls()
    {
        // Loads the record with a single Select call. Its first table fills the form through the
        // entity, and the later tables become the grids' tables.
        DAL.clsEmployeeDAL objDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL objEAL = new EAL.clsEmployeeEAL();
        clsEncryptionDecryption objEncDec = new clsEncryptionDecryption();

        DataSet dsEmployee = objDAL.Select(EmployeeID);
        // When the dataset has no tables, the empty entity created above is used, so the form is
        // filled with that entity's defaults.
        if (dsEmployee.Tables.Count > 0)
        {
            DataTable dtEmployee = dsEmployee.Tables[0];
            objEAL = new EAL.clsEmployeeEAL(dtEmployee);
        }
        txtEmployeeCode.Text = objEAL.EmployeeCode;
        txtFirstName.Text = objEAL.FirstName;
        txtLastName.Text = objEAL.LastName;
        txtClockingNumber.Text = clsCheckDBNull.ToStr(objEAL.ClockingNumber);

        ddlBranch.SelectedValue = clsCheckDBNull.ToStr(objEAL.BranchIdRef);
        ddlCompany.SelectedValue = clsCheckDBNull.ToStr(objEAL.CompanyIdRef);
        // The department and designation lists are refilled for the stored company and department
        // before their values are selected, because a value missing from a list cannot be
        // selected.
        clsCommon.FillDepartmentDropdownByCompany(ddlDepartment, clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue), "Select Department");
        ddlDepartment.SelectedValue = clsCheckDBNull.ToStr(objEAL.DepartmentIdRef);
        clsCommon.FillDesignationDropdown(ddlDesignation, clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue));
        ddlDesignation.SelectedValue = clsCheckDBNull.ToStr(objEAL.DesignationIdRef);
        ddlGrade.SelectedValue = clsCheckDBNull.ToStr(objEAL.GradeIdRef);
   
        if (objEAL.BirthDate != DateTime.MinValue)
        {
            txtBirthDate.Text = clsCommon.GetDateString(objEAL.BirthDate);
        }
        if (objEAL.StartDate != DateTime.MinValue)
        {
            txtStartDate.Text = clsCommon.GetDateString(objEAL.StartDate);
        }
        ddlGender.SelectedValue = clsCheckDBNull.ToStr(objEAL.Gender);
        ddlMaritalStatus.SelectedValue = clsCheckDBNull.ToStr(objEAL.MaritalStatus);
        txtChildren.Text = clsCheckDBNull.ToStr(objEAL.Children);
        txtEmail.Text = objEAL.Email;
        txtMobile.Text = objEAL.Mobile;
        txtNationality.Text = objEAL.Nationality;
        txtPayrollNumber.Text = objEAL.PayrollNumber;
        txtReligion.Text = objEAL.Religion;

        txtAddress.Text = objEAL.Address;
        txtPostalCode.Text = objEAL.PostalCode;
        txtTelephone2.Text = objEAL.Telephone2;
        txtTelephone1.Text = objEAL.Telephone1;

        ddlEmploymentType.SelectedValue = objEAL.EmploymentType;

        ddlTitle.SelectedValue = objEAL.Title;
        txtMiddleInitial.Text = objEAL.MiddleNameInitial;

        txtNKAddress.Text = objEAL.NextOfKin_Address;
        txtNKAddress2.Text = objEAL.NextOfKin_Address2;
        txtNKFirstName.Text = objEAL.NextOfKin_FirstName;
        txtNKFirstName2.Text = objEAL.NextOfKin_FirstName2;
        txtNKLastName.Text = objEAL.NextOfKin_LastName;
        txtNKLastName2.Text = objEAL.NextOfKin_LastName2;
        txtNKMobile.Text = objEAL.NextOfKin_Mobile;
        txtNKMobile2.Text = objEAL.NextOfKin_Mobile2;
        txtNKPostalCode.Text = objEAL.NextOfKin_PostCode;
        txtNKPostalCode2.Text = objEAL.NextOfKin_PostCode2;
        txtNKTelephone.Text = objEAL.NextOfKin_Telephone;
        txtNKTelephone2.Text = objEAL.NextOfKin_Telephone2;
        
        // Stored passwords are not put back into the form. An edit that leaves both boxes blank
        // keeps the stored password through SaveRecord.
        txtPassword.Attributes["value"] = "";
        txtconfirmPassword.Attributes["value"] = "";

        txtUsername.Text = objEAL.UserName;
        chkIsAllowEmployeeClocking.Checked = Convert.ToBoolean(objEAL.IsAllowEmployeeClocking);
        chkIsAllowEmployeeInformation.Checked = Convert.ToBoolean(objEAL.IsAllowEmployeeInformation);
        // The resigned date is shown only for status "T", the same condition SaveRecord uses when
        // sending it.
        if (objEAL.ResignedDate != DateTime.MinValue && objEAL.EmployeeStatus == "T")
        {
            txtResignedDate.Text = clsCommon.GetDateString(objEAL.ResignedDate).ToString();
        }
        ddlSignedContract.SelectedValue = objEAL.SignedContract;
        chkWorkingTimeDirectiveWaiver.Checked = objEAL.WorkingTimeDirectiveWaiver;
        txtLeavingReason.Text = objEAL.ReasonForResignation;
        ddlStatus.SelectedValue = objEAL.EmployeeStatus;

        // The dataset from Select is expected in this order: employee, leave, working rules,
        // device configuration, applied patterns.
        if (dsEmployee.Tables.Count > 1)
        {
            dtLeaveDetails = dsEmployee.Tables[1];
            dtWorkingRuleDetails = dsEmployee.Tables[2];
            dtEmployeeDeviceConfig = null;
            dtEmployeeDeviceConfig = dsEmployee.Tables[3];
            dtAppliedPatternDetails = dsEmployee.Tables[4];
            // CurrentRowId values must be unique within the grid session. New rows continue from
            // the highest loaded id plus one, so an id is never reused.
            WorkingRuleRowIndex = clsCheckDBNull.ToInt(dtWorkingRuleDetails.Compute("MAX(CurrentRowId)", "")) + 1;
        }

        // Overtime targets left in session from earlier work are discarded before the grids bind.
        dtOvertimeTarget = null;
        BindLeaveDetailGrid();
        BindWorkingRuleDetailGrid();
        BindAppliedPatternDetailGrid();
        BindEmployeeDeviceConfigGrid();
    }
    
    /// <summary>
    /// To enable or disable add button depending on input controls
    /// </summary>
    /// <param name="isEnabled">Is Button enabled or not</param>
    private void AddButtonEnableDisable(bool isEnabled)
    {
        btnAddNew.Enabled = isEnabled;
    }


    private void RemoveAllEmptyRows()
    {
        // Deleted rows stay in the collection until AcceptChanges runs, so the indexes stay valid
        // during the loop.
        for (int rowIndex = 0; rowIndex < dtLeaveDetails.Rows.Count; rowIndex++)
        {
            // A row is treated as empty while either date still holds the DateTime.MinValue
            // placeholder set by the add handlers.
            if (clsCheckDBNull.ToDateTime(dtLeaveDetails.Rows[rowIndex]["StartDate"]) == DateTime.MinValue ||
                clsCheckDBNull.ToDateTime(dtLeaveDetails.Rows[rowIndex]["EndDate"]) == DateTime.MinValue)
            {
                dtLeaveDetails.Rows[rowIndex].Delete();
            }
        }
        dtLeaveDetails.AcceptChanges();
        // The add button is enabled again because no placeholder row remains after the cleanup.
        AddButtonEnableDisable(true);
    }

    /// <summary>
    /// To cancel edit rows of grid
    /// </summary>
    private void CancelGridEditRows()
    {
        // Only the grid's edit state is reset here. The table is not rebound, so callers rebind
        // when the change has to show.
        gvLeaveDetailList.EditIndex = -1;
        PageMode = "";
        AddButtonEnableDisable(true);
    }

    /// <summary>
    /// To create data table structure
    /// </summary>
    /// <returns>Returns table structure</returns>
    private DataTable CreateLeaveDetailTableStructure()
    {
        // The dates are typed DateTime so the overlap filter compares them as dates. The amounts
        // are strings because they hold formatted text such as "02.50" or "007:30".
        DataTable dtLeaveDetails = new DataTable();
        dtLeaveDetails.Columns.Add("EmployeeLeaveID", Type.GetType("System.Decimal"));
        dtLeaveDetails.Columns.Add("EmployeeIDref", Type.GetType("System.Decimal"));
        dtLeaveDetails.Columns.Add("StartDate", Type.GetType("System.DateTime"));
        dtLeaveDetails.Columns.Add("EndDate", Type.GetType("System.DateTime"));
        dtLeaveDetails.Columns.Add("HolidayEntitlementInDays", Type.GetType("System.String"));
        dtLeaveDetails.Columns.Add("SickDaysInDays", Type.GetType("System.String"));
        dtLeaveDetails.Columns.Add("HolidayEntitlementInHours", Type.GetType("System.String"));
        dtLeaveDetails.Columns.Add("SickDaysInHours", Type.GetType("System.String"));
        dtLeaveDetails.Columns.Add("HolidayLeaveLeft", Type.GetType("System.String"));  
        dtLeaveDetails.Columns.Add("SickLeaveLeft", Type.GetType("System.String"));
        dtLeaveDetails.TableName = "dtLeave";
        return dtLeaveDetails;
    }

    private DataTable CreateAppliedPatternDetailTableStructure()
    {
        // The empty version is used only until a table is loaded. FillControls and each successful
        // pattern update put the database table in its place.
        DataTable dtAppliedPatternDetails = new DataTable();
        dtAppliedPatternDetails.Columns.Add("AppliedPatternID", Type.GetType("System.Int32"));
        dtAppliedPatternDetails.Columns.Add("SchedulePatternID", Type.GetType("System.Int32"));
        dtAppliedPatternDetails.Columns.Add("EmployeeIDref", Type.GetType("System.Decimal"));
        dtAppliedPatternDetails.Columns.Add("PatternName", Type.GetType("System.String"));
        dtAppliedPatternDetails.Columns.Add("PatternStartDate", Type.GetType("System.DateTime"));
        dtAppliedPatternDetails.Columns.Add("PatternEndDate", Type.GetType("System.DateTime"));
        dtAppliedPatternDetails.TableName = "dtAppliedPattern";
        return dtAppliedPatternDetails;
    }
    private DataTable CreateEmployeeDeviceConfigTableStructure()
    {
        DataTable dtEmployeeDeviceConfig = new DataTable();

        dtEmployeeDeviceConfig.Columns.Add("EmployeeDeviceConfigurationID", Type.GetType("System.Decimal"));
        dtEmployeeDeviceConfig.Columns.Add("EmployeeIDref", Type.GetType("System.Decimal"));
        dtEmployeeDeviceConfig.Columns.Add("ClockingDeviceConfigurationIDRef", Type.GetType("System.Decimal"));
        dtEmployeeDeviceConfig.Columns.Add("TerminalName", Type.GetType("System.String"));
        dtEmployeeDeviceConfig.Columns.Add("CreatedBy", Type.GetType("System.Decimal"));
        dtEmployeeDeviceConfig.Columns.Add("CreatedDate", Type.GetType("System.DateTime"));
        dtEmployeeDeviceConfig.Columns.Add("ModifiedBy", Type.GetType("System.Decimal"));
        dtEmployeeDeviceConfig.Columns.Add("ModifiedDate", Type.GetType("System.DateTime"));
        dtEmployeeDeviceConfig.Columns.Add("IsChecked", Type.GetType("System.Boolean"));

        dtEmployeeDeviceConfig.TableName = "dtEmployeeDeviceConfig";
        dtEmployeeDeviceConfig.AcceptChanges();
        DAL.clsClockingDeviceConfigurationDAL objDAL = new DAL.clsClockingDeviceConfigurationDAL();
        EAL.clsClockingDeviceConfigurationEAL objEAL = new EAL.clsClockingDeviceConfigurationEAL();
        // Only active devices with ClockingDeviceIDref 2 are listed here, and each one starts out
        // checked.
        objEAL.ClockingDeviceIDref = 2;//For Face Scanners
        objEAL.IsActive = true;
        DataTable dtDevice = new DataTable();
        dtDevice = objDAL.SelectAllFaceScanners(objEAL);
        // Each active device returned becomes one row, with ids set to 0 and IsChecked true. Every
        // listed device therefore stays selected unless its box is cleared.
        foreach (DataRow dr in dtDevice.Rows)
        {
            DataRow drnew = dtEmployeeDeviceConfig.NewRow();
            drnew["EmployeeDeviceConfigurationID"] = 0;
            drnew["EmployeeIDref"] = 0;
            drnew["ClockingDeviceConfigurationIDRef"] = dr["ClockingDeviceConfigurationID"];
            drnew["TerminalName"] = dr["TerminalName"];
            drnew["IsChecked"] = true;
            dtEmployeeDeviceConfig.Rows.Add(drnew);
            dtEmployeeDeviceConfig.AcceptChanges();
        }

        clsCommon.DisposeOf(objEAL);
        clsCommon.DisposeOf(objDAL);

        return dtEmployeeDeviceConfig;
    }
    /// <summary>
    /// To Bind data to grid
    /// </summary>
    /// <param name="dtLeaves">Holiday data</param>
    private void BindLeaveDetailGrid(DataTable dtLeaves = null)
    {
        // Every call in this code passes no table, so the ViewState table is bound as it is.
        if (dtLeaves != null)
        {
            dtLeaveDetails = dtLeaves;
        }
        // The getter does not return null, so the else branch is the empty-table case. It binds
        // null, so the grid shows its empty state with zero cell spacing.
        if (dtLeaveDetails != null && dtLeaveDetails.Rows.Count > 0)
        {
            gvLeaveDetailList.DataSource = dtLeaveDetails;
            gvLeaveDetailList.DataBind();
            gvLeaveDetailList.CellSpacing = 1;
        }
        else
        {
            gvLeaveDetailList.DataSource = null;
            gvLeaveDetailList.DataBind();
            gvLeaveDetailList.CellSpacing = 0;
        }
    }

    private void BindEmployeeDeviceConfigGrid()
    {
        // Reading the table here can trigger the device query in its getter when the ViewState
        // slot is empty.
        if (dtEmployeeDeviceConfig != null && dtEmployeeDeviceConfig.Rows.Count > 0)
        {
            gvEmployeeDeviceConfig.DataSource = dtEmployeeDeviceConfig;
            gvEmployeeDeviceConfig.DataBind();
            gvEmployeeDeviceConfig.CellSpacing = 1;
        }
        else
        {
            gvEmployeeDeviceConfig.DataSource = null;
            gvEmployeeDeviceConfig.DataBind();
            gvEmployeeDeviceConfig.CellSpacing = 0;
        }
    }
    #region "gvLeaveDetailList Events"
    protected void gvLeaveDetailList_RowEditing(object sender, GridViewEditEventArgs e)
    {
        // Empty rows are dropped first, so a pending placeholder is discarded when another row is
        // opened for editing.
        RemoveAllEmptyRows();
        PageMode = "edit";
        hdnIsLeaveChanged.Value = "1";
        AddButtonEnableDisable(false);
        gvLeaveDetailList.EditIndex = e.NewEditIndex;
        BindLeaveDetailGrid();
    }

    protected void gvLeaveDetailList_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // In add mode the row being cancelled is the new placeholder row, so it is removed
        // outright.
        if (PageMode == "add")
        {
            dtLeaveDetails.Rows.RemoveAt(e.RowIndex);
            dtLeaveDetails.AcceptChanges();
        }
        hdnIsLeaveChanged.Value = "0";
        PageMode = String.Empty;
        AddButtonEnableDisable(true);
        gvLeaveDetailList.EditIndex = -1;
        BindLeaveDetailGrid();
    }
    private bool UpdateLeaveDetailRecord(int rowIndex)
    {
        // Returns true when the dates clash with another row, leaving the row in edit. Otherwise
        // it writes the edited values into the row, commits, closes the edit, rebinds and returns
        // false.
        lblErrmsg.Text = "";
        bool isRowExists = false;
        DateTime dtStartDate = clsCheckDBNull.ToDateTime(((TextBox)gvLeaveDetailList.Rows[rowIndex].FindControl("txtStartDate")).Text);
        DateTime dtEndDate = clsCheckDBNull.ToDateTime(((TextBox)gvLeaveDetailList.Rows[rowIndex].FindControl("txtEndDate")).Text);

        // Overlap test against every leave row as ISO date strings: the new range clashes if
        // either of its ends falls inside an existing range, or if an existing start or end falls
        // inside it. For example, a new 2024-03-10..2024-03-20 clashes with 2024-03-15..2024-04-01
        // through the second clause.
        string strFilter = " (('" + dtStartDate.ToString("yyyy-MM-dd") + "' >= StartDate and '" + dtStartDate.ToString("yyyy-MM-dd") + "' <= EndDate )";
        strFilter += " or ('" + dtEndDate.ToString("yyyy-MM-dd") + "' >= StartDate and '" + dtEndDate.ToString("yyyy-MM-dd") + "' <= EndDate)";
        strFilter += " or ('" + dtStartDate.ToString("yyyy-MM-dd") + "' >= EndDate and '" + dtEndDate.ToString("yyyy-MM-dd") + "' <= StartDate)";
        strFilter += " or ( StartDate >= '" + dtStartDate.ToString("yyyy-MM-dd") + "' and  StartDate <= '" + dtEndDate.ToString("yyyy-MM-dd") + "' )";
        strFilter += " or ( EndDate >= '" + dtStartDate.ToString("yyyy-MM-dd") + "' and  EndDate <= '" + dtEndDate.ToString("yyyy-MM-dd") + "' ))";

        // Select evaluates the filter against typed DateTime columns, so each quoted yyyy-MM-dd
        // literal is converted to a date before it is compared.
        DataRow[] dr = dtLeaveDetails.Select(strFilter);

        if (dr.Length > 0)
        {
            bool isExistRow = false;
            for (int index = 0; index < dr.Length; index++)
            {
                // The filter also matches the row being edited, because it is part of
                // dtLeaveDetails. So only a match at a different index counts as a clash.
                if (dtLeaveDetails.Rows.IndexOf(dr[index]) != rowIndex)
                {
                    isExistRow = true;
                    break;
                }
            }

            if (isExistRow)
            {
                isRowExists = true;
                return isRowExists;
            }
        }
        // Column lookup by name ignores case when there is no exact match, so "EmployeeIdRef"
        // reaches the EmployeeIDref column.
        dtLeaveDetails.Rows[rowIndex]["EmployeeIdRef"] = EmployeeID;
        dtLeaveDetails.Rows[rowIndex]["StartDate"] = dtStartDate;
        dtLeaveDetails.Rows[rowIndex]["EndDate"] = dtEndDate;
        // Only the pair for the configured unit is kept. The other pair is set to DBNull, so each
        // row holds a single form of the entitlement.
        if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)//Hours/Minutes
        {
            TextBox txtHoliday = (TextBox)gvLeaveDetailList.Rows[rowIndex].FindControl("txtHolidayInHours");
            TextBox txtSick = (TextBox)gvLeaveDetailList.Rows[rowIndex].FindControl("txtSickDaysInHours");

            // Both input styles are stored as hhh:mm text. In decimal mode, ConvertToTime24 turns
            // an input such as 7.50 into "007:30" first.
            dtLeaveDetails.Rows[rowIndex]["HolidayEntitlementInHours"] = ConvertToTime24(txtHoliday.Text);
            dtLeaveDetails.Rows[rowIndex]["SickDaysInHours"] = ConvertToTime24(txtSick.Text);
            dtLeaveDetails.Rows[rowIndex]["HolidayEntitlementInDays"] = System.DBNull.Value;
            dtLeaveDetails.Rows[rowIndex]["SickDaysInDays"] = System.DBNull.Value;
        }
        else//Days/Hours
        {
            dtLeaveDetails.Rows[rowIndex]["HolidayEntitlementInHours"] = System.DBNull.Value;
            dtLeaveDetails.Rows[rowIndex]["SickDaysInHours"] = System.DBNull.Value;
            // Days are stored with two decimals, so an input of 2.5 is stored as "02.50".
            dtLeaveDetails.Rows[rowIndex]["HolidayEntitlementInDays"] = clsCheckDBNull.ToDecimal(((TextBox)gvLeaveDetailList.Rows[rowIndex].FindControl("txtHolidayInDays")).Text).ToString("00.00");
            dtLeaveDetails.Rows[rowIndex]["SickDaysInDays"] = clsCheckDBNull.ToDecimal(((TextBox)gvLeaveDetailList.Rows[rowIndex].FindControl("txtSickDaysInDays")).Text).ToString("00.00");
        }
        if (PageMode == "add")
        {
            dtLeaveDetails.Rows[rowIndex]["EmployeeLeaveID"] = 0;
        }
        dtLeaveDetails.AcceptChanges();
        PageMode = string.Empty;
        gvLeaveDetailList.EditIndex = -1;
        BindLeaveDetailGrid();

        return isRowExists;
    }
    protected void gvLeaveDetailList_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        // When page validation fails, the row stays in edit and nothing is written to the table.
        if (!Page.IsValid)
        {
            return;
        }
        bool isExists = UpdateLeaveDetailRecord(e.RowIndex);
        if (isExists)
        {
            lblErrmsg.Text = "Leave entitlement is already exists for start date or end date";
            // Cancel keeps the grid in edit mode, so the user can correct the dates shown with the
            // message.
            e.Cancel = true;
            return;
        }
        hdnIsLeaveChanged.Value = "0";
        AddButtonEnableDisable(true);
    }

    /// <summary>
    /// Only the ViewState table changes here, with no database call. RemoveAt uses the grid row
    /// index as the table index, which matches because this grid is bound to the table in its
    /// stored order.
    /// </summary>
    protected void gvLeaveDetailList_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        hdnIsLeaveChanged.Value = "0";
        PageMode = String.Empty;
        AddButtonEnableDisable(true);
        dtLeaveDetails.Rows.RemoveAt(e.RowIndex);
        RemoveAllEmptyRows();
        CancelGridEditRows();
        BindLeaveDetailGrid();
    }

    protected void gvLeaveDetailList_RowDataBound(object sender, GridViewRowEventArgs e)
    {

        // Edit rows get their inputs set up for the configured unit. Display rows get the
        // remaining leave, worked out from what has already been taken in their date range.
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;
            Label lblHolidayLeaveLeft = (Label)e.Row.FindControl("lblHolidayLeaveLeft");
            Label lblSickLeaveLeft = (Label)e.Row.FindControl("lblSickLeaveLeft");

            // The edit state can be combined with Alternate on odd rows, so both forms are tested.
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) ||
                e.Row.RowState == DataControlRowState.Edit)
            {
                TextBox txtStartDate = (TextBox)e.Row.FindControl("txtStartDate");
                TextBox txtEndDate = (TextBox)e.Row.FindControl("txtEndDate");

                TextBox txtHolidayInDays = (TextBox)e.Row.FindControl("txtHolidayInDays");
                TextBox txtSickDaysInDays = (TextBox)e.Row.FindControl("txtSickDaysInDays");

                TextBox txtHolidayInHours = (TextBox)e.Row.FindControl("txtHolidayInHours");
                TextBox txtSickDaysInHours = (TextBox)e.Row.FindControl("txtSickDaysInHours");

                txtStartDate.Attributes.Add("readOnly", "true");
                txtEndDate.Attributes.Add("readOnly", "true");

                // In hours mode the hours boxes are shown and the day boxes hidden. The masked
                // input keeps its time mask unless durations are displayed as decimals.
                if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)//Hours/Minutes
                {
                    txtHolidayInDays.Visible = false;
                    txtSickDaysInDays.Visible = false;

                    txtHolidayInHours.Visible = true;
                    txtSickDaysInHours.Visible = true;
                                        
                    if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
                    {
                        // Stored hhh:mm values are shown as decimal hours in this mode, so
                        // "007:30" appears as "007.50".
                        txtHolidayInHours.Text = ConvertTime24ToDecimalEquivalent(clsCheckDBNull.ToStr(drv["HolidayEntitlementInHours"]));
                        txtSickDaysInHours.Text = ConvertTime24ToDecimalEquivalent(clsCheckDBNull.ToStr(drv["SickDaysInHours"]));

                        MaskedEditExtender meeHolidayInHours = (MaskedEditExtender)e.Row.FindControl("meeHolidayInHours");
                        MaskedEditExtender meeSickDaysInHours = (MaskedEditExtender)e.Row.FindControl("meeSickDaysInHours");

                        // In decimal display mode the time mask is replaced with a plain numeric
                        // "999.99" mask, so hours are typed as decimals.
                        meeHolidayInHours.MaskType = MaskedEditType.None;
                        meeHolidayInHours.Mask = "999.99";
                        meeHolidayInHours.UserTimeFormat = MaskedEditUserTimeFormat.None;
                        meeHolidayInHours.ClearMaskOnLostFocus = false;

                        meeSickDaysInHours.MaskType = MaskedEditType.None;
                        meeSickDaysInHours.Mask = "999.99";
                        meeSickDaysInHours.UserTimeFormat = MaskedEditUserTimeFormat.None;
                        meeSickDaysInHours.ClearMaskOnLostFocus = false;
                    }
                }
                else//Day/Hours
                {
                    // In days mode the hours extenders and validators are disabled as well as
                    // hidden, so they take no part in validating the row.
                    txtHolidayInDays.Visible = true;
                    txtSickDaysInDays.Visible = true;

                    txtHolidayInHours.Visible = false;
                    txtSickDaysInHours.Visible = false;
                                        
                    ((MaskedEditExtender)e.Row.FindControl("meeHolidayInHours")).Enabled = false;
                    ((MaskedEditExtender)e.Row.FindControl("meeSickDaysInHours")).Enabled = false;
                    ((MaskedEditValidator)e.Row.FindControl("mevHolidayInHours")).Enabled = false;
                    ((MaskedEditValidator)e.Row.FindControl("mevSickDaysInHours")).Enabled = false;
                }

            }
            // Rows in edit fail this test, so only display rows compute the remaining leave.
            if (e.Row.RowState == DataControlRowState.Alternate || e.Row.RowState == DataControlRowState.Normal)
            {

                Label lblStartDate = (Label)e.Row.FindControl("lblStartDate");
                Label lblEndDate = (Label)e.Row.FindControl("lblEndDate");

                Label lblHolidayEntitlement = (Label)e.Row.FindControl("lblHolidayEntitlement");
                Label lblSickDays = (Label)e.Row.FindControl("lblSickDays");

                // The dates are parsed back from the label text, so the range queried depends on
                // the label's display format converting back to a date.
                DateTime dtStartDt = clsCheckDBNull.ToDateTime(lblStartDate.Text);
                DateTime dtEndDt = clsCheckDBNull.ToDateTime(lblEndDate.Text);

                DAL.clsEmployeeDAL objEmpDAL = new DAL.clsEmployeeDAL();
                // This issues one database query per displayed row, each time the grid binds.
                DataSet dstLeave = objEmpDAL.EmployeeLeaveSelectByEmployeeIDAndDateRange(EmployeeID, dtStartDt, dtEndDt);

                if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)//Hours/Minutes
                {
                    int leaveNormalHolidayMinute = 0;
                    int leaveNormalUsedSickMinute = 0;
                    if (dstLeave != null && dstLeave.Tables.Count > 0 && dstLeave.Tables[0].Rows.Count > 0)
                    {
                        // The first row whose Reduce_E_H_S_DayUnit is 1 gives the holiday leave
                        // taken, and the first row where it is 2 gives sick leave taken.
                        DataRow drLeave = dstLeave.Tables[0].Select("Reduce_E_H_S_DayUnit = 1").FirstOrDefault();
                        if (drLeave != null)
                        {
                            leaveNormalHolidayMinute = clsCheckDBNull.ToInt(drLeave["LeaveMinutes"]);
                        }
                        
                        drLeave = dstLeave.Tables[0].Select("Reduce_E_H_S_DayUnit = 2").FirstOrDefault();
                        if (drLeave != null)
                        {
                            leaveNormalUsedSickMinute = clsCheckDBNull.ToInt(drLeave["LeaveMinutes"]);
                        }
                    }
                    // The remaining allowance is shown as entitlement minutes minus leave minutes
                    // already taken. A result of exactly zero is shown as blank, not "000:00".
                    lblHolidayLeaveLeft.Text = (clsCheckDBNull.ToInt(clsCommon.GetMinutes(lblHolidayEntitlement.Text)) - leaveNormalHolidayMinute) != 0 ? clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(clsCommon.GetMinutes(lblHolidayEntitlement.Text)) - leaveNormalHolidayMinute) : string.Empty;
                    // Sick leave follows the same rule, using its own entitlement label and the
                    // sick minutes taken.
                    lblSickLeaveLeft.Text = (clsCheckDBNull.ToInt(clsCommon.GetMinutes(lblSickDays.Text)) - leaveNormalUsedSickMinute) != 0 ? clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(clsCommon.GetMinutes(lblSickDays.Text)) - leaveNormalUsedSickMinute) : string.Empty;
                }
                else//Day/Hours
                {
                    decimal leaveNormalHolidayDay = 0;
                    decimal leaveNormalUsedSickDay = 0;
                    if (dstLeave != null && dstLeave.Tables.Count > 0 && dstLeave.Tables[0].Rows.Count > 0)
                    {
                        DataRow drLeave = dstLeave.Tables[0].Select("Reduce_E_H_S_DayUnit = 1").FirstOrDefault();
                        if (drLeave != null)
                        {
                            leaveNormalHolidayDay = clsCheckDBNull.ToDecimal(drLeave["leaveDays"]);
                        }
                        

                        drLeave = dstLeave.Tables[0].Select("Reduce_E_H_S_DayUnit = 2").FirstOrDefault();
                        if (drLeave != null)
                        {
                            leaveNormalUsedSickDay = clsCheckDBNull.ToDecimal(drLeave["leaveDays"]);
                        }
                    }
                    // Days mode shows entitlement minus days taken with two decimals, zero
                    // included. For example, 25.00 less 3.50 shows "21.50".
                    lblHolidayLeaveLeft.Text = clsCheckDBNull.ToStr((clsCheckDBNull.ToDecimal(lblHolidayEntitlement.Text) - leaveNormalHolidayDay).ToString("00.00"));
                    lblSickLeaveLeft.Text = clsCheckDBNull.ToStr((clsCheckDBNull.ToDecimal(lblSickDays.Text) - leaveNormalUsedSickDay).ToString("00.00"));
                }
            }
        }
    }
    public string DisplayHolidaySickDayAsPerDisplayFormat(string EntitlementInDays, string EntitlementInHours)
    {
        // Chooses which stored value to show: the hours text, converted to decimal hours when
        // durations are displayed as decimals, or otherwise the days text.
        if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)//Hours/Minutes
        {
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                return ConvertTime24ToDecimalEquivalent(EntitlementInHours);
            }
            else
            {
                return EntitlementInHours;
            }
        }
        else
        {
            return EntitlementInDays;
        }
    }
    #endregion
    protected void gvLeaveDetailList_Sorting(object sender, GridViewSortEventArgs e)
    {
        hdnIsLeaveChanged.Value = "0";
        CancelGridEditRows();
        RemoveAllEmptyRows();
        // A click on the current column flips the direction, and a click on any other column
        // resets it to ascending. The getter falls back to StartDate, so the stored expression is
        // not empty here.
        if (string.Empty != gvLeaveDetailListSortExpression)
        {
            if (string.Compare(e.SortExpression, gvLeaveDetailListSortExpression, true) == 0)
            {
                gvLeaveDetailListSortDirection = gvLeaveDetailListSortDirection == clsEnum.SortDirectionType.Asc ?
                                  clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvLeaveDetailListSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvLeaveDetailListSortExpression = e.SortExpression;
        BindLeaveDetailGrid();
    }

    /// <summary>
    /// To convert decimal equivalent to time 24 
    /// </summary>
    /// <param name="strTimeValue">time value</param>
    /// <returns></returns>
    private string ConvertToTime24(string strTimeValue)
    {
        // Turns entered hours into hhh:mm text. Decimal input is split on the point and time input
        // on the colon. For example, "12:05" becomes "012:05", and "8" with no fraction becomes
        // "008:00".
        string strTimeFormat = "";
        // Blank positions from the masked edit extender arrive as underscores and are stripped
        // before the value is split.
        strTimeValue = strTimeValue.Replace("_", "");
        string strDays = "000";
        string strMinutes = "00";
        string[] arrTimes;
        if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
        {
            arrTimes = strTimeValue.Split('.');
        }
        else
        {
            arrTimes = strTimeValue.Split(':');
        }
        strDays = arrTimes[0];
        // Hours are padded to three digits to match the "999" part of the masked edit input.
        strDays = strDays.Trim().PadLeft(3, '0');
        if (arrTimes.Length > 1)
        {
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                // Decimal input is converted to minutes by scaling hundredths of an hour. For
                // example, "7.50" becomes 7 and (60*50)/100 = 30, giving "007:30". A single
                // decimal digit such as "7.5" is read as "7.50" and also becomes 30 minutes.
                strMinutes = ((60 * clsCheckDBNull.ToInt(arrTimes[1].Trim().PadRight(2, '0'))) / 100).ToString();
            }
            else
            {
                strMinutes = arrTimes[1];
            }
            // Time input with an empty minute part, such as "12:", also ends in "00", as does
            // decimal input whose fraction converts to 0 minutes.
            if (strMinutes == "0" || strMinutes == "")
            {
                strMinutes = "00";
            }
        }
        strTimeFormat = strDays + ":" + strMinutes;
        return strTimeFormat;
    }

    /// <summary>
    /// To convert time24 to decimal equivalent 
    /// </summary>
    /// <param name="time24">decimal equivalent</param>
    /// <returns></returns>
    private string ConvertTime24ToDecimalEquivalent(string time24)
    {
        // Reverses ConvertToTime24 for display. Input with no colon gets ".00", so "8" comes back
        // as "008.00".
        string strHrsts = "";
        string strMinutes = "00";
        string strDays = "000";
        time24 = time24.Replace("_", "");
        string[] arrTimes = time24.Split(':');

        strDays = arrTimes[0];
        strDays = strDays.PadLeft(3, '0');

        if (arrTimes.Length > 1)
        {
            // Minutes are turned into hundredths of an hour with integer division. For example,
            // "007:30" becomes "007.50", and 20 minutes gives 33.
            strMinutes = ((100 * clsCheckDBNull.ToInt(arrTimes[1])) / 60).ToString().PadLeft(2, '0');
            if (strMinutes == "0")
            {
                strMinutes = "00";
            }
        }
        strHrsts = strDays + "." + strMinutes;
        return strHrsts;
    }
    #endregion "Leave Entitlements"
    #region "Device Config"
    protected void chkEmployeeDeviceConfig_CheckedChanged(object sender, EventArgs e)
    {
        // Every checkbox state is copied back, not just the one that changed, so the table matches
        // the grid after any click.
        for (int rowIndex = 0; rowIndex <= gvEmployeeDeviceConfig.Rows.Count - 1; rowIndex++)
        {
            CheckBox chkEmployeeDeviceConfig = (CheckBox)gvEmployeeDeviceConfig.Rows[rowIndex].FindControl("chkEmployeeDeviceConfig");
            // Grid rows and table rows are matched by index. This relies on the grid being bound
            // unsorted to dtEmployeeDeviceConfig.
            dtEmployeeDeviceConfig.Rows[rowIndex]["IsChecked"] = chkEmployeeDeviceConfig.Checked;
        }


        dtEmployeeDeviceConfig.AcceptChanges();
    }
    #endregion

    #region "WorkingRule"
    /// <summary>
    /// To create data table structure
    /// </summary>
    /// <returns>Returns table structure</returns>
    private DataTable CreateWorkingRuleDetailTableStructure()
    {
        // CurrentRowId is the column the working rule grid's DataKeys are read from.
        // ValidateWorkingRuleDateRange also calls this method for an empty table of the same
        // shape.
        DataTable dtWorkingRuleDetails = new DataTable();
        dtWorkingRuleDetails.Columns.Add("CurrentRowId", Type.GetType("System.Int32"));
        dtWorkingRuleDetails.Columns.Add("EmployeeWorkingRuleID", Type.GetType("System.Decimal"));
        dtWorkingRuleDetails.Columns.Add("EmployeeIDref", Type.GetType("System.Decimal"));
        dtWorkingRuleDetails.Columns.Add("WorkingRuleIDref", Type.GetType("System.Decimal"));
        dtWorkingRuleDetails.Columns.Add("WorkingRuleName", Type.GetType("System.String"));
        dtWorkingRuleDetails.Columns.Add("EffectiveStartDate", Type.GetType("System.DateTime"));
        dtWorkingRuleDetails.Columns.Add("EffectiveEndDate", Type.GetType("System.DateTime"));
        dtWorkingRuleDetails.TableName = "dtWorkingRule";
        return dtWorkingRuleDetails;
    }

    protected void btnAddWorkingRule_Click(object sender, EventArgs e)
    {
        DataRow dr = dtWorkingRuleDetails.NewRow();
        // CurrentRowId is the grid's data key. Validation uses it to exclude the row under edit,
        // so each new row takes the next counter value.
        dr["CurrentRowId"] = WorkingRuleRowIndex;
        dr["EmployeeWorkingRuleID"] = 0;
        dr["EmployeeIDref"] = 0;
        dr["WorkingRuleIDref"] = 0;
        dr["WorkingRuleName"] = "";
        dr["EffectiveStartDate"] = DateTime.MinValue;
        dr["EffectiveEndDate"] = DateTime.MinValue;

        // Inserting at 0 puts the new row at the top, which matches EditIndex 0 while the grid is
        // bound in stored order.
        dtWorkingRuleDetails.Rows.InsertAt(dr, 0);
        gvWorkingRules.EditIndex = 0;
        // The counter advances straight away, so a cancelled row's id is not given out again.
        WorkingRuleRowIndex = WorkingRuleRowIndex + 1;
        hdnIsWorkingRuleChanged.Value = "1";
        WorkingRuleGridMode = "add";
        BindWorkingRuleDetailGrid();
        AddWorkingRuleButtonEnableDisable(false);
    }
    private void AddWorkingRuleButtonEnableDisable(bool isEnabled)
    {
        btnAddWorkingRule.Enabled = isEnabled;
    }
    private void RemoveAllEmptyWorkingRuleRows()
    {
        // A row saved with a rule and a start date stays. A placeholder still holding rule id 0 or
        // the MinValue start is removed.
        for (int rowIndex = 0; rowIndex < dtWorkingRuleDetails.Rows.Count; rowIndex++)
        {
            // A working rule row counts as empty if it has no start date or no rule selected.
            if (clsCheckDBNull.ToDateTime(dtWorkingRuleDetails.Rows[rowIndex]["EffectiveStartDate"]) == DateTime.MinValue ||
                clsCheckDBNull.ToDecimal(dtWorkingRuleDetails.Rows[rowIndex]["WorkingRuleIDref"]) == 0)
            {
                dtWorkingRuleDetails.Rows[rowIndex].Delete();
            }
        }
        dtWorkingRuleDetails.AcceptChanges();
    }
    private void CancelWorkingRuleGridEditRows()
    {
        gvWorkingRules.EditIndex = -1;
        WorkingRuleGridMode = "";
        AddWorkingRuleButtonEnableDisable(true);
    }
    private void BindWorkingRuleDetailGrid(DataTable dtWorkingRule = null, bool isSort = false)
    {
        if (dtWorkingRule != null)
        {
            dtWorkingRuleDetails = dtWorkingRule;
        }
        if (dtWorkingRuleDetails != null && dtWorkingRuleDetails.Rows.Count > 0)
        {
            // A DataView lets the grid be sorted without reordering the table itself.
            DataView dView = new DataView(dtWorkingRuleDetails);
            if (isSort == true)
            {
                // Sorting is applied only when isSort is set, so a later rebind without it shows
                // the table in its stored order.
                dView.Sort = gvWorkingRulesSortExpression + " " + gvWorkingRulesSortDirection;
            }
            gvWorkingRules.DataSource = dView;
            gvWorkingRules.DataBind();
            gvWorkingRules.CellSpacing = 1;
        }
        else
        {
            gvWorkingRules.DataSource = null;
            gvWorkingRules.DataBind();
            gvWorkingRules.CellSpacing = 0;
        }
    }
    protected void gvWorkingRules_RowEditing(object sender, GridViewEditEventArgs e)
    {
        RemoveAllEmptyWorkingRuleRows();
        WorkingRuleGridMode = "edit";
        AddWorkingRuleButtonEnableDisable(false);
        gvWorkingRules.EditIndex = e.NewEditIndex;
        BindWorkingRuleDetailGrid();
        hdnIsWorkingRuleChanged.Value = "1";
    }
    protected void gvWorkingRules_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // In add mode the grid row index is used as the table index. This matches because the
        // placeholder was inserted at 0 and bound in stored order.
        if (WorkingRuleGridMode == "add")
        {
            dtWorkingRuleDetails.Rows.RemoveAt(e.RowIndex);
            dtWorkingRuleDetails.AcceptChanges();
        }
        WorkingRuleGridMode = String.Empty;
        hdnIsWorkingRuleChanged.Value = "0";
        AddWorkingRuleButtonEnableDisable(true);
        gvWorkingRules.EditIndex = -1;
        BindWorkingRuleDetailGrid();
    }

    private bool IsValidWorkingRuleStartDate(DateTime dtWorkingRuleStartDate, ref string strErrMsg)
    {
        // The joining date is read from the form on each call, so changing it after rules are
        // entered is checked again at save.
        if (dtWorkingRuleStartDate >= clsCheckDBNull.ToDateTime(txtStartDate.Text))
        {
            return true;
        }
        else
        {
            strErrMsg = "Working rule start date must be greater than or equal to joining date.";
            return false;
        }
    }
    /// <summary>
    /// Checks in turn the joining date, clashes with rules that have an end date, and a matching
    /// start date on any other row, then adjusts open-ended rules. It returns false with a message
    /// at the first failure. On success it may have changed the existing open-ended row and the end
    /// date passed in by reference.
    /// </summary>
    private bool ValidateWorkingRuleDateRange(int rowIndex, ref DateTime dtEffectiveStartDate, ref DateTime dtEffectiveEndDate, ref string strErrMsg)
    {
        if (IsValidWorkingRuleStartDate(dtEffectiveStartDate, ref strErrMsg) == false)
        {
            return false;
        }
        // The data key is read from the grid row being edited, so this must run while the grid
        // still holds that row.
        string strOldRecord = clsCheckDBNull.ToStr(gvWorkingRules.DataKeys[rowIndex].Value);

        DataTable dtWorkingRule = CreateWorkingRuleDetailTableStructure();
        string strFilter = "";
        // Rows whose end date is still the DateTime.MinValue placeholder are left out of the clash
        // checks. The row being edited, identified by its CurrentRowId data key, is also excluded.
        strFilter = "EffectiveEndDate <> '" + DateTime.MinValue.ToString("yyyy-MM-dd") + "' and CurrentRowId <> " + strOldRecord.ToString();
        if (dtWorkingRuleDetails.Select(strFilter).Length > 0)
        {

            // Rows whose end is DBNull fail the <> test too, so open-ended rules are left out of
            // this copy as well as MinValue placeholders.
            dtWorkingRule = dtWorkingRuleDetails.Select(strFilter).CopyToDataTable<DataRow>();
            // This branch handles an entered row with no end date, that is, a rule meant to stay
            // open.
            if (dtEffectiveEndDate == DateTime.MinValue)
            {
                strFilter = " (('" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' >= EffectiveStartDate and '" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' <= EffectiveEndDate )";
                strFilter += " or ('" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' = EffectiveStartDate )";
                strFilter += " or ('" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' = EffectiveEndDate )";
                // Without grouping, "and" binds tighter than "or" here. So this CurrentRowId
                // clause limits only the last alternative, not the whole expression.
                strFilter += " and CurrentRowId <> " + strOldRecord.ToString() + " )";
                if (dtWorkingRule.Select(strFilter).Length > 0)
                {
                    strErrMsg = "Working rule start already exists for in given date range";
                    return false;
                }

                strFilter = " (('" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' >= EffectiveStartDate and '" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' <= EffectiveEndDate )";
                strFilter += " or ('" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' = EffectiveStartDate )";
                strFilter += " or ('" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' = EffectiveEndDate )";
                strFilter += " and CurrentRowId <> " + strOldRecord.ToString() + " )";
               
                if (dtWorkingRule.Select(strFilter).Length > 0)
                {
                    strErrMsg = "Working rule end date already exists in given date range";
                    return false;
                }

                strFilter = " (('" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' = EffectiveStartDate )";
                strFilter += " and CurrentRowId <> " + strOldRecord.ToString() + " )";
                // This check runs on the full table, not the filtered copy, so an open-ended rule
                // with the same start date is also rejected.
                if (dtWorkingRuleDetails.Select(strFilter).Length > 0)
                {
                    strErrMsg = "Working rule start already exists for in given date range";
                    return false;
                }
            }
            else
            {
                // With both ends entered, the same five-way overlap test used by the leave grid
                // runs against the rules that have an end date.
                strFilter = " ( ('" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' >= EffectiveStartDate and '" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' <= EffectiveEndDate )";
                strFilter += " or ('" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' >= EffectiveStartDate and '" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' <= EffectiveEndDate)";
                strFilter += " or ('" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' >= EffectiveEndDate and '" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' <= EffectiveStartDate)";
                strFilter += " or ( EffectiveStartDate >= '" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' and  EffectiveStartDate <= '" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' )";
                strFilter += " or ( EffectiveEndDate >= '" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "' and  EffectiveEndDate <= '" + dtEffectiveEndDate.ToString("yyyy-MM-dd") + "' )";
                strFilter += " and CurrentRowId <> " + strOldRecord.ToString() + " )";
                if (dtWorkingRule.Select(strFilter).Length > 0)
                {
                    strErrMsg = "Any working rule date already exists in date range";
                    return false;
                }
            }
        }

        // An existing open-ended rule is closed off so it does not overlap the one being saved.
        // Its end becomes the day before the new start. For example, a rule open from 2024-01-01
        // gets end 2024-05-31 when a rule starting 2024-06-01 is saved. If the new rule does not
        // start later, the existing rule stays open-ended, and a rule starting on the same day or
        // running into it is refused.
        strFilter = "(EffectiveEndDate IS NULL Or EffectiveEndDate = '" + DateTime.MinValue.ToString("yyyy-MM-dd") + "') and CurrentRowId <> " + strOldRecord.ToString();
        DataRow[] drCurrentWorkingRule = dtWorkingRuleDetails.Select(strFilter);
        if (drCurrentWorkingRule.Length > 0)
        {
            // This variable holds the start date of the first open-ended row found, other than the
            // row being edited.
            DateTime dtNewWorkingRuleStartDate = clsCheckDBNull.ToDateTime(drCurrentWorkingRule[0]["EffectiveStartDate"]);
            if (dtEffectiveStartDate > dtNewWorkingRuleStartDate)
            {
                // This writes to the shared row even though validation has already passed for it.
                // The change is kept when the caller later cancels.
                drCurrentWorkingRule[0]["EffectiveEndDate"] = dtEffectiveStartDate.AddDays(-1);
            }
            else if (dtEffectiveStartDate == dtNewWorkingRuleStartDate || dtEffectiveEndDate >= dtNewWorkingRuleStartDate)
            {
                strErrMsg = "Any working rule date already exists in date range";
                return false;
            }
            dtWorkingRuleDetails.AcceptChanges();
        }
        // A new open-ended rule that begins before a later rule is capped at the day before the
        // earliest later start. The ref parameter passes this capped date back to the caller.
        if (dtEffectiveEndDate == DateTime.MinValue)
        {
            strFilter = "EffectiveStartDate > '" + dtEffectiveStartDate.ToString("yyyy-MM-dd") + "'  and CurrentRowId <> " + strOldRecord.ToString();
            if (dtWorkingRuleDetails.Select(strFilter).Length > 0)
            {
                DateTime dtMinStartDate = clsCheckDBNull.ToDateTime(dtWorkingRuleDetails.Select(strFilter).CopyToDataTable<DataRow>().Compute("Min(EffectiveStartDate)", ""));
                dtEffectiveEndDate = dtMinStartDate.AddDays(-1);
            }
        }
        dtWorkingRuleDetails.AcceptChanges();
        return true;
    }
    private string UpdateWorkingRuleDetailRecord(int rowIndex)
    {
        // Returns an empty string on success, after writing the row, committing, closing the edit
        // and rebinding. A returned message means the edited row was not written and is still in
        // edit.
        lblWorkingRuleErrMsg.Text = "";
        string strErrMsg = "";
        DateTime dtEffectiveStartDate = clsCheckDBNull.ToDateTime(((TextBox)gvWorkingRules.Rows[rowIndex].FindControl("txtEffectiveStartDate")).Text);
        DateTime dtEffectiveEndDate = clsCheckDBNull.ToDateTime(((TextBox)gvWorkingRules.Rows[rowIndex].FindControl("txtEffectiveEndDate")).Text);

        if (ValidateWorkingRuleDateRange(rowIndex, ref dtEffectiveStartDate, ref dtEffectiveEndDate, ref strErrMsg) == false)
        {
            return strErrMsg;
        }

        dtWorkingRuleDetails.Rows[rowIndex]["EmployeeIDref"] = EmployeeID;
        dtWorkingRuleDetails.Rows[rowIndex]["EffectiveStartDate"] = dtEffectiveStartDate;
        // The end date comes back from validation, so any capped end for an open-ended rule is
        // what gets stored. MinValue is stored as DBNull.
        if (dtEffectiveEndDate != DateTime.MinValue)
        {
            dtWorkingRuleDetails.Rows[rowIndex]["EffectiveEndDate"] = dtEffectiveEndDate;
        }
        else
        {
            dtWorkingRuleDetails.Rows[rowIndex]["EffectiveEndDate"] = System.DBNull.Value;
        }
        // Both the id and the display text are copied, so WorkingRuleName in the row matches the
        // selected WorkingRuleIDref.
        DropDownList ddlWorkingRule = (DropDownList)gvWorkingRules.Rows[rowIndex].FindControl("ddlWorkingRule");
        dtWorkingRuleDetails.Rows[rowIndex]["WorkingRuleIDref"] = clsCheckDBNull.ToDecimal(ddlWorkingRule.SelectedValue);
        dtWorkingRuleDetails.Rows[rowIndex]["WorkingRuleName"] = clsCheckDBNull.ToStr(ddlWorkingRule.SelectedItem.Text);

        clsCommon.DisposeOf(ddlWorkingRule);
        
        if (WorkingRuleGridMode == "add")
        {
            dtWorkingRuleDetails.Rows[rowIndex]["EmployeeWorkingRuleID"] = 0;
        }
        dtWorkingRuleDetails.AcceptChanges();
        WorkingRuleGridMode = string.Empty;
        gvWorkingRules.EditIndex = -1;
        BindWorkingRuleDetailGrid();
        return strErrMsg;
    }
    protected void gvWorkingRules_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if (!Page.IsValid)
        {
            return;
        }
        string errMsg = UpdateWorkingRuleDetailRecord(e.RowIndex);
        if (errMsg != "")
        {
            lblWorkingRuleErrMsg.Text = errMsg;
            // Cancelling keeps the row in edit, with the validation message shown above the grid.
            e.Cancel = true;
            return;
        }
        hdnIsWorkingRuleChanged.Value = "0";
        AddWorkingRuleButtonEnableDisable(true);
    }
    protected void gvWorkingRules_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        hdnIsWorkingRuleChanged.Value = "0";
        WorkingRuleGridMode = String.Empty;
        AddWorkingRuleButtonEnableDisable(true);
        // No database call is made here. The shortened table is what SaveRecord later passes on.
        dtWorkingRuleDetails.Rows.RemoveAt(e.RowIndex);
        RemoveAllEmptyWorkingRuleRows();
        CancelWorkingRuleGridEditRows();
        BindWorkingRuleDetailGrid();
    }
    protected void gvWorkingRules_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) ||
                e.Row.RowState == DataControlRowState.Edit)
            {
                ((TextBox)e.Row.FindControl("txtEffectiveStartDate")).Attributes.Add("readOnly", "true");
                ((TextBox)e.Row.FindControl("txtEffectiveEndDate")).Attributes.Add("readOnly", "true");
                DropDownList ddlWorkingRule = (DropDownList)e.Row.FindControl("ddlWorkingRule");
                // The rule list is filled again for each edit row on every bind, and then the
                // row's stored rule id is selected.
                clsCommon.FillFilterWorkingRulesDropdown(ddlWorkingRule, "Select Working Rule", "", true);

                ddlWorkingRule.SelectedValue = clsCheckDBNull.ToStr(drv["WorkingRuleIDref"]);
                clsCommon.DisposeOf(ddlWorkingRule);
            }
        }
    }
    protected void gvWorkingRules_Sorting(object sender, GridViewSortEventArgs e)
    {
        CancelWorkingRuleGridEditRows();
        RemoveAllEmptyWorkingRuleRows();
        // The toggle works like the leave grid's. A repeat click on the same column flips the
        // direction, and a new column starts ascending.
        if (string.Empty != gvWorkingRulesSortExpression)
        {
            if (string.Compare(e.SortExpression, gvWorkingRulesSortExpression, true) == 0)
            {
                gvWorkingRulesSortDirection = gvWorkingRulesSortDirection == clsEnum.SortDirectionType.Asc ?
                                  clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvWorkingRulesSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvWorkingRulesSortExpression = e.SortExpression;
        BindWorkingRuleDetailGrid(null, true);
    }
    #endregion

    #region "Apply for Pattern"
    protected void drpPattern_SelectedIndexChanged(object sender, EventArgs e)
    {

        string strQueryString = string.Empty;
        // The sender's naming container is the grid row holding the changed dropdown, and the
        // other controls are found in that same row.
        DropDownList drpPattern = (DropDownList)sender;
        GridViewRow currentRow = (GridViewRow)drpPattern.NamingContainer;
        int rowindex = currentRow.RowIndex;
        drpPattern = (DropDownList)gvAppliedPatterns.Rows[rowindex].FindControl("ddlPatternName");
        TextBox txtPatternStartDate = (TextBox)(currentRow.FindControl("txtPatternStartDate"));
        TextBox txtPatternEndDate = (TextBox)(currentRow.FindControl("txtPatternEndDate"));
        ImageButton ibEditAdd = (ImageButton)(currentRow.FindControl("ibEditAdd"));

        DateTime dtPatternStartDate = clsCheckDBNull.ToDateTime(txtPatternStartDate.Text);
        DateTime dtPatternEndDate = clsCheckDBNull.ToDateTime(txtPatternEndDate.Text);
        // With no start date chosen yet, today is used for both ends of the validation range.
        if (dtPatternStartDate == DateTime.MinValue)
        {
            dtPatternStartDate = DateTime.Now;
            dtPatternEndDate = DateTime.Now;
        }

        DAL.clsShiftSchedulesDAL ObjShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();

        // The data layer decides whether this pattern may be placed on this employee for the
        // chosen range. A false result shows the message and leaves the row in edit.
        bool isValid = ObjShiftSchedulesDAL.ValidateAppliedPattern(EmployeeID, dtPatternStartDate,
                                                       dtPatternEndDate, clsCheckDBNull.ToDecimal(drpPattern.SelectedValue));
     
        clsCommon.DisposeOf(ObjShiftSchedulesDAL);

        if (!isValid)
        {
            lblErrorMsg.Text = "You can not apply pattern of same employee within saved pattern range.";
            return;
        }

        // The overtime target popup is offered only for the two per-day target options. Its query
        // string carries the date range, pattern, employee and working rule.
        if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day || OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule)
        {
            ibEditAdd.Visible = true;
            strQueryString = clsQueryString.QueryStringEncode("OvertimeOption=" + OvertimeOption + "&ApplyFromDate=" + dtPatternStartDate.ToString("yyyy-MM-dd") + "&ApplyToDate=" + dtPatternEndDate.ToString("yyyy-MM-dd") + "&SchedulePatternID=" + drpPattern.SelectedValue + "&EmployeeIdRef=" + EmployeeID.ToString() + "&WorkingRuleIdRef=" + WorkingRuleIdRef.ToString());
            // The button opens the popup through a client-side script call built from the encoded
            // query string, so no postback is needed to open it.
            ibEditAdd.Attributes.Add("onclick", "javascript:return OpenOvertimeTargetPopup('" + strQueryString + "');");
        }
        else
        {
            ibEditAdd.Visible = false;
        }
    }
    private void BindAppliedPatternDetailGrid(DataTable dtAppliedPattern = null)
    {
        if (dtAppliedPattern != null)
        {
            dtAppliedPatternDetails = dtAppliedPattern;
        }
        // Like the other grids, an empty table is bound as null with zero cell spacing.
        if (dtAppliedPatternDetails != null && dtAppliedPatternDetails.Rows.Count > 0)
        {
            gvAppliedPatterns.DataSource = dtAppliedPatternDetails;
            gvAppliedPatterns.DataBind();
            gvAppliedPatterns.CellSpacing = 1;
        }
        else
        {
            gvAppliedPatterns.DataSource = null;
            gvAppliedPatterns.DataBind();
            gvAppliedPatterns.CellSpacing = 0;


        }


    }

    protected void btnAddAppliedPattern_Click(object sender, EventArgs e)
    {
        // Follows the same placeholder cycle as the other grids: a top row with MinValue dates
        // opened in edit, with the add button disabled until it is saved or cancelled.
        DataRow dr = dtAppliedPatternDetails.NewRow();
        dr["AppliedPatternID"] = 0;
        dr["EmployeeIDref"] = 0;
        dr["SchedulePatternID"] = 0;
        dr["PatternName"] =0;
        dr["PatternStartDate"] = DateTime.MinValue;
        dr["PatternEndDate"] = DateTime.MinValue;

        dtAppliedPatternDetails.Rows.InsertAt(dr, 0);
        gvAppliedPatterns.EditIndex = 0;
        hdnIsAppliedpatternChanged.Value = "1";
        AppliedPatternMode = "add"; BindAppliedPatternDetailGrid();

        AddAppliedPatternButtonEnableDisable(false);
    }
    private void AddAppliedPatternButtonEnableDisable(bool isEnabled)
    {
        btnAppliedPattern.Enabled = isEnabled;
    }
    private bool UpdateAppliedPatternDetailRecord(int rowIndex)
    {
        // The target button's visibility, set when the row was bound or the pattern changed,
        // decides below whether this call reaches ApplyPattern.
        ImageButton ibEditAdd = (ImageButton)gvAppliedPatterns.Rows[rowIndex].FindControl("ibEditAdd");
        lblAppliedPatternErrMsg.Text = "";
        // A pattern may not end after the end of the current working rule, when that rule has an
        // end date.
        if (WorkingRuleEndDate != DateTime.MinValue && clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternEndDate")).Text) > WorkingRuleEndDate)
        {
            lblAppliedPatternErrMsg.Text = "<br />You can apply pattern between " + clsCommon.GetDateString(clsCommon.ToFormatedDate(WorkingRuleStartDate)) + " and " + clsCommon.GetDateString(clsCommon.ToFormatedDate(WorkingRuleEndDate)) + " only.";
            return false;
        }


        // The approval, lock-date and overtime target checks all run before anything is written
        // through the data layer.
        DAL.clsShiftSchedulesDAL objShft = new DAL.clsShiftSchedulesDAL();

        // The apply is refused when IsTimesheetApproved returns false for the chosen range.
        if (objShft.IsTimesheetApproved(EmployeeID, clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternStartDate")).Text), clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternEndDate")).Text)) == false)
        {
            lblAppliedPatternErrMsg.Text = "You can not apply shift, because shift schedule for selected date is approved.";
            return false;
        }

        // Only the start date is checked against the current lock date.
        if (clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternStartDate")).Text)) == false)
        {
            lblAppliedPatternErrMsg.Text = "You can not apply shift for date before current lock date.";
            return false;
        }

        // When the target button is visible, targets have to be entered first. Only the else
        // branch applies the pattern.
        if (ibEditAdd.Visible == true)
        {
            if (dtOvertimeTarget.Rows.Count <= 0)
            {
                lblAppliedPatternErrMsg.Text = "Please enter OverTme Targets for each Shift.";
                return false;
            }
        }
        else
        {
            DAL.clsSchedulePatternsDAL objAppliedPAttern = new DAL.clsSchedulePatternsDAL();
            EAL.clsSchedulePatternsEAL objEntitylay = new EAL.clsSchedulePatternsEAL();
            objEntitylay.EmployeeIDref = EmployeeID;
            DropDownList ddlPatternName = (DropDownList)gvAppliedPatterns.Rows[rowIndex].FindControl("ddlPatternName");
            objEntitylay.SchedulePatternID = clsCheckDBNull.ToDecimal(ddlPatternName.SelectedValue);
            objEntitylay.PatternStartDate = clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternStartDate")).Text);
            // A blank end date falls back to the working rule's end. When that is also open, the
            // entity's end date is left unset.
            if (clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternEndDate")).Text) != DateTime.MinValue)
            {
                objEntitylay.PatternEndDate = clsCheckDBNull.ToDateTime(((TextBox)gvAppliedPatterns.Rows[rowIndex].FindControl("txtPatternEndDate")).Text);
            }
            else if (WorkingRuleEndDate != DateTime.MinValue)
            {
                objEntitylay.PatternEndDate = WorkingRuleEndDate;
            }
            objEntitylay.WorkingRuleIDref = WorkingRuleIdRef;

            objEntitylay.IsActive = true;
            objEntitylay.CreatedBy = SessionUtility.UserID;
            objEntitylay.CreatedDate = DateTime.Now;
            // A copy of the session targets goes with the entity, so the call works on its own
            // table rather than the one held in session.
            objEntitylay.dtShiftDayWiseOvertimeTargets = dtOvertimeTarget.Copy();
            decimal returnVal = objShft.ApplyPattern(objEntitylay);

            // ApplyPattern reports refusals as -1, -2 and -3, and any other value is treated as
            // success.
            if (returnVal == -1)
            {
                lblAppliedPatternErrMsg.Text = "Pattern already exists for any date in selected date range, which is approved. So you can not overwrite or change.";
                return false;
            }
            else if (returnVal == -2)
            {
                lblAppliedPatternErrMsg.Text = "Applying pattern date range cannot overwrite selected pattern '" + clsCheckDBNull.ToStr(ddlPatternName.SelectedItem.Text) + "' date, Please change applying pattern date range.";
                return false;
            }
            else if (returnVal == -3)
            {
                lblAppliedPatternErrMsg.Text = "Applying pattern date range cannot overwrite parent pattern or other pattern date, Please change applying pattern date range or delete existing pattern.";
                return false;
            }
            // After an add succeeds, the session targets are cleared, so the next new row starts
            // without them.
            if (AppliedPatternMode == "add")
            {
                dtOvertimeTarget = null;
                dtAppliedPatternDetails.Rows[rowIndex]["SchedulePatternID"] = clsCheckDBNull.ToDecimal(ddlPatternName.SelectedValue);
            }
        }

        DAL.clsEmployeeDAL objDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL objEAL = new EAL.clsEmployeeEAL();

        // After applying, the grid is reloaded from the database, so the pattern list shows what
        // the server stored.
        DataSet dsEmployee = objDAL.Select(EmployeeID);
        // Index 4 is the same position FillControls takes the applied patterns from.
        dtAppliedPatternDetails = dsEmployee.Tables[4];
        dtAppliedPatternDetails.AcceptChanges();
        AppliedPatternMode = string.Empty;
        gvAppliedPatterns.EditIndex = -1;
        BindAppliedPatternDetailGrid();
        return true;
    }
    private void CancelAppliedPatternGridEditRows()
    {
        gvAppliedPatterns.EditIndex = -1;
        AppliedPatternMode = "";
        AddAppliedPatternButtonEnableDisable(true);
    }
    protected void gvAppliedPatterns_Sorting(object sender, GridViewSortEventArgs e)
    {
        hdnIsAppliedpatternChanged.Value = "0";
        CancelAppliedPatternGridEditRows();
        // A repeat click on the current column flips the stored direction, and a new column resets
        // it to ascending.
        if (string.Empty != gvAppliedpatternListSortExpression)
        {
            if (string.Compare(e.SortExpression, gvAppliedpatternListSortExpression, true) == 0)
            {
                gvAppliedPatternListSortDirection = gvAppliedPatternListSortDirection == clsEnum.SortDirectionType.Asc ?
                                  clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvAppliedPatternListSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvAppliedpatternListSortExpression = e.SortExpression;
        BindAppliedPatternDetailGrid();
    }
    protected void gvAppliedPatterns_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        // The pattern message label is cleared first, and then the placeholder row is dropped if
        // this was an add.
        lblAppliedPatternErrMsg.Text = "";
        if (AppliedPatternMode == "add")
        {
            dtAppliedPatternDetails.Rows.RemoveAt(e.RowIndex);
            dtAppliedPatternDetails.AcceptChanges();
        }
        hdnIsAppliedpatternChanged.Value = "0";
        AppliedPatternMode = String.Empty;
        AddAppliedPatternButtonEnableDisable(true);
        gvAppliedPatterns.EditIndex = -1;
        BindAppliedPatternDetailGrid();

    }
    protected void gvAppliedPatterns_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;
            if (e.Row.RowState == (DataControlRowState.Alternate | DataControlRowState.Edit) ||
                e.Row.RowState == DataControlRowState.Edit)
            {
                string strQueryString = string.Empty;
                ((TextBox)e.Row.FindControl("txtPatternStartDate")).Attributes.Add("readOnly", "true");
                ((TextBox)e.Row.FindControl("txtPatternEndDate")).Attributes.Add("readOnly", "true");
                ImageButton ibEditAdd = (ImageButton)e.Row.FindControl("ibEditAdd");
                DropDownList ddlPatternName = (DropDownList)e.Row.FindControl("ddlPatternName");
                clsCommon.FillFilterPatternDropdown(ddlPatternName, "Select Pattern", "", true);

                ddlPatternName.SelectedValue = clsCheckDBNull.ToStr(drv["SchedulePatternID"]);

                clsCommon.DisposeOf(ddlPatternName);
                
                // The dates come from the edit row's text boxes. A placeholder's MinValue dates
                // are replaced by today, so the working rule lookup still has a range.
                DateTime patternStartDt = clsCheckDBNull.ToDateTime(((TextBox)e.Row.FindControl("txtPatternStartDate")).Text);
                DateTime patternEndDt = clsCheckDBNull.ToDateTime(((TextBox)e.Row.FindControl("txtPatternEndDate")).Text);
                if (patternStartDt == DateTime.MinValue)
                {
                    patternStartDt = DateTime.Now;
                }
                if (patternEndDt == DateTime.MinValue)
                {
                    patternEndDt = DateTime.Now;
                }
                DAL.clsShiftSchedulesDAL objWorkingRuleIdRef = new DAL.clsShiftSchedulesDAL();
                // Finds the working rules this employee has over the row's range. They decide the
                // rule id and the overtime option used for this pattern row.
                DataTable dtWorkingRuleIdRef = objWorkingRuleIdRef.SelectWorkingRuleListByDateRangeAndEmployeeId(EmployeeID, patternStartDt, patternEndDt);
                decimal WorkingRuleId = 0;
                // WorkingRuleId becomes -1 as soon as the range covers more than one distinct
                // working rule. Both a mixed range and a zero id clear the overtime option.
                foreach (DataRow dr in dtWorkingRuleIdRef.Rows)
                {
                    if (WorkingRuleId > 0 && WorkingRuleId != clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]))
                    {
                        WorkingRuleId = -1;
                        break;
                    }
                    else
                    {
                        WorkingRuleId = clsCheckDBNull.ToDecimal(dr["WorkingRuleID"]);
                    }
                }
                // An empty result also resets both values, and WorkingRuleIdRef is cleared
                // together with the option.
                if (dtWorkingRuleIdRef.Rows.Count <= 0 || WorkingRuleId <= 0 || dtWorkingRuleIdRef.Select("WorkingRuleID = 0").Length > 0)
                {
                    WorkingRuleIdRef = 0;
                    OvertimeOption = 0;
                }
                else if (dtWorkingRuleIdRef.Rows.Count > 0)
                {
                    // In this branch every row shares one non-zero rule id, so the first row's id
                    // stands for the whole range.
                    WorkingRuleIdRef = clsCheckDBNull.ToInt(dtWorkingRuleIdRef.Rows[0]["WorkingRuleID"]);
                    // The per-day hours option wins if any rule in the range uses it. Otherwise
                    // the first row's option is used.
                    DataRow[] drOvertimeOption = dtWorkingRuleIdRef.Select("OvertimeOptions = " + (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day);
                    if (drOvertimeOption.Length > 0)
                    {
                        OvertimeOption = clsCheckDBNull.ToInt(drOvertimeOption[0]["OvertimeOptions"]);
                    }
                    else
                    {
                        OvertimeOption = clsCheckDBNull.ToInt(dtWorkingRuleIdRef.Rows[0]["OvertimeOptions"]);
                    }
                }
                if (OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day || OvertimeOption == (int)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule)
                {
                    ibEditAdd.Visible = true;
                    // This query string also carries WorkingRuleId, which the one built when the
                    // pattern dropdown changes does not.
                    strQueryString = clsQueryString.QueryStringEncode("OvertimeOption=" + OvertimeOption + "&ApplyFromDate=" + (patternStartDt.ToString("yyyy-MM-dd")) + "&ApplyToDate=" + patternEndDt.ToString("yyyy-MM-dd") + "&SchedulePatternID=" + (ddlPatternName.SelectedValue) + "&EmployeeIdRef=" + EmployeeID.ToString() + "&WorkingRuleIdRef=" + WorkingRuleIdRef.ToString() + "&WorkingRuleId=" + WorkingRuleId.ToString());
                    ibEditAdd.Attributes.Add("onclick", "javascript:return OpenOvertimeTargetPopup('" + strQueryString + "');");
                }
                else
                {
                    ibEditAdd.Visible = false;
                }
                clsCommon.DisposeOf(dtWorkingRuleIdRef);
                clsCommon.DisposeOf(objWorkingRuleIdRef);
            }
        }
    }
    protected void gvAppliedPatterns_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        hdnIsAppliedpatternChanged.Value = "0";
        AppliedPatternMode = String.Empty;
        // The pattern is deleted in the database at once, not when the employee is saved.
        string appliedPatternId = clsCheckDBNull.ToStr(gvAppliedPatterns.DataKeys[e.RowIndex].Values["AppliedpatternID"]);
        AddAppliedPatternButtonEnableDisable(true);
        // The row leaves the ViewState table before the data layer call, and the grid row index is
        // used directly as the table index.
        dtAppliedPatternDetails.Rows.RemoveAt(e.RowIndex);
       
        DAL.clsSchedulePatternsDAL objShftAppliedPAttern = new DAL.clsSchedulePatternsDAL();
        objShftAppliedPAttern.DeleteAppliedPatternData(appliedPatternId);
        CancelAppliedPatternGridEditRows();
        BindAppliedPatternDetailGrid();

    }
    protected void gvAppliedPatterns_RowEditing(object sender, GridViewEditEventArgs e)
    {
        AppliedPatternMode = "edit";
        AddAppliedPatternButtonEnableDisable(false);
        gvAppliedPatterns.EditIndex = e.NewEditIndex;
        BindAppliedPatternDetailGrid();
        hdnIsAppliedpatternChanged.Value = "1";
    }
    protected void gvAppliedPatterns_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {

        if (!Page.IsValid)
        {
            return;
        }
        // Whatever the result, the changed flag is reset and the add button is enabled again.
        UpdateAppliedPatternDetailRecord(e.RowIndex);
        hdnIsAppliedpatternChanged.Value = "0";
        AddAppliedPatternButtonEnableDisable(true);

    }
    protected void lnkRefreshData_Click(object sender, EventArgs e)
    {

    }
    #endregion
}
