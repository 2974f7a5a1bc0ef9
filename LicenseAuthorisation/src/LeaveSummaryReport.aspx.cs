/*
 * Shows a leave summary report with a per-employee subreport and can email the rendered report.
 * Filters are an employee, that employee's leave entitlement period, and a quarter checkbox. When
 * the checkbox is ticked, the employee and period are not sent to the queries. LoadReport stores
 * the main table in Session["dtLeaveSummary"], and SendEmail re-renders from it, so a report must
 * be loaded first. Every path that renders attaches LocalReport_SubreportProcessing beforehand,
 * because that handler is what supplies each subreport's data.
 */
using System;
using System.Data;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using Microsoft.Reporting.WebForms;

using TAClientCommon;
public partial class Reports_LeaveSummaryReport : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Redirects users without view rights before any control is filled.
        SetPageAccessRights();
        if (!IsPostBack)
        {
            rvReport.BorderWidth = Unit.Pixel(1);
            rvReport.BorderStyle = BorderStyle.Solid;
            rvReport.BorderColor = Color.FromArgb(213, 223, 229);
            rvReport.BackColor = Color.FromArgb(227, 242, 255);
            rvReport.SplitterBackColor = Color.FromArgb(116, 156, 189);
            
            clsCommon.FillEmployeeDropdown(ddlEmployee, "Select Employee", "", true);
            // The period list depends on the selected employee, so it is filled after the employee
            // dropdown.
            clsCommon.FillLeaveEntitlementPeriodsDropdown(ddlLeaveEntitlement, TAClientCommon.clsCheckDBNull.ToDecimal(ddlEmployee.SelectedValue));
            ddlEmployee.Focus();

            Session["lnkRefreshData"] = lnkRefreshData.ClientID;
            // The empty string makes the "as DataTable" cast in SendEmail give null until a report
            // has been loaded.
            Session["dtLeaveSummary"] = "";
        }
        // Registered on every response, including postbacks, so the client-side checkbox handler
        // runs each time the page is shown.
        ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "chkShowQuarterDataClientCheckedChange", "chkShowQuarterDataClientCheckedChange();", true);
    }
    protected void ddlEmployee_SelectedIndexChanged(object sender, EventArgs e)
    {
        clsCommon.FillLeaveEntitlementPeriodsDropdown(ddlLeaveEntitlement, TAClientCommon.clsCheckDBNull.ToDecimal(ddlEmployee.SelectedValue));
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)this.Page.Master).HasViewRights)
        {
            rvReport.LocalReport.DataSources.Clear();
            // Subreports pull their data through this event, so it must be attached before the
            // viewer processes the report.
            rvReport.LocalReport.SubreportProcessing += new Microsoft.Reporting.WebForms.SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
            LoadReport();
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
    private void ResetSearchControls()
    {
        ddlEmployee.SelectedValue = "";
        // The handler is called directly, with null arguments, so the period list is refilled for
        // the cleared employee.
        ddlEmployee_SelectedIndexChanged(null,null);
        chkShowQuarterData.Checked = false;
    }
    protected void rvReport_ReportRefresh(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (((IMasterPage)this.Page.Master).HasViewRights)
        {
            rvReport.LocalReport.DataSources.Clear();
            rvReport.LocalReport.SubreportProcessing += new Microsoft.Reporting.WebForms.SubreportProcessingEventHandler(LocalReport_SubreportProcessing);

            LoadReport();
        }
    }
    /// <summary>
    /// Sets the rdlc path and the five report parameters, then fetches the summary for the current
    /// user. The data source name "DataSet1" must match the dataset defined in the rdlc.
    /// </summary>
    private void LoadReport()
    {
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/RptLeaveSummary.rdlc";
        rvReport.ShowExportControls = ((IMasterPage)Master).HasViewRights;
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", this.GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", SessionUtility.DurationDisplayUnit.ToString()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", SessionUtility.CompanyName));
        DAL.clsEmployeeDAL objEmp = new DAL.clsEmployeeDAL();

        EAL.clsEmployeeEAL objEmpEAL = new EAL.clsEmployeeEAL();
        // In quarter mode the employee and period ids keep the entity's defaults. Only the
        // checkbox flag and the user id then select the data.
        if (!chkShowQuarterData.Checked)
        {
            objEmpEAL.EmployeeId = TAClientCommon.clsCheckDBNull.ToDecimal(ddlEmployee.SelectedValue);
            objEmpEAL.EmployeeLeaveID = TAClientCommon.clsCheckDBNull.ToDecimal(ddlLeaveEntitlement.SelectedValue);
        }

        DataTable dtbl = objEmp.SelectLeaveSummaryReport(objEmpEAL,chkShowQuarterData.Checked,SessionUtility.UserID);

        // Kept for SendEmail, which renders this table rather than re-querying.
        Session["dtLeaveSummary"] = dtbl;
        rvReport.LocalReport.DataSources.Clear();
        ReportDataSource datasource = new ReportDataSource("DataSet1", dtbl);
        rvReport.LocalReport.DataSources.Add(datasource);
        rvReport.DataBind();
    }

    /// <summary>
    /// Follows the same steps as loading: attach the subreport handler, set the path and
    /// parameters, and bind the Session table. It then renders in the session's format, saves the
    /// file under ~/Reports/download/ with a LeaveSummary_ name, and mails it with the report name
    /// "Leave Summary".
    /// </summary>
    private void SendEmail()
    {
        DataTable dt = new DataTable();
        dt = Session["dtLeaveSummary"] as DataTable;
        if (dt == null)
        {
            lblEmailSendOrErrMsg.Style.Add("color", "Red");
            lblEmailSendOrErrMsg.Text = "Please load the report before sending email.";
            return;
        }
        rvReport.LocalReport.DataSources.Clear();
        // Rendering also processes subreports, so the handler is needed here as well.
        rvReport.LocalReport.SubreportProcessing += new Microsoft.Reporting.WebForms.SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/RptLeaveSummary.rdlc";
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", this.GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));
        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", SessionUtility.DurationDisplayUnit.ToString()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", SessionUtility.CompanyName));
        rvReport.LocalReport.DataSources.Clear();
        ReportDataSource datasource = new ReportDataSource("DataSet1", dt);
        rvReport.LocalReport.DataSources.Add(datasource);
        int iFileFormat = TAClientCommon.clsCheckDBNull.ToInt(Session["Report_Format"]);
        string sFileFormat = string.Empty;
        string sExtension = string.Empty;
        // Unknown format values leave both the format name and the extension empty.
        if (iFileFormat == (int)clsEnum.Report_Format.Excel)
        {
            sFileFormat = "Excel";
            sExtension = ".xls";
        }
        else if (iFileFormat == (int)clsEnum.Report_Format.PDF)
        {
            sFileFormat = "PDF";
            sExtension = ".PDF";
        }
        else if (iFileFormat == (int)clsEnum.Report_Format.Word)
        {
            sFileFormat = "Word";
            sExtension = ".doc";
        }
        // The time stamp uses the 12-hour "hh", with no AM/PM marker.
        string sFileName = "LeaveSummary_" + System.DateTime.Now.ToString("ddMMyyyyhhmmss") + sExtension;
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

        // Physical path of the saved file, rebuilt from Session["FileName"].
        string strVirtualPath = TAClientCommon.clsCheckDBNull.ToStr(Server.MapPath("~/Reports/download/" + TAClientCommon.clsCheckDBNull.ToStr(Session["FileName"])));

        bool blMailStatus = false;
        DataTable dtbl = new DataTable();
        dtbl.Columns.Add("ReportName", typeof(string));
        
        DataRow dr;
        dr = dtbl.NewRow();
        dr["ReportName"] = "Leave Summary";
        dtbl.Rows.Add(dr);
        dtbl.AcceptChanges();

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
    /// Runs once for each subreport instance. It reads the first value of the subreport's
    /// EmployeeIdref parameter and adds the period filter only outside quarter mode. It supplies
    /// the rows as "dsSubLeaveSummary", the name the subreport expects.
    /// </summary>
    protected void LocalReport_SubreportProcessing(object sender, Microsoft.Reporting.WebForms.SubreportProcessingEventArgs e)
    {
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();

        EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();
        objEmployeeEAL.EmployeeId = TAClientCommon.clsCheckDBNull.ToDecimal(e.Parameters["EmployeeIdref"].Values[0]);
        if (!chkShowQuarterData.Checked)
        {
            objEmployeeEAL.EmployeeLeaveID = TAClientCommon.clsCheckDBNull.ToDecimal(ddlLeaveEntitlement.SelectedValue);
        }

        DataTable dtbl = objEmployeeDAL.SelectLeaveSummarySubReport(objEmployeeEAL,chkShowQuarterData.Checked,SessionUtility.UserID);
        e.DataSources.Add(new ReportDataSource("dsSubLeaveSummary", dtbl));

        clsCommon.DisposeOf(objEmployeeDAL);
        clsCommon.DisposeOf(objEmployeeEAL);
        clsCommon.DisposeOf(dtbl);
    }
    private string GetFilterCriteria()
    {
        string sFilterCriteria = string.Empty;
        // For a DropDownList, Text returns the selected value, so an item whose value is empty
        // adds no label.
        if (ddlEmployee.Text != string.Empty)
        {
            sFilterCriteria = sFilterCriteria + "Employee : " + ddlEmployee.SelectedItem.Text.Trim() + ", ";
        }
        if (ddlLeaveEntitlement.Text != string.Empty)
        {
            sFilterCriteria = sFilterCriteria + "Leave Entitlement Period : " + ddlLeaveEntitlement.SelectedItem.Text.Trim() + ", ";
        }
        // Quarter mode replaces the whole string, dropping any employee or period text. For
        // example, "Employee : A, Leave Entitlement Period : P, " becomes "Current Quarter's Leave
        // Data".
        if (chkShowQuarterData.Checked)
        {
            sFilterCriteria = "Current Quarter's Leave Data";
        }
        // Removes the trailing space and then the trailing comma, so "Employee : A, " becomes
        // "Employee : A".
        sFilterCriteria = sFilterCriteria.Trim().Trim(new char[] { ',' });
        return sFilterCriteria;
    }

    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(this.Title);
        }
    }
}
