/*
 * Builds an employee leave report page that filters by company, department, employee text, date
 * range and absence codes and shows the result in an RDLC report viewer. Search does not load the
 * report directly: btnSearch_Click registers a script that shows a loading panel and posts back
 * with the target DoPostManuallyForMaster, and Page_Load then calls ContinueLoadReport, which runs
 * LoadReport on that second request. LoadReport caches the queried table in session under
 * dtLeaveReport, and SendEmail renders that cached table to a file and mails it. Every request
 * first passes through SetPageAccessRights, so users without view rights are redirected before any
 * control is filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EAL;
using TAClientCommon;
using DAL;
using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;
using System.Drawing;

public partial class Reports_LeaveReport : AdminBaseClass
{
    #region "Events"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs before any other work so a user without view rights is redirected even on
        // postbacks.
        SetPageAccessRights();

        Title = "InfoTime :: Employee Leave Report";

        if (!IsPostBack)
        {
            rvReport.BorderWidth = Unit.Pixel(1);
            rvReport.BorderStyle = BorderStyle.Solid;
            rvReport.BorderColor = Color.FromArgb(213, 223, 229);
            rvReport.BackColor = Color.FromArgb(227, 242, 255);
            rvReport.SplitterBackColor = Color.FromArgb(116, 156, 189);

            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            BindAbsenceCodeCheckList();

            Session["lnkRefreshData"] = lnkRefreshData.ClientID;
            // Storing an empty string rather than a table makes the "as DataTable" cast in
            // SendEmail yield null until LoadReport stores a real table.
            Session["dtLeaveReport"] = "";
        }

        ibFromDate.Focus();
        // Runs on every request, but only acts on the scripted postback raised by StartDoPostBack.
        ContinueLoadReport();
    }

    private void ContinueLoadReport()
    {
        // postEventSourceID and postEventArgumentID are the Page constants for __EVENTTARGET and
        // __EVENTARGUMENT. The argument sent by StartDoPostBack is "1:End:", which is not equal to
        // "End", so that postback passes this test.
        if (clsCheckDBNull.ToStr(Request.Params[postEventSourceID]) == "DoPostManuallyForMaster" && clsCheckDBNull.ToStr(Request.Params[postEventArgumentID]) != "End")
        {
            try
            {
                // Waits about two seconds in total on the request thread before the report is
                // built.
                for (int idx = 0; idx < 2; idx++)
                {
                    System.Threading.Thread.Sleep(1000);
                }
                //code that load report by rdlc
                LoadReport();
                StartDoPostBack(false);
            }
            catch (Exception ex)
            {
                // On failure the message is shown and the loading panel that StartDoPostBack
                // displayed is hidden again, since no later postback will hide it.
                lblErrorMsg.Text = ex.Message;
                string script = "document.getElementById('divLoading').style.display = 'none';";
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "EndMigrating", "setTimeout('" + script.Replace("'", "\\'") + "', 300);", true);
            }
        }
    }

    private void StartDoPostBack(bool IsLoading)
    {
        if (IsLoading)
        {
            string argument = "1".ToString() + ":End:";
            string loadingMessage = "Please wait, report is loading...";
            // lblLoadingMessageId is left unquoted, so it is read as a client-side variable
            // holding the label's id, not as a literal id.
            string script = "document.getElementById('divLoading').style.display = 'block';document.getElementById(lblLoadingMessageId).innerHTML = '" + loadingMessage + "';__doPostBack('DoPostManuallyForMaster','" + argument + "');";
            // The script is wrapped in a single-quoted setTimeout string, so its own single quotes
            // are escaped first; the 300 ms delay lets the page finish rendering before the
            // postback fires.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Start Migrating...", "setTimeout('" + script.Replace("'", "\\'") + "', 300);", true);
        }
    }

    private void BindAbsenceCodeCheckList()
    {
        clsAbsenceCodeDAL AbsenceCodeDAL = new clsAbsenceCodeDAL();
        clsAbsenceCodeEAL AbsenceCodeEAL = new clsAbsenceCodeEAL();

        // The returned table supplies the AbsenceCode column for display text and AbsenceCodeId
        // for item values.
        DataTable dtAbsenceCheckList = AbsenceCodeDAL.SelectCustomRecords(AbsenceCodeEAL, true);

        chkAbsenceCode.DataSource = dtAbsenceCheckList;
        chkAbsenceCode.DataTextField = "AbsenceCode";
        chkAbsenceCode.DataValueField = "AbsenceCodeId";
        chkAbsenceCode.DataBind();

        clsCommon.DisposeOf(AbsenceCodeEAL);
        clsCommon.DisposeOf(AbsenceCodeDAL);
        clsCommon.DisposeOf(dtAbsenceCheckList);

        // After binding, every code starts selected and the summary text box lists them all.
        SetAbsenceCodeList();

        //Event attach to CheckList
        chkAbsenceCode.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + this.txtCreatorCombo.ClientID + "','" + this.hidCreatorVal.ClientID + "');");

        //For ALL Check button -------- 
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + this.txtCreatorCombo.ClientID + "','" + this.hidCreatorVal.ClientID + "');");
    }

    /// <summary>
    /// Selects every absence code and writes their display texts to the summary box. For items AL
    /// and SL the loop builds "AL, SL, ", TrimEnd drops the space and TrimEnd(',') leaves "AL, SL".
    /// </summary>
    private void SetAbsenceCodeList()
    {
        chkCreatorAll.Checked = true;

        string absenceCodeList = "";

        foreach (ListItem li in chkAbsenceCode.Items)
        {
            absenceCodeList += li.Text + ", ";
            li.Selected = true;
        }

        absenceCodeList = absenceCodeList.TrimEnd().TrimEnd(',');
        txtCreatorCombo.Text = absenceCodeList;
    }

    /// <summary>
    /// Returns the ids of selected codes, comma separated, for the employee query. Ids 3 and 5 give
    /// "3,5"; with nothing selected the result is an empty string.
    /// </summary>
    private string GetAbsenceCodeList()
    {
        string absenceCodeList = "";
        foreach (ListItem li in chkAbsenceCode.Items)
            if (li.Selected)
                absenceCodeList = absenceCodeList + li.Value + ",";

        absenceCodeList = absenceCodeList.TrimEnd().TrimEnd(',');
        return absenceCodeList;
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            // SetToDateAndDays returns a pipe-separated string whose first three parts are read
            // back as from date, to date and day count.
            string[] dateToArr = SetToDateAndDays(txtFromDate.Text, txtToDate.Text, txtDays.Text, true).Split('|');
            if (dateToArr.Length > 1)
            {
                txtFromDate.Text = dateToArr[0];
                txtToDate.Text = dateToArr[1];
                txtDays.Text = dateToArr[2];
            }

            try
            {
                // Only queues the client-side postback; the report itself is built on the
                // following request.
                StartDoPostBack(true);
            }
            catch (Exception ex)
            {
                lblErrorMsg.Text = ex.Message;
            }
        }
    }

    protected void lnkRefreshData_Click(object sender, EventArgs e)
    {
        // This link is the trigger for mailing the last loaded report.
        SendEmail();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
    }

    private void ResetSearchControls()
    {
        // Assigning an empty value selects the list item whose value is empty, such as the "All
        // Company" entry added when the company list is filled.
        ddlCompany.SelectedValue = "";
        ddlDepartment.SelectedValue = "";
        txtEmployee.Text = "";

        txtFromDate.Text = "";
        txtToDate.Text = "";

        SetAbsenceCodeList();
    }

    protected void rvReport_ReportRefresh(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (((IMasterPage)this.Master).HasViewRights)
        {
            // Rebuilds the report from the current filter controls when the viewer's own refresh
            // is used.
            LoadReport();
        }
    }

    private void LoadReport()
    {
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/RptLeaveReport.rdlc";
        // Export buttons follow the same view-rights flag that guards the page.
        rvReport.ShowExportControls = ((IMasterPage)this.Master).HasViewRights;

        // These four parameter names must match parameters declared in the RDLC file, or
        // SetParameters throws.
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("FilterCriteria", GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CompanyName", SessionUtility.CompanyName));

        clsEmployeeDAL EmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL EmployeeEAL = new clsEmployeeEAL();

        EmployeeEAL.EmployeeSearchString = clsCheckDBNull.ToStr(txtEmployee.Text);
        EmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
        EmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
        EmployeeEAL.FromDate = clsCheckDBNull.ToDateTime(txtFromDate.Text);
        EmployeeEAL.ToDate = clsCheckDBNull.ToDateTime(txtToDate.Text);
        EmployeeEAL.AbsenceCodeList = GetAbsenceCodeList();

        // The table is cached so SendEmail can render the same rows later without querying again.
        DataTable dt = EmployeeDAL.SelectLeaveReport(EmployeeEAL, SessionUtility.UserID);
        Session["dtLeaveReport"] = dt;
        rvReport.LocalReport.DataSources.Clear();
        // "DataSet1" must match the dataset name in the RDLC file for the rows to bind.
        Microsoft.Reporting.WebForms.ReportDataSource crdsDataSource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", dt);
        rvReport.LocalReport.DataSources.Add(crdsDataSource);
        rvReport.DataBind();
    }

    /// <summary>
    /// Renders the cached table to a file and mails it. If no report was loaded this request
    /// session, the cached value is an empty string and the user is asked to load the report first.
    /// </summary>
    private void SendEmail()
    {
        DataTable dt = new DataTable();
        dt = Session["dtLeaveReport"] as DataTable;
        if (dt == null)
        {
            lblEmailSendOrErrMsg.Style.Add("color", "Red");
            lblEmailSendOrErrMsg.Text = "Please load the report before sending email.";
            return;
        }

        // The viewer state does not carry over between requests, so path, parameters and data
        // source are set again here from the cached table; the filter text comes from the current
        // control values.
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/RptLeaveReport.rdlc";
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("FilterCriteria", GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        rvReport.LocalReport.SetParameters(new Microsoft.Reporting.WebForms.ReportParameter("CompanyName", SessionUtility.CompanyName));

        rvReport.LocalReport.DataSources.Clear();
        Microsoft.Reporting.WebForms.ReportDataSource crdsDataSource = new Microsoft.Reporting.WebForms.ReportDataSource("DataSet1", dt);
        rvReport.LocalReport.DataSources.Add(crdsDataSource);

        //For attachment
        int RType = clsCheckDBNull.ToInt(Session["Report_Format"]);
        string reportType = string.Empty;
        string fileExtension = string.Empty;
        if (RType == (int)clsEnum.Report_Format.Excel)
        {
            reportType = "Excel";
            fileExtension = ".xls";
        }
        else if (RType == (int)clsEnum.Report_Format.PDF)
        {
            reportType = "PDF";
            fileExtension = ".PDF";
        }
        else if (RType == (int)clsEnum.Report_Format.Word)
        {
            reportType = "Word";
            fileExtension = ".doc";
        }
        string fileName = "LeaveReport_";
        DateTime curDate = DateTime.Now;
        // The timestamp uses day, month, year, then hh, a 12-hour clock field, then minutes and
        // seconds.
        string fnName = fileName + curDate.ToString("ddMMyyyyhhmmss") + fileExtension;
        Session["FileName"] = fnName;
        // The download folder is created on first use so File.Create does not fail on a missing
        // directory.
        if (!System.IO.Directory.Exists(Server.MapPath("~/Reports/download/")))
        {
            System.IO.Directory.CreateDirectory(Server.MapPath("~/Reports/download/"));
        }
        String mimetype;
        String encoding;
        String filenameExtension;
        String[] streamids;
        Microsoft.Reporting.WebForms.Warning[] warnings;
        byte[] bytes = rvReport.LocalReport.Render(
           reportType, null, out mimetype, out encoding,
           out filenameExtension,
           out streamids, out warnings);
        using (System.IO.FileStream fs = System.IO.File.Create(Server.MapPath("~/Reports/download/") + fnName))
        {
            fs.Write(bytes, 0, bytes.Length);
        }

        // Session["FileName"] was set just above, so this resolves to the same file written by the
        // stream.
        string _FileName = clsCheckDBNull.ToStr(Server.MapPath("~/Reports/download/" + clsCheckDBNull.ToStr(Session["FileName"])));

        bool sent = false;

        // The one-row table gives the mail template a ReportName value of "Leave".
        DataTable datatable = new DataTable();
        datatable.Columns.Add("ReportName", typeof(String));

        DataRow dr = datatable.NewRow();

        dr["ReportName"] = "Leave";

        datatable.Rows.Add(dr);
        datatable.AcceptChanges();

        // The rendered file is attached and sent to the address held in Session["EmailAddress"].
        sent = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.REPORT_EMAIL, datatable, clsCheckDBNull.ToStr(Session["EmailAddress"]), "", false, _FileName);

        if (sent)
        {
            lblEmailSendOrErrMsg.Style.Add("color", "Green");
            lblEmailSendOrErrMsg.Text = "Email has been sent successfully.";
        }
        else
        {
            lblEmailSendOrErrMsg.Style.Add("color", "Red");
            lblEmailSendOrErrMsg.Text = "Error when try to send mail, kindly check email settings.";
        }
    }

    /// <summary>
    /// Builds the human-readable filter line printed on the report. Dates always appear; employee,
    /// company and department only when set; absence codes last, from the summary box.
    /// </summary>
    private string GetFilterCriteria()
    {
        String paramList = string.Empty;

        paramList = "From Date : " + clsCommon.GetDateString(txtFromDate.Text) + ", To Date : " + clsCommon.GetDateString(txtToDate.Text) + ", ";

        if (txtEmployee.Text != string.Empty)
            paramList += "Employee Code Or First Name Or Last Name Or Clocking Number Like " + txtEmployee.Text.Trim() + ", ";

        // For a dropdown, Text returns the selected value, so the "All Company" entry with an
        // empty value is left out of the criteria.
        if (ddlCompany.Text != string.Empty)
            paramList += "Company : " + ddlCompany.SelectedItem.Text.Trim() + ", ";

        if (ddlDepartment.Text != string.Empty)
            paramList += "Department : " + ddlDepartment.SelectedItem.Text.Trim() + ", ";

        paramList += "Absence Code List : " + txtCreatorCombo.Text.Trim();

        // Trims outer spaces, then commas at either end of the string.
        paramList = paramList.Trim().Trim(',');
        return paramList;
    }

    #endregion


    #region "Other Functions"
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(Title);
        }
    }
    #endregion
}
