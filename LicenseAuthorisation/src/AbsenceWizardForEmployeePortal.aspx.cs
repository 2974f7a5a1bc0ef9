/*
 * Runs a four-step tabbed wizard for booking or unbooking an absence for one or more employees.
 * Each property that reads the query string decodes one key from the single "Data" value every
 * time it is read. On first load the page defaults both dates to today, then either restores an
 * existing booking (edit mode) or preselects one employee (add mode), and both of those open step
 * 2. Steps 3 to 4 validate the input and fetch a per-employee summary table, which is kept in
 * ViewState. The book and unbook handlers send that table, together with an entity built from the
 * controls, to the data layer. Booking therefore depends on the summary having been filled first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TimeWatchDAL;
using TimeWatchBusinessLayer;

using DateTime = System.DateTime;

public partial class AbsenceWizardForEmployeePortal : AdminBaseClass
{
    #region "Properties"

    /// <summary>
    /// Read from the "ID" key of the "Data" query value on every access. A value above zero makes
    /// Page_Load open in edit mode, and that takes precedence over EmployeeId.
    /// </summary>
    private decimal AbsenceBookingHeaderID
    {
        get
        {
            return TAClientCommon.clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
        }
    }

    /// <summary>
    /// Read from the "IsPopup" key. It picks the master page in PreInit, sets the flag passed to
    /// the client ViewBookedAbsence script, and decides whether the parent refresh script is
    /// registered after a book or unbook.
    /// </summary>
    private bool IsPopup
    {
        get
        {
            return TAClientCommon.clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup"));
        }
    }
    /// <summary>
    /// Read from the "EID" key. It is used only on first load when no header id is present, to open
    /// add mode for that employee.
    /// </summary>
    private decimal EmployeeId
    {
        get
        {
            return TAClientCommon.clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EID"));
        }
    }

    /// <summary>
    /// Parsed from the "ADT" key. In add mode it becomes both the start date and the end date.
    /// </summary>
    private DateTime AbsenceDate
    {
        get
        {
            return clsCommon.ToFormatedDate(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ADT"));
        }
    }

    /// <summary>
    /// Kept in ViewState so the summary rows survive from step 4 until the book or unbook postback.
    /// The first read creates the empty schema from CreateSelectedEmployee. Assigning null clears
    /// the entry, so the next read recreates an empty table instead of returning null.
    /// </summary>
    private DataTable SelectedEmployeeForLeaveRequest
    {
        get
        {
            if (this.ViewState["SelectedEmployeeForLeaveRequest"] == null)
            {
                this.ViewState["SelectedEmployeeForLeaveRequest"] = CreateSelectedEmployee();
            }
            return (DataTable)this.ViewState["SelectedEmployeeForLeaveRequest"];
        }
        set
        {
            this.ViewState["SelectedEmployeeForLeaveRequest"] = value;
        }
    }

    /// <summary>
    /// Stored in ViewState. When the entry is missing it is seeded with DateTime.MinValue, and the
    /// getter formats whatever is stored through ToTime24 with en-US. It is set when the absence
    /// code changes and when edit mode loads.
    /// </summary>
    public string BookingHours
    {
        get
        {
            if (this.ViewState["BookingHours"] == null)
                this.ViewState["BookingHours"] = DateTime.MinValue;
            return TAClientCommon.clsCheckDBNull.ToTime24(this.ViewState["BookingHours"], "en-US");
        }
        set
        {
            this.ViewState["BookingHours"] = value;
        }
    }
    /// <summary>
    /// When this is above zero, BindGrid lists only this employee; otherwise BindGrid passes -1.
    /// </summary>
    public decimal SearchByEmployeeIdRef
    {
        get { return TAClientCommon.clsCheckDBNull.ToDecimal(ViewState["SearchByEmployeeIdRef"]); }
        set { ViewState["SearchByEmployeeIdRef"] = value; }
    }

    #endregion

    #region Events

    #region "Page Events"

    /// <summary>
    /// The master page can only be changed in PreInit or earlier, so the popup layout has to be
    /// chosen here rather than in Page_Load.
    /// </summary>
    protected void Page_PreInit(object sender, EventArgs e)
    {
        if (this.IsPopup)
        {
            this.MasterPageFile = "~/Masterpage/PopupMasterForEmployeeInformation.master";
        }
    }

    /// <summary>
    /// The block inside the first-request check runs only on the first request. The onclick
    /// attachment and EnableDisable run on every request, so control states are recomputed on every
    /// postback before the control event handlers run.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.Title = "InfoTime :: Absence Booking / Unbooking";
            BindDropdownlist();
            // These dates are only defaults. Edit mode and add mode overwrite them below.
            txtStartDate.Text = DateTime.Now.ToShortDateString();
            txtEndDate.Text = DateTime.Now.ToShortDateString();

            // Step 1 is activated first; edit mode and add mode then switch to step 2 at their
            // end.
            SetView(1);
            if (this.AbsenceBookingHeaderID > 0)
            {
                FillControlForEditMode();
            }
            else if (this.EmployeeId > 0)
            {
                FillControlForAddMode();
            }

            // This is set as an HTML attribute rather than the ReadOnly property. The browser
            // blocks typing, but values set in the page still post back and are read by the
            // server.
            txtEndDate.Attributes.Add("readOnly", "true");
            txtStartDate.Attributes.Add("readOnly", "true");
        }

        string sIsPopup = "false";
        if (this.IsPopup)
        {
            sIsPopup = "true";
        }
        // The popup flag is embedded as a quoted 'true' or 'false' literal. The click proceeds
        // only if ViewBookedAbsence returns true.
        btnViewBookedAbsence.Attributes.Add("onclick", "javascript:return ViewBookedAbsence('" + sIsPopup + "');");
        EnableDisable();
    }

    #endregion
    #region "Control Events"

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        // Clearing the reference makes BindGrid pass -1, so a manual search is not limited to the
        // employee chosen in edit or add mode.
        SearchByEmployeeIdRef = 0;
        BindGrid();
    }

    protected void btnBooking_Click(object sender, EventArgs e)
    {
        // The days typed in the summary grid must be copied into the ViewState table before it is
        // sent to the data layer.
        UpdateSelectedEmployeeBookingDetails();

        DAL.clsAbsenceBookingsDAL objAbsenceBookingsDAL = new DAL.clsAbsenceBookingsDAL();
        EAL.clsAbsenceBookingsEAL objAbsenceBookingsEAL = new EAL.clsAbsenceBookingsEAL();
        SetAbsenceBookingsEALProperty(ref objAbsenceBookingsEAL);

        objAbsenceBookingsDAL.BookingForLeaveRequest(objAbsenceBookingsEAL, SelectedEmployeeForLeaveRequest);
        clsCommon.DisposeOf(objAbsenceBookingsEAL);
        clsCommon.DisposeOf(objAbsenceBookingsDAL);

        // The success message is set only if BookingForLeaveRequest returns without throwing.
        lblMessageStep1.Text = "Absence booked successfully.";
        SetView(1);
        if (this.IsPopup)
        {
            RefreshParentPage();
        }
    }

    /// <summary>
    /// Pairs summary grid row i with table row i. This relies on FillResultSummary having bound the
    /// grid straight from this same table, in the same row order. Each row's days are parsed with
    /// ToInt and its hours are reset to "00:00". For example, a grid row whose text box reads "2"
    /// gives CurrentBookingDays 2 and CurrentBookingHours "00:00".
    /// </summary>
    private void UpdateSelectedEmployeeBookingDetails()
    {
        for (int i = 0; i < gvEmployeeSummary.Rows.Count; i++)
        {
            TextBox txtCurrentBookingDays = (TextBox)gvEmployeeSummary.Rows[i].FindControl("txtCurrentBookingDays");
            SelectedEmployeeForLeaveRequest.Rows[i]["CurrentBookingDays"] = TAClientCommon.clsCheckDBNull.ToInt(txtCurrentBookingDays.Text);
            SelectedEmployeeForLeaveRequest.Rows[i]["CurrentBookingHours"] = "00:00";

            clsCommon.DisposeOf(txtCurrentBookingDays);
        }

    }

    /// <summary>
    /// Unlike booking, this sends the table exactly as FillResultSummary left it, without reading
    /// the days typed into the summary grid.
    /// </summary>
    protected void btnUnBooking_Click(object sender, EventArgs e)
    {
        DAL.clsAbsenceBookingsDAL objAbsenceBookingsDAL = new DAL.clsAbsenceBookingsDAL();
        EAL.clsAbsenceBookingsEAL objAbsenceBookingsEAL = new EAL.clsAbsenceBookingsEAL();
        SetAbsenceBookingsEALProperty(ref objAbsenceBookingsEAL);

        objAbsenceBookingsDAL.UnBooking(objAbsenceBookingsEAL, SelectedEmployeeForLeaveRequest);
        clsCommon.DisposeOf(objAbsenceBookingsEAL);
        clsCommon.DisposeOf(objAbsenceBookingsDAL);

        lblMessageStep1.Text = "Absence unbooked successfully.";
        SetView(1);
        if (this.IsPopup)
        {
            RefreshParentPage();
        }
    }
    protected void btnNext1_Click(object sender, EventArgs e)
    {
        SetView(2);
    }
    protected void btnPrevious2_Click(object sender, EventArgs e)
    {
        SetView(1);
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + btnViewBookedAbsence.ClientID + "');", true);
    }
    /// <summary>
    /// Moves on only if at least one employee is checked. The focus script is registered either
    /// way, and because every handler uses the same script key, at most one focus call is emitted
    /// per request.
    /// </summary>
    protected void btnNext2_Click(object sender, EventArgs e)
    {
        if (ValidateStep2())
        {
            SetView(3);
        }
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlAbsenceCode.ClientID + "');", true);
    }

    protected void btnPrevious3_Click(object sender, EventArgs e)
    {
        SetView(2);
    }
    /// <summary>
    /// The summary is rebuilt on every pass from step 3 to step 4, so changes made after going back
    /// are picked up.
    /// </summary>
    protected void btnNext3_Click(object sender, EventArgs e)
    {
        if (ValidateAllInput())
        {
            FillResultSummary();
            SetView(4);
        }
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + gvEmployeeSummary.ClientID + "');", true);
    }

    protected void btnPrevious4_Click(object sender, EventArgs e)
    {
        SetView(3);
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "SetFocusToEditControl", "SetControlFocus('" + ddlAbsenceCode.ClientID + "');", true);
    }

    /// <summary>
    /// EnableDisable forces ddlAbsentOn back to the value required by the session display unit, so
    /// a changed selection does not persist.
    /// </summary>
    protected void ddlAbsentOn_SelectedIndexChanged(object sender, EventArgs e)
    {
        EnableDisable();
    }

    /// <summary>
    /// Looks up the newly selected absence code and stores its booking hours. The selection in
    /// ddlAbsentOn is cleared first, and EnableDisable then sets it again.
    /// </summary>
    protected void ddlAbsenceCode_SelectedIndexChanged(object sender, EventArgs e)
    {
        ddlAbsentOn.SelectedIndex = -1;
        DAL.clsAbsenceCodeDAL objAbsenceCodeDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objAbsenceCodeEAL = new EAL.clsAbsenceCodeEAL(objAbsenceCodeDAL.SelectById(TAClientCommon.clsCheckDBNull.ToDecimal(ddlAbsenceCode.SelectedValue), true));

        BookingHours = TAClientCommon.clsCheckDBNull.ToTime24(objAbsenceCodeEAL.BookingHours, "en-US");

        clsCommon.DisposeOf(objAbsenceCodeEAL);
        clsCommon.DisposeOf(objAbsenceCodeDAL);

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
    /// Each data row's checkbox calls the client chkSelectDeselectInGrid, passing the client id of
    /// the header "chkEmployeeAll" checkbox.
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
    /// The days validator allows at most the inclusive number of days between the start and end
    /// dates. For example, a start on the 1st and an end on the 3rd gives diff.Days 2, so the
    /// maximum is 3. In hours-and-minutes mode, cells 2 to 4 have a ".00" suffix stripped and are
    /// passed as whole numbers to ConvertMinuteToHour; for example, "90.00" becomes 90.
    /// </summary>
    protected void gvEmployeeSummary_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            TextBox txtCurrentBookingHours = (TextBox)e.Row.FindControl("txtCurrentBookingHours");
            AjaxControlToolkit.MaskedEditExtender meeCurrentBookingHours = (AjaxControlToolkit.MaskedEditExtender)e.Row.FindControl("meeCurrentBookingHours");
            RangeValidator rvCurrentBookingDays = (RangeValidator)e.Row.FindControl("rvCurrentBookingDays");

            DateTime endDate = TAClientCommon.clsCheckDBNull.ToDateTime(this.txtEndDate.Text);
            TimeSpan diff = endDate.Subtract(TAClientCommon.clsCheckDBNull.ToDateTime(this.txtStartDate.Text));

            if (rvCurrentBookingDays != null)
            {
                int maxDays = diff.Days + 1;
                rvCurrentBookingDays.MaximumValue = maxDays.ToString();
                rvCurrentBookingDays.ErrorMessage = "you can enter maximum " + maxDays.ToString() + " booking days";
                rvCurrentBookingDays.ToolTip = "you can enter maximum " + maxDays.ToString() + " booking days";
            }

            if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)
            {
                try
                {
                    e.Row.Cells[2].Text = clsCommon.ConvertMinuteToHour(TAClientCommon.clsCheckDBNull.ToInt(e.Row.Cells[2].Text.Replace(".00", "")));
                    e.Row.Cells[3].Text = clsCommon.ConvertMinuteToHour(TAClientCommon.clsCheckDBNull.ToInt(e.Row.Cells[3].Text.Replace(".00", "")));
                    e.Row.Cells[4].Text = clsCommon.ConvertMinuteToHour(TAClientCommon.clsCheckDBNull.ToInt(e.Row.Cells[4].Text.Replace(".00", "")));
                }
                catch (Exception ex)
                {
                    clsCommon.UpdateLog("Show Hours Time in Employee Summary in Absent Wizard", ex.Message);
                    if (ex.InnerException != null)
                    {
                        clsCommon.UpdateLog("Show Hours Time in Employee Summary in Absent Wizard", ex.InnerException.Message);
                        clsCommon.UpdateLog("Show Hours Time in Employee Summary in Absent Wizard", ex.InnerException.StackTrace);
                    }
                }
            }

            clsCommon.DisposeOf(txtCurrentBookingHours);
            clsCommon.DisposeOf(meeCurrentBookingHours);
        }
    }

    #endregion

    #endregion

    #region methods

    /// <summary>
    /// Calls the client Refresh function after a 500 ms delay.
    /// </summary>
    private void RefreshParentPage()
    {
        ClientScript.RegisterStartupScript(this.GetType(), "SetView", "setTimeout('Refresh();', 500);", true);
    }
    /// <summary>
    /// The index is 1-based: SetView(1) activates Tabs[0]. Every tab is disabled first, so only the
    /// active tab is left enabled.
    /// </summary>
    private void SetView(int iActiveViewIndex)
    {
        tcAbsenceWizard.Tabs[0].Enabled = false;
        tcAbsenceWizard.Tabs[1].Enabled = false;
        tcAbsenceWizard.Tabs[2].Enabled = false;
        tcAbsenceWizard.Tabs[3].Enabled = false;
        tcAbsenceWizard.Tabs[iActiveViewIndex - 1].Enabled = true;

        tcAbsenceWizard.ActiveTabIndex = iActiveViewIndex - 1;
    }

    /// <summary>
    /// Returns true at the first checked row. The message is written only when no row is checked,
    /// and it is not cleared when validation succeeds.
    /// </summary>
    private Boolean ValidateStep2()
    {
        for (int i = 0; i < gvEmployeeList.Rows.Count; i++)
        {
            CheckBox chkEmployee = (CheckBox)gvEmployeeList.Rows[i].FindControl("chkEmployeeSelect");
            if (chkEmployee.Checked == true)
            {
                return true;

            }
        }
        lblMessageStep2.Text = "Please select atleast one employee.";
        return false;
    }
    /// <summary>
    /// Clears the step 3 message and returns true in every case.
    /// </summary>
    private Boolean ValidateStep3()
    {
        lblMessageStep3.Text = string.Empty;

        return true;
    }

    /// <summary>
    /// Checks run in this order: the start date against the lock date, then employee selection,
    /// then step 3. Only the start date is compared with the lock date. Messages from steps 2 and 3
    /// are copied into the step 4 label.
    /// </summary>
    private Boolean ValidateAllInput()
    {
        //--Validation for Date should be greater than equal to current lock date
        if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate((TAClientCommon.clsCheckDBNull.ToDateTime(txtStartDate.Text))))
        {
            this.lblMessageStep3.Text = "You can not add/remove booking for date before current lock date.";
            return false;
        }

        if (!ValidateStep2())
        {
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
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();

        if (SearchByEmployeeIdRef > 0)
        {
            objEmployeeEAL.EmployeeId = SearchByEmployeeIdRef;
        }
        else
        {
            objEmployeeEAL.EmployeeId = -1;
        }

        // The rows returned depend on the logged-in admin user id as well as the employee filter.
        DataTable dtblRecords = objEmployeeDAL.SelectCustomRecords(objEmployeeEAL, SessionUtility.AdminUserID);
        if (dtblRecords != null && dtblRecords.Rows.Count > 0)
        {
            this.gvEmployeeList.DataSource = dtblRecords;
            this.gvEmployeeList.DataBind();
        }
        else
        {
            // Binding null leaves the employee grid with no rows, so any earlier checkbox
            // selections are discarded.
            this.gvEmployeeList.DataSource = null;
            this.gvEmployeeList.DataBind();
        }
        clsCommon.DisposeOf(objEmployeeDAL);
        clsCommon.DisposeOf(objEmployeeEAL);
    }

    private void BindDropdownlist()
    {
        // Fills the absence codes for leave requests behind a "Select absence code" prompt that
        // has an empty value.
        clsCommon.FillAbsenceCodeDropdownForLeaveRequests(ddlAbsenceCode, "Select absence code", "", true, false);
    }

    /// <summary>
    /// Both branches end with ddlAbsentOn disabled and set from the session display unit: "2" for
    /// hours-and-minutes, "1" for daily. The user therefore never picks this value directly.
    /// </summary>
    private void EnableDisable()
    {
        ddlAbsentOn.Enabled = true;

        this.txtBookingHours.Enabled = true;

        //--For Hours & Minutes Wise Booking
        if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)
        {
            ddlAbsentOn.SelectedValue = "2";
            ddlAbsentOn.Enabled = false;
            ddlFullOrHalf.Visible = false;
            txtBookingHours.Visible = true;

            meeBookingHours.Enabled = true;
            cvBookingHours.Visible = true;

            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                // The required-field check treats the untouched decimal mask "__.__" as empty,
                // matching the "99.99" mask set below.
                rfvBookingHours.InitialValue = "__.__";
                meeBookingHours.MaskType = AjaxControlToolkit.MaskedEditType.None;
                meeBookingHours.Mask = "99.99";
                meeBookingHours.UserTimeFormat = AjaxControlToolkit.MaskedEditUserTimeFormat.None;
                meeBookingHours.AutoComplete = false;
                meeBookingHours.ClearMaskOnLostFocus = false;
            }
        }
        //--For Daily Booking
        else
        {
            ddlAbsentOn.SelectedValue = "1";
            ddlAbsentOn.Enabled = false;
            ddlFullOrHalf.Visible = true;
            txtBookingHours.Visible = false;
            meeBookingHours.Enabled = false;
            cvBookingHours.Visible = false;
        }
    }

    /// <summary>
    /// Returns the empty schema used until FillResultSummary supplies rows. It is returned as
    /// object and cast by the property getter.
    /// </summary>
    private object CreateSelectedEmployee()
    {
        return new DataTable()
        {
            Columns = { 
                    {"EmployeeId" , Type.GetType("System.Decimal")},
                    {"EmployeeCode" , Type.GetType("System.String")},
                    {"EmployeeName" , Type.GetType("System.String")},
                    {"HolidayEntitlement" , Type.GetType("System.Int32")},     

                    {"TotalAbsence" , Type.GetType("System.Int32")},
                    {"TotalRemaining" , Type.GetType("System.Int64")},

                    {"CurrentBookingDays" , Type.GetType("System.Int32")},
                    {"CurrentBookingHours" , Type.GetType("System.String")}
                    }
        };
    }

    /// <summary>
    /// Builds a comma-separated list of ids from the checked rows' data keys; for example, checked
    /// ids 5 and 12 give "5,12". It then asks the data layer for leave totals over the chosen dates
    /// and hours and stores the result as the ViewState table. Finally it binds the summary grid
    /// and fills the summary labels.
    /// </summary>
    private void FillResultSummary()
    {
        SelectedEmployeeForLeaveRequest.Rows.Clear();

        string EmployeeIdList = "";
        for (int i = 0; i < this.gvEmployeeList.Rows.Count; i++)
        {
            CheckBox chkEmployeeSelect = (CheckBox)this.gvEmployeeList.Rows[i].FindControl("chkEmployeeSelect");
            if (chkEmployeeSelect.Checked == true)
            {
                EmployeeIdList += TAClientCommon.clsCheckDBNull.ToStr(gvEmployeeList.DataKeys[i].Value) + ",";
            }
        }
        EmployeeIdList = EmployeeIdList.TrimEnd(',');

        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        DataTable dtbl = objEmployeeDAL.SelectLeaveTotalByEmployeeIdList(EmployeeIdList,
                                                                         TAClientCommon.clsCheckDBNull.ToDateTime(txtStartDate.Text),
                                                                         TAClientCommon.clsCheckDBNull.ToDateTime(txtEndDate.Text),
                                                                         clsCommon.ConvertToTime24(this.txtBookingHours.Text)
                                                                         );

        // The row order of this table is the order that UpdateSelectedEmployeeBookingDetails
        // relies on when it reads the grid back.
        this.SelectedEmployeeForLeaveRequest = dtbl;

        if (SelectedEmployeeForLeaveRequest != null && SelectedEmployeeForLeaveRequest.Rows.Count > 0)
        {
            this.gvEmployeeSummary.DataSource = SelectedEmployeeForLeaveRequest;
            this.gvEmployeeSummary.DataBind();
        }
        else
        {
            this.gvEmployeeSummary.DataSource = null;
            this.gvEmployeeSummary.DataBind();
        }

        lblStartDateSummary.Text = this.txtStartDate.Text;
        lblEndDateSummary.Text = this.txtEndDate.Text;
        lblAbsenceCodeSummary.Text = this.ddlAbsenceCode.SelectedItem.Text;
        // Value "1" means daily booking, which shows the full or half day choice. Otherwise the
        // booking hours are shown in the session's duration format.
        if (ddlAbsentOn.SelectedValue == "1")
        {
            lblAbsentFor.Text = this.ddlFullOrHalf.SelectedItem.Text;
        }
        else
            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                lblAbsentFor.Text = clsCommon.ConvertTime24ToDecimalEquivalent(clsCommon.ConvertToTime24(this.txtBookingHours.Text));
            }
            else
            {
                lblAbsentFor.Text = clsCommon.ConvertToTime24(this.txtBookingHours.Text);

            }

        lblNoOfEmployeeSelected.Text = string.Format("{0} Employee(s) selected.", this.SelectedEmployeeForLeaveRequest.Rows.Count.ToString());
    }

    /// <summary>
    /// Appends one row built from a list-grid row: the id comes from DataKeys, and the code and
    /// name come from cells 1 and 2.
    /// </summary>
    private void AddSelectedEmployee(int RowIndex)
    {
        DataRow dr = SelectedEmployeeForLeaveRequest.NewRow();
        dr["EmployeeId"] = gvEmployeeList.DataKeys[RowIndex].Value;
        dr["EmployeeCode"] = this.gvEmployeeList.Rows[RowIndex].Cells[1].Text;
        dr["EmployeeName"] = this.gvEmployeeList.Rows[RowIndex].Cells[2].Text;
        SelectedEmployeeForLeaveRequest.Rows.Add(dr);
    }

    /// <summary>
    /// Copies the wizard controls into the request entity. For daily booking ("1"), exactly one of
    /// IsFullDay or IsHalfDay is set, depending on whether the full-or-half value equals Full_Day.
    /// For any other option, only BookingInTime is set, from the hours text converted to 24-hour
    /// form.
    /// </summary>
    private void SetAbsenceBookingsEALProperty(ref EAL.clsAbsenceBookingsEAL objAbsenceBookingsEAL)
    {
        // Zero means a new request; a value above zero refers to the leave request being edited,
        // which the data layer reads as the request id.
        objAbsenceBookingsEAL.AbsenceBookingHeaderRequestID = AbsenceBookingHeaderID;

        objAbsenceBookingsEAL.AbsenceCodeIDref = TAClientCommon.clsCheckDBNull.ToDecimal(ddlAbsenceCode.SelectedValue);
        objAbsenceBookingsEAL.FromDate = clsCommon.ToFormatedDate(txtStartDate.Text);
        objAbsenceBookingsEAL.ToDate = clsCommon.ToFormatedDate(txtEndDate.Text);
        objAbsenceBookingsEAL.BookingOption = TAClientCommon.clsCheckDBNull.ToInt(ddlAbsentOn.SelectedValue);


        if (ddlAbsentOn.SelectedValue == "1")
        {
            if (ddlFullOrHalf.SelectedValue == ((int)clsEnum.BookingDayFullOrHalf.Full_Day).ToString())
            {
                objAbsenceBookingsEAL.IsFullDay = true;
            }
            else
            {
                objAbsenceBookingsEAL.IsHalfDay = true;
            }
        }
        else
        {
            objAbsenceBookingsEAL.BookingInTime = clsCommon.ConvertToTime24(txtBookingHours.Text);
        }

        objAbsenceBookingsEAL.Note = txtComment.Text;
        objAbsenceBookingsEAL.CreatedBy = SessionUtility.AdminUserID;
        objAbsenceBookingsEAL.CreatedDate = DateTime.Now;
    }

    private void FillControlForEditMode()
    {
        DAL.clsAbsenceBookingsDAL objAbsenceBookingsDAL = new DAL.clsAbsenceBookingsDAL();

        // The entity is built from the result before the row check, so it is constructed even when
        // nothing is found.
        DataTable dtbl = objAbsenceBookingsDAL.SelectByHeaderId_ForLeaveRequests(AbsenceBookingHeaderID);
        EAL.clsAbsenceBookingsEAL objAbsenceBookingsEAL = new EAL.clsAbsenceBookingsEAL(dtbl);

        if (dtbl != null && dtbl.Rows.Count > 0)
        {
            // Limits the employee grid to the booked employee and checks its row, so the summary
            // below selects exactly that employee.
            SearchByEmployeeIdRef = objAbsenceBookingsEAL.EmployeeIdref;
            BindGrid();

            if (gvEmployeeList.Rows.Count > 0)
            {
                ((CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect")).Checked = true;
            }

            BookingHours = objAbsenceBookingsEAL.BookingInTime;
            ddlAbsenceCode.SelectedValue = TAClientCommon.clsCheckDBNull.ToStr(objAbsenceBookingsEAL.AbsenceCodeIDref);
            txtStartDate.Text = objAbsenceBookingsEAL.AbsenceStartDate.ToShortDateString();
            txtEndDate.Text = objAbsenceBookingsEAL.AbsenceEndDate.ToShortDateString();

            ddlAbsentOn.SelectedValue = TAClientCommon.clsCheckDBNull.ToStr(objAbsenceBookingsEAL.BookingOption);

            // Half day is selected only when IsHalfDay holds true. Otherwise the dropdown keeps
            // its default item.
            if (objAbsenceBookingsEAL.IsHalfDay != null && objAbsenceBookingsEAL.IsHalfDay == true)
            {
                ddlFullOrHalf.SelectedValue = ((int)clsEnum.BookingDayFullOrHalf.Half_Day).ToString();
            }

            if (SessionUtility.DurationDisplayUnit == (int)clsEnum.DurationDisplayUnits.Decimal_Equivalent)
            {
                txtBookingHours.Text = clsCommon.ConvertTime24ToDecimalEquivalent(objAbsenceBookingsEAL.BookingInTime);
            }
            else
            {
                txtBookingHours.Text = objAbsenceBookingsEAL.BookingInTime;
            }

            txtComment.Text = objAbsenceBookingsEAL.Note;

            // Builds the summary now, using the ddlAbsentOn value restored from the booking.
            // Page_Load calls EnableDisable after this method, which can then reset ddlAbsentOn
            // from the session setting.
            FillResultSummary();
        }

        clsCommon.DisposeOf(dtbl);
        clsCommon.DisposeOf(objAbsenceBookingsEAL);
        clsCommon.DisposeOf(objAbsenceBookingsDAL);
        // Step 2 is shown even when no booking was found.
        SetView(2);
    }

    private void FillControlForAddMode()
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();

        // The employee must be returned for the current admin user before the grid is restricted
        // and the dates are set; otherwise the page shows step 2 with today's dates.
        DataTable dtbl = objEmployeeDAL.SelectById(EmployeeId, SessionUtility.AdminUserID);

        if (dtbl != null && dtbl.Rows.Count > 0)
        {
            SearchByEmployeeIdRef = EmployeeId;
            BindGrid();

            if (gvEmployeeList.Rows.Count > 0)
            {
                ((CheckBox)gvEmployeeList.Rows[0].FindControl("chkEmployeeSelect")).Checked = true;
            }

            txtStartDate.Text = AbsenceDate.ToShortDateString();
            txtEndDate.Text = AbsenceDate.ToShortDateString();
        }

        clsCommon.DisposeOf(dtbl);
        clsCommon.DisposeOf(objEmployeeDAL);
        SetView(2);
    }

    #endregion
}
