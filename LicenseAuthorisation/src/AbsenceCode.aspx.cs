/*
 * Edits an existing absence code or creates a new one, chosen by the "ID" value in the encoded
 * "Data" query string. On first load the page checks access rights, fills the three dropdowns with
 * defaults, applies the hours display setting, and then either loads the stored record (ID > 0) or
 * blanks the form. Saving builds an entity from the controls and calls Update or Insert by the
 * same ID test. Only on success does it redirect back to ManageAbsenceCode.aspx, carrying the
 * current query parameters. Save and Cancel both return to the list with those parameters.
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

public partial class Admin_AbsenceCode : AdminBaseClass
{
    #region "Properties"
    /// <summary>
    /// Every read decodes the query string again. The result decides between edit and insert in
    /// access checks, loading and saving alike.
    /// </summary>
    private decimal AbsenceCodeID
    {
        get
        {
            return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
        }

    }
    #endregion

    #region"Page Events"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Cleared on every request, so a duplicate-code message only shows on the postback that
        // set it.
        lblErrorMsg.Text = "";
        Title = "Absence Code";
        // Runs before the controls are filled, so a user without the right for edit (ID > 0) or
        // insert (ID <= 0) is redirected first.
        SetPageAccessRights();

        if (!IsPostBack)
        {
            BindDefaultDropdownList();
            SetUIBySystemSettings();
            if (AbsenceCodeID > 0)
            {
                FillControls();
            }
            else
            {
                ClearControls();
            }

            txtAbsenceCode.Focus();
        }

        // Registered outside the IsPostBack block, so the booking-option script runs after every
        // postback as well, delayed by 100 ms through setTimeout.
        Page.ClientScript.RegisterStartupScript(GetType(), "OnddlAbsenceBookOptionChange", "setTimeout('OnddlAbsenceBookOptionChange();', 100);", true);
    }

    private void SetUIBySystemSettings()
    {
        // In hours-and-minutes mode the booking option is forced to
        // Calculate_Hours_From_Daily_Settings and locked. For an existing record, FillControls
        // runs afterwards and sets the selected value from the stored row, while Enabled = false
        // stays.
        if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes)
        {
            ddlAbsenceBookOption.SelectedValue = clsCheckDBNull.ToStr((int)clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings);
            ddlAbsenceBookOption.Enabled = false;
        }
        clsCommon.SetHourMasking(meeBookingHours);

    }
    #endregion

    #region "Events"
    //Save File
    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Server-side guard for the button. A user with neither right gets a silent return with no
        // message; either right alone is enough to reach SaveRecord.
        if (!((IMasterPage)Master).HasEditRights && !((IMasterPage)Master).HasInsertRights)
        {
            return;
        }

        SaveRecord();
    }
    //Cancel Data
    protected void btnCancel_Click(object sender, EventArgs e)
    {
        // Goes back to the list page with the current query parameters encoded again, discarding
        // unsaved input.
        Response.Redirect("ManageAbsenceCode.aspx?Data=" + clsQueryString.QueryStringEncode(clsQueryString.GetQuearyStringFromQuearyString()));
    }
    #endregion

    #region"Private Method"
    private void BindDefaultDropdownList()
    {
        clsCommon.FillTimeCategoryDropdown(ddlTimeCategory, "Select Category", "", true);
        clsCommon.FillAbsenceBookOptionDropdown(ddlAbsenceBookOption, "", "", false);
        clsCommon.FillReduce_E_H_S_DayUnitDropdown(ddlReduce_E_H_S_DayUnit, "Select Reduction Option", "", false);
        // Default selections for a new record. SetUIBySystemSettings and then FillControls or
        // ClearControls run after this and may replace them.
        ddlAbsenceBookOption.SelectedValue = clsCheckDBNull.ToStr((int)clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings);
        ddlReduce_E_H_S_DayUnit.SelectedValue = clsCheckDBNull.ToStr((int)clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Holidays);
    }
    /// <summary>
    ///Clear Data in Control
    /// </summary>
    private void ClearControls()
    {
        // Runs after BindDefaultDropdownList and SetUIBySystemSettings, so the values assigned
        // here replace the selections those methods made.
        ddlTimeCategory.SelectedValue = string.Empty;
        ddlAbsenceBookOption.SelectedValue = "";
        ddlReduce_E_H_S_DayUnit.SelectedValue = "";
        txtAbsenceCode.Text = string.Empty;
        txtDescription.Text = string.Empty;
        cpDisplayColourPicker.SelectedColor = string.Empty;
        txtDisplauColourPicker.Text = string.Empty;
        clsCommon.SetHourMasking(meeBookingHours);
        // "00:00" is passed through the system display format so the empty duration matches what
        // the mask in meeBookingHours expects.
        txtBookingHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings("00:00");
        chkAllowLeaveType.Checked = false;
    }
    /// <summary>
    /// Reads the form into a new entity and sends it to Update when the query string ID is
    /// positive, otherwise to Insert. The DAL result then decides between showing an error and
    /// redirecting.
    /// </summary>
    private void SaveRecord()
    {
        DAL.clsAbsenceCodeDAL objAbsencePolicyDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objAbsencePolicyEAL = new EAL.clsAbsenceCodeEAL();

        objAbsencePolicyEAL.AbsenceCode = txtAbsenceCode.Text.Trim();
        objAbsencePolicyEAL.Description = txtDescription.Text.Trim();
        objAbsencePolicyEAL.TimeCategoryIDref = clsCheckDBNull.ToDecimal(ddlTimeCategory.SelectedValue);
        objAbsencePolicyEAL.AbsenceBookingOption = clsCheckDBNull.ToInt16(ddlAbsenceBookOption.SelectedValue);
        objAbsencePolicyEAL.Reduce_E_H_S_DayUnit = clsCheckDBNull.ToInt16(ddlReduce_E_H_S_DayUnit.SelectedValue);
        // Any '#' the user typed is removed and exactly one is put in front. Both "#ff0000" and
        // "ff0000" become "#ff0000", and an empty box gives "#".
        objAbsencePolicyEAL.DisplayColor = "#" + txtDisplauColourPicker.Text.Replace("#", "").Trim();
        objAbsencePolicyEAL.IsAllowleaveType = chkAllowLeaveType.Checked;
        // Booking hours are only copied when the option is Use_Hours_For_booking. For other
        // options the entity keeps its own default.
        if (objAbsencePolicyEAL.AbsenceBookingOption == (int)clsEnum.AbsenceBookingOption.Use_Hours_For_booking)
        {
            objAbsencePolicyEAL.BookingHours = clsCommon.ConvertToTime24(txtBookingHours.Text.Trim());
        }

        decimal R = 0;
        if (AbsenceCodeID > 0)
        {
            objAbsencePolicyEAL.AbsenceCodeId = AbsenceCodeID;
            objAbsencePolicyEAL.ModifiedBy = SessionUtility.UserID;
            objAbsencePolicyEAL.ModifiedDate = System.DateTime.Now;
            R = objAbsencePolicyDAL.Update(objAbsencePolicyEAL);
        }
        else
        {
            objAbsencePolicyEAL.CreatedBy = SessionUtility.UserID;
            objAbsencePolicyEAL.CreatedDate = System.DateTime.Now;
            R = objAbsencePolicyDAL.Insert(objAbsencePolicyEAL);
        }
        // Any result of zero or less from Update or Insert is reported as a duplicate absence
        // code, and the page stays open with the user's input.
        if (R <= 0)
        {
            lblErrorMsg.Text = "Record with absence code already exist.";
            return;
        }

        Response.Redirect("ManageAbsenceCode.aspx?Data=" + clsQueryString.QueryStringEncode(clsQueryString.GetQuearyStringFromQuearyString()));
    }
    /// <summary>
    ///Bind Controls With Data
    /// </summary>
    private void FillControls()
    {
        DAL.clsAbsenceCodeDAL objPolicyDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objPolicyEAL = new EAL.clsAbsenceCodeEAL();

        objPolicyEAL.AbsenceCodeId = AbsenceCodeID;
        // When no row comes back, the blank entity created above is still used to fill the
        // controls.
        DataTable Dt = objPolicyDAL.SelectCustomRecords(objPolicyEAL, true);
        if (Dt.Rows.Count > 0)
        {
            objPolicyEAL = new EAL.clsAbsenceCodeEAL(Dt);
        }

        txtAbsenceCode.Text = objPolicyEAL.AbsenceCode;
        txtDescription.Text = objPolicyEAL.Description;
        ddlTimeCategory.SelectedValue = clsCheckDBNull.ToStr(objPolicyEAL.TimeCategoryIDref);
        ddlAbsenceBookOption.SelectedValue = clsCheckDBNull.ToStr(objPolicyEAL.AbsenceBookingOption);
        ddlReduce_E_H_S_DayUnit.SelectedValue = clsCheckDBNull.ToStr(objPolicyEAL.Reduce_E_H_S_DayUnit);
        // The picker and the text box take the colour without '#'. SaveRecord adds it back, so a
        // round trip keeps the same value.
        cpDisplayColourPicker.SelectedColor = objPolicyEAL.DisplayColor.Replace("#", "").Trim();
        txtDisplauColourPicker.Text = objPolicyEAL.DisplayColor.Replace("#", "").Trim();
        txtBookingHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(objPolicyEAL.BookingHours);
        chkAllowLeaveType.Checked = System.Convert.ToBoolean(objPolicyEAL.IsAllowleaveType);

        // A fixed record locks most fields, but the colour controls stay editable. The
        // allow-leave-type box is unchecked rather than disabled, so a save sends false for it.
        if (objPolicyEAL.IsFixed)
        {
            txtAbsenceCode.Enabled = false;
            ddlTimeCategory.Enabled = false;
            ddlAbsenceBookOption.Enabled = false;
            ddlReduce_E_H_S_DayUnit.Enabled = false;
            txtBookingHours.Enabled = false;
            txtDescription.Enabled = false;
            chkAllowLeaveType.Checked = false;
        }

    }
    /// <summary>
    /// Set Page Access Rights
    /// </summary>
    private void SetPageAccessRights()
    {
        // An existing record needs the edit right. The return stops the insert check below from
        // issuing a second redirect.
        if (AbsenceCodeID > 0 && !((IMasterPage)Master).HasEditRights)
        {
            clsCommon.RedirectToErrorPage(Title);
            return;
        }
        // Covers ID = 0 and negative IDs, which are saved as new records.
        if (!((IMasterPage)Master).HasInsertRights && AbsenceCodeID <= 0)
        {
            clsCommon.RedirectToErrorPage(Title);
        }
    }
    #endregion
}
