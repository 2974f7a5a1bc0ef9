/*
 * Renders an employee error report in a ReportViewer and can email it as a file. Search does not
 * load the report directly: btnSearch_Click registers a script that shows a loading panel and then
 * posts back with event target "DoPostManuallyForMaster", and Page_Load on that next request calls
 * ContinueLoadReport, which runs LoadReport. LoadReport keeps the fetched table in
 * Session["dtEmployeeError"]. SendEmail reads that table back, renders it in the session's chosen
 * format into ~/Reports/download/ and mails the file. So the report must be loaded before an email
 * can be sent.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.IO;
using System.Drawing;
using Microsoft.Reporting.WebForms;
using System.Web.Security;

using TAClientCommon;

public partial class Reports_ErrorReport : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // The rights check comes first so a user without view rights is redirected before any
        // dropdown is filled or any report work starts.
        SetPageAccessRights();
        if (!IsPostBack)
        {
            // The dropdowns and viewer styling are set only on the first request; on postbacks the
            // controls keep their values from view state.
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            rvReport.BorderWidth = Unit.Pixel(1);
            rvReport.BorderStyle = BorderStyle.Solid;
            rvReport.BorderColor = Color.FromArgb(213, 223, 229);
            rvReport.BackColor = Color.FromArgb(227, 242, 255);
            rvReport.SplitterBackColor = Color.FromArgb(116, 156, 189);
            // The link's client id is kept in Session under this key; clicking the link calls
            // SendEmail.
            Session["lnkRefreshData"] = lnkRefreshData.ClientID;
            // Storing an empty string rather than a table makes the "as DataTable" cast in
            // SendEmail yield null, so email is refused until LoadReport has run.
            Session["dtEmployeeError"] = "";
        }
        txtFromDate.Focus ();
        // This runs on every request, but it acts only when the request is the manual postback
        // queued by StartDoPostBack.
        ContinueLoadReport();
    }
    /// <summary>
    /// Continues the two-step load. It checks __EVENTTARGET and __EVENTARGUMENT (the
    /// postEventSourceID and postEventArgumentID keys). For example, the queued argument "1:End:"
    /// is not equal to "End", so the check passes. It waits two seconds in two one-second sleeps
    /// and then loads the report. On failure it shows the message and hides the loading panel.
    /// </summary>
    void ContinueLoadReport()
    {
        if (TAClientCommon.clsCheckDBNull.ToStr(Request.Params[postEventSourceID]) == "DoPostManuallyForMaster" && clsCheckDBNull.ToStr(Request.Params[postEventArgumentID]) != "End")
        {
            try
            {
                for (int j = 0; j < 2; j++)
                {
                    System.Threading.Thread.Sleep(1000);
                }

                LoadReport();
                // With false, StartDoPostBack registers no script, so no further manual postback
                // is queued.
                StartDoPostBack(false);
            }
            catch (Exception ex)
            {
                lblErrorMsg.Text = ex.Message;
                // On failure the loading panel that was shown before the postback must be hidden
                // here, or it would stay on screen.
                string sScript = "document.getElementById('divLoading').style.display = 'none';";
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "EndMigrating", "setTimeout('" + sScript.Replace("'", "\\'") + "', 300);", true);
            }
        }
    }
    /// <summary>
    /// Method to do manual post back
    /// </summary>
    /// <param name="IsLoading">This identifies that what ever the currently  going on is for loading or for completion after loading</param>
    void StartDoPostBack(bool IsLoading)
    {
        // Only the loading branch has a body. It queues a client script that runs 300 ms after
        // page load. The script shows divLoading, writes the wait message, and calls __doPostBack
        // so that the next request reaches ContinueLoadReport.
        if (IsLoading)
        {
            //this will  trigger the page to show modal popup
            string sArgs = "1".ToString() + ":" + "End" + ":";
            string sMessage = "Please wait, report is loading...";
            //Call JavaScript function direclty will wait till complete page laod get over 
            string sScript = "document.getElementById('divLoading').style.display = 'block';" + 
                             "document.getElementById(lblLoadingMessageId).innerHTML = '" + sMessage + "';" +
                             "__doPostBack('DoPostManuallyForMaster','" + sArgs + "');";
            // The script is wrapped in setTimeout('...'), so every single quote inside it is
            // escaped first to keep the string literal intact.
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Start Migrating...", "setTimeout('" + sScript.Replace("'", "\\'") + "', 300);", true);
        }

    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Master).HasViewRights)
        {
            string[] sValues;
            // The helper's result is split on '|'. When there is more than one part, the first
            // three parts are written back into the from, to and days boxes, in that order.
            sValues = AdminBaseClass.SetToDateAndDays(txtFromDate.Text,txtToDate.Text,txtDays.Text,true).Split('|');
            if (sValues.Length > 1)
            {
                txtFromDate.Text = sValues[0];
                txtToDate.Text = sValues[1];
                txtDays.Text = sValues[2];
            }

            try
            {
                //Call Manual Post back 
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
        SendEmail();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
    }
    /// <summary>
    /// Redirects to the error page, passing the page title, when the master page reports no view
    /// rights.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(this.Title);
        }
    }
    private void ResetSearchControls()
    {
        ddlCompany.ClearSelection();
        ddlDepartment.ClearSelection();

        txtFromDate.Text = string.Empty;
        txtDays.Text = string.Empty;
        txtToDate.Text = string.Empty;
            
        txtFromDate.Focus();
    }
    /// <summary>
    /// A refresh from the viewer rebuilds the report from the current control values and also
    /// replaces the table held in Session.
    /// </summary>
    protected void rvReport_ReportRefresh(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (((IMasterPage)Master).HasViewRights)
        {
            LoadReport();
        }
    }
    /// <summary>
    /// Builds the report. It sets the rdlc path and the four report parameters, then queries by
    /// user id, from and to dates, company and department. Only the first table of the result is
    /// used. The data source name "ErrorReport" must match the dataset name inside the rdlc.
    /// </summary>
    private void LoadReport()
    {
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/ErrorReport.rdlc";
        // Export buttons in the viewer are shown only for users with view rights.
        rvReport.ShowExportControls = ((IMasterPage)Master).HasViewRights;
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", this.GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", SessionUtility.CompanyName));
        DAL.clsEmployeeDAL objEmp = new DAL.clsEmployeeDAL();
        DataTable dtbl = objEmp.SelectErrorReport(SessionUtility.UserID, TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text.Trim()),
                    TAClientCommon.clsCheckDBNull.ToDateTime(txtToDate.Text.Trim()),
                    TAClientCommon.clsCheckDBNull.ToInt(ddlCompany.SelectedValue), 
                    TAClientCommon.clsCheckDBNull.ToInt(ddlDepartment.SelectedValue)).Tables[0];
        // This table is what SendEmail renders later, so an email always reflects the last loaded
        // report, not the current filters.
        Session["dtEmployeeError"] = dtbl;
        rvReport.LocalReport.DataSources.Clear();
        ReportDataSource datasource = new ReportDataSource("ErrorReport", dtbl);
        rvReport.LocalReport.DataSources.Add(datasource);
        rvReport.DataBind();
    }
    /// <summary>
    /// Emails the last loaded report. It rebuilds the viewer's local report from the Session table,
    /// renders it in the format held in Session["Report_Format"], and saves the bytes under
    /// ~/Reports/download/. It then calls the mail helper with that file and shows green on success
    /// or red on failure.
    /// </summary>
    private void SendEmail()
    {
        DataTable dt = new DataTable();
        // When the Session value is still the empty string set at first load, the cast gives null.
        dt = Session["dtEmployeeError"] as DataTable;
        if (dt == null)
        {
            lblEmailSendOrErrMsg.Style.Add("color", "Red");
            lblEmailSendOrErrMsg.Text = "Please load the report before sending email.";
            return;
        }
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/ErrorReport.rdlc";
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", this.GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", SessionUtility.CompanyName));
        rvReport.LocalReport.DataSources.Clear();
        ReportDataSource datasource = new ReportDataSource("ErrorReport", dt);
        rvReport.LocalReport.DataSources.Add(datasource);
        int iFileFormat = TAClientCommon.clsCheckDBNull.ToInt(Session["Report_Format"]);
        string sFileFormat=string.Empty;
        string sExtension = string.Empty;
        // Excel, PDF and Word map to the renderer's format names with the extensions .xls, .PDF
        // and .doc. For any other value, both strings stay empty.
        if(iFileFormat == (int)clsEnum.Report_Format.Excel)
        {
            sFileFormat = "Excel";
            sExtension = ".xls";
        }
        else if(iFileFormat == (int)clsEnum.Report_Format.PDF)
        {
            sFileFormat = "PDF";
            sExtension = ".PDF";
        }
        else if(iFileFormat == (int)clsEnum.Report_Format.Word)
        {
            sFileFormat = "Word";
            sExtension = ".doc";
        }
        // "hh" is the 12-hour clock with no AM/PM marker, so 03:05:09 and 15:05:09 both give the
        // time part "030509".
        string sFileName = "ErrorReport_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss") + sExtension;
        Session["FileName"] = sFileName;
        if (!Directory.Exists(Server.MapPath("~/Reports/download/")))
        {
            Directory.CreateDirectory(Server.MapPath("~/Reports/download/"));
        }
        string mimeType;
        string encoding;
        string filenameExtension;
        string[] streams;
        Warning[] warnings;
        byte[] bytes = rvReport.LocalReport.Render(sFileFormat, null, out mimeType, out encoding, out filenameExtension, out streams, out warnings);
        using (FileStream fs = File.Create(Server.MapPath("~/Reports/download/") + sFileName))
        {
            fs.Write(bytes, 0, bytes.Length);
        }
        
        // Despite its name, this holds the physical path from Server.MapPath of the file just
        // written. It is rebuilt from the name stored in Session["FileName"].
        string strVirtualPath = TAClientCommon.clsCheckDBNull.ToStr(Server.MapPath("~/Reports/download/" + TAClientCommon.clsCheckDBNull.ToStr(Session["FileName"])));

        bool blMailStatus = false;
        // A one-row table with a ReportName column holding "Error Report" is passed to the mail
        // helper along with the file path.
        DataTable dtbl = new DataTable();
        dtbl.Columns.Add("ReportName", typeof(string));

        DataRow dr;
        dr = dtbl.NewRow();
        dr["ReportName"] = "Error Report";
        dtbl.Rows.Add(dr);
        dtbl.AcceptChanges();

        // The recipient comes from Session["EmailAddress"]; an absent value becomes an empty
        // string through ToStr.
        blMailStatus = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.REPORT_EMAIL, dtbl, TAClientCommon.clsCheckDBNull.ToStr(Session["EmailAddress"]), "", false, strVirtualPath);
        if (blMailStatus)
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
    /// Joins each non-empty filter as "Label : value, " and then trims the trailing space and
    /// comma. For example, from "01/02" and to "05/02" give "From : 01/02, To : 05/02, To : 05/02"
    /// minus the duplicate, that is "From : 01/02, To : 05/02". With no filters set, the result is
    /// an empty string.
    /// </summary>
    private string GetFilterCriteria()
    {
        string sFilterCriteria = string.Empty;
        if (txtFromDate.Text != string.Empty)
        {
            sFilterCriteria = sFilterCriteria + "From : " + txtFromDate.Text.Trim() + ", ";
        }
        if (txtToDate.Text != string.Empty)
        {
            sFilterCriteria = sFilterCriteria + "To : " + txtToDate.Text.Trim() + ", ";
        }
        if (ddlCompany.SelectedValue != string.Empty)
        {
            sFilterCriteria = sFilterCriteria + "Company : " + ddlCompany.SelectedItem.Text + ", ";
        }
        if (ddlDepartment.SelectedValue != string.Empty)
        {
            sFilterCriteria = sFilterCriteria + "Department : " + ddlDepartment.SelectedItem.Text + ", ";
        }
        sFilterCriteria = sFilterCriteria.Trim().Trim(new char[] { ',' });
        return sFilterCriteria;
    }
}
