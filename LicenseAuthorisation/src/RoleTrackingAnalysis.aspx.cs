/*
 * Builds the role tracking report in a ReportViewer and can e-mail it as an Excel, PDF or Word
 * file. A search click first normalises the date fields, then registers a script that shows a
 * loading panel and posts back with the event source "DoPostManuallyForMaster". Page_Load hands
 * every request to ContinueLoadReport, which recognises that postback and runs LoadReport.
 * LoadReport queries the data and caches the table in session, and SendEmail later renders from
 * that cached table instead of querying again.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DAL;
using System.Drawing;
using TAClientCommon;
using System.IO;

public partial class Reports_RoleTrackingAnalysis : AdminBaseClass
{
    #region Properties
    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    #endregion

    #region EventHandlers
    /// <summary>
    /// Access is checked on every request before anything else. First-visit setup runs only outside
    /// postbacks, but ContinueLoadReport runs on every load, so the scripted postback is caught
    /// here.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SetPageAccessRights();

        if (!IsPostBack)
        {
            // The "All Company" entry has an empty value, which GetFilterCriteria treats as no
            // company filter.
            clsCommon.FillCompanyDropdown(this.ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(this.ddlDepartment);
            // setting the report configurations   
            rvReport.BorderWidth = Unit.Pixel(1);
            rvReport.BorderStyle = BorderStyle.Solid;
            rvReport.BorderColor = Color.FromArgb(213, 223, 229);
            rvReport.BackColor = Color.FromArgb(227, 242, 255);
            rvReport.SplitterBackColor = Color.FromArgb(116, 156, 189);

            BindRolesList();
            Session["lnkRefreshData"] = lnkRefreshData.ClientID;
            // Clears any table from an earlier visit. SendEmail reads this entry as a DataTable, so
            // LoadReport must have run in this session before an e-mail is sent.
            Session["dtRoleTrackingAnalysis"] = "";
        }
        this.txtFromDate.Focus();

        ContinueLoadReport();
    }

    private void ContinueLoadReport()
    {
        // Acts only on the postback raised by StartDoPostBack. Its argument "1:End:" is not equal
        // to "End", so it passes; a posted argument of exactly "End" skips loading.
        if ((TAClientCommon.clsCheckDBNull.ToStr(Request.Params[postEventSourceID]) == "DoPostManuallyForMaster")
                && (TAClientCommon.clsCheckDBNull.ToStr(Request.Params[postEventArgumentID]) != "End"))
        {
            try
            {
                // Two one-second sleeps, so at least two seconds pass before the report query
                // starts.
                for (int i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                LoadReport();

                // With false, StartDoPostBack registers nothing, so no further postback follows
                // and the loading cycle ends after one load.
                StartDoPostBack(false);
            }
            catch (Exception ex)
            {
                this.lblErrorMsg.Text = ex.Message;

                // Hides the loading panel after 300 ms. Single quotes are escaped because the
                // script is wrapped in a quoted setTimeout string.
                string _script = "document.getElementById('divLoading').style.display = 'none';";
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "EndMigrating", "setTimeout('" + _script.Replace("'", "\\'") + "', 300);", true);
            }
        }
    }
    /// <summary>
    /// With true, queues a startup script that shows the panel, sets its message and posts back to
    /// this page. lblLoadingMessageId must exist as a client-side variable.
    /// </summary>
    private void StartDoPostBack(bool IsLoading)
    {
        if (IsLoading)
        {
            string stateString = "1" + ":" + "End" + ":";
            string _loadRecMsg = "Please wait, report is loading...";

            string _script = "document.getElementById('divLoading').style.display = 'block';";
            _script += "document.getElementById(lblLoadingMessageId).innerHTML = '" + _loadRecMsg + "';";
            _script += "__doPostBack('DoPostManuallyForMaster','" + stateString + "');";

            // Escaping the single quotes keeps the inner '...' literals intact inside
            // setTimeout('...'), which runs the script 300 ms after the page loads.
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Start Migrating...", "setTimeout('" + _script.Replace("'", "\\'") + "', 300);", true);
        }
    }
    /// <summary>
    /// The search does not load the report itself. It only fixes the date fields and schedules the
    /// scripted postback that does the loading.
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Master).HasViewRights)
        {
            // SetToDateAndDays returns a pipe-separated string. A result containing a pipe is read
            // as from|to|days and written back to the three boxes.
            string[] _dates = SetToDateAndDays(this.txtFromDate.Text, this.txtToDate.Text, this.txtDays.Text, true).Split('|');
            if (_dates.Length > 1)
            {
                this.txtFromDate.Text = _dates[0];
                this.txtToDate.Text = _dates[1];
                this.txtDays.Text = _dates[2];
            }

            try
            {
                StartDoPostBack(true);
            }
            catch (Exception ex)
            {
                this.lblErrorMsg.Text = ex.Message;
            }
        }
    }

    protected void lnkRefreshData_Click(object sender, EventArgs e)
    {
        SendEmail();
    }

    /// <summary>
    /// Selects every role again and clears the filters. The displayed report and the cached session
    /// table are left as they are.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        SetRoleList();
        ResetSearchControls();
    }
    #endregion

    #region Methods
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(this.Title);
        }
    }

    private void ResetSearchControls()
    {
        this.ddlCompany.ClearSelection();
        this.ddlDepartment.ClearSelection();
        this.txtFromDate.Text = string.Empty;
        this.txtDays.Text = string.Empty;
        this.txtToDate.Text = string.Empty;
        this.txtEmployee.Text = string.Empty;
        this.txtFromDate.Focus();
    }

    /// <summary>
    /// Only DataTextField is set, so each item's Value is its RoleName text, and GetRoleList
    /// therefore sends role names. An empty or null role table leaves the list unbound with no
    /// client handlers.
    /// </summary>
    private void BindRolesList()
    {
        clsRoleDAL _objRoleDAL = new clsRoleDAL();
        DataTable _dtRole = _objRoleDAL.SelectAll();
        if ((_dtRole != null) && (_dtRole.Rows.Count > 0))
        {
            chkRole.DataSource = _dtRole;
            chkRole.DataTextField = "RoleName";
            chkRole.DataBind();

            SetRoleList();

            // Both client handlers get the ids of the all-roles box, the role list, the summary
            // textbox and the hidden field, so they can keep these four in step.
            chkRole.Attributes.Add("onclick", "javascript:CheckItem('" + chkRolesAll.ClientID + "','" + this.chkRole.ClientID + "','" + this.txtRolesCombo.ClientID + "','" + this.hidRoles.ClientID + "');");
            chkRolesAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkRolesAll.ClientID + "','" + this.chkRole.ClientID + "','" + this.txtRolesCombo.ClientID + "','" + this.hidRoles.ClientID + "');");
        }
    }
    #endregion

    #region Report
    /// <summary>
    /// Paging or refreshing inside the viewer queries the database again through LoadReport, but
    /// only for users with view rights.
    /// </summary>
    protected void rvReport_ReportRefresh(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (((IMasterPage)Master).HasViewRights)
        {
            LoadReport();
        }
    }

    /// <summary>
    /// The order matters. The path is set before the parameters, the parameters before the data
    /// source, and the table is stored in session so SendEmail can reuse it.
    /// </summary>
    private void LoadReport()
    {
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/rptRoleTrackingAnalysis.rdlc";
        this.rvReport.ShowExportControls = ((IMasterPage)Master).HasViewRights;

        //Report Parameters
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("PrintedBy", SessionUtility.UserName));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("FilterCriteria", GetFilterCriteria()));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CompanyName", SessionUtility.CompanyName));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("DurationDisplayUnit", SessionUtility.DurationDisplayUnit.ToString()));


        clsRoleDAL _objRoleDAL = new clsRoleDAL();
        // Dates are parsed from the trimmed text. Roles are passed as the comma-separated list of
        // selected names, and company and department as integers from their selected values.
        DataTable _dtRoleTrackingAnalysis = _objRoleDAL.SelectNoOfHoursForRole(SessionUtility.UserID, clsCheckDBNull.ToStr(this.txtEmployee.Text), clsCheckDBNull.ToDateTime(this.txtFromDate.Text.Trim()),
            clsCheckDBNull.ToDateTime(this.txtToDate.Text.Trim()), this.GetRoleList(), clsCheckDBNull.ToInt(this.ddlCompany.SelectedValue), clsCheckDBNull.ToInt(this.ddlDepartment.SelectedValue)).Tables[0];
        Session["dtRoleTrackingAnalysis"] = _dtRoleTrackingAnalysis;

        this.rvReport.LocalReport.DataSources.Clear();
        // "DataSet1" has to match the dataset name defined in the rdlc file.
        Microsoft.Reporting.WebForms.ReportDataSource _dataSource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", _dtRoleTrackingAnalysis);
        this.rvReport.LocalReport.DataSources.Add(_dataSource);
        rvReport.DataBind();
    }

    /// <summary>
    /// Rebuilds the report from the cached table without querying again. Its parameters, such as
    /// the filter text, come from the current control values.
    /// </summary>
    private void SendEmail()
    {
        DataTable _dtRoleTrackingAnalysis = new DataTable();
        // `as` gives null both when the entry is missing and when it still holds the empty string
        // set on first load.
        _dtRoleTrackingAnalysis = Session["dtRoleTrackingAnalysis"] as DataTable;
        if (_dtRoleTrackingAnalysis == null)
        {
            this.lblEmailSendOrErrMsg.Style.Add("color", "Red");
            this.lblEmailSendOrErrMsg.Text = "Please load the report before sending email.";
            return;
        }
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/rptRoleTrackingAnalysis.rdlc";

        //Report Parameters
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("PrintedBy", SessionUtility.UserName));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("FilterCriteria", GetFilterCriteria()));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CompanyName", SessionUtility.CompanyName));
        this.rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("DurationDisplayUnit", SessionUtility.DurationDisplayUnit.ToString()));

        this.rvReport.LocalReport.DataSources.Clear();
        Microsoft.Reporting.WebForms.ReportDataSource _dataSource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", _dtRoleTrackingAnalysis);
        this.rvReport.LocalReport.DataSources.Add(_dataSource);

        // The stored format picks the renderer. A value matching none of the three leaves the
        // render type and extension empty.
        int _reportFormat = clsCheckDBNull.ToInt(Session["Report_Format"]);
        string _renderType = string.Empty;
        string _fileExtension = string.Empty;

        if (_reportFormat == (int)clsEnum.Report_Format.Excel)
        {
            _renderType = "Excel";
            _fileExtension = ".xls";
        }
        else if (_reportFormat == (int)clsEnum.Report_Format.PDF)
        {
            _renderType = "PDF";
            _fileExtension = ".PDF";
        }
        else if (_reportFormat == (int)clsEnum.Report_Format.Word)
        {
            _renderType = "Word";
            _fileExtension = ".doc";
        }


        // The name holds the day, month, year, the hour on a 12-hour clock, then minutes and
        // seconds, followed by the extension.
        string _fileName = @"RoleTrackingAnalysis_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + _fileExtension;
        Session["FileName"] = _fileName;

        // Creates the download folder on first use so that File.Create below has a target
        // directory.
        if (!Directory.Exists(Server.MapPath("~/Reports/download/")))
        {
            Directory.CreateDirectory(Server.MapPath("~/Reports/download/"));
        }

        string mimeType;
        string encoding;
        string extension;
        string[] stream_ids;
        Microsoft.Reporting.WebForms.Warning[] warnings;

        // Render returns the whole file as bytes. The out values are not used afterwards.
        byte[] bytes = rvReport.LocalReport.Render(_renderType, null, out mimeType, out encoding, out extension, out stream_ids, out warnings);

        using (FileStream fs = File.Create(Server.MapPath("~/Reports/download/") + _fileName))
        {
            fs.Write(bytes, 0, bytes.Length);
        }

        // Session["FileName"] was just set to _fileName, so this is the path of the file written
        // above.
        string _strPath = clsCheckDBNull.ToStr(Server.MapPath("~/Reports/download/" + clsCheckDBNull.ToStr(Session["FileName"])));
        bool _result = false;

        // A one-row table carries the report name to the mail helper.
        DataTable dtReportType = new DataTable();
        dtReportType.Columns.Add("ReportName", typeof(string));

        DataRow dtrw = dtReportType.NewRow();
        dtrw["ReportName"] = "Role Tracking Analysis";
        dtReportType.Rows.Add(dtrw);
        dtReportType.AcceptChanges();

        // The recipient is the session's e-mail address and the saved file is attached. The
        // helper's true or false decides the message shown below.
        _result = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.REPORT_EMAIL, dtReportType, clsCheckDBNull.ToStr(Session["EmailAddress"]),
                                                            "", false, _strPath);

        if (_result == true)
        {
            this.lblEmailSendOrErrMsg.Style.Add("color", "Green");
            this.lblEmailSendOrErrMsg.Text = "Email has been sent successfully.";
        }
        else
        {
            this.lblEmailSendOrErrMsg.Style.Add("color", "Red");
            this.lblEmailSendOrErrMsg.Text = "Error when try to send mail, kindly check email settings.";
        }

    }

    /// <summary>
    /// Appends "Label : value, " for each filled filter and always ends with the role list. For
    /// example, only a company X and roles R1 and R2 give "Company : X, Role List : R1, R2".
    /// </summary>
    private string GetFilterCriteria()
    {
        string _strFilter = string.Empty;

        if (this.txtFromDate.Text != string.Empty)
        {
            _strFilter += "From : " + this.txtFromDate.Text.Trim() + ", ";
        }
        if (this.txtToDate.Text != string.Empty)
        {
            _strFilter += "To : " + this.txtToDate.Text.Trim() + ", ";
        }
        if (clsCheckDBNull.ToStr(this.txtEmployee.Text) != string.Empty)
        {
            _strFilter += "Employee : " + clsCheckDBNull.ToStr(this.txtEmployee.Text) + ", ";
        }
        // An empty value means the "All Company" entry, so no company is listed.
        if (this.ddlCompany.SelectedValue != string.Empty)
        {
            _strFilter += "Company : " + this.ddlCompany.SelectedItem.Text + ", ";
        }
        if (this.ddlDepartment.SelectedValue != string.Empty)
        {
            _strFilter += "Department : " + this.ddlDepartment.SelectedItem.Text + ", ";
        }
        _strFilter += "Role List : " + this.txtRolesCombo.Text;

        // Trim(',') removes only leading or trailing commas. Because the role list always comes
        // last, this matters only when that list is empty.
        _strFilter = _strFilter.Trim().Trim(',');

        return _strFilter;
    }

    /// <summary>
    /// Joins the values of the selected roles. For example, A and B selected gives "A,B," and then
    /// "A,B"; nothing selected returns "".
    /// </summary>
    private string GetRoleList()
    {
        string _itemList = "";

        foreach (ListItem item in chkRole.Items)
        {
            if (item.Selected)
            {
                _itemList += item.Value + ",";
            }
        }

        _itemList = _itemList.TrimEnd().TrimEnd(',');

        return _itemList;
    }

    /// <summary>
    /// Selects every role and writes their names to the summary box. For example, A and B give "A,
    /// B, ", then "A, B," after TrimEnd, then "A, B".
    /// </summary>
    private void SetRoleList()
    {
        chkRolesAll.Checked = true;
        string _itemList = "";

        foreach (ListItem item in chkRole.Items)
        {
            _itemList += item.Text + ", ";
            item.Selected = true;
        }

        _itemList = _itemList.TrimEnd().TrimEnd(',');

        this.txtRolesCombo.Text = _itemList;
    }
    #endregion
}
