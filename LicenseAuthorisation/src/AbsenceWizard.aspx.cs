/*
 * Runs a four-step tabbed wizard that books or unbooks absence for one or more employees. Step 1
 * leads on to step 2, where employees are searched and ticked; step 3 collects the absence code,
 * dates and amount; step 4 shows a per-employee summary where day counts can be adjusted before
 * clsAbsenceBookingsDAL.Booking or UnBooking is called. The chosen employees, the booking hours
 * and a forced employee ID are kept in ViewState so they survive postbacks between steps. The
 * encoded "Data" query string can prefill the wizard to edit an existing booking, approve a leave
 * request, or add a booking for a given employee and date. It can also switch the page to a popup
 * master that refreshes its parent after saving.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using AjaxControlToolkit;
using TAClientCommon;
using EAL;
using DAL;

public partial class Admin_AbsenceWizard : AdminBaseClass
{
    #region Local Variables
    
        /// <summary>
        /// Server-side references to the controls declared in the page markup; each name must match
        /// the markup control ID.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lblMessageStep1;
        protected global::System.Web.UI.WebControls.Button btnViewBookedAbsence;
        protected global::System.Web.UI.WebControls.Button btnNext1;
        protected global::AjaxControlToolkit.TabPanel TabPanel1;
        protected global::System.Web.UI.WebControls.Label lblMessageStep2;
        protected global::System.Web.UI.WebControls.RadioButton rdoEmployeeCode;
        protected global::System.Web.UI.WebControls.TextBox txtEmployeeCode;
        protected global::System.Web.UI.WebControls.RadioButton rdoCompany;
        protected global::System.Web.UI.WebControls.DropDownList ddlCompanySearch;
        protected global::System.Web.UI.WebControls.RadioButton rdoDepartment;
        protected global::System.Web.UI.WebControls.DropDownList ddlDepartmentSearch;
        protected global::System.Web.UI.WebControls.Button btnSearch;
        protected global::System.Web.UI.WebControls.Panel pnlFilter;
        protected global::System.Web.UI.UpdatePanel upSearchEmployee;
        protected global::System.Web.UI.WebControls.GridView gvEmployeeList;
        protected global::System.Web.UI.WebControls.Button btnPrevious2;
        protected global::System.Web.UI.WebControls.Button btnNext2;
        protected global::AjaxControlToolkit.TabPanel TabPanel2;
        protected global::System.Web.UI.WebControls.Label lblMessageStep3;
        protected global::System.Web.UI.WebControls.ValidationSummary vsStep3;
        protected global::System.Web.UI.WebControls.DropDownList ddlAbsenceCode;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAbsenceCode;
        protected global::System.Web.UI.WebControls.TextBox txtStartDate;
        protected global::System.Web.UI.WebControls.ImageButton ibStartDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvStartDate;
        protected global::AjaxControlToolkit.CalendarExtender ceStartDate;
        protected global::System.Web.UI.WebControls.TextBox txtEndDate;
        protected global::System.Web.UI.WebControls.ImageButton ibEndDate;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvEndDate;
        protected global::AjaxControlToolkit.CalendarExtender ceEndDate;
        protected global::System.Web.UI.WebControls.CompareValidator cmDate;
        protected global::System.Web.UI.WebControls.DropDownList ddlAbsentOn;
        protected global::System.Web.UI.WebControls.DropDownList ddlFullOrHalf;
        protected global::System.Web.UI.WebControls.TextBox txtBookingHours;
        protected global::AjaxControlToolkit.MaskedEditExtender meeBookingHours;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvBookingHours;
        protected global::System.Web.UI.WebControls.CustomValidator cvBookingHours;
        protected global::System.Web.UI.UpdatePanel upAbsentOn;
        protected global::System.Web.UI.WebControls.TextBox txtComment;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator revDescription;
        protected global::System.Web.UI.WebControls.Button btnPrevious3;
        protected global::System.Web.UI.WebControls.Button btnNext3;
        protected global::AjaxControlToolkit.TabPanel TabPanel3;
        protected global::System.Web.UI.WebControls.Label lblMessageStep4;
        protected global::System.Web.UI.WebControls.ValidationSummary vsAbsenceSummary;
        protected global::System.Web.UI.WebControls.GridView gvEmployeeSummary;
        protected global::System.Web.UI.WebControls.Label lblNoOfEmployeeSelected;
        protected global::System.Web.UI.WebControls.Label lblStartDateSummary;
        protected global::System.Web.UI.WebControls.Label lblEndDateSummary;
        protected global::System.Web.UI.WebControls.Label lblAbsenceCodeSummary;
        protected global::System.Web.UI.WebControls.Label lblAbsentFor;
        protected global::System.Web.UI.WebControls.Button btnPrevious4;
        protected global::System.Web.UI.WebControls.Button btnBooking;
        protected global::System.Web.UI.WebControls.Button btnUnBooking;
        protected global::AjaxControlToolkit.TabPanel TabPanel4;
        protected global::AjaxControlToolkit.TabContainer tcAbsenceWizard;

    #endregion

    #region Accssors
    /// <summary>
    /// Hides the base Profile with a typed DefaultProfile cast of the request's profile.
    /// </summary>
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }
    
    /// <summary>
    /// Exposes the running application as the type generated from Global.asax.
    /// </summary>
    protected global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    /// <summary>
    /// Decoded from the "Data" query string value by clsQueryString; a value above zero puts the
    /// page in edit mode, both in Page_Load and in SetPageAccessRights.
    /// </summary>
    private decimal AbsenceBookingHeaderID
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID")); }
    }

    /// <summary>
    /// A value above zero makes Page_Load prefill the wizard from a leave request and lock the
    /// booking fields.
    /// </summary>
    private decimal AbsenceBookingHeaderRequestID
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "AbsenceBookingHeaderRequestID")); }
    }

    /// <summary>
    /// Read during PreInit as well as in Page_Load; the query string is already available before
    /// the controls are built.
    /// </summary>
    private bool IsPopup
    {
        get { return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup")); }
    }

    /// <summary>
    /// A value above zero, when no header ID is given, selects add mode for this one employee and
    /// triggers the insert-rights check.
    /// </summary>
    private decimal EmployeeId
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EID")); }
    }

    /// <summary>
    /// Parsed with clsCommon.ToFormatedDate; used only by FillControlForAddMode as both start and
    /// end date.
    /// </summary>
    private DateTime AbsenceDate
    {
        get { return clsCommon.ToFormatedDate(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ADT")); }
    }

    /// <summary>
    /// Lazily created with the CreateSelectedEmployee schema and held in ViewState, so the table is
    /// serialised with the page and is available on the postback that books or unbooks. Assigning
    /// null clears the entry, and the next read then returns a fresh empty table.
    /// </summary>
    private DataTable SelectedEmployee
    {
        get
        {
            if (ViewState["SelectedEmployee"] == null)
            {
                ViewState["SelectedEmployee"] = CreateSelectedEmployee();
            }
            return (DataTable)ViewState["SelectedEmployee"];
        }
        set
        {
            ViewState["SelectedEmployee"] = value;
        }
    }

    /// <summary>
    /// On first read the stored value is seeded with DateTime.MinValue, and every read passes
    /// through ToTime24 with the en-US culture. The setter stores the given string unchanged.
    /// </summary>
    public string BookingHours
    {
        get
        {
            if (ViewState["BookingHours"] == null)
            {
                ViewState["BookingHours"] = DateTime.MinValue;
            }
            return clsCheckDBNull.ToTime24(ViewState["BookingHours"], "en-US");
        }
        set 
        { 
            ViewState["BookingHours"] = value; 
        }
    }

    /// <summary>
    /// When above zero, BindGrid searches by this employee ID and ignores the radio-button filters;
    /// the prefill methods set it, and btnSearch_Click resets it to zero.
    /// </summary>
    public decimal SearchByEmployeeIdRef
    {
        get
        {
            return clsCheckDBNull.ToDecimal(ViewState["SearchByEmployeeIdRef"]);
        }
        set
        {
            ViewState["SearchByEmployeeIdRef"] = value;
        }
    }

    #endregion

    #region UI Vent
    /// <summary>
    /// PreInit is the last stage at which MasterPageFile may be changed, so the popup master must
    /// be chosen here.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (IsPopup)
        {
            MasterPageFile = "../Masterpage/PopupMaster.master";
        }
    }

    /// <summary>
    /// Access rights are checked on every request, before any prefill, and may redirect away to the
    /// error page.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SetPageAccessRights();

        if (!IsPostBack)
        {
            Title = "InfoTime :: Absence Booking / Unbooking";
            // Dropdowns are filled before the prefill methods run, because those methods set
            // SelectedValue on them.
            BindDropdownlist();

            txtStartDate.Text = DateTime.Now.ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();

            // Starts on step 1; the prefill methods below may move the wizard to step 2 or step 3.
            // If both a request ID and a header ID are present, the edit prefill runs last and its
            // SetView(2) wins.
            SetView(1);

            if (AbsenceBookingHeaderRequestID > 0)
            {
                FillControlForLeaveApprove();
            }

            if (AbsenceBookingHeaderID > 0)
            {
                FillControlForEditMode();
            }
            else if (EmployeeId > 0)
            {
                FillControlForAddMode();
            }

            // These are HTML attributes, not TextBox.ReadOnly, so the dates chosen through the
            // calendar extenders still post back and are read by the server.
            txtEndDate.Attributes.Add("readOnly", "true");
            txtStartDate.Attributes.Add("readOnly", "true");

            // Registered through ScriptManager so the focus script also runs after partial
            // postbacks inside the update panels.
            ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + rdoEmployeeCode.ClientID + "');", true);
        }

        // The popup flag is passed to the client ViewBookedAbsence function as a quoted string
        // literal, "true" or "false".
        string strIsPopup = "false";
        if (IsPopup)
        {
            strIsPopup = "true";
        }

        btnViewBookedAbsence.Attributes.Add("onclick", "javascript:return ViewBookedAbsence('" + strIsPopup + "');");

        // Runs on every request after any prefill, so the display-unit settings and the
        // search-filter exclusivity are always reapplied.
        EnableDisable();
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Clears any prefilled employee so that a manual search uses the radio-button filters.
        SearchByEmployeeIdRef = 0;
        BindGrid();
    }

    /// <summary>
    /// Re-checks insert rights on the server even though the buttons may already be disabled. It
    /// copies the edited day counts into SelectedEmployee, builds the booking entity from the step
    /// 3 controls and hands both to the DAL, then returns to step 1.
    /// </summary>
    protected void btnBooking_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Master).HasInsertRights)
        {
            lblMessageStep4.Text = "You do not have sufficient rights to book absence.";
            return;
        }

        UpdateSelectedEmployeeBookingDetails();
        clsAbsenceBookingsDAL objclsAbsenceBookingsDAL = new clsAbsenceBookingsDAL();
        clsAbsenceBookingsEAL objclsAbsenceBookingsEAL = new clsAbsenceBookingsEAL();
        SetAbsenceBookingsEALProperty(ref objclsAbsenceBookingsEAL);
        objclsAbsenceBookingsDAL.Booking(objclsAbsenceBookingsEAL,SelectedEmployee);
        clsCommon.DisposeOf(objclsAbsenceBookingsEAL);
        clsCommon.DisposeOf(objclsAbsenceBookingsDAL);
        lblMessageStep1.Text = "Absence booked successfully.";
        SetView(1);

        if (IsPopup)
        {
            RefreshParentPage();
        }
    }

    /// <summary>
    /// Relies on summary grid rows matching SelectedEmployee rows by position, which holds because
    /// FillResultSummary binds the grid to that same table. Each day count is converted with ToInt,
    /// and the hours are always reset to "00:00".
    /// </summary>
    private void UpdateSelectedEmployeeBookingDetails()
    {
        for(int row=0; row<gvEmployeeSummary.Rows.Count;row++ )
        {
            TextBox txtCurrentBookingDays = (TextBox) gvEmployeeSummary.Rows[row].FindControl("txtCurrentBookingDays");
            
            SelectedEmployee.Rows[row]["CurrentBookingDays"] = clsCheckDBNull.ToInt(txtCurrentBookingDays.Text);
            SelectedEmployee.Rows[row]["CurrentBookingHours"] = "00:00";
            clsCommon.DisposeOf(txtCurrentBookingDays);
        }
    }

    /// <summary>
    /// Needs delete rights. Unlike booking, it does not read the day counts from the grid, so
    /// SelectedEmployee is passed exactly as FillResultSummary left it.
    /// </summary>
    protected void btnUnBooking_Click(object sender, EventArgs e)
    {
        if (!((IMasterPage)Master).HasDeleteRights)
        {
            lblMessageStep4.Text = "You do not have sufficient rights to unbook absence.";
            return;
        }

        clsAbsenceBookingsDAL objclsAbsenceBookingsDAL = new clsAbsenceBookingsDAL();
        clsAbsenceBookingsEAL objclsAbsenceBookingsEAL = new clsAbsenceBookingsEAL();
        SetAbsenceBookingsEALProperty(ref objclsAbsenceBookingsEAL);
        objclsAbsenceBookingsDAL.UnBooking(objclsAbsenceBookingsEAL,SelectedEmployee);
        clsCommon.DisposeOf(objclsAbsenceBookingsEAL);
        clsCommon.DisposeOf(objclsAbsenceBookingsDAL);
        lblMessageStep1.Text = "Absence unbooked successfully.";
        SetView(1);

        if (IsPopup)
        {
            RefreshParentPage();
        }
    }

    protected void btnNext1_Click(object sender, EventArgs e)
    {
        // Moving forward from step 1 needs no validation.
        SetView(2);

        ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + rdoEmployeeCode.ClientID + "');", true);
    }

    protected void btnPrevious2_Click(object sender, EventArgs e)
    {
        SetView(1);

        ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnViewBookedAbsence.ClientID + "');", true);
    }

    protected void btnNext2_Click(object sender, EventArgs e)
    {
        // Stays on step 2 with the error message shown when no employee is ticked; the focus
        // script below is registered either way.
        if (ValidateStep2())
        {
            SetView(3);
        }

        ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlAbsenceCode.ClientID + "');", true);
    }

    protected void btnPrevious3_Click(object sender, EventArgs e)
    {
        SetView(2);

        ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + rdoEmployeeCode.ClientID + "');", true);
    }

    protected void btnNext3_Click(object sender, EventArgs e)
    {
        // Re-validates the employee selection and the lock date before querying leave totals for
        // the summary.
        if (ValidateAllInput())
        {
            FillResultSummary();
            SetView(4);
        }

        ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + gvEmployeeSummary.ClientID + "');", true);
    }

    protected void btnPrevious4_Click(object sender, EventArgs e)
    {
        SetView(3);

        ScriptManager.RegisterStartupScript(Page, GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlAbsenceCode.ClientID + "');", true);
    }

    protected void ddlAbsentOn_SelectedIndexChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }

    protected void ddlAbsenceCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Clears the booking option first and then loads the chosen code's booking hours through
        // SelectById. EnableDisable then re-selects the option that matches the display unit.
        ddlAbsentOn.SelectedIndex = -1;
        clsAbsenceCodeDAL pobjclsAbsenceCodeDAL = new clsAbsenceCodeDAL();
        clsAbsenceCodeEAL pobjclsAbsenceCodeEAL = new clsAbsenceCodeEAL(pobjclsAbsenceCodeDAL.SelectById(clsCheckDBNull.ToDecimal(ddlAbsenceCode.SelectedValue), true));
        BookingHours = clsCheckDBNull.ToTime24(pobjclsAbsenceCodeEAL.BookingHours,"en-US");
        clsCommon.DisposeOf(pobjclsAbsenceCodeEAL);
        clsCommon.DisposeOf(pobjclsAbsenceCodeDAL);
        EnableDisable();
    }

    /// <summary>
    /// All three radio handlers call EnableDisable, which clears the inputs of the filters that are
    /// not checked.
    /// </summary>
    protected void rdoEmployeeCode_OnCheckedChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }

    protected void rdoCompany_OnCheckedChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }

    protected void rdoDepartment_OnCheckedChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }

    /// <summary>
    /// Wires each row checkbox to the header "select all" checkbox through its client ID, so the
    /// client script can keep both in sync.
    /// </summary>
    protected void gvEmployeeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            CheckBox chkEmployeeSelect = (CheckBox)e.Row.FindControl("chkEmployeeSelect");
            chkEmployeeSelect.Attributes.Add("onclick", "javascript:chkSelectDeselectInGrid('" + ((CheckBox)gvEmployeeList.HeaderRow.FindControl("chkEmployeeAll")).ClientID + "',this,'chkEmployeeSelect')");
        }
    }

    /// <summary>
    /// For each summary row, sets the day-count limit and, in hours mode, reformats the minute
    /// totals into hours.
    /// </summary>
    protected void gvEmployeeSummary_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            TextBox txtCurrentBookingHours = (TextBox)e.Row.FindControl("txtCurrentBookingHours");
            MaskedEditExtender meeCurrentBookingHours = (MaskedEditExtender)e.Row.FindControl("meeCurrentBookingHours");
            RangeValidator rvCurrentBookingDays =(RangeValidator)e.Row.FindControl("rvCurrentBookingDays");

            // The limit counts both end dates. For example, start 1 March and end 3 March give
            // Subtract = 2 days, so the maximum is 3.
            DateTime end = clsCheckDBNull.ToDateTime(txtEndDate.Text);
            TimeSpan totalbookingDays = end.Subtract(clsCheckDBNull.ToDateTime(txtStartDate.Text));

            if (rvCurrentBookingDays != null)
            {
                int maxBookingDays = totalbookingDays.Days + 1;
                rvCurrentBookingDays.MaximumValue = maxBookingDays.ToString();
                rvCurrentBookingDays.ErrorMessage = "you can enter maximum " + maxBookingDays.ToString() + " booking days";
                rvCurrentBookingDays.ToolTip = "you can enter maximum " + maxBookingDays.ToString() + " booking days";
            }

            // In hours mode, cells 2 to 4 hold minute totals such as "480.00". The ".00" is
            // stripped, the rest is parsed as an int and converted by ConvertMinuteToHour.
            if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)
            {
                try
                {
                    e.Row.Cells[2].Text = clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(e.Row.Cells[2].Text.Replace(".00", "")));
                    e.Row.Cells[3].Text = clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(e.Row.Cells[3].Text.Replace(".00", "")));
                    e.Row.Cells[4].Text = clsCommon.ConvertMinuteToHour(clsCheckDBNull.ToInt(e.Row.Cells[4].Text.Replace(".00", "")));
                }
                catch (Exception Ex)
                {
                    clsCommon.UpdateLog("Show Hours Time in Employee Summary in Absent Wizard", Ex.Message);
                    if (Ex.InnerException != null)
                    {
                        clsCommon.UpdateLog("Show Hours Time in Employee Summary in Absent Wizard", Ex.InnerException.Message);
                        clsCommon.UpdateLog("Show Hours Time in Employee Summary in Absent Wizard", Ex.InnerException.StackTrace);
                    }
                }
            }
            
            clsCommon.DisposeOf( txtCurrentBookingHours);
            clsCommon.DisposeOf(meeCurrentBookingHours);
        }
    }
    #endregion

    #region Helper Function
    /// <summary>
    /// Lacking view rights only disables the booked-absence button. Lacking edit rights for an
    /// existing header, or insert rights for an employee prefill, redirects to the error page. The
    /// insert check is skipped whenever a header ID is present.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            btnViewBookedAbsence.Enabled = false;
            btnViewBookedAbsence.ToolTip = "You do not have sufficient rights to view booked absence details.";
        }

        if (!((IMasterPage)Master).HasEditRights && AbsenceBookingHeaderID > 0)
        {
            btnNext1.Enabled = false;
            btnNext1.ToolTip = "You do not have sufficient rights to edit booked absence details.";
            clsCommon.RedirectToErrorPage(Title);
        }
        else if (!((IMasterPage)Master).HasInsertRights && EmployeeId > 0)
        {
            btnNext1.Enabled = false;
            btnNext1.ToolTip = "You do not have sufficient rights to book absence.";
            clsCommon.RedirectToErrorPage(Title);
        }
    }

    private void RefreshParentPage()
    {
        // Uses ClientScript rather than ScriptManager and waits 500 ms before calling the client
        // Refresh function.
        ClientScript.RegisterStartupScript(GetType(), "SetView", "setTimeout('Refresh();', 500);", true);
    }

    /// <summary>
    /// Function to set active tab in tab container
    /// </summary>
    /// <param name="iActiveViewIndex"></param>
    private void SetView(int iActiveViewIndex)
    {
        // The index is 1-based: all four tabs are disabled and only the target is enabled, so tab
        // headers cannot be used to skip steps. For example, SetView(3) enables Tabs[2]; any value
        // outside 1 to 4 throws.
        tcAbsenceWizard.Tabs[0].Enabled = false;
        tcAbsenceWizard.Tabs[1].Enabled = false;
        tcAbsenceWizard.Tabs[2].Enabled = false;
        tcAbsenceWizard.Tabs[3].Enabled = false;
        tcAbsenceWizard.Tabs[iActiveViewIndex - 1].Enabled = true;
        tcAbsenceWizard.ActiveTabIndex = iActiveViewIndex - 1;
    }

    private bool ValidateStep2()
    {
        // Returns true at the first ticked row; the checkbox states are read from the grid as
        // posted back.
        for (int row = 0; row < gvEmployeeList.Rows.Count; row++)
        {
            CheckBox chkEmployeeSelect = (CheckBox)gvEmployeeList.Rows[row].FindControl("chkEmployeeSelect");
            if (chkEmployeeSelect.Checked)
            {
                return true;
            }
        }
        lblMessageStep2.Text = "Please select atleast one employee.";
        return false;
    }

    private bool ValidateStep3()
    {
        // Clears the step 3 message and returns true.
        lblMessageStep3.Text = string.Empty;
        return true;
    }

    private bool ValidateAllInput()
    {
        // Only the start date is checked against the current lock date; the end date is not.
        if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(txtStartDate.Text)))
        {
            lblMessageStep3.Text = "You can not add/remove booking for date before current lock date.";
            return false;
        }

        if (!ValidateStep2())
        {
            // The step 2 message is also copied to step 4's label so it can be seen from the later
            // step.
            lblMessageStep4.Text = lblMessageStep2.Text;
            return false;
        }
        if (!ValidateStep3())
        {
            lblMessageStep4.Text = lblMessageStep3.Text;
            return false;
        }
        return true;
    }

    private void BindGrid()
    {

        // Without view rights the grid is left unchanged.
        if (((IMasterPage)Master).HasViewRights)
        {
            clsEmployeeDAL objEmployee = new clsEmployeeDAL();
            clsEmployeeEAL objclsEmployeeEAL = new clsEmployeeEAL();
            // Filter precedence: a forced employee ID first, then employee code, department and
            // company. With none of these set, the EmployeeId criterion is -1.
            if (SearchByEmployeeIdRef > 0)
            {
                objclsEmployeeEAL.EmployeeId = SearchByEmployeeIdRef;
            }
            else if (rdoEmployeeCode.Checked)
            {
                objclsEmployeeEAL.EmployeeCode = txtEmployeeCode.Text.Trim();
            }
            else if (rdoDepartment.Checked)
            {
                objclsEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartmentSearch.SelectedValue);
            }
            else if (rdoCompany.Checked)
            {
                objclsEmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompanySearch.SelectedValue);
            }
            else
            {
                objclsEmployeeEAL.EmployeeId = -1;
            }
            // The current session user ID is passed along with the criteria.
            DataTable dt = objEmployee.SelectCustomRecords(objclsEmployeeEAL, SessionUtility.UserID);
            if (dt != null && dt.Rows.Count > 0)
            {
                gvEmployeeList.DataSource = dt;
                gvEmployeeList.DataBind();
            }
            else
            {
                // Binding null shows the grid's empty state instead of leaving the previous
                // results.
                gvEmployeeList.DataSource = null;
                gvEmployeeList.DataBind();
            }
            clsCommon.DisposeOf(objEmployee);
            clsCommon.DisposeOf(objclsEmployeeEAL);
        }
    }

    private void BindDropdownlist()
    {
        // Each company or absence-code list gets a leading placeholder item with an empty value.
        clsCommon.FillCompanyDropdown(ddlCompanySearch, "All Company", "", true);
        clsCommon.FillFilterDepartmentDropdown(ddlDepartmentSearch);
        clsCommon.FillAbsenceCodeDropdown(ddlAbsenceCode, "Select absence code", "", true, false);
    }

    /// <summary>
    /// Sets the booking-option controls from the session's display unit and keeps the three search
    /// radio buttons mutually exclusive.
    /// </summary>
    private void EnableDisable()
    {
        ddlAbsentOn.Enabled = true;
        txtBookingHours.Enabled = true;

        // In hours mode, option "2" is forced and the amount is typed into txtBookingHours with
        // the masked editor and its custom validator. Otherwise option "1" is forced and a full or
        // half day is chosen from ddlFullOrHalf.
        if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)
        {
            ddlAbsentOn.SelectedValue = "2";
            ddlAbsentOn.Enabled = false;
            ddlFullOrHalf.Visible = false;
            txtBookingHours.Visible = true;
            meeBookingHours.Enabled = true;
            cvBookingHours.Visible = true;

            if(SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                // In decimal mode the mask becomes a plain "99.99" number. The required validator
                // treats the empty mask placeholder "__.__" as missing input.
                rfvBookingHours.InitialValue="__.__";
                meeBookingHours.MaskType = MaskedEditType.None;
                meeBookingHours.Mask = "99.99";
                meeBookingHours.UserTimeFormat = MaskedEditUserTimeFormat.None;
                meeBookingHours.AutoComplete = false;
                meeBookingHours.ClearMaskOnLostFocus = false;
            }
        }
        else
        {
            ddlAbsentOn.SelectedValue = "1";
            ddlAbsentOn.Enabled = false;
            ddlFullOrHalf.Visible = true;
            txtBookingHours.Visible = false;
            meeBookingHours.Enabled = false;
            cvBookingHours.Visible = false;
        }

        // The first checked radio wins; the other filters are unchecked and their text or
        // selection cleared, so BindGrid sees only one criterion.
        if (rdoEmployeeCode.Checked)
        {
            rdoCompany.Checked = false;
            rdoDepartment.Checked = false;
            ddlCompanySearch.SelectedIndex = -1;
            ddlDepartmentSearch.SelectedIndex = -1;
        }
        else if (rdoCompany.Checked)
        {
            rdoEmployeeCode.Checked = false;
            rdoDepartment.Checked = false;
            txtEmployeeCode.Text = string.Empty;
            ddlDepartmentSearch.SelectedIndex = -1;

        }
        else if (rdoDepartment.Checked)
        {
            rdoEmployeeCode.Checked = false;
            rdoCompany.Checked = false;
            txtEmployeeCode.Text = string.Empty;
            ddlCompanySearch.SelectedIndex = -1;
        }
    }

    private object  CreateSelectedEmployee()
    {
        // Gives the initial empty schema; FillResultSummary replaces the table with the query
        // result, so later code reads the columns by name.
        DataTable SelectedEmployee = new DataTable();
        SelectedEmployee.Columns.Add("EmployeeId", System.Type.GetType("System.Decimal"));
        SelectedEmployee.Columns.Add("EmployeeCode", System.Type.GetType("System.String"));
        SelectedEmployee.Columns.Add("EmployeeName", System.Type.GetType("System.String"));
        SelectedEmployee.Columns.Add("HolidayEntitlement", System.Type.GetType("System.Int32"));
        SelectedEmployee.Columns.Add("TotalAbsence", System.Type.GetType("System.Int32"));
        SelectedEmployee.Columns.Add("TotalRemaining", System.Type.GetType("System.Int64"));
        SelectedEmployee.Columns.Add("CurrentBookingDays", System.Type.GetType("System.Int32"));
        SelectedEmployee.Columns.Add("CurrentBookingHours", System.Type.GetType("System.String"));
        return SelectedEmployee;
    }

    /// <summary>
    /// Fill result panel in step 4
    /// </summary>
    private void FillResultSummary()
    {
        // Builds a comma-separated list of the data keys of the ticked rows, for example "12,15"
        // after the trailing comma is trimmed.
        SelectedEmployee.Rows.Clear();
        string EmployeeIdList = "";
        for (int row = 0; row < gvEmployeeList.Rows.Count; row++)
        {
            CheckBox chkEmployeeSelect = (CheckBox)gvEmployeeList.Rows[row].FindControl("chkEmployeeSelect");
            if (chkEmployeeSelect.Checked)
            {
                EmployeeIdList += clsCheckDBNull.ToStr(gvEmployeeList.DataKeys[row].Value) + ",";
            }
        }
        EmployeeIdList = EmployeeIdList.TrimEnd(',');
        clsEmployeeDAL objEmployee = new clsEmployeeDAL();
        // Fetches leave totals for those employees over the date range, with the booking hours
        // converted to 24-hour form. The result replaces the ViewState table.
        DataTable _SelectedEmployee = objEmployee.SelectLeaveTotalByEmployeeIdList(EmployeeIdList, clsCheckDBNull.ToDateTime(txtStartDate.Text), clsCheckDBNull.ToDateTime(txtEndDate.Text), clsCommon.ConvertToTime24(txtBookingHours.Text));
        SelectedEmployee = _SelectedEmployee;
        if (SelectedEmployee != null && SelectedEmployee.Rows.Count > 0)
        {
            gvEmployeeSummary.DataSource = SelectedEmployee;
            gvEmployeeSummary.DataBind();

            if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Days)
            {
            }
        }
        else
        {
            // If the query returned null, SelectedEmployee is recreated empty on its next read, so
            // the count below reports 0.
            gvEmployeeSummary.DataSource = null;
            gvEmployeeSummary.DataBind();
        }

        lblStartDateSummary.Text = txtStartDate.Text;
        lblEndDateSummary.Text = txtEndDate.Text;

        // Option "1" shows the full or half day text; otherwise the hours are shown as a decimal
        // or in 24-hour form, depending on the duration unit.
        if (ddlAbsentOn.SelectedValue == "1")
        {
            lblAbsentFor.Text = ddlFullOrHalf.SelectedItem.Text;
        }
        else
        {
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                lblAbsentFor.Text = clsCommon.ConvertTime24ToDecimalEquivalent(clsCommon.ConvertToTime24(txtBookingHours.Text));
            }
            else
            {
                lblAbsentFor.Text = clsCommon.ConvertToTime24(txtBookingHours.Text);
            }
        }

        lblNoOfEmployeeSelected.Text = string.Format("{0} Employee(s) selected.", SelectedEmployee.Rows.Count.ToString());

    }

    private void AddSelectedEmployee(int RowIndex)
    {
        // Copies the data key and the code and name from cells 1 and 2 of the given employee list
        // row.
        DataRow rwEmployee = SelectedEmployee.NewRow();
        rwEmployee["EmployeeId"] = gvEmployeeList.DataKeys[RowIndex].Value;
        rwEmployee["EmployeeCode"] = gvEmployeeList.Rows[RowIndex].Cells[1].Text;
        rwEmployee["EmployeeName"] = gvEmployeeList.Rows[RowIndex].Cells[2].Text;
        SelectedEmployee.Rows.Add(rwEmployee);
    }

    /// <summary>
    /// Fills the entity from the query-string IDs and the step 3 controls. The header and request
    /// IDs are included so the DAL receives the record being edited or approved.
    /// </summary>
    private void SetAbsenceBookingsEALProperty(ref clsAbsenceBookingsEAL objAbsenceBookingsEAL)
    {
        objAbsenceBookingsEAL.AbsenceBookingHeaderID = AbsenceBookingHeaderID;
        objAbsenceBookingsEAL.AbsenceBookingHeaderRequestID = AbsenceBookingHeaderRequestID;

        objAbsenceBookingsEAL.AbsenceCodeIDref = clsCheckDBNull.ToDecimal(ddlAbsenceCode.SelectedValue);
        objAbsenceBookingsEAL.FromDate = clsCommon.ToFormatedDate(txtStartDate.Text);
        objAbsenceBookingsEAL.ToDate = clsCommon.ToFormatedDate(txtEndDate.Text);

        objAbsenceBookingsEAL.BookingOption = clsCheckDBNull.ToInt(ddlAbsentOn.SelectedValue);
        // With option "1" exactly one of IsFullDay or IsHalfDay is set true; any other option
        // sends BookingInTime instead.
        if (ddlAbsentOn.SelectedValue == "1")
        {
            if (ddlFullOrHalf.SelectedValue == ((int)clsEnum.BookingDayFullOrHalf.Full_Day).ToString())
                objAbsenceBookingsEAL.IsFullDay = true;
            else
                objAbsenceBookingsEAL.IsHalfDay = true;
        }
        else
        {
            objAbsenceBookingsEAL.BookingInTime = clsCommon.ConvertToTime24(txtBookingHours.Text);
        }
        objAbsenceBookingsEAL.Note = txtComment.Text;

        // Stamps the current session user and the server's local time.
        objAbsenceBookingsEAL.CreatedBy = SessionUtility.UserID;
        objAbsenceBookingsEAL.CreatedDate = DateTime.Now;
    }


    /// <summary>
    /// Loads the booking by header ID and fills step 2 forcing that employee, with the first result
    /// row ticked. It then fills the step 3 fields and builds the summary, and ends on step 2. Must
    /// run after BindDropdownlist so the SelectedValue assignments find their items.
    /// </summary>
    private void FillControlForEditMode()
    {
        clsAbsenceBookingsDAL obclsAbsenceBookingsDAL = new clsAbsenceBookingsDAL();
        DataTable dtb = obclsAbsenceBookingsDAL.SelectByHeaderId(AbsenceBookingHeaderID);
        clsAbsenceBookingsEAL obclsAbsenceBookingsEAL = new clsAbsenceBookingsEAL(dtb);
        if (dtb!=null && dtb.Rows.Count > 0)
        {
            rdoEmployeeCode.Checked = true;
            txtEmployeeCode.Text = clsCheckDBNull.ToStr(dtb.Rows[0]["EmployeeCode"]);
            SearchByEmployeeIdRef = obclsAbsenceBookingsEAL.EmployeeIdref;
            BindGrid();
            if (gvEmployeeList.Rows.Count > 0)
            {
                CheckBox chkEmployeeSelect = (CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect");
                chkEmployeeSelect.Checked=true;

            }

            BookingHours = obclsAbsenceBookingsEAL.BookingInTime;
            ddlAbsenceCode.SelectedValue = clsCheckDBNull.ToStr(obclsAbsenceBookingsEAL.AbsenceCodeIDref);
            txtStartDate.Text = obclsAbsenceBookingsEAL.AbsenceStartDate.ToShortDateString();
            txtEndDate.Text = obclsAbsenceBookingsEAL.AbsenceEndDate.ToShortDateString(); ;
            ddlAbsentOn.SelectedValue = clsCheckDBNull.ToStr(obclsAbsenceBookingsEAL.BookingOption);
            // Selects half day only when the nullable flag is true; otherwise the dropdown keeps
            // its current selection.
            if ((obclsAbsenceBookingsEAL.IsHalfDay ?? false) && obclsAbsenceBookingsEAL.IsHalfDay.HasValue)
            {
                ddlFullOrHalf.SelectedValue = ((int)clsEnum.BookingDayFullOrHalf.Half_Day).ToString();
            }

            // Booking time is shown as a decimal or kept in its stored 24-hour form, to match the
            // duration unit.
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                txtBookingHours.Text = clsCommon.ConvertTime24ToDecimalEquivalent(obclsAbsenceBookingsEAL.BookingInTime);
            }
            else
            {
                txtBookingHours.Text = obclsAbsenceBookingsEAL.BookingInTime;
            }

            txtComment.Text = obclsAbsenceBookingsEAL.Note;
            FillResultSummary();

        }
        clsCommon.DisposeOf(dtb);
        clsCommon.DisposeOf(obclsAbsenceBookingsEAL);
        clsCommon.DisposeOf(obclsAbsenceBookingsDAL);
        SetView(2);
    }

    /// <summary>
    /// Same prefill as edit mode but read from the leave request. It ends on step 3, with only the
    /// comment left editable.
    /// </summary>
    private void FillControlForLeaveApprove()
    {
        clsAbsenceBookingsDAL obclsAbsenceBookingsDAL = new clsAbsenceBookingsDAL();
        DataTable dtb = obclsAbsenceBookingsDAL.SelectByHeaderId_ForLeaveRequests(AbsenceBookingHeaderRequestID);
        clsAbsenceBookingsEAL obclsAbsenceBookingsEAL = new clsAbsenceBookingsEAL(dtb);
        if (dtb != null && dtb.Rows.Count > 0)
        {
            rdoEmployeeCode.Checked = true;
            txtEmployeeCode.Text = clsCheckDBNull.ToStr(dtb.Rows[0]["EmployeeCode"]);
            SearchByEmployeeIdRef = obclsAbsenceBookingsEAL.EmployeeIdref;
            BindGrid();
            if (gvEmployeeList.Rows.Count > 0)
            {
                CheckBox chkEmployeeSelect = (CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect");
                chkEmployeeSelect.Checked = true;

            }

            BookingHours = obclsAbsenceBookingsEAL.BookingInTime;
            ddlAbsenceCode.SelectedValue = clsCheckDBNull.ToStr(obclsAbsenceBookingsEAL.AbsenceCodeIDref);
            txtStartDate.Text = obclsAbsenceBookingsEAL.AbsenceStartDate.ToShortDateString();
            txtEndDate.Text = obclsAbsenceBookingsEAL.AbsenceEndDate.ToShortDateString(); ;
            ddlAbsentOn.SelectedValue = clsCheckDBNull.ToStr(obclsAbsenceBookingsEAL.BookingOption);
            if ((obclsAbsenceBookingsEAL.IsHalfDay ?? false) && obclsAbsenceBookingsEAL.IsHalfDay.HasValue)
            {
                ddlFullOrHalf.SelectedValue = ((int)clsEnum.BookingDayFullOrHalf.Half_Day).ToString();
            }

            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                txtBookingHours.Text = clsCommon.ConvertTime24ToDecimalEquivalent(obclsAbsenceBookingsEAL.BookingInTime);
            }
            else
            {
                txtBookingHours.Text = obclsAbsenceBookingsEAL.BookingInTime;
            }

            txtComment.Text = obclsAbsenceBookingsEAL.Note;
            FillResultSummary();
        }
        clsCommon.DisposeOf(dtb);
        clsCommon.DisposeOf(obclsAbsenceBookingsEAL);
        clsCommon.DisposeOf(obclsAbsenceBookingsDAL);
        SetView(3);
        ddlAbsenceCode.Enabled=false;
        txtStartDate.Enabled=false;
        txtEndDate.Enabled = false;
        ddlAbsentOn.Enabled=false;
        ddlFullOrHalf.Enabled=false;
        txtBookingHours.Enabled = false;
        ibEndDate.Enabled = false;
        ibStartDate.Enabled = false;
        txtComment.Enabled =true;
    }

    /// <summary>
    /// Looks the employee up by ID for the current user and forces the search to that employee,
    /// ticking the first row. Both dates are set to AbsenceDate, and the wizard ends on step 2.
    /// </summary>
    private void FillControlForAddMode()
    {
        clsEmployeeDAL objclsEmployeeDAL = new clsEmployeeDAL();
        DataTable dtb = objclsEmployeeDAL.SelectById(EmployeeId, SessionUtility.UserID);
        if (dtb != null && dtb.Rows.Count > 0)
        {
            rdoEmployeeCode.Checked = true;
            txtEmployeeCode.Text = clsCheckDBNull.ToStr(dtb.Rows[0]["EmployeeCode"]);
            SearchByEmployeeIdRef = EmployeeId;
            BindGrid();
            if (gvEmployeeList.Rows.Count > 0)
            {
                CheckBox chkEmployeeSelect = (CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect");
                chkEmployeeSelect.Checked = true;

            }
            txtStartDate.Text = AbsenceDate.ToShortDateString();
            txtEndDate.Text = AbsenceDate.ToShortDateString(); ;
        }
        clsCommon.DisposeOf(dtb);
        clsCommon.DisposeOf(objclsEmployeeDAL);
        SetView(2);
    }

    #endregion
}
