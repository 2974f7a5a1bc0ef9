/*
 * Shows an employee warning report filtered by dates, employee, company, department and absence
 * codes, and can e-mail that report as an attachment. A search does not load the report at once.
 * btnSearch_Click queues a script that shows a loading panel and posts back as
 * DoPostManuallyForMaster, and on the next Page_Load ContinueLoadReport sees that event and calls
 * LoadReport. LoadReport caches the fetched table in Session["dtEmployeeWarning"]. SendEmail,
 * reached through lnkRefreshData, renders that cached table in the format given by
 * Session["Report_Format"], saves it under ~/Reports/download/ and mails it. GetFilterCriteria and
 * GetWarningCodeList turn the current control values into the printed filter text and the query's
 * code list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using Microsoft.Reporting.WebForms;
using TAClientCommon;

public partial class Reports_EmployeeWarning : AdminBaseClass
{
    #region ****************Import Control Object***********

    #endregion


    #region ****************Event Handlers******************

    /// <summary>
    /// Access is checked on every request, before any control is filled or any report is loaded.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        SetPageAccessRights();

        if (!IsPostBack)
        {
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);

            ///add formating for the report
            this.rvReport.BorderWidth = Unit.Pixel(1);
            this.rvReport.BorderStyle = BorderStyle.Solid;
            this.rvReport.BorderColor = System.Drawing.Color.FromArgb(213, 223, 229);
            this.rvReport.BackColor = System.Drawing.Color.FromArgb(227, 242, 255);
            this.rvReport.SplitterBackColor = System.Drawing.Color.FromArgb(116, 156, 189);

            // Binding the warning codes also selects all of them and fills txtWarningCombo, so a
            // first search covers every code.
            BindWarningList();
            // Keeps the client-side id of the e-mail link in session, where other code can read it
            // to raise lnkRefreshData_Click.
            Session["lnkRefreshData"] = lnkRefreshData.ClientID;
            // Clears the cached table on first load. SendEmail reads this value as a DataTable, so
            // until LoadReport replaces it an e-mail request only asks for the report to be loaded.
            Session["dtEmployeeWarning"] = string.Empty;

        }

        txtFromDate.Focus();
        // Runs on every load but only acts on the postback queued by StartDoPostBack; other
        // postbacks pass through unchanged.
        ContinueLoadReport();

    }

    private void ContinueLoadReport()
    {
        // StartDoPostBack sends the argument "1:End:", which is not equal to "End", so that
        // postback passes this test and the report loads.
        if (clsCheckDBNull.ToStr(Request.Params[postEventSourceID]) == "DoPostManuallyForMaster" &&
            clsCheckDBNull.ToStr(Request.Params[postEventArgumentID]) != "End")
        {
            try
            {
                
                // Two one-second waits hold the request for about two seconds before the query
                // runs.
                for (int i = 0; i < 2; i++)
                {
                    System.Threading.Thread.Sleep(1000); // stop current thread for 2 second
                }


                //Load Report Data
                LoadReport();


                //Close Progress Bar
                StartDoPostBack(false);
            }
            catch (Exception ex)
            {
                lblErrorMsg.Text = ex.Message;
                // On failure the loading panel is hidden again so the error text can be seen.
                // Single quotes are escaped because the script sits inside a quoted setTimeout
                // string.
                string str = @"document.getElementById('divLoading').style.display = 'none';";
                ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "EndMigrating", "setTimeout('" + str.Replace(@"'", @"\'") + "', 300);", true);
            }
        }
    }


    /// <summary>
    /// With IsLoading true it queues a script that, after 300 ms, shows divLoading, sets the
    /// loading text and posts back as DoPostManuallyForMaster; with false it registers nothing.
    /// </summary>
    private void StartDoPostBack(bool IsLoading)
    {
        if (IsLoading)
        {
            //Start Progress Bar
            string strArg = (1).ToString() + ":" + "End" + ":";
            string lblText = "Please wait, report is loading...";
            // lblLoadingMessageId is an unquoted identifier inside the script, so it is read on
            // the client and is not a server value.
            string str = @"document.getElementById('divLoading').style.display = 'block';document.getElementById(lblLoadingMessageId).innerHTML = '" + lblText + @"';__doPostBack('DoPostManuallyForMaster','" + strArg + @"');";
            ScriptManager.RegisterStartupScript(this.Page, this.GetType(), "Start Migrating...", "setTimeout('" + str.Replace(@"'", @"\'") + "', 300);", true);
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (Master.HasViewRights)
        {
            // SetToDateAndDays gives a "|"-separated string whose parts are written back as from
            // date, to date and day count; the fields change only when the split yields more than
            // one part.
            string[] arrFillDate=SetToDateAndDays(txtFromDate.Text, txtToDate.Text, txtDays.Text,true).Split('|');
            if(arrFillDate.Length>1)
            {
                txtFromDate.Text = arrFillDate[0];
                txtToDate.Text = arrFillDate[1];
                txtDays.Text = arrFillDate[2];
            }

            try
            {
                // The report is not loaded here; the queued postback reaches ContinueLoadReport on
                // the next request.
                StartDoPostBack(true);
            }
            catch (Exception ex)
            {
                lblErrorMsg.Text = ex.Message;
            }
        }
    }

    /// <summary>
    /// Mails only the last loaded report; no new query is run.
    /// </summary>
    protected void lnkRefreshData_Click(object sender, EventArgs e)
    {
        SendEmail();
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        // Every warning code is reselected before the other filters are cleared, so a search after
        // reset again covers all codes.
        SetWarningCodeList();
        ResetSearchControls();
    }

    #endregion

    #region ****************Custom Methods******************

    private void SetPageAccessRights()
    {
        if (!Master.HasViewRights)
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
        txtEmployee.Text = string.Empty;

        txtFromDate.Focus();
    }

    /// <summary>
    /// Raised by the viewer's own refresh; it queries again using the current filter controls
    /// instead of the cached table.
    /// </summary>
    protected void rvReport_ReportRefresh(object sender, System.ComponentModel.CancelEventArgs e)
    {
        if (Master.HasViewRights)
        {
            LoadReport();
        }
    }

    private void LoadReport()
    {
        //Specify report path
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/EmployeeWarning.rdlc";

        //Set ExportControl
        rvReport.ShowExportControls = Master.HasViewRights;

        ///Report Filtering Parameter
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));

        ///Report Header Parameter
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", SessionUtility.CompanyName));
        

        //Fill Report Data
        DAL.clsEmployeeDAL objEmployeeDAL = new DAL.clsEmployeeDAL();
        // The selected warning code ids reach the query as one comma-joined string from
        // GetWarningCodeList; company and department go as integers taken from their selected
        // values.
        DataTable dtEmployeeWarning = objEmployeeDAL.SelectEmployeeWarning(SessionUtility.UserID, clsCheckDBNull.ToStr(txtEmployee.Text), clsCheckDBNull.ToDateTime(txtFromDate.Text.Trim())
                        , clsCheckDBNull.ToDateTime(txtToDate.Text.Trim()), GetWarningCodeList()

                        , clsCheckDBNull.ToInt(ddlCompany.SelectedValue), clsCheckDBNull.ToInt(ddlDepartment.SelectedValue)).Tables[0];

        // Cached so SendEmail can render the same rows without a new query; every load replaces
        // it.
        Session["dtEmployeeWarning"] = dtEmployeeWarning;

        //set Report Data
        rvReport.LocalReport.DataSources.Clear();


        ReportDataSource rds = new ReportDataSource("EmployeeWarning", dtEmployeeWarning);
        rvReport.LocalReport.DataSources.Add(rds);


        //Render Report
        rvReport.DataBind();
    }

    private void SendEmail()
    {
        //Fill Report Data
        DataTable dtEmployeeWarning = new DataTable();

        // The "as" cast yields null both before any load and for the empty string stored on first
        // load, so either case stops here with a message.
        dtEmployeeWarning = Session["dtEmployeeWarning"] as DataTable;
        if (dtEmployeeWarning == null)
        {
            lblEmailSendOrErrMsg.Style.Add("color", "Red");
            lblEmailSendOrErrMsg.Text = "Please load the report before sending email.";
            return;
        }

        //Specify report path
        rvReport.LocalReport.ReportPath = "Reports/ReportFile/EmployeeWarning.rdlc";



        ///Report Filtering Parameter
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", SessionUtility.UserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", GetFilterCriteria()));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", SessionUtility.DefaultUICulture));

        ///Report Header Parameter
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", SessionUtility.CompanyName));


        //set Report Data
        rvReport.LocalReport.DataSources.Clear();

        ReportDataSource rds = new ReportDataSource("EmployeeWarning", dtEmployeeWarning);
        rvReport.LocalReport.DataSources.Add(rds);

        // Maps Session["Report_Format"] to a render format name and file extension; the Excel
        // value, for example, gives "Excel" and ".xls".
        int intReport = clsCheckDBNull.ToInt(Session["Report_Format"]);
        string extension = string.Empty;
        string reportType = string.Empty;
        string strFilename = string.Empty;

        if (intReport == (int)clsEnum.Report_Format.Excel)
        {
            reportType = "Excel";
            extension = ".xls";
        }
        else if (intReport == (int)clsEnum.Report_Format.PDF)
        {
            reportType = "PDF";
            extension = ".PDF";
        }
        else if (intReport == (int)clsEnum.Report_Format.Word)
        {
            reportType = "Word";
            extension = ".doc";
        }


        // The name is "EmployeeWarning_" plus day, month, year, hour, minute and second, then the
        // extension; Session["FileName"] keeps it for the attachment path below.
        strFilename = "EmployeeWarning_" + DateTime.Now.ToString("ddMMyyyyhhmmss") + extension;
        Session["FileName"] = strFilename;

        // The folder is created on demand so the first export can write its file.
        if (!System.IO.Directory.Exists(Server.MapPath("~/Reports/download/")))
        {
            System.IO.Directory.CreateDirectory(Server.MapPath("~/Reports/download/"));

        }


        string mimeType = string.Empty;
        string encoding = string.Empty;
        string extension1 = string.Empty;
        string[] streamids;
        Warning[] warnings;
        // Renders with no device settings; the out values are required by the call but are not
        // used afterwards.
        byte[] bytes = rvReport.LocalReport.Render(
            reportType, null, out mimeType, out encoding, out extension1,
            out streamids, out warnings);

        using (System.IO.FileStream fs = System.IO.File.Create(Server.MapPath("~/Reports/download/") + strFilename))
        {
            fs.Write(bytes, 0, bytes.Length);
        }


        // Rebuilds the same physical path from Session["FileName"] to pass as the attachment.
        string outputFilePathAttachement = clsCheckDBNull.ToStr(Server.MapPath("~/Reports/download/" + clsCheckDBNull.ToStr(Session["FileName"])));

        bool blnSend = false;

        // A one-row table holding the report name, passed to SendMailByEmailType as data for the
        // REPORT_EMAIL type.
        DataTable dt = new DataTable();
        dt.Columns.Add("ReportName", typeof(string));
        
        DataRow dtr = dt.NewRow();
        dtr["ReportName"] = "Employee Warning";
        dt.Rows.Add(dtr);
        dt.AcceptChanges();

        blnSend = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.REPORT_EMAIL, dt
                                , clsCheckDBNull.ToStr(Session["EmailAddress"]), "", false,
                                    outputFilePathAttachement);
        // Label colour and text follow the boolean result of the mail call.
        if (blnSend == true)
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
    /// Adds a "Label : value, " segment for each filter that has a value, then always the warning
    /// code list; Trim and Trim(',') strip outer spaces and any edge comma. With employee "E100",
    /// no dates and empty company and department values the result is "Employe : E100, Warning Code
    /// List : A, B".
    /// </summary>
    private string GetFilterCriteria()
    {
        string strFilterCriteria = string.Empty;

        if (txtFromDate.Text != string.Empty)
        {
            strFilterCriteria += "From : " + txtFromDate.Text.Trim() + ", ";
        }

        if (txtToDate.Text != string.Empty)
        {
            strFilterCriteria += "To : " + txtToDate.Text.Trim() + ", ";
        }

        if (clsCheckDBNull.ToStr(txtEmployee.Text) != string.Empty)
        {
            strFilterCriteria += "Employe : " + clsCheckDBNull.ToStr(txtEmployee.Text) + ", ";
        }

        // An item whose value is empty adds no company or department text.
        if (ddlCompany.SelectedValue != string.Empty)
        {
            strFilterCriteria += "Company : " + ddlCompany.SelectedItem.Text + ", ";
        }

        if (ddlDepartment.SelectedValue != string.Empty)
        {
            strFilterCriteria += "Department : " + ddlDepartment.SelectedItem.Text + ", ";
        }

        strFilterCriteria += "Warning Code List : " + txtWarningCombo.Text;


        //trim comma
        strFilterCriteria = strFilterCriteria.Trim().Trim(',');

        return strFilterCriteria;
    }





    /// <summary>
    /// Runs only on the first load. Ids become item values and codes item texts, and both onclick
    /// handlers pass the client ids of the all-box, the list, the summary text box and the hidden
    /// field to CheckItem and CheckAllItem.
    /// </summary>
    private void BindWarningList()
    {

        DataSet dsWarningCode = DAL.clsAbsenceCodeDAL.GetAllAbsenceCode();

        if (dsWarningCode != null && dsWarningCode.Tables.Count > 0)
        {
            chkWarning.DataSource = dsWarningCode.Tables[0];
            chkWarning.DataValueField = "AbsenceCodeId";
            chkWarning.DataTextField = "AbsenceCode";
            chkWarning.DataBind();

            ///setting all checkbox click
            SetWarningCodeList();


            chkWarning.Attributes.Add("onclick", "javascript:CheckItem('" + chkWarningAll.ClientID + "','"
                                            + chkWarning.ClientID + "','" + txtWarningCombo.ClientID + "','" + hidWarning.ClientID + "');");
            chkWarningAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkWarningAll.ClientID + "','"
                                            + chkWarning.ClientID + "','" + txtWarningCombo.ClientID + "','" + hidWarning.ClientID + "');");


        }
    }

    /// <summary>
    /// Joins the values of selected items with commas: ids 3 and 7 give "3,7,", then "3,7". With
    /// nothing selected the result is an empty string.
    /// </summary>
    private string GetWarningCodeList()
    {
        string strItem = "";

        foreach (ListItem li in chkWarning.Items)
        {
            if (li.Selected == true)
            {
                strItem += li.Value + ",";
            }

        }


        //to remove trailing whitespace
        strItem = strItem.TrimEnd();


        //to remove trailing comma
        strItem = strItem.TrimEnd(',');

        //Give Full
        return strItem;
    }

    /// <summary>
    /// Checks the all-box, selects every item and writes their texts to txtWarningCombo: texts A
    /// and B build "A, B, ", TrimEnd leaves "A, B," and TrimEnd(',') leaves "A, B".
    /// </summary>
    private void SetWarningCodeList()
    {
        chkWarningAll.Checked = true;
        string strItem = "";
        foreach (ListItem li in chkWarning.Items)
        {
            strItem += li.Text + ", ";
            li.Selected = true;

        }

        ///remove space after the last item
        strItem = strItem.TrimEnd();

        ///remove comma after the last line
        strItem = strItem.TrimEnd(',');

        //Give Full
        txtWarningCombo.Text = strItem;
    }

    #endregion

    

    

}
