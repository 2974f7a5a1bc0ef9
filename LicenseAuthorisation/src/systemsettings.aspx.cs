/*
 * Drives an admin page that edits application-wide settings in three groups, plus a paged grid of
 * clocking device configurations. General and warning settings are loaded from the system settings
 * table on first load, saved through the settings data class, and then pushed into session values.
 * Site, support, email, proxy and SMTP parameters are read from and written to application
 * configuration. The device grid keeps its sort column, sort direction and mode ("", "add" or
 * "edit") in ViewState so they survive postbacks, and every grid event handler ends by calling
 * BindDeviceConfigGrid to rebuild the rows from the database. Access rights from the master page
 * decide which buttons, grid actions and records appear.
 */
using System;
using System.Configuration;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.Net;
using System.Net.Mail;
using DAL;
using EAL;
using TAClientCommon;
using System.Configuration;
using System.Net.Configuration;
using System.Web.Configuration;
using System.Web.SessionState;


public partial class Admin_systemsettings : AdminBaseClass, IRequiresSessionState
{
    /// <summary>
    /// Sort column for the device grid, kept in ViewState so that paging, editing and rebinding
    /// reuse the column chosen by the last header click.
    /// </summary>
    public string gvDeviceConfigSortExpression
    {
        get
        {
            // An empty or missing ViewState entry falls back to ClockingDeviceName, so the getter
            // never returns an empty string.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvDeviceConfigSortExpression"])))
                return clsCheckDBNull.ToStr(ViewState["gvDeviceConfigSortExpression"]);
            else
                return "ClockingDeviceName";

        }
        set { ViewState["gvDeviceConfigSortExpression"] = value; }
    }

    /// <summary>
    /// Sort direction for the device grid, stored in ViewState as the enum value itself; the grid's
    /// Sorting handler flips it between Asc and Desc.
    /// </summary>
    public clsEnum.SortDirectionType gvDeviceCongifSortDirection
    {
        get
        {
            // The string test only checks that an entry exists; the stored object is then unboxed
            // directly back to the enum, and Asc is used when nothing has been stored yet.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvDeviceCongifSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvDeviceCongifSortDirection"];
            else
                return clsEnum.SortDirectionType.Asc;

        }
        set { ViewState["gvDeviceCongifSortDirection"] = value; }
    }
    /// <summary>
    /// Grid mode shared by all grid handlers: "add" inserts a blank editable row, "edit" marks an
    /// existing row as being edited, and an empty string means plain display. The value is null
    /// until first set, which Page_Load does on the first request.
    /// </summary>
    public string PageMode
    {
        get { return (string)ViewState["strMode"]; }
        set { ViewState["strMode"] = value; }
    }
    /// <summary>
    /// Key of the single system settings row, loaded by BindSystemSettings and replaced by the
    /// value the insert/update calls return, so the next save updates the same row.
    /// </summary>
    public decimal SystemsettingID
    {
        get { return clsCheckDBNull.ToDecimal(ViewState["SystemsettingID"]); }
        set { ViewState["SystemsettingID"] = value; }
    }
    /// <summary>
    /// Runs on every request: it applies rights and clears the message labels. It binds the
    /// dropdowns, settings and grid only on the first request and leaves later postbacks to the
    /// event handlers.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before anything else so the Save buttons are swapped for their disabled versions
        // before any handler fires.
        SetPageAccessRights();
        
            // resetting the success message label
            lblSuccessMessageTpWeb.Text = "";
            lblErrorMessageTpWeb.Text = "";
            lblDeviceErrorMessage.Text = "";
            lblErrorGeneral.Text = "";
            lblErrorWarning.Text = "";
            lblSuccessGeneral.Text = "";
            lblSuccessWarning.Text = "";
            // Runs on every request, so the validators follow the current checkbox states and the
            // warning controls follow the EnableSystemSettings setting. On the first request this
            // happens before BindSystemSettings, so the export path may be cleared here and then
            // filled again from the database below.
            EnableDisableControls(ApplicationConfiguration.EnableSystemSettings);
        
        if (!IsPostBack)
        {
            PageMode = string.Empty;
            BindDurationDisplayUnit();
            BindHolidaySickDay();
            BindSystemSettings();
            // The absence code dropdowns are filled after BindSystemSettings has already tried to
            // select the stored codes in them.
            clsCommon.FillFixedAbsenceCodeDropdown(ddlBreakExceededCode, "Select Break Exceeded Code", "", true);
            clsCommon.FillFixedAbsenceCodeDropdown(ddlEarlyOutCode, "Select Early out Code", "", true);
            clsCommon.FillFixedAbsenceCodeDropdown(ddlForgottenCode, "Select Forgotten Code", "", true);
            clsCommon.FillFixedAbsenceCodeDropdown(ddlWarningAbsentCode, "Select Absent Code", "", true);
            clsCommon.FillFixedAbsenceCodeDropdown(ddlWarningLateCode, "Select Late Code", "", true);
            clsCommon.FillClockingDeviceDropdown(ddlClockingDevice, "All Clocking Device", "", true);
            chkIsActive.Checked = true;
            // The grid is bound with PageMode set to empty, and CancelGridEditRows then clears any
            // edit index again.
            BindDeviceConfigGrid();
            CancelGridEditRows();
            drpCulture.DataBind();
            // Called last, so its session-based value for chkEnableEmployeeExport replaces the one
            // BindSystemSettings read from the database a few lines above.
            SetWebConfigParameterControls();
        }
        // Focus goes to the holiday/sick day unit while it can still be chosen; once
        // BindSystemSettings has locked that dropdown, focus goes to the duration unit instead.
        if (drpHSDayDisplay.Enabled)
            drpHSDayDisplay.Focus();
        else
            drpDisplayDurationUnit.Focus();
    }

    /// <summary>
    /// Syncs validators and warning controls with the checkboxes and the passed flag. It also
    /// registers client scripts, delayed by 100 ms, that rerun the page's own client-side show/hide
    /// functions for the email, proxy credential and export path sections.
    /// </summary>
    private void EnableDisableControls(bool isEnableSystemSettings)
    {
        // Each script key is registered only once per page type, so calling this method again
        // later in the same request does not add duplicate startup scripts.
        Page.ClientScript.RegisterStartupScript(GetType(), "chkUseEmailSettingFromWebConfig_ClientChange", "setTimeout('chkUseEmailSettingFromWebConfig_ClientChange();', 100);", true);
        Page.ClientScript.RegisterStartupScript(GetType(), "chkProxyNetworkCredentialEnable_ClientChange", "setTimeout('chkProxyNetworkCredentialEnable_ClientChange();', 100);", true);
        Page.ClientScript.RegisterStartupScript(GetType(), "Enable_txtEmployeeExportFilePath", "setTimeout('Enable_txtEmployeeExportFilePath();', 100);", true);

        // The sender address fields are required only while the email override checkbox is
        // checked; otherwise they can be left blank.
        rfvEmailFrom.Enabled = chkUseEmailSettingFromWebConfig.Checked;
        rfvEmailFromName.Enabled = chkUseEmailSettingFromWebConfig.Checked;

        // Proxy server and port are required only while the proxy checkbox is checked, and the
        // proxy credentials only while the credential checkbox is checked.
        rfvProxyServer.Enabled = chkProxySettingEnable.Checked;
        rfvProxyPort.Enabled = chkProxySettingEnable.Checked;
        rfvProxyUserName.Enabled = chkProxyNetworkCredentialEnable.Checked;
        rfvProxyPassword.Enabled = chkProxyNetworkCredentialEnable.Checked;

        // When employee export is off, the path validator is disabled and the path is blanked, so
        // an unchecked export never keeps a stale path that the general save would store.
        rfvEmployeeExportFilePath.Enabled = chkEnableEmployeeExport.Checked;
        if (!rfvEmployeeExportFilePath.Enabled)
            txtEmployeeExportFilePath.Text = string.Empty;


        // The warning code dropdowns and their Save button are enabled only while the passed flag
        // is true; the save handlers pass false after a successful save.
        ddlBreakExceededCode.Enabled = isEnableSystemSettings;
        ddlEarlyOutCode.Enabled = isEnableSystemSettings;
        ddlForgottenCode.Enabled = isEnableSystemSettings;
        ddlWarningAbsentCode.Enabled = isEnableSystemSettings;
        ddlWarningLateCode.Enabled = isEnableSystemSettings;
        btnSaveWarnings.Enabled = isEnableSystemSettings;
    }

    /// <summary>
    /// Shows the real Save buttons to users with insert rights and otherwise shows disabled
    /// look-alikes with explanatory tooltips. Without insert rights it also disables Add New for
    /// the device grid.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (((IMasterPage)Page.Master).HasInsertRights)
        {
            btnSaveGeneral.Visible = true;
            btnSaveWarnings.Visible = true;
            btnSaveWenConfigSettings.Visible = true;
            btnDisabledGeneral.Visible = false;
            btnDisableWarnings.Visible = false;
            btnDisableSaveWenConfigSettings.Visible = false;
        }
        else
        {
            btnSaveGeneral.Visible = false;
            btnSaveWarnings.Visible = false;
            btnSaveWenConfigSettings.Visible = false;
            btnDisabledGeneral.Visible = true;
            btnDisableWarnings.Visible = true;
            btnDisableSaveWenConfigSettings.Visible = true;
            btnAddNew.Enabled = false;
            btnDisabledGeneral.ToolTip = "You do not have sufficient rights to insert system settings.";
            btnDisableWarnings.ToolTip = "You do not have sufficient rights to insert system settings.";
            btnDisableSaveWenConfigSettings.ToolTip = "You do not have sufficient rights to insert/update system settings.";
        }
    }

    /// <summary>
    /// Copies the first row of the system settings table into the page controls and remembers its
    /// key. An empty or null table leaves every control at its default.
    /// </summary>
    private void BindSystemSettings()
    {
        clsSystemSettingsDAL objSystemSettingsDAL = new clsSystemSettingsDAL();
        DataTable dt = objSystemSettingsDAL.Select();

        if (dt != null && dt.Rows.Count > 0)
        {
            SystemsettingID = clsCheckDBNull.ToDecimal(dt.Rows[0]["SystemsettingID"]);

            // A dropdown selection is set only when the stored value is non-empty, so blank
            // columns leave the placeholder item selected.
            if (clsCheckDBNull.ToStr(dt.Rows[0]["DurationDisplayUnit"]) != string.Empty)
                drpDisplayDurationUnit.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["DurationDisplayUnit"]);

            // Once a holiday/sick day unit is stored, it is mirrored into the hidden field and the
            // dropdown is disabled, so the unit can be chosen only once; btnSaveGeneral_Click
            // reads the hidden field first.
            if (clsCheckDBNull.ToStr(dt.Rows[0]["H_S_Day_DisplayUnit"]) != string.Empty)
            {
                drpHSDayDisplay.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["H_S_Day_DisplayUnit"]);
                hdnHSDayDisplay.Value = clsCheckDBNull.ToStr(dt.Rows[0]["H_S_Day_DisplayUnit"]);
                drpHSDayDisplay.Enabled = false;
            }

            if (clsCheckDBNull.ToStr(dt.Rows[0]["WarningAbsentCode"]) != string.Empty)
                ddlWarningAbsentCode.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["WarningAbsentCode"]);

            if (clsCheckDBNull.ToStr(dt.Rows[0]["WarningLateCode"]) != string.Empty)
                ddlWarningLateCode.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["WarningLateCode"]);

            if (clsCheckDBNull.ToStr(dt.Rows[0]["WarningForgottenCode"]) != string.Empty)
                ddlForgottenCode.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["WarningForgottenCode"]);

            if (clsCheckDBNull.ToStr(dt.Rows[0]["WarningEarlyOutCode"]) != string.Empty)
                ddlEarlyOutCode.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["WarningEarlyOutCode"]);

            if (clsCheckDBNull.ToStr(dt.Rows[0]["WarningBreakExceededCode"]) != string.Empty)
                ddlBreakExceededCode.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["WarningBreakExceededCode"]);

            if (clsCheckDBNull.ToStr(dt.Rows[0]["DateCulture"]) != string.Empty)
                drpCulture.SelectedValue = clsCheckDBNull.ToStr(dt.Rows[0]["DateCulture"]);

            // Text boxes and checkboxes are assigned unconditionally, so a missing value becomes
            // whatever the null-safe converters return.
            txtTimeFormat.Text = clsCheckDBNull.ToStr(dt.Rows[0]["TimeFormat"]);
            chkEnableCurrentDateLock.Checked = clsCheckDBNull.ToBool(dt.Rows[0]["IsCurrentLockDateEnable"]);
            chkEnableLeaveRequests.Checked = clsCheckDBNull.ToBool(dt.Rows[0]["IsEnableLeaveRequests"]);
            chkEnableWhoseInScreen.Checked = clsCheckDBNull.ToBool(dt.Rows[0]["IsEnableWhoseInScreenForManualClocking"]);
            chkEnableMobileClocking.Checked = clsCheckDBNull.ToBool(dt.Rows[0]["IsEnableWhoseInScreenForMobileClocking"]);
            chkEnableSplitScheduleShifts.Checked = clsCheckDBNull.ToBool(dt.Rows[0]["IsEnableSplitScheduleShifts"]);
            chkEnableEmployeeExport.Checked = clsCheckDBNull.ToBool(dt.Rows[0]["IsEnableEmployeeExport"]);
            txtEmployeeExportFilePath.Text = clsCheckDBNull.ToStr(dt.Rows[0]["EmployeeExportFilePath"]);
            ddlRecords.Text = clsCheckDBNull.ToStr(dt.Rows[0]["PageSize"]);

            clsCommon.DisposeOf(objSystemSettingsDAL);
        }
    }

    /// <summary>
    /// Each item is inserted at index 0, so the final order is the reverse of insertion: the "-1"
    /// placeholder, then Hours_and_Minutes, then Decimal_Equivalent.
    /// </summary>
    private void BindDurationDisplayUnit()
    {
        // The item value is the enum member's hash code, which for an int-based enum is its
        // numeric value; that number is what gets saved and later matched against the stored
        // DurationDisplayUnit.
        drpDisplayDurationUnit.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.DurationDisplayUnits.Decimal_Equivalent.ToString()), clsEnum.DurationDisplayUnits.Decimal_Equivalent.GetHashCode().ToString()));
        // Items[0] is the item inserted just above, so each title attribute attaches to the option
        // added on the line before it.
        drpDisplayDurationUnit.Items[0].Attributes.Add("title", "e.q. 07:30");

        drpDisplayDurationUnit.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.DurationDisplayUnits.Hours_and_Minutes.ToString()), clsEnum.DurationDisplayUnits.Hours_and_Minutes.GetHashCode().ToString()));
        drpDisplayDurationUnit.Items[0].Attributes.Add("title", "e.q. 7.5 for 07:30");

        // The "-1" placeholder ends up first and stays selected unless BindSystemSettings finds a
        // stored unit.
        drpDisplayDurationUnit.Items.Insert(0, new ListItem("Select display duration", "-1"));
    }

    /// <summary>
    /// Fills the holiday/sick day unit dropdown with the same insert-at-zero pattern: the "-1"
    /// placeholder, then Days, then Hours_and_Minutes.
    /// </summary>
    private void BindHolidaySickDay()
    {
        drpHSDayDisplay.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes.ToString()), clsEnum.Holiday_Sick_Day_DisplayUnit.Hours_and_Minutes.GetHashCode().ToString()));
        drpHSDayDisplay.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.Holiday_Sick_Day_DisplayUnit.Days.ToString()), clsEnum.Holiday_Sick_Day_DisplayUnit.Days.GetHashCode().ToString()));
        drpHSDayDisplay.Items.Insert(0, new ListItem("Select display days", "-1"));
    }

    /// <summary>
    /// Saves the general settings group, but only for users with insert rights. It builds the
    /// entity from the controls, stores it, and then copies the same values into the session so the
    /// rest of the application uses them at once.
    /// </summary>
    protected void btnSaveGeneral_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Page.Master).HasInsertRights)
        {
            clsSystemSettingsDAL objSystemSettingsDAL = new clsSystemSettingsDAL();
            clsSystemSettingsEAL objSystemSettingsEAL = new clsSystemSettingsEAL();
            objSystemSettingsEAL.SystemsettingID = clsCheckDBNull.ToDecimal(SystemsettingID);

            // A positive value in the hidden field means a unit was already saved, and that value
            // wins over the dropdown. For example, with a stored "2" the dropdown is forced back
            // to "2", whatever was posted.
            if (clsCheckDBNull.ToDecimal(hdnHSDayDisplay.Value) > 0)
            {
                objSystemSettingsEAL.H_S_Day_DisplayUnit = clsCheckDBNull.ToInt16(hdnHSDayDisplay.Value);
                drpHSDayDisplay.SelectedValue = hdnHSDayDisplay.Value;
                drpHSDayDisplay.Enabled = false;
            }
            else
            {
                // With no saved unit, the dropdown choice is used and copied into the hidden
                // field. If the "-1" placeholder is still selected, -1 is stored and the hidden
                // field stays at or below zero, so the next save reads the dropdown again.
                objSystemSettingsEAL.H_S_Day_DisplayUnit = clsCheckDBNull.ToInt16(drpHSDayDisplay.SelectedValue);
                hdnHSDayDisplay.Value = drpHSDayDisplay.SelectedValue;
                drpHSDayDisplay.Enabled = false;
            }

            // A placeholder left selected is stored as -1 for the duration unit as well; there is
            // no range check before saving.
            objSystemSettingsEAL.DurationDisplayUnit = clsCheckDBNull.ToInt16(drpDisplayDurationUnit.SelectedValue);
            objSystemSettingsEAL.DateCulture = clsCheckDBNull.ToStr(drpCulture.SelectedValue);
            objSystemSettingsEAL.TimeFormat = clsCheckDBNull.ToStr(txtTimeFormat.Text);
            objSystemSettingsEAL.CreatedBy = SessionUtility.UserID;
            objSystemSettingsEAL.CreatedDate = DateTime.Now;
            objSystemSettingsEAL.IsCurrentLockDateEnable = clsCheckDBNull.ToBool(chkEnableCurrentDateLock.Checked);
            objSystemSettingsEAL.IsEnableLeaveRequests = clsCheckDBNull.ToBool(chkEnableLeaveRequests.Checked);
            objSystemSettingsEAL.IsEnableWhoseInScreenForManualClocking = clsCheckDBNull.ToBool(chkEnableWhoseInScreen.Checked);
            objSystemSettingsEAL.IsEnableWhoseInScreenForMobileClocking = clsCheckDBNull.ToBool(chkEnableMobileClocking.Checked);
            objSystemSettingsEAL.IsEnableSplitScheduleShifts = clsCheckDBNull.ToBool(chkEnableSplitScheduleShifts.Checked);
            objSystemSettingsEAL.IsEnableEmployeeExport = clsCheckDBNull.ToBool(chkEnableEmployeeExport.Checked);
            objSystemSettingsEAL.EmployeeExportFilePath = clsCheckDBNull.ToStr(txtEmployeeExportFilePath.Text);
            objSystemSettingsEAL.PageSize = clsCheckDBNull.ToInt(ddlRecords.Text);
            // The returned key replaces SystemsettingID, so a first save that inserts a row makes
            // later saves update that row.
            SystemsettingID = objSystemSettingsDAL.InsertUpdateGeneral(objSystemSettingsEAL);
            lblSuccessGeneral.Text = "General settings updated successfully.";
            // The culture is applied to the session right after saving, with no reload of the
            // stored row.
            SessionUtility.DefaultUICulture = clsCheckDBNull.ToStr(drpCulture.SelectedValue);
           
            // While system settings are still open, the session takes the dropdown's unit and the
            // EnableSystemSettings key is set to false. Otherwise it takes the locked value held
            // in the hidden field.
            if (ApplicationConfiguration.EnableSystemSettings)
            {
                SessionUtility.Holiday_SickDay_DisplayUnit = clsCheckDBNull.ToInt16(drpHSDayDisplay.SelectedValue);
                SetAppKey("EnableSystemSettings", "false");
            }
            else
                SessionUtility.Holiday_SickDay_DisplayUnit = clsCheckDBNull.ToInt16(hdnHSDayDisplay.Value);

            // The session values mirror exactly what was just saved, so other pages pick up the
            // new display units, feature switches and page size without logging in again.
            SessionUtility.DurationDisplayUnit = clsCheckDBNull.ToInt(drpDisplayDurationUnit.SelectedValue);
            SessionUtility.IsCurrentLockDateEnable = clsCheckDBNull.ToBool(chkEnableCurrentDateLock.Checked);
            SessionUtility.IsEnableLeaveRequests = clsCheckDBNull.ToBool(chkEnableLeaveRequests.Checked);
            SessionUtility.IsEnableWhoseInScreenForManualClocking = clsCheckDBNull.ToBool(chkEnableWhoseInScreen.Checked);
            SessionUtility.IsEnableWhoseInScreenForMobileClocking = clsCheckDBNull.ToBool(chkEnableMobileClocking.Checked);
            SessionUtility.IsEnableSplitScheduleShifts = clsCheckDBNull.ToBool(chkEnableSplitScheduleShifts.Checked);
            SessionUtility.IsEnableEmployeeExport = clsCheckDBNull.ToBool(chkEnableEmployeeExport.Checked);
            SessionUtility.Page_Size = clsCheckDBNull.ToInt(ddlRecords.Text);
            // Disables the warning section for the rest of this response, matching the
            // EnableSystemSettings key that may just have been switched off.
            EnableDisableControls(false);
            clsCommon.DisposeOf(objSystemSettingsEAL);
            clsCommon.DisposeOf(objSystemSettingsDAL);
        }
    }

    /// <summary>
    /// Saves the five warning absence codes. It acts only with insert rights and while the
    /// EnableSystemSettings setting is still true, so after one successful save these codes can no
    /// longer be changed from this page.
    /// </summary>
    protected void btnSaveWarnings_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Page.Master).HasInsertRights && ApplicationConfiguration.EnableSystemSettings)
        {
            clsSystemSettingsDAL objSystemSettingsDAL = new clsSystemSettingsDAL();
            clsSystemSettingsEAL objSystemSettingsEAL = new clsSystemSettingsEAL();
            objSystemSettingsEAL.SystemsettingID = clsCheckDBNull.ToDecimal(SystemsettingID);
            // A dropdown left on its "" placeholder is converted by the null-safe decimal
            // converter and stored like any other code.
            objSystemSettingsEAL.WarningAbsentCode = clsCheckDBNull.ToDecimal(ddlWarningAbsentCode.SelectedValue);
            objSystemSettingsEAL.WarningLateCode = clsCheckDBNull.ToDecimal(ddlWarningLateCode.SelectedValue);
            objSystemSettingsEAL.WarningForgottenCode = clsCheckDBNull.ToDecimal(ddlForgottenCode.SelectedValue);
            objSystemSettingsEAL.WarningEarlyOutCode = clsCheckDBNull.ToDecimal(ddlEarlyOutCode.SelectedValue);
            objSystemSettingsEAL.WarningBreakExceededCode = clsCheckDBNull.ToDecimal(ddlBreakExceededCode.SelectedValue);
            objSystemSettingsEAL.CreatedBy = SessionUtility.UserID;
            objSystemSettingsEAL.CreatedDate = DateTime.Now;
            SystemsettingID = objSystemSettingsDAL.InsertUpdateWarnings(objSystemSettingsEAL);
            lblSuccessWarning.Text = "Warning settings updated successfully.";
            // Switching the key off here is what closes the warning section on later requests,
            // because Page_Load passes ApplicationConfiguration.EnableSystemSettings to
            // EnableDisableControls.
            SetAppKey("EnableSystemSettings", "false");
            EnableDisableControls(false);
            clsCommon.DisposeOf(objSystemSettingsEAL);
            clsCommon.DisposeOf(objSystemSettingsDAL);
        }
    }

    /// <summary>
    /// Writes the configuration parameters, but only for users with insert rights.
    /// </summary>
    protected void btnSaveWenConfigSettings_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Page.Master).HasInsertRights)
        {
            SaveWebConfigParameterControls();
        }
    }

    /// <summary>
    /// Writes every configuration field in one pass, shows a success message at the end, and shows
    /// any exception's message instead.
    /// </summary>
    private void SaveWebConfigParameterControls()
    {
        // Cleared again here as well as in Page_Load, so only the outcome of this save is shown.
        lblSuccessMessageTpWeb.Text = "";
        lblErrorMessageTpWeb.Text = "";
        
        try
        {
            // Support and site values are written as typed, with no trimming, unlike the SMTP and
            // proxy values below.
            SetAppKey("SiteURL", txtSiteURL.Text);
            SetAppKey("SupportEmail", txtSupportEmail.Text);
            SetAppKey("CCSupportEmail", txtCCSupportEmail.Text);
            SetAppKey("SupportPhone", txtSupportPhoneNo.Text);
            SetAppKey("SupportWebsite", txtSupportWebsite.Text);

            // With the email override unchecked, the sender keys are written as empty strings
            // rather than left at their old values.
            if (chkUseEmailSettingFromWebConfig.Checked)
            {
                SetAppKey("EmailFrom", txtEmailFrom.Text);
                SetAppKey("EmailFromName", txtEmailFromName.Text);
            }
            else
            {
                SetAppKey("EmailFrom", string.Empty);
                SetAppKey("EmailFromName", string.Empty);
            }

            SetAppKey("AdminEmail", txtAdminEmail.Text);
            SetAppKey("NotificationCount", txtNotificationCount.Text);

            // The proxy credentials are kept only while the credential checkbox is checked;
            // otherwise both keys are blanked.
            if (chkProxyNetworkCredentialEnable.Checked)
            {
                SetAppKey("ProxyPassword", txtProxyPassword.Text);
                SetAppKey("ProxyUserName", txtProxyUserName.Text);
            }
            else
            {
                SetAppKey("ProxyPassword", string.Empty);
                SetAppKey("ProxyUserName", string.Empty);
            }

            // Booleans are stored as their string form, produced by the null-safe string converter
            // from each checkbox.
            SetAppKey("EnableSecureSocketsLayer", clsCheckDBNull.ToStr(chkEnableSecureSocketsLayer.Checked));
            SetAppKey("ProxyNetworkCredentialEnable", clsCheckDBNull.ToStr(chkProxyNetworkCredentialEnable.Checked));
            SetAppKey("ProxySettingEnable", clsCheckDBNull.ToStr(chkProxySettingEnable.Checked));
            SetAppKey("UseEmailSettingFromWebConfig", clsCheckDBNull.ToStr(chkUseEmailSettingFromWebConfig.Checked));
            //Settings proxy
            clsCommon.SetProxySetting(txtProxyServer.Text.Trim(), clsCheckDBNull.ToInt(txtProxyPort.Text.Trim()), txtProxyUserName.Text.Trim(), txtProxyPassword.Text.Trim());
            //Settings SMTP
            // Written as plain attributes of web.config: Mono has no DataProtectionConfigurationProvider,
            // and its Configuration.Save loses other sections.
            if (txtSmtpHost.Text.Trim() != string.Empty)
            {
                // The host, port, user name and password are written together and only when a host
                // was entered; a blank host leaves the existing SMTP section untouched.
                ApplicationConfiguration.SetWebConfigValue("system.net/mailSettings/smtp/network", "host", txtSmtpHost.Text.Trim());
                ApplicationConfiguration.SetWebConfigValue("system.net/mailSettings/smtp/network", "port", clsCheckDBNull.ToInt(txtSmtpPortNumber.Text.Trim()).ToString());
                ApplicationConfiguration.SetWebConfigValue("system.net/mailSettings/smtp/network", "userName", txtSmtpUserName.Text.Trim());
                ApplicationConfiguration.SetWebConfigValue("system.net/mailSettings/smtp/network", "password", txtSmtpPasswrod.Text.Trim());
            }
            // Reached only if every write above succeeded, because any exception jumps to the
            // catch block.
            lblSuccessMessageTpWeb.Text = "Configuration parameters updated successfully.";
        }
        catch (Exception ex)
        {
            // Only the exception message reaches the user, and the remaining writes after the
            // failing one are skipped.
            lblErrorMessageTpWeb.Text = ex.Message;
        }
    }

    /// <summary>
    /// Fills the configuration controls from the running configuration. It runs only on the first
    /// request, so later postbacks keep what the user typed.
    /// </summary>
    private void SetWebConfigParameterControls()
    {
        // The checkboxes are set first because the proxy branch below depends on the same setting.
        chkProxySettingEnable.Checked = ApplicationConfiguration.ProxySettingEnable;
        chkUseEmailSettingFromWebConfig.Checked = ApplicationConfiguration.UseEmailSettingFromWebConfig;
        // Proxy details are loaded only when proxy use is enabled; otherwise the proxy fields are
        // blanked, so a disabled proxy never shows old values.
        if (ApplicationConfiguration.ProxySettingEnable)
        {
            try
            {
                //Getting proxy setting
                Configuration c = WebConfigurationManager.OpenWebConfiguration("~");
                DefaultProxySection proxySection = (DefaultProxySection)c.GetSection("system.net/defaultProxy");
                // The host and port come from the defaultProxy section's address, while the
                // credentials come from application settings. An exception, for example from a
                // missing proxy address, is swallowed and leaves the remaining proxy fields at
                // their current text.
                txtProxyServer.Text = proxySection.Proxy.ProxyAddress.Host;
                txtProxyPort.Text = proxySection.Proxy.ProxyAddress.Port.ToString();
                chkProxyNetworkCredentialEnable.Checked = ApplicationConfiguration.ProxyNetworkCredentialEnable;
                txtProxyPassword.Text = ApplicationConfiguration.ProxyPassword;
                txtProxyUserName.Text = ApplicationConfiguration.ProxyUserName;
            }
            catch { }
        }
        else
        {
            txtProxyServer.Text = "";
            txtProxyPort.Text = "";
            chkProxyNetworkCredentialEnable.Checked = false;
            txtProxyPassword.Text = "";
            txtProxyUserName.Text = "";
        }

        clsSystemSettingsEAL objSystemSettingsEAL = new clsSystemSettingsEAL();
        
        // This session value replaces the checkbox state that BindSystemSettings loaded from the
        // database just before this method runs.
        chkEnableEmployeeExport.Checked = SessionUtility.IsEnableEmployeeExport;
        
        try
        {
            //Getting SMTP setting
            Configuration c = WebConfigurationManager.OpenWebConfiguration(HttpContext.Current.Request.ApplicationPath);
            MailSettingsSectionGroup sg;
            // SMTP values are read from the mailSettings section group of the application's own
            // configuration; any failure, such as a missing section, is swallowed and leaves the
            // SMTP fields as they were.
            sg = (MailSettingsSectionGroup)c.GetSectionGroup("system.net/mailSettings");
            // The stored SMTP password is placed into the text box so that saving again without
            // retyping writes the same value back.
            txtSmtpHost.Text = sg.Smtp.Network.Host;
            txtSmtpPortNumber.Text = sg.Smtp.Network.Port.ToString();
            txtSmtpUserName.Text = sg.Smtp.Network.UserName;
            txtSmtpPasswrod.Text = sg.Smtp.Network.Password;
            clsCommon.DisposeOf(sg);
            clsCommon.DisposeOf(c);
        }
        catch { }

        // The remaining fields come straight from ApplicationConfiguration, and the notification
        // count is turned into text for its box.
        txtSiteURL.Text = ApplicationConfiguration.SiteURL;
        txtSupportEmail.Text = ApplicationConfiguration.SupportEmail;
        txtCCSupportEmail.Text = ApplicationConfiguration.CCSupportEmail;
        txtSupportPhoneNo.Text = ApplicationConfiguration.SupportPhone;
        txtSupportWebsite.Text = ApplicationConfiguration.SupportWebsite;
        txtEmailFrom.Text = ApplicationConfiguration.EmailFrom;
        txtEmailFromName.Text = ApplicationConfiguration.EmailFromName;
        txtAdminEmail.Text = ApplicationConfiguration.AdminEmail;
        txtNotificationCount.Text = ApplicationConfiguration.NotificationCount.ToString();
        chkEnableSecureSocketsLayer.Checked = ApplicationConfiguration.EnableSecureSocketsLayer;
    }

    // To set WHOLE APPLICATION parameters
    private void SetAppKey(string Key, string Value)
    {
        // Every configuration key written by this page goes through this one call, including the
        // EnableSystemSettings switch.
        ApplicationConfiguration.SetSetting(Key, Value);
    }

    /// <summary>
    /// Rebinds the grid with the current device filter and active checkbox, keeping the current
    /// page number.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindDeviceConfigGrid();
    }
    /// <summary>
    /// Resets the filter to all devices and active only, then rebinds the grid.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ddlClockingDevice.SelectedValue = "";
        chkIsActive.Checked = true;
        BindDeviceConfigGrid();
    }

    #region "Event Handling"

    /// <summary>
    /// Switches the grid to add mode and jumps to page 1, where BindDeviceConfigGrid inserts a
    /// blank row and puts it into edit mode.
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Page.Master).HasInsertRights)
        {
            PageMode = "add";
            // Page 1 makes the blank row's insert position, (page - 1) × page size, equal to 0,
            // the row that EditIndex 0 points at.
            ucPager.CurrentPageNumber = 1;
            BindDeviceConfigGrid();
        }


    }

    /// <summary>
    /// Leaves edit and add mode together, because BindDeviceConfigGrid and RowDataBound both read
    /// PageMode to decide whether a blank row or edit templates are needed.
    /// </summary>
    private void CancelGridEditRows()
    {

        gvDeviceConfig.EditIndex = -1;
        PageMode = "";
    }

    /// <summary>
    /// Changing pages drops any add or edit in progress before loading the new page.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        PageMode = string.Empty;
        gvDeviceConfig.EditIndex = -1;
        BindDeviceConfigGrid();
    }

    /// <summary>
    /// Loads one page of device configurations into the grid using the current filter, sort and
    /// pager. In add mode it injects a blank editable row. Without view rights it binds an empty
    /// table with the same columns, so the grid's empty-data template can show the rights message.
    /// </summary>
    private void BindDeviceConfigGrid()
    {
        // The pager size follows the page size saved in the session by the general settings save.
        ucPager.PageSize = SessionUtility.Page_Size;
        DataSet ds = null;
        DataTable dtbl = null;

        // In display mode any stale edit index is cleared before binding; in "add" or "edit" mode
        // the index set by the caller is kept.
        if (PageMode == "")
            CancelGridEditRows();
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            clsClockingDeviceConfigurationDAL objClockingDDal = new clsClockingDeviceConfigurationDAL();
            clsClockingDeviceConfigurationEAL objClockingDevice = new clsClockingDeviceConfigurationEAL();

            // The selected dropdown value becomes the filter; the "" "All Clocking Device" item
            // converts to whatever the null-safe decimal converter returns for an empty string.
            objClockingDevice.ClockingDeviceIDref = clsCheckDBNull.ToDecimal(ddlClockingDevice.SelectedValue);
            objClockingDevice.IsActive = chkIsActive.Checked;

            // Steps back one page at a time while the requested page is empty and above 1. For
            // example, with 10 per page and 20 records left after a delete on page 3, page 3 comes
            // back empty and page 2 is loaded instead. Page 1 is always accepted, even when empty.
            do
            {
                ds = objClockingDDal.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize,
                                       gvDeviceConfigSortExpression, gvDeviceCongifSortDirection.ToString(),
                                       objClockingDevice);

                dtbl = ds.Tables[0];

                if ((dtbl.Rows.Count == 0) && (ucPager.CurrentPageNumber > 1))
                {
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                }
                else
                {
                    break;
                }

            } while (true);

            clsCommon.DisposeOf(objClockingDevice);
            clsCommon.DisposeOf(objClockingDDal);

            // The blank row has key 0 and IsActive true, matching how RowUpdating treats an add:
            // key 0 and active.
            if (PageMode == "add")
            {
                DataRow DR = dtbl.NewRow();
                DR["ClockingDeviceConfigurationID"] = 0;
                DR["ClockingDeviceIDref"] = 0;
                DR["ClockingDeviceName"] = string.Empty;
                DR["DeviceID"] = 0;
                DR["PortNumber"] = string.Empty;
                DR["IPAddress"] = string.Empty;
                DR["IsActive"] = true;
                DR["TerminalName"] = string.Empty;
                // The insert index is (page - 1) × page size; on page 1, where Add New puts the
                // pager, that is index 0.
                dtbl.Rows.InsertAt(DR, ((ucPager.CurrentPageNumber - 1)) * ucPager.PageSize);

                // Edit index 0 makes the first displayed row, the blank one, show its edit
                // template.
                gvDeviceConfig.EditIndex = 0;
            }

            // The second result table carries the total record count in its first cell, which
            // drives the pager's page links.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
        }
        else
        {
            // Column names match the data columns used elsewhere on this page, so the grid's bound
            // fields and templates still find their fields when there is no data.
            dtbl = new DataTable();
            dtbl.Columns.Add("ClockingDeviceConfigurationID");
            dtbl.Columns.Add("ClockingDeviceIDref");
            dtbl.Columns.Add("ClockingDeviceName");
            dtbl.Columns.Add("DeviceID");
            dtbl.Columns.Add("PortNumber");
            dtbl.Columns.Add("FilePath");
            dtbl.Columns.Add("IPAddress");
            dtbl.Columns.Add("IsActive");
            dtbl.Columns.Add("TerminalName");



            if (PageMode == "add")
            {
                DataRow row = dtbl.NewRow();
                row["ClockingDeviceConfigurationID"] = 0;
                row["ClockingDeviceIDref"] = 0;
                row["ClockingDeviceName"] = string.Empty;
                row["DeviceID"] = 0;
                row["PortNumber"] = string.Empty;
                row["FilePath"] = string.Empty;
                row["IPAddress"] = string.Empty;
                row["TerminalName"] = string.Empty;
                row["IsActive"] = true;
                dtbl.Rows.InsertAt(row, ((ucPager.CurrentPageNumber - 1)) * ucPager.PageSize);
                gvDeviceConfig.EditIndex = 0;
            }
            // Without view rights the pager is reset to page 1 with a count of 0.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
        }

        // Binding is delegated to the shared helper together with page size and page number. The
        // DataSet is disposed afterwards, so rows must not be read from it later in this request.
        clsCommon.BindGridPaging(dtbl, ref gvDeviceConfig, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(ds);
    }

    /// <summary>
    /// Starts editing a row when the user has edit rights, otherwise cancels the request. After
    /// rebinding, the edit row's fields are shown or hidden to match its current device type, the
    /// same way drpDevice_SelectedIndexChanged does when the type changes.
    /// </summary>
    protected void gvDeviceConfig_RowEditing(object sender, GridViewEditEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasEditRights)
        {
            e.Cancel = true;
            this.PageMode = "";
            gvDeviceConfig.EditIndex = -1;
        }
        else
        {
            // PageMode and EditIndex must be set before rebinding, so that RowDataBound renders
            // this row with its edit template and fills its device dropdown.
            this.PageMode = "edit";
            gvDeviceConfig.EditIndex = e.NewEditIndex;
            BindDeviceConfigGrid();
            DropDownList drpCtrl = new DropDownList();
            // Controls are looked up by their IDs in the rebound row; some local variable names
            // differ from the IDs they hold, so go by the ID strings when changing this block.
            TextBox txtDeviceID = (TextBox)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("txtDeviceID");
            TextBox txtPortNumber = (TextBox)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("txtFilePath");
            TextBox txtIPAddress = (TextBox)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("txtIPAddress");
            TextBox txtFilePath = (TextBox)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("txtPortNumber");
            RequiredFieldValidator rfvDeviceID = (RequiredFieldValidator)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("reqDeviceID");
            RequiredFieldValidator rfvFilePort = (RequiredFieldValidator)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("rfvFilePath");
            RequiredFieldValidator rfvIPAddress = (RequiredFieldValidator)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("reqIPAddress");
            RequiredFieldValidator rfvPortNumber = (RequiredFieldValidator)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("rfvPortNumber");
            drpCtrl = (DropDownList)gvDeviceConfig.Rows[e.NewEditIndex].FindControl("drpDevice");

            // Device value "5" shows only the txtFilePath box and its validator. It hides and
            // clears device ID, IP address and the txtPortNumber box, and disables their
            // validators so hidden fields cannot block the update.
            if (drpCtrl != null && drpCtrl.Items.Count > 0 && drpCtrl.SelectedValue == "5")
            {
                txtPortNumber.Attributes.Add("style", "display:inline");
                txtPortNumber.Enabled = true;
                rfvFilePort.Attributes.Add("style", "display:inline");
                rfvFilePort.Enabled = true;
                txtDeviceID.Attributes.Add("style", "display:none");
                txtDeviceID.Enabled = false;
                rfvDeviceID.Attributes.Add("style", "display:none");
                rfvDeviceID.Enabled = false;
                txtDeviceID.Text = string.Empty;
                txtIPAddress.Attributes.Add("style", "display:none");
                txtIPAddress.Enabled = false;
                rfvIPAddress.Attributes.Add("style", "display:none");
                rfvIPAddress.Enabled = false;
                txtIPAddress.Text = string.Empty;
                txtFilePath.Attributes.Add("style", "display:none");
                txtFilePath.Enabled = false;
                rfvPortNumber.Attributes.Add("style", "display:none");
                rfvPortNumber.Enabled = false;
                txtFilePath.Text = string.Empty;
            }
            else if (drpCtrl != null && drpCtrl.Items.Count > 0 && drpCtrl.SelectedValue == "2")
            {

                // Device value "2" shows the txtPortNumber box, device ID and IP address with
                // their validators, and hides and clears the txtFilePath box.
                txtFilePath.Attributes.Add("style", "display:inline");
                txtFilePath.Enabled = true;
                rfvPortNumber.Attributes.Add("style", "display:inline");
                rfvPortNumber.Enabled = true;
                txtDeviceID.Attributes.Add("style", "display:inline");
                txtDeviceID.Enabled = true;
                rfvDeviceID.Attributes.Add("style", "display:inline");
                rfvDeviceID.Enabled = true;
                txtIPAddress.Attributes.Add("style", "display:inline");
                txtIPAddress.Enabled = true;
                rfvIPAddress.Attributes.Add("style", "display:inline");
                rfvIPAddress.Enabled = true;
                txtPortNumber.Attributes.Add("style", "display:none");
                txtPortNumber.Enabled = false;
                rfvFilePort.Attributes.Add("style", "display:none");
                rfvFilePort.Enabled = false;
                txtPortNumber.Text = string.Empty;
            }
            else
            {
                // Any other device value shows device ID and IP address only, and hides and clears
                // both the port number and file path boxes.
                txtDeviceID.Attributes.Add("style", "display:inline");
                txtDeviceID.Enabled = true;
                rfvDeviceID.Attributes.Add("style", "display:inline");
                rfvDeviceID.Enabled = true;
                txtIPAddress.Attributes.Add("style", "display:inline");
                txtIPAddress.Enabled = true;
                rfvIPAddress.Attributes.Add("style", "display:inline");
                rfvIPAddress.Enabled = true;
                txtFilePath.Attributes.Add("style", "display:none");
                txtFilePath.Enabled = false;
                rfvPortNumber.Attributes.Add("style", "display:none");
                rfvPortNumber.Enabled = false;
                txtFilePath.Text = string.Empty;
                txtPortNumber.Attributes.Add("style", "display:none");
                txtPortNumber.Enabled = false;
                rfvFilePort.Attributes.Add("style", "display:none");
                rfvFilePort.Enabled = false;
                txtPortNumber.Text = string.Empty;
            }
        }
    }
    
    /// <summary>
    /// Cancel drops add or edit mode; in add mode the unsaved blank row disappears on the rebind
    /// because it exists only in the bound table.
    /// </summary>
    protected void gvDeviceConfig_RowCancelingEdit(object sender, GridViewCancelEditEventArgs e)
    {
        this.PageMode = string.Empty;
        gvDeviceConfig.EditIndex = -1;
        BindDeviceConfigGrid();
    }

    /// <summary>
    /// Saves the edited or new row only when the rights match the mode: edit rights in "edit" mode,
    /// insert rights in "add" mode. Any other combination does nothing and the row stays open.
    /// </summary>
    protected void gvDeviceConfig_RowUpdating(object sender, GridViewUpdateEventArgs e)
    {
        if ((((IMasterPage)Page.Master).HasEditRights && PageMode == "edit") ||
            (((IMasterPage)Page.Master).HasInsertRights && PageMode == "add"))
        {
            DataRowView DataItem = (DataRowView)gvDeviceConfig.Rows[e.RowIndex].DataItem;
            clsClockingDeviceConfigurationDAL objClockingDDal = new clsClockingDeviceConfigurationDAL();
            clsClockingDeviceConfigurationEAL objClockingDevice = new clsClockingDeviceConfigurationEAL();

            if (PageMode == "edit")
            {
                // In edit mode the key comes from the grid's DataKeys for the row, not from any
                // visible field.
                objClockingDevice.ClockingDeviceConfigurationID = clsCheckDBNull.ToDecimal(gvDeviceConfig.DataKeys[e.RowIndex].Value);
            }
            else
            {
                // A key of 0 marks an insert for the data layer, and new configurations always
                // start active.
                objClockingDevice.ClockingDeviceConfigurationID = 0;
                objClockingDevice.IsActive = true;
            }

            // Every field is read from its edit-template text box, including boxes hidden for the
            // chosen device type; those were cleared when hidden, so they send empty values.
            objClockingDevice.DeviceID = clsCheckDBNull.ToDecimal(((TextBox)gvDeviceConfig.Rows[e.RowIndex].FindControl("txtDeviceID")).Text);
            objClockingDevice.IPAddress = clsCheckDBNull.ToStr(((TextBox)gvDeviceConfig.Rows[e.RowIndex].FindControl("txtIPAddress")).Text);
            objClockingDevice.TerminalName = clsCheckDBNull.ToStr(((TextBox)gvDeviceConfig.Rows[e.RowIndex].FindControl("txtTerminalName")).Text);
            objClockingDevice.PortNumber = clsCheckDBNull.ToStr(((TextBox)gvDeviceConfig.Rows[e.RowIndex].FindControl("txtPortNumber")).Text);
            objClockingDevice.FilePath = clsCheckDBNull.ToStr(((TextBox)gvDeviceConfig.Rows[e.RowIndex].FindControl("txtFilePath")).Text);
            // A DropDownList's Text is its selected value, so this is the chosen device type's
            // value.
            objClockingDevice.ClockingDeviceIDref = clsCheckDBNull.ToDecimal(((DropDownList)gvDeviceConfig.Rows[e.RowIndex].FindControl("drpDevice")).Text);
            // The data layer answers with a status code, and any value above 0 counts as success.
            decimal EmployeeID_Offset = objClockingDDal.InsertUpdate(objClockingDevice);

            // Codes -3, -2, -1 and 0 each report a specific conflict and cancel the update, which
            // keeps the row open in edit mode with the user's input still in place.
            if (EmployeeID_Offset == -3)
            {
                lblDeviceErrorMessage.Text = "This terminal name already exists.";
                e.Cancel = true;
            }
            else if (EmployeeID_Offset == -2)
            {
                lblDeviceErrorMessage.Text = "This IP address is already configured for another device.";
                e.Cancel = true;
            }
            else if (EmployeeID_Offset == -1)
            {
                lblDeviceErrorMessage.Text = "IP address or device ID conflicts.";
                e.Cancel = true;
            }
            else if (EmployeeID_Offset == 0)
            {
                lblDeviceErrorMessage.Text = "This configuration already exists.";
                e.Cancel = true;
            }
            else
            {
                // On success the grid leaves edit mode and reloads, so the saved row appears at
                // its sorted position.
                this.PageMode = string.Empty;
                gvDeviceConfig.EditIndex = -1;
                BindDeviceConfigGrid();
            }

            clsCommon.DisposeOf(objClockingDevice);
            clsCommon.DisposeOf(objClockingDDal);
        }
    }

    /// <summary>
    /// Deletes a configuration only with delete rights and only when the data layer reports that it
    /// is not used anywhere; otherwise it shows a browser alert instead.
    /// </summary>
    protected void gvDeviceConfig_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        if (!((IMasterPage)Page.Master).HasDeleteRights)
        {
            e.Cancel = true;
            this.PageMode = string.Empty;
            gvDeviceConfig.EditIndex = -1;
        }
        else
        {
            // Edit and add mode are cleared before deleting, so the rebind below shows plain rows.
            CancelGridEditRows();

            clsClockingDeviceConfigurationDAL objClockingDDal = new clsClockingDeviceConfigurationDAL();
            // The entity is created from the row's DataKeys value, which is the configuration key.
            clsClockingDeviceConfigurationEAL objClockingDevice = new clsClockingDeviceConfigurationEAL(clsCheckDBNull.ToDecimal(gvDeviceConfig.DataKeys[e.RowIndex].Value));

            try
            {
                // A count above 0 means other records still reference this configuration, and
                // deletion is refused.
                int count = objClockingDDal.ValidateDeviceConfiguration(objClockingDevice);
                
                if (count > 0)
                    ClientScript.RegisterStartupScript(this.GetType(), "ValidateDeviceConfig", "alert('Device configuration already used, you cannot delete it!');", true);
                else
                    objClockingDDal.Delete(objClockingDevice);
            }
            catch (Exception ex)
            {
                // Exceptions from the check or the delete appear in the device label; the grid is
                // still rebound afterwards.
                lblDeviceErrorMessage.Text = ex.Message;
            }


            clsCommon.DisposeOf(objClockingDevice);
            clsCommon.DisposeOf(objClockingDDal);

            BindDeviceConfigGrid();
        }
    }

    /// <summary>
    /// Adjusts each row as it binds. An empty grid shows a rights message to users without view
    /// rights. In display mode the row's action buttons are disabled per missing right. In add or
    /// edit mode the edit template's dropdown and device-specific fields are prepared.
    /// </summary>
    protected void gvDeviceConfig_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //View Rights
        if (e.Row.RowType == DataControlRowType.EmptyDataRow && !((IMasterPage)Page.Master).HasViewRights)
        {
            ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view records.";
        }
        else
        {


            // Only data rows carry a DataItem; header, footer and pager rows skip everything
            // below.
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                //Edit/Delete Rights
                DataRowView DataItem = (DataRowView)e.Row.DataItem;
                // Rights-based button changes apply only in display mode, because the item
                // template's image buttons are not looked up in add or edit mode.
                if (this.PageMode == "")
                {
                    if (!((IMasterPage)Page.Master).HasEditRights)
                    {
                        // Without edit rights, the edit, inactivate and activate buttons all get
                        // grey images, tooltips and are disabled.
                        ImageButton ibEdit = (ImageButton)e.Row.FindControl("ibEdit");
                        ibEdit.ImageUrl = "~/Images/disable_edit.gif";
                        ibEdit.Enabled = false;
                        ibEdit.ToolTip = "You do not have sufficient rights to edit this record.";
                        clsCommon.DisposeOf(ibEdit);

                        ImageButton ibInactivate = (ImageButton)e.Row.FindControl("btnInactivateUser");
                        ibInactivate.ImageUrl = "~/Images/disable_inactive.gif";
                        ibInactivate.Enabled = false;
                        ibInactivate.ToolTip = "You do not have sufficient rights to inactivate this record.";
                        clsCommon.DisposeOf(ibInactivate);

                        ImageButton ibActivate = (ImageButton)e.Row.FindControl("btnActivateUser");
                        ibActivate.ImageUrl = "~/Images/disable_correct.png";
                        ibActivate.Enabled = false;
                        ibActivate.ToolTip = "You do not have sufficient rights to activate this record.";
                        clsCommon.DisposeOf(ibActivate);
                    }

                    if (!((IMasterPage)Page.Master).HasDeleteRights)
                    {
                        ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                        ibDelete.ImageUrl = "~/Images/disable_delete.png";
                        ibDelete.Enabled = false;
                        ibDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                        clsCommon.DisposeOf(ibDelete);
                    }
                    else
                    {
                        // The delete button asks for browser confirmation before posting back, and
                        // only when the user may delete.
                        if (this.PageMode == "")
                            ((ImageButton)e.Row.FindControl("ibDelete")).Attributes.Add("onclick", "javascript:return confirm('Are you sure you want to delete this record?')");
                    }
                }

                Button btnSendTemplatesButton = (Button)e.Row.FindControl("btnSendTemplates");
                // The send templates button is enabled only for rows whose device type equals the
                // Hanvon_Face_Scanner enum value, and the null checks let rows without that button
                // pass.
                if (clsCheckDBNull.ToLong(DataItem["ClockingDeviceIDref"]) == clsEnum.ClockingDevices.Hanvon_Face_Scanner.GetHashCode())
                {
                    if (btnSendTemplatesButton != null)
                        btnSendTemplatesButton.Enabled = true;
                }
                else
                {
                    if (btnSendTemplatesButton != null)
                        btnSendTemplatesButton.Enabled = false;
                }


               

                // In add or edit mode the row is prepared for editing: the device dropdown is
                // filled and set to the row's type, and the port or path field is shown by device
                // type.
                if (this.PageMode != "")
                {
                    //filling the dropdown with templates
                    DropDownList drpDevice = (DropDownList)e.Row.FindControl("drpDevice");
                    if (drpDevice != null)
                    {
                        // The dropdown is filled before its selection is set; a new row's type of
                        // 0 is selected by its string form.
                        clsCommon.FillClockingDeviceDropdown(drpDevice, "Select Device", "", true);
                        drpDevice.Focus();
                        drpDevice.SelectedValue = clsCheckDBNull.ToStr(DataItem["ClockingDeviceIDref"]);
                    }

                    TextBox txtDeviceID = (TextBox)e.Row.FindControl("txtDeviceID");
                    if (txtDeviceID != null)
                    {
                        // A device ID of 0, as on the blank new row, is shown as an empty box
                        // rather than "0".
                        if (clsCheckDBNull.ToDecimal(DataItem["DeviceID"]) > 0)
                            txtDeviceID.Text = clsCheckDBNull.ToStr(DataItem["DeviceID"]);
                        else
                            txtDeviceID.Text = "";
                    }
                   

                    // The port number is required and visible only for Hanvon_Face_Scanner rows;
                    // for others it is blanked and hidden.
                    RequiredFieldValidator rfvPortNumber = (RequiredFieldValidator)e.Row.FindControl("rfvPortNumber");
                    if (rfvPortNumber != null)
                    {
                        rfvPortNumber.Enabled = false;
                        TextBox txtPortNumber = (TextBox)e.Row.FindControl("txtPortNumber");

                        if (txtPortNumber != null)
                        {
                            if (clsCheckDBNull.ToLong(DataItem["ClockingDeviceIDref"]) == clsEnum.ClockingDevices.Hanvon_Face_Scanner.GetHashCode())
                            {
                                rfvPortNumber.Enabled = true;
                                txtPortNumber.Style.Add("display", "");
                            }
                            else
                            {
                                rfvPortNumber.Enabled = false;
                                txtPortNumber.Text = "";
                                txtPortNumber.Style.Add("display", "none");
                            }
                        }
                    }

                    // The file path is required and visible only for CSVReader rows; for others it
                    // is blanked and hidden.
                    RequiredFieldValidator rfvFilePath = (RequiredFieldValidator)e.Row.FindControl("rfvFilePath");
                    if (rfvFilePath != null)
                    {
                        rfvFilePath.Enabled = false;
                        TextBox txtHostName = (TextBox)e.Row.FindControl("txtFilePath");

                        if (txtHostName != null)
                        {
                            if (clsCheckDBNull.ToLong(DataItem["ClockingDeviceIDref"]) == clsEnum.ClockingDevices.CSVReader.GetHashCode())
                            {
                                rfvFilePath.Enabled = true;
                                txtHostName.Style.Add("display", "");
                            }
                            else
                            {

                                rfvFilePath.Enabled = false;
                                txtHostName.Text = "";
                                txtHostName.Style.Add("display", "none");
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles header clicks. Clicking the current column flips the direction, and clicking another
    /// column sorts it ascending. For example, from the default ClockingDeviceName ascending,
    /// clicking ClockingDeviceName gives descending, and then clicking IPAddress gives ascending on
    /// IPAddress.
    /// </summary>
    protected void gvDeviceConfig_Sorting(object sender, GridViewSortEventArgs e)
    {
        this.PageMode = string.Empty;
        gvDeviceConfig.EditIndex = -1;
        // The getter falls back to ClockingDeviceName, so this test passes even before any column
        // has been clicked.
        if ((gvDeviceConfigSortExpression != string.Empty))
        {
            // Column names are compared without regard to case.
            if ((string.Compare(e.SortExpression, gvDeviceConfigSortExpression, true) == 0))
            {
                gvDeviceCongifSortDirection = (gvDeviceCongifSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                this.gvDeviceCongifSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        // Stored after the direction is decided, because the comparison above must see the
        // previous column.
        gvDeviceConfigSortExpression = e.SortExpression;
        BindDeviceConfigGrid();

    }

    /// <summary>
    /// Handles the row Activate and Inactivate commands for users with edit rights. The command
    /// argument carries the configuration key; other commands fall through untouched.
    /// </summary>
    protected void gvDeviceConfig_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.ToString() == "Activate" && ((IMasterPage)Page.Master).HasEditRights)
        {
            ActivateInActivateDeviceConfiguration(clsCheckDBNull.ToDecimal(e.CommandArgument.ToString()), true);
        }
        else if (e.CommandName.ToString() == "Inactivate" && ((IMasterPage)Page.Master).HasEditRights)
        {
            ActivateInActivateDeviceConfiguration(clsCheckDBNull.ToDecimal(e.CommandArgument.ToString()), false);
        }
    }

    /// <summary>
    /// Changes a configuration's active flag through the data layer, then either reports a conflict
    /// or rebinds the grid.
    /// </summary>
    private void ActivateInActivateDeviceConfiguration(decimal ClockingDeviceConfigurationID, bool IsActive)
    {
        clsClockingDeviceConfigurationDAL objClockingDeviceDAL = new clsClockingDeviceConfigurationDAL();
        // The result uses the same status codes as RowUpdating: -2, -1 and 0 are conflicts.
        decimal EmployeeID_Offset = objClockingDeviceDAL.ActivateInActivate(ClockingDeviceConfigurationID, IsActive);
        clsCommon.DisposeOf(objClockingDeviceDAL);

        // On a conflict the message is shown and the grid is not rebound, so the row keeps its old
        // state on screen.
        if (EmployeeID_Offset == -2)
        {
            lblDeviceErrorMessage.Text = "This IP address is already configured for another device.";
            return;
        }
       

        if (EmployeeID_Offset == -1)
        {
            lblDeviceErrorMessage.Text = "IP address or device ID conflicts.";
            return;
        }
      
        if (EmployeeID_Offset == 0)
        {
            lblDeviceErrorMessage.Text = "This configuration already exists.";
            return;    
        }
          
            // Any other result, including -3, counts as success and reloads the grid so the new
            // state shows.
            BindDeviceConfigGrid();
        
    }
    
    /// <summary>
    /// Rearranges the edit row's fields when its device type dropdown changes, using the same
    /// value-to-field rules as gvDeviceConfig_RowEditing, so the layout matches whichever way the
    /// row was reached.
    /// </summary>
    protected void drpDevice_SelectedIndexChanged(object sender, EventArgs e)
    {
        DropDownList drpDevice = (DropDownList)sender;
        // The dropdown's naming container is its grid row, which gives the row index and scopes
        // the control lookups to that row.
        GridViewRow gvr = ((GridViewRow)drpDevice.NamingContainer);
        int RowIndex = gvr.RowIndex;

        // The dropdown is fetched again by row index from the grid, which finds the same control
        // as the sender.
        drpDevice = (DropDownList)gvDeviceConfig.Rows[RowIndex].FindControl("drpDevice");

        TextBox txtPortNumber = (TextBox)gvr.FindControl("txtPortNumber");
        TextBox txtFilePath = (TextBox)gvr.FindControl("txtFilePath");
        TextBox txtDeviceID = (TextBox)gvr.FindControl("txtDeviceID");
        TextBox txtIPAddress = (TextBox)gvr.FindControl("txtIPAddress");
        RequiredFieldValidator rfvPortNumber = (RequiredFieldValidator)gvr.FindControl("rfvPortNumber");
        RequiredFieldValidator rfvFilePath = (RequiredFieldValidator)gvr.FindControl("rfvFilePath");
        RequiredFieldValidator reqDeviceID = (RequiredFieldValidator)gvr.FindControl("reqDeviceID");
        RequiredFieldValidator reqIPAddress = (RequiredFieldValidator)gvr.FindControl("reqIPAddress");
        
        // Value "2" needs port number, device ID and IP address, each with its validator, and
        // clears and hides the file path.
        if (drpDevice != null && drpDevice.Items.Count > 0 && drpDevice.SelectedValue == "2")
        {
            txtPortNumber.Attributes.Add("style", "display:inline");
            txtPortNumber.Enabled = true;
            rfvPortNumber.Attributes.Add("style", "display:inline");
            rfvPortNumber.Enabled = true;
            txtDeviceID.Attributes.Add("style", "display:inline");
            txtDeviceID.Enabled = true;
            reqDeviceID.Attributes.Add("style", "display:inline");
            reqDeviceID.Enabled = true;
            txtIPAddress.Attributes.Add("style", "display:inline");
            txtIPAddress.Enabled = true;
            reqIPAddress.Attributes.Add("style", "display:inline");
            reqIPAddress.Enabled = true;

            txtFilePath.Attributes.Add("style", "display:none");
            txtFilePath.Enabled = false;
            rfvFilePath.Attributes.Add("style", "display:none");
            rfvFilePath.Enabled = false;
            txtFilePath.Text = string.Empty;

        }
        else if (drpDevice != null && drpDevice.Items.Count > 0 && drpDevice.SelectedValue == "5")
        {

            // Value "5" needs only the file path; device ID, IP address and port number are
            // hidden, cleared and no longer validated.
            txtFilePath.Attributes.Add("style", "display:inline");
            txtFilePath.Enabled = true;
            rfvFilePath.Attributes.Add("style", "display:inline");
            rfvFilePath.Enabled = true;
            txtDeviceID.Attributes.Add("style", "display:none");
            txtDeviceID.Enabled = false;
            reqDeviceID.Attributes.Add("style", "display:none");
            reqDeviceID.Enabled = false;
            txtDeviceID.Text = string.Empty;
            txtIPAddress.Attributes.Add("style", "display:none");
            txtIPAddress.Enabled = false;
            reqIPAddress.Attributes.Add("style", "display:none");
            reqIPAddress.Enabled = false;
            txtIPAddress.Text = string.Empty;
            txtPortNumber.Attributes.Add("style", "display:none");
            txtPortNumber.Enabled = false;
            rfvPortNumber.Attributes.Add("style", "display:none");
            rfvPortNumber.Enabled = false;
            txtPortNumber.Text = string.Empty;


        }
        else
        {
            // Every other value, including the "Select Device" placeholder, needs device ID and IP
            // address only, and clears both the port number and the file path.
            txtDeviceID.Attributes.Add("style", "display:inline");
            txtDeviceID.Enabled = true;
            reqDeviceID.Attributes.Add("style", "display:inline");
            reqDeviceID.Enabled = true;
            txtIPAddress.Attributes.Add("style", "display:inline");
            txtIPAddress.Enabled = true;
            reqIPAddress.Attributes.Add("style", "display:inline");
            reqIPAddress.Enabled = true;

            txtPortNumber.Attributes.Add("style", "display:none");
            txtPortNumber.Enabled = false;
            rfvPortNumber.Attributes.Add("style", "display:none");
            rfvPortNumber.Enabled = false;
            txtPortNumber.Text = string.Empty;
            txtFilePath.Attributes.Add("style", "display:none");
            txtFilePath.Enabled = false;
            rfvFilePath.Attributes.Add("style", "display:none");
            rfvFilePath.Enabled = false;
            txtFilePath.Text = string.Empty;
        }
    }
    #endregion

}
