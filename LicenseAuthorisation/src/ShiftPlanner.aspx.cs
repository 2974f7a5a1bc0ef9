/*
 * Shows employees' planned shifts as a DayPilot scheduler grid, one row per employee and one
 * column per day, filtered by date range, company, department, status and working rules.
 * BindDayScheduler drives the display: GetShiftScheduleData pages through the data layer,
 * AddResourceToScheduler turns the employee rows into scheduler rows, and the shift rows left in
 * dtShiftSchedules are bound as events. The export and publish handlers rerun the same query
 * through GetShiftScheduleDataForExport without paging. They then stream a PNG or an HTML table
 * sent as Excel, or email each employee a schedule, using session keys to hand data between steps.
 * Two static web methods serve client-side copy/paste of a shift pattern and saving a pattern.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DayPilot.Web.Ui;
using DayPilot.Web.Ui.Events.Bubble;
using DayPilot.Web.Ui.Enums;
using DayPilot.Web.Ui.Enums.Bubble;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Events.Scheduler;
using System.IO;
using System.Drawing.Imaging;
using TAClientCommon;

public partial class Admin_ShiftPlanner : AdminBaseClass, System.Web.SessionState.IRequiresSessionState
{
    #region Properties

    /// <summary>
    /// Gives the page the request's profile as DefaultProfile.
    /// </summary>
    protected System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)this.Context.Profile;
        }
    }
    /// <summary>
    /// Gives the page the running application object cast to the site's global application class.
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    /// <summary>
    /// Kept in ViewState so the flag survives postbacks. The image export sets it to true, and Go
    /// and Reset set it back to false. AddResourceToScheduler reads it to leave out the per-row
    /// view button, which has no use in a static image.
    /// </summary>
    private bool IsExport
    {
        set
        {
            this.ViewState["IsExport"] = value;
        }
        get
        {
            return TAClientCommon.clsCheckDBNull.ToBool(this.ViewState["IsExport"]);
        }
    }
    /// <summary>
    /// A plain auto-property that is not persisted, so it is null at the start of every request.
    /// GetShiftScheduleData or GetShiftScheduleDataForExport must fill it before
    /// setDataSourceAndBind binds it as the scheduler's event source.
    /// </summary>
    public DataTable dtShiftSchedules
    {
        get;
        set;
    }
    #endregion

    #region Page Events

    /// <summary>
    /// Culture and pager size are set in Init so they are in place before postback data and the
    /// pager are processed in Load.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        Culture = SessionUtility.DefaultUICulture;
        UICulture = SessionUtility.DefaultUICulture;
        ucPager.PageSize = SessionUtility.Page_Size;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, so the Go button is disabled again for users without view rights
        // even on postbacks.
        SetPageAccessRights();
        if (!IsPostBack)
        {
            // Add this for read only attribute
            txtFromDate.Attributes.Add("readOnly", "true");
            // Both date boxes are read-only in the browser. Dates are entered through the page's
            // date pickers rather than typed.
            txtToDate.Attributes.Add("readOnly", "true");
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            // Loads the working-rule checklist and checks every rule, so the first search covers
            // all rules.
            BindWorkingRuleCheckList();
            divShiftPlanner.Visible = false;
        }
        ibFromDate.Focus();
        // Registered on every request so the client-side employee filter state is reapplied after
        // each postback. The 100 ms delay lets the rest of the page's script initialise first.
        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "OnEmployeeFilterOptionChange", "setTimeout('OnEmployeeFilterOptionChange(false);', 100);", true);
    }
    
    # endregion

    #region Events

    protected void imgBtnExport_Click(object sender, EventArgs e)
    {
        IsExport = true;
        // The scheduler width is set to fit the whole range so the exported image is not clipped.
        // For example, header widths "80,200,30" sum to 310, and 14 days at a 40 px cell width add
        // 560, giving a width of 870 px.
        String[] ResourceColumnSizearray = DayPilotScheduler1.RowHeaderColumnWidths.Split(new char[] { ',' });
        int ResourceWidth = 0;
        for (int i = 0; i < ResourceColumnSizearray.Length; i++)
        {
            ResourceWidth = ResourceWidth + TAClientCommon.clsCheckDBNull.ToInt(ResourceColumnSizearray[i]);
        }
        DayPilotScheduler1.Width = new System.Web.UI.WebControls.Unit(ResourceWidth + TAClientCommon.clsCheckDBNull.ToInt(txtDays.Text) * DayPilotScheduler1.CellWidth);
        // IsExport is set before this call so the rows built inside it have no view-button column.
        GetShiftScheduleDataForExport("ExportToImage");
        string downloadFileName = "";
        // Builds the month part of the download name. From 15 Jan to 10 Feb gives
        // ShiftPlanner_Jan_Feb.png, and a range within one month gives ShiftPlanner_Jan.png. A
        // from date that does not parse leaves plain ShiftPlanner.png.
        if (TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text.Trim()) != DateTime.MinValue)
        {
            downloadFileName = "_" + TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text).ToString("MMM");
        }
        if (TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text.Trim()) != DateTime.MinValue)
        {
            if (TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text).Month != TAClientCommon.clsCheckDBNull.ToDateTime(txtToDate.Text).Month)
                downloadFileName = downloadFileName + "_" + TAClientCommon.clsCheckDBNull.ToDateTime(txtToDate.Text).ToString("MMM");
        }
        string fileName = "ShiftPlanner" + downloadFileName + ".png";
        Response.Clear();
        Response.ContentType = "image/png";
        Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
        // The scheduler is rendered to PNG and written straight to the response. Response.End then
        // stops the page, so no normal page HTML is appended.
        MemoryStream stream = DayPilotScheduler1.Export(ImageFormat.Png);
        stream.WriteTo(Response.OutputStream);
        Response.End();
    }

    protected void imgBtnExcelExport_Click(object sender, ImageClickEventArgs e)
    {
        // The export query stores its first table under this session key, and the next line reads
        // it back. If either date is blank nothing new is stored, so the key still holds what an
        // earlier call put there.
        GetShiftScheduleDataForExport("ExportToExcel");
        DataTable dtEmpShiftSchedules = new DataTable();
        dtEmpShiftSchedules = (DataTable)Session["dtShiftSchedulesForExport"];
        
        System.Web.UI.WebControls.DataGrid dg = new System.Web.UI.WebControls.DataGrid();
        dg.DataSource = dtEmpShiftSchedules;
        // The grid is rendered without a header row, so only the data rows from the query reach
        // the file.
        dg.ShowHeader = false;
        dg.DataBind();

        Response.ClearContent();
        Response.Buffer = true;
        // The file is really an HTML table served with an Excel content type and an .xls name. The
        // small style block gives the cells thin borders when the spreadsheet opens it.
        Response.AddHeader("content-disposition", "attachment; filename=EmployeeShiftSchedule.xls");
        Response.ContentType = "application/vnd.ms-excel";

        StringWriter stringWrite = new StringWriter();
        HtmlTextWriter htmlWrite = new HtmlTextWriter(stringWrite);
        dg.RenderControl(htmlWrite);
        Response.Write("<style> TABLE {border-width: thin;} TD {border-width: thin;} </style>");
        Response.Write(stringWrite.ToString());
        Response.End();
        dg = null;
    }

    protected void imgPublishRota_Click(object sender, ImageClickEventArgs e)
    {
        // Stores the full result set under the publish-rota session key. btnPublishRota_Click
        // reads that same key later, possibly on a separate postback after the client
        // confirmation.
        GetShiftScheduleDataForExport("PublishRota");
        DataSet dsEmpShiftRota = (DataSet)Session["dtShiftSchedulesForPublishRota"];
        // A missing data set means no query has stored one yet, for example when the dates are
        // blank. The grid is rebound and nothing is sent.
        if (dsEmpShiftRota == null)
        {
            BindDayScheduler();
            return;
        }
        DataTable dtEmpShiftRota = dsEmpShiftRota.Tables[0];
        DataTable dtEmpShiftSchedules = dsEmpShiftRota.Tables[2];
        DataTable dtConverTohtml = new DataTable();

        if (dtEmpShiftRota != null && dtEmpShiftRota.Rows.Count > 0 && dtEmpShiftSchedules != null && dtEmpShiftSchedules.Rows.Count > 0)
        {
            string sEmail = string.Empty;
            string sEmployeeName = string.Empty;
            // Collects the names of employees with no email address. If there are any, the client
            // shows ConfirmEmailSend with those names, and the send itself happens on a later
            // postback. If every employee has an address, the emails go out at once through a
            // direct call with null arguments.
            for (int i = 0; i <= dtEmpShiftRota.Rows.Count - 1; i++)
            {
                sEmail = TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["Email"]);
                if (sEmail == "" || sEmail == string.Empty)
                {
                    sEmployeeName = sEmployeeName + TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["EmployeeName"]) + ',';
                }
            }
            sEmployeeName = sEmployeeName.TrimEnd(new char[] { ',' });
            if (sEmployeeName != string.Empty || sEmployeeName != "")
            {
                ClientScript.RegisterStartupScript(this.GetType(), "Javascript", "javascript:ConfirmEmailSend( '" + HttpUtility.JavaScriptStringEncode(sEmployeeName) + " '); ", true);
            }
            else
            {
                btnPublishRota_Click(null, null);
            }
        }
        BindDayScheduler();
    }

    protected void btnPublishRota_Click(object sender, EventArgs e)
    {
        // Reads the data set stored by imgPublishRota_Click. Table 0 lists the employees with
        // their email addresses, and table 2 holds the shift rows, which must not be empty for
        // anything to be sent.
        DataSet dsEmpShiftRota = (DataSet)Session["dtShiftSchedulesForPublishRota"];
        DataTable dtEmpShiftRota = dsEmpShiftRota.Tables[0];
        DataTable dtEmpShiftSchedules = dsEmpShiftRota.Tables[2];
        DataTable dtConverTohtml = new DataTable();
        dtConverTohtml.Columns.Add("EmployeeSchedulePlanner", typeof(string));
        dtConverTohtml.Columns.Add("EmployeeName", typeof(string));
        dtConverTohtml.Columns.Add("ScheduleDuration", typeof(string));

        if (dtEmpShiftRota != null && dtEmpShiftRota.Rows.Count > 0 && dtEmpShiftSchedules != null && dtEmpShiftSchedules.Rows.Count > 0)
        {
            string sEmployeeName = string.Empty;
            for (int i = 0; i <= dtEmpShiftRota.Rows.Count - 1; i++)
            {
                // bResult starts false, so an employee is reported as failed when they have no
                // email, when either date is blank, or when sending fails. An employee whose
                // per-employee query returns no rows counts as successful and gets no email.
                bool bResult = false;
                if (TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["Email"]) != string.Empty || TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["Email"]) != "")
                {
                    if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
                    {
                        DAL.clsShiftSchedulesDAL objShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();
                        EAL.clsShiftSchedulesEAL objShiftSchedulesEAL = new EAL.clsShiftSchedulesEAL();
                        objShiftSchedulesEAL.StartTime = clsCommon.ToFormatedDate(txtFromDate.Text);
                        objShiftSchedulesEAL.EndTime = clsCommon.ToFormatedDate(txtToDate.Text);
                        objShiftSchedulesEAL.WorkingRulesList = GetWorkingRuleList();
                        // Each employee's schedule is fetched separately for the selected range
                        // and working rules, then rendered as an HTML table for the email body.
                        DataTable dt = objShiftSchedulesDAL.EmployeeSchedulePlanner_PublishRota(objShiftSchedulesEAL, TAClientCommon.clsCheckDBNull.ToInt(dtEmpShiftRota.Rows[i]["EmployeeId"]));
                        if (dt != null && dt.Rows.Count > 0)
                        {
                            
                            string scheduleDuration = TAClientCommon.clsCheckDBNull.ToStr(clsCommon.GetFormatedDate(clsCommon.ToFormatedDate(txtFromDate.Text))+" - "+ clsCommon.GetFormatedDate(clsCommon.ToFormatedDate(txtToDate.Text)));
                            string printValue = ConvertToHtmlFile(dt);

                            // Clears the previous employee's row so each email carries only the
                            // current employee's data. Deleted rows are only marked here and are
                            // removed by the AcceptChanges call after the new row is added.
                            for (int j = 0; j <= dtConverTohtml.Rows.Count - 1; j++)
                            {
                                DataRow drIndividual = dtConverTohtml.Rows[j];
                                drIndividual.Delete();
                            }
                            DataRow drConvert = dtConverTohtml.NewRow();
                            drConvert["EmployeeSchedulePlanner"] = printValue;
                            drConvert["EmployeeName"] = TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["EmployeeName"]);
                            drConvert["ScheduleDuration"] = scheduleDuration;
                            dtConverTohtml.Rows.Add(drConvert);
                            dtConverTohtml.AcceptChanges();
                            bResult = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.EMPLOYEE_SHIFT_SCHEDULES, dtConverTohtml, TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["Email"]), "", false, null);                            
                        }
                        else
                        {
                            bResult = true;
                        }
                    }
                }
                if (!bResult)
                {
                    sEmployeeName = sEmployeeName + TAClientCommon.clsCheckDBNull.ToStr(dtEmpShiftRota.Rows[i]["EmployeeName"]) + ',';
                }
            }
            // The names of failed employees are joined with commas. An empty list gives the
            // success alert, and otherwise the names are shown in the error alert,
            // JavaScript-encoded.
            sEmployeeName = sEmployeeName.TrimEnd(new char[] { ',' });
            if (sEmployeeName == string.Empty || sEmployeeName == "")
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Emails have been sent successfully.')", true);
            }
            else
            {
                ScriptManager.RegisterStartupScript(this, this.GetType(), "alertMessage", "alert('Error when try to send mail, kindly check email settings for below employees. \\n\\n " + HttpUtility.JavaScriptStringEncode(sEmployeeName) + "')", true);
            }
        }
        // Rebinds the grid because the page is re-rendered after this postback and
        // dtShiftSchedules starts empty on every request.
        BindDayScheduler();
    }

    /// <summary>
    /// Builds an HTML page with one table. The first row holds the column names in bold, then there
    /// is one row per data row. DBNull values render as an empty cell because their ToString is
    /// empty.
    /// </summary>
    private string ConvertToHtmlFile(DataTable dt)
    {
        string tab = "\t";
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.AppendLine("<html>");
        sb.AppendLine(tab + "<body>");
        sb.AppendLine(tab + tab + "<table style='border: 1px solid black; border-collapse: collapse' cellpadding='5'>");
        sb.Append(tab + tab + tab + "<tr>");
        foreach (DataColumn dc in dt.Columns)
        {
            sb.AppendFormat("<td style='border: 1px solid black;font-family: Arial border-collapse: collapse'><b>{0}</b></td>", dc.ColumnName);
        }
        sb.AppendLine("</tr>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append(tab + tab + tab + "<tr>");
            foreach (DataColumn dc in dt.Columns)
            {
                string cell = dr[dc] != null ? dr[dc].ToString() : "";
                sb.AppendFormat("<td style='border: 1px solid black; border-collapse: collapse'>{0}</td>", cell);
            }
            sb.AppendLine("</tr>");
        }
        sb.AppendLine(tab + tab + "</table>");
        sb.AppendLine(tab + "</body>");
        sb.AppendLine("</html>");
        return sb.ToString();
    }
    /// <summary>
    /// Runs for every event the scheduler draws. Moving, resizing and clicking are turned off, so
    /// shifts can only be changed through the context menu and the copy/paste web methods.
    /// </summary>
    protected void DayPilotScheduler1_BeforeEventRender(object sender, BeforeEventRenderEventArgs e)
    {
        e.InnerHTML = string.Empty;
        e.BackgroundRepeat = "repeat-x";

        e.EventMoveEnabled = false;
        e.EventResizeEnabled = false;
        e.EventClickEnabled = false;
        e.DurationBarVisible = false;

        // The scheduler's own export flag is checked here, not the page's IsExport, to shrink
        // fonts only while the image is being produced.
        if (DayPilotScheduler1.IsExport)
        {
            DayPilotScheduler1.HeaderFontSize = "11px";
            DayPilotScheduler1.EventFontSize = "11px";
        }
        decimal iShiftscheduleID = 0;
        string sColor = string.Empty;

        e.ContextMenuClientName = "cmCommon";

        // Only events whose tag carries a positive ShiftScheduleID get the shift styling, the time
        // text and the cmSpecial menu. All other events keep empty text and the cmCommon menu.
        if (e.Tag.Count > 0)
        {
            sColor = string.Empty;
            iShiftscheduleID = TAClientCommon.clsCheckDBNull.ToDecimal(e.Tag["ShiftScheduleID"]);
            if (iShiftscheduleID > 0)
            {
                e.CssClass = "planner_ShiftCell";
                // For a split shift, the first part opens a parenthesis and the second part closes
                // it. The two halves then read together as "(09:00 - 12:00" and "14:00 - 18:00)".
                if (TAClientCommon.clsCheckDBNull.ToBool(e.Tag["IsSplitShift"]))
                {
                    if (TAClientCommon.clsCheckDBNull.ToInt(e.Tag["ShiftNumber"]) == 1)
                    {
                        e.InnerHTML = "(" + clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true);
                    }
                    else
                    {
                        e.InnerHTML = clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime2"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime2"]), true, true) + ")";
                    }
                }
                else
                {
                    if (TAClientCommon.clsCheckDBNull.ToInt(e.Tag["ShiftNumber"]) == 1)
                    {
                        e.InnerHTML = clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true);
                    }
                    else
                    {
                        e.InnerHTML = clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime2"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime2"]), true, true);
                    }
                }
                e.ContextMenuClientName = "cmSpecial";

                // A colour stored on the shift takes priority. Without one, main and optional
                // shifts fall back to the two shared default colours.
                sColor = TAClientCommon.clsCheckDBNull.ToStr(e.Tag["DisplayColor"]);
                if (sColor != string.Empty)
                {
                    e.BackgroundColor = sColor;
                }
                else
                {
                    if (TAClientCommon.clsCheckDBNull.ToBool(e.Tag["IsMainShift"]))
                    {
                        e.BackgroundColor = clsCommon.MainShiftBgColor;
                    }
                    else
                    {
                        e.BackgroundColor = clsCommon.OptionalShiftBgColor;
                    }
                }
            }
        }
    }

    protected void DayPilotScheduler1_BeforeResHeaderRender(object sender, BeforeHeaderRenderEventArgs e)
    {
        // Outside exports, the top-left corner cell is replaced with a three-part header, "No",
        // "Name" and a blank cell. These sit over the clocking number, the name column and the
        // view-button column added in AddResourceToScheduler.
        if (e.IsCorner && !DayPilotScheduler1.IsExport)
        {
            e.InnerHTML = string.Format(@"<div style='height: 19px; overflow: hidden; border-right-color: #000000; border-right-width: 1px; border-right-style: solid;' title=''></div><table width='100%' height='21px' cellpadding='0' cellspacing='0' ><tr><td style='width:79px; border-right-color: #000000; border-right-width: 1px; border-right-style: solid; border-top: #000000; border-top-width: 1px; border-top-style: solid; color:#000000; width:49px !important; ' align='center' >{0}</td><td style='border-right-color: #000000; border-right-width: 1px; border-right-style: solid; border-top: #000000; border-top-width: 1px; border-top-style: solid; color:#000000; ' align='center' >{1}</td><td style='border-right-color: #000000; border-right-width: 1px; border-right-style: solid; border-top: #000000; border-top-width: 1px; border-top-style: solid; color:#000000;width:25px !important; ' align='center' >{2}</td></tr></table>", "No", "Name", "&nbsp;");
        }

        if (DayPilotScheduler1.IsExport)
        {
            DayPilotScheduler1.HeaderFontSize = "11px";
            DayPilotScheduler1.EventFontSize = "11px";
        }

    }

    /// <summary>
    /// Handles context-menu commands on a shift. For Delete, the checks run in order: delete
    /// rights, lock date, then timesheet approval for that employee and day. Each refusal shows a
    /// message, rebinds and sends a full callback update so the client grid matches the data again.
    /// </summary>
    protected void DayPilotScheduler1_EventMenuClick(object sender, EventMenuClickEventArgs e)
    {
        DAL.clsShiftSchedulesDAL objShiftScheduleDAL = new DAL.clsShiftSchedulesDAL();
        switch (e.Command)
        {
            case "Delete":
                if (!((IMasterPage)Master).HasDeleteRights)
                {
                    DayPilotScheduler1.UpdateWithMessage("You do not have sufficient rights to delete shift.");
                    BindDayScheduler();
                    DayPilotScheduler1.Update(CallBackUpdateType.Full);
                    return;
                }

                if (!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(TAClientCommon.clsCheckDBNull.ToDateTime(e.Start)))
                {
                    DayPilotScheduler1.UpdateWithMessage("You can not delete shift for date before current lock date.");
                    BindDayScheduler();
                    DayPilotScheduler1.Update(CallBackUpdateType.Full);
                    return;
                }
                // A false result from IsTimesheetApproved is the blocking case here, which matches
                // the "is approved" message.
                if (!objShiftScheduleDAL.IsTimesheetApproved(TAClientCommon.clsCheckDBNull.ToDecimal(e.ResourceId), TAClientCommon.clsCheckDBNull.ToDateTime(e.Start), TAClientCommon.clsCheckDBNull.ToDateTime(e.Start)))
                {
                    DayPilotScheduler1.UpdateWithMessage("You can not delete, because shift schedule for selected date is approved.");
                    BindDayScheduler();
                    DayPilotScheduler1.Update(CallBackUpdateType.Full);
                    return;
                }

                // The IsApplied tag picks the removal path. A stand-alone shift schedule is
                // deleted by its id, and a false result means it is still in use. A shift that
                // came from an applied pattern is instead removed through RemoveAppliedPattern for
                // that employee and start date.
                bool bIsApplied = TAClientCommon.clsCheckDBNull.ToBool(e.Tag["IsApplied"]);
                if (!bIsApplied)
                {
                    if (!objShiftScheduleDAL.Delete(TAClientCommon.clsCheckDBNull.ToDecimal(e.Value)))
                    {
                        DayPilotScheduler1.UpdateWithMessage("Shift schedule is in use, you can not delete this shift schedule.");
                        BindDayScheduler();
                        DayPilotScheduler1.Update(CallBackUpdateType.Full);
                        return;
                    }
                }
                else
                {
                    EAL.clsSchedulePatternsEAL objSchedulePatternsEAL = new EAL.clsSchedulePatternsEAL();
                    objSchedulePatternsEAL.ShiftScheduleIDref = TAClientCommon.clsCheckDBNull.ToDecimal(e.Value);
                    objSchedulePatternsEAL.EmployeeIDref = TAClientCommon.clsCheckDBNull.ToDecimal(e.ResourceId);
                    objSchedulePatternsEAL.PatternStartDate = TAClientCommon.clsCheckDBNull.ToDateTime(e.Start);
                    objSchedulePatternsEAL.CreatedBy = SessionUtility.UserID;
                    objSchedulePatternsEAL.CreatedDate = DateTime.Now;
                    objShiftScheduleDAL.RemoveAppliedPattern(objSchedulePatternsEAL);
                }
                break;
        }
        // Commands other than Delete, and successful deletes, also end here with a rebind and a
        // full update.
        BindDayScheduler();
        DayPilotScheduler1.Update(CallBackUpdateType.Full);
    }

    /// <summary>
    /// Builds the hover bubble HTML from the event's tag. Split shifts list both time pairs and
    /// both roles, and other shifts list one pair and one role. A role line appears only when its
    /// name is non-empty.
    /// </summary>
    protected void DayPilotBubble1_RenderEventBubble(object sender, RenderEventBubbleEventArgs e)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        bool bIsSplitShift = TAClientCommon.clsCheckDBNull.ToBool(e.Tag["IsSplitShift"]);
        if (bIsSplitShift)
        {
            sb.AppendFormat("Start time1: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true));
            sb.AppendFormat("End time1: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true));
            sb.AppendFormat("Start time2: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime2"]), true, true));
            sb.AppendFormat("End time2: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime2"]), true, true));

            if (TAClientCommon.clsCheckDBNull.ToStr(e.Tag["RoleName"]) != "")
            {
                sb.AppendFormat("Role1: {0}<br />", TAClientCommon.clsCheckDBNull.ToStr(e.Tag["RoleName"]));
            }

            if (TAClientCommon.clsCheckDBNull.ToStr(e.Tag["Role2Name"]) != "")
            {
                sb.AppendFormat("Role2: {0}<br />", TAClientCommon.clsCheckDBNull.ToStr(e.Tag["Role2Name"]));
            }

            sb.AppendFormat("Shift Type: {0}<br />", TAClientCommon.clsCheckDBNull.ToBool(e.Tag["IsMainShift"]) ? "Main Shift" : "Optional Shift");
        }
        else
        {
            sb.AppendFormat("Start time: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true));
            sb.AppendFormat("End time: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(TAClientCommon.clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true));
            if (TAClientCommon.clsCheckDBNull.ToStr(e.Tag["RoleName"]) != "")
            {
                sb.AppendFormat("Role: {0}<br />", TAClientCommon.clsCheckDBNull.ToStr(e.Tag["RoleName"]));
            }
            sb.AppendFormat("Shift Type: {0}<br />", TAClientCommon.clsCheckDBNull.ToBool(e.Tag["IsMainShift"]) ? "Main Shift" : "Optional Shift");
        }

        e.InnerHTML = sb.ToString();
    }

    /// <summary>
    /// Rebuilds the scheduler rows from scratch so rows from an earlier page or filter do not
    /// remain. Each row uses ClockingNumber as its name and EmployeeId as its id. It gets an
    /// employee-name column and, outside image export, a view icon column.
    /// </summary>
    private void AddResourceToScheduler(DataTable dtEmployee)
    {
        DayPilotScheduler1.Resources.Clear();
        for (int iEmpshift = 0; iEmpshift < dtEmployee.Rows.Count; iEmpshift++)
        {
            Resource r;
            r = new Resource(TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[iEmpshift]["ClockingNumber"]), TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[iEmpshift]["EmployeeId"]));
            r.Expanded = true;
            r.Columns.Add(new ResourceColumn(TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[iEmpshift]["EmployeeName"])));
            if (!IsExport)
            {
                // The popup's parameters, date range, employee id and name, are passed through
                // clsCommon.QueryStringEncode before being placed in the icon's onclick handler.
                string sParameter = clsCommon.QueryStringEncode("StartDate=" + TAClientCommon.clsCheckDBNull.ToStr(TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text)) + "&EndDate=" + TAClientCommon.clsCheckDBNull.ToStr(TAClientCommon.clsCheckDBNull.ToDateTime(txtToDate.Text)) + "&EmployeeID=" + TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[iEmpshift]["EmployeeId"]) + "&EmpName=" + TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[iEmpshift]["EmployeeName"]));
                string storedProcedure = "ShowEmployeePatternDataPopup('" + sParameter + "');return false;";
                string sEMPVIEWButton = "<table style=\"widht:100%;height:100%;\"><tr><td align=\"center\" valigh=\"middel\"><img id=\"imgEMPPattern\" runat=\"server\" title=\"Click to view employee patterns.\" onclick=\"" + storedProcedure + "\" src=\"../Images/ic_View.png\" style=\"cursor:pointer !important;\" /></td></tr></table>";
                r.Columns.Add(new ResourceColumn(sEMPVIEWButton));
            }
            DayPilotScheduler1.Resources.Add(r);
        }
    }
    private void setDataSourceAndBind()
    {
        DayPilotScheduler1.DataSource = dtShiftSchedules;
        DayPilotScheduler1.DataBind();
    }

    /// <summary>
    /// Normalises the from date, to date and day count through SetToDateAndDays, which returns a
    /// "from|to|days" string. The boxes are only overwritten when the split gives more than one
    /// part. The grid is then bound and the scheduled-patterns popup link is rebuilt for the new
    /// range.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        IsExport = false;
        lblErrorMessage.Text = string.Empty;
        string[] result = SetToDateAndDays(txtFromDate.Text, txtToDate.Text, txtDays.Text, true).Split(new char[] { '|' });
        if (result.Length > 1)
        {
            txtFromDate.Text = result[0];
            txtToDate.Text = result[1];
            txtDays.Text = result[2];
        }
        BindDayScheduler();
        txtDays.Focus();
        string sParameter = clsCommon.QueryStringEncode("StartDate=" + TAClientCommon.clsCheckDBNull.ToStr(TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text)) + "&EndDate=" + TAClientCommon.clsCheckDBNull.ToStr(TAClientCommon.clsCheckDBNull.ToDateTime(txtToDate.Text)));
        imgViewScheduledPatterns.Attributes.Add("onclick", "ShowScheduledPatternDataPopup('" + sParameter + "');return false;");
    }

    /// <summary>
    /// Restores every filter to its default, checks all working rules again and hides the grid. It
    /// does not rebind, so the grid stays hidden until Go is pressed.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        IsExport = false;
        lblErrorMessage.Text = string.Empty;
        SetWorkingRuleList();
        ddlDepartment.SelectedValue = "";
        ddlCompany.SelectedValue = "";
        ddlEmployeeFilterOption.SelectedValue = "1";
        txtFromDate.Text = "";
        txtToDate.Text = "";
        txtDays.Text = "";
        divShiftPlanner.Visible = false;
        ddlOrderBy.SelectedValue = "EmployeeName";
        ddlStatus.SelectedValue = "C";
    }


    #endregion

    #region "Paging "
    /// <summary>
    /// Rebinding is enough here because GetShiftScheduleData reads the pager's current page number
    /// when it builds the query.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindDayScheduler();
    }
    #endregion


    #region "Methods"

   

    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Page.Master).HasViewRights)
        {
            btnGo.Enabled = false;
            btnGo.ToolTip = "You do not have sufficient rights to view shift schedule details.";
        }
    }

    /// <summary>
    /// Loads all working rules into the checklist, with names as text and ids as values, and checks
    /// them all. It then wires the client scripts that keep the "all" checkbox, the checklist, the
    /// summary text box and the hidden field in step.
    /// </summary>
    private void BindWorkingRuleCheckList()
    {
        ucPager.PageSize = SessionUtility.Page_Size;
        DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL objEALWorkingRuleEAL = new EAL.clsWorkingRuleEAL();
        DataTable dtWorkingRule = objWorkingRuleDAL.SelectByCriteria(objEALWorkingRuleEAL);
        chkWorkingRule.DataSource = dtWorkingRule;
        chkWorkingRule.DataTextField = "WorkingRuleName";
        chkWorkingRule.DataValueField = "WorkingRuleId";
        chkWorkingRule.DataBind();

        clsCommon.DisposeOf(objWorkingRuleDAL);
        clsCommon.DisposeOf(objEALWorkingRuleEAL);
        clsCommon.DisposeOf(dtWorkingRule);

        SetWorkingRuleList();

        chkWorkingRule.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkWorkingRule.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkWorkingRule.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
    }

    /// <summary>
    /// Checks every rule and shows their names in the summary box, for example "Day, Night". The
    /// trailing ", " left by the loop is removed by trimming the space and then the comma.
    /// </summary>
    private void SetWorkingRuleList()
    {
        chkCreatorAll.Checked = true;
        string sCommentedBy = "";

        foreach (ListItem item in chkWorkingRule.Items)
        {
            sCommentedBy = sCommentedBy + item.Text + ", ";
            item.Selected = true;
        }

        sCommentedBy = sCommentedBy.TrimEnd().TrimEnd(',');
        txtCreatorCombo.Text = sCommentedBy;
    }

    /// <summary>
    /// Returns the ids of the checked rules as a comma list, for example "3,5". It returns an empty
    /// string when none are checked. This list is the WorkingRulesList filter for the display,
    /// export and publish queries.
    /// </summary>
    private string GetWorkingRuleList()
    {
        string sCommentedBy = "";
        foreach (ListItem item in chkWorkingRule.Items)
        {
            if (item.Selected)
            {
                sCommentedBy = sCommentedBy + item.Value + ",";
            }
        }
        sCommentedBy = sCommentedBy.TrimEnd().TrimEnd(',');
        return sCommentedBy;
    }

    /// <summary>
    /// Returns the employee rows for the current page, and as a side effect sets the pager's total
    /// and fills dtShiftSchedules with the shift rows. If either date is blank, it returns an empty
    /// table and touches neither.
    /// </summary>
    private DataTable GetShiftScheduleData()
    {
        DataTable dtShiftSchedulesForDisplay = new DataTable();

        if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
        {
            DAL.clsShiftSchedulesDAL objShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();
            EAL.clsShiftSchedulesEAL objShiftSchedulesEAL = new EAL.clsShiftSchedulesEAL();
            objShiftSchedulesEAL.PageIndex = ucPager.CurrentPageNumber;
            objShiftSchedulesEAL.PageRecord = ucPager.PageSize;
            objShiftSchedulesEAL.SortExpression = ddlOrderBy.SelectedValue;
            objShiftSchedulesEAL.SortDirection = "Asc";
            objShiftSchedulesEAL.EmployeeSearchString = TAClientCommon.clsCheckDBNull.ToStr(txtEmployee.Text);
            objShiftSchedulesEAL.StartTime = clsCommon.ToFormatedDate(txtFromDate.Text);
            objShiftSchedulesEAL.EndTime = clsCommon.ToFormatedDate(txtToDate.Text);
            objShiftSchedulesEAL.CompanyIdRef = TAClientCommon.clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            objShiftSchedulesEAL.DepartmentIdRef = TAClientCommon.clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            objShiftSchedulesEAL.EmployeeStatus = ddlStatus.SelectedValue;
            objShiftSchedulesEAL.WorkingRulesList = GetWorkingRuleList();

            DataSet dsShiftScheduleData;
            // If the current page comes back empty, for example page 3 after a filter change
            // leaves 25 rows at 10 per page, the query is repeated one page lower. It stops at the
            // first non-empty page or at page 1.
            while (true)
            {
                dsShiftScheduleData = objShiftSchedulesDAL.SelectShiftScheduleDetails_SchedulePlan(objShiftSchedulesEAL, SessionUtility.UserID);
                if (dsShiftScheduleData.Tables.Count > 0)
                {
                    dtShiftSchedulesForDisplay = dsShiftScheduleData.Tables[0];
                }

                if (dtShiftSchedulesForDisplay.Rows.Count != 0 || ucPager.CurrentPageNumber <= 1)
                {
                    break;
                }
                ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                objShiftSchedulesEAL.PageIndex = ucPager.CurrentPageNumber;
            }


            // The result set must hold the total record count in the first cell of table 1, and
            // the shift events in table 2.
            ucPager.TotalRecordsCount = TAClientCommon.clsCheckDBNull.ToInt(dsShiftScheduleData.Tables[1].Rows[0][0]);
            if (dsShiftScheduleData.Tables.Count > 2)
            {
                dtShiftSchedules = dsShiftScheduleData.Tables[2];
            }
        }
        return dtShiftSchedulesForDisplay;
    }

    /// <summary>
    /// Reruns the schedule query from page 1 with up to 10000 rows. The ExportTo value picks one of
    /// three results. "ExportToImage" binds the scheduler in place, "ExportToExcel" stores the
    /// export table in session, and "PublishRota" stores the whole data set in session. Any other
    /// value, or a blank date, does nothing.
    /// </summary>
    public void GetShiftScheduleDataForExport(string ExportTo)
    {
        DataTable dtShiftSchedulesForDisplay = new DataTable();

        if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
        {
            DAL.clsShiftSchedulesDAL objShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();
            EAL.clsShiftSchedulesEAL objShiftSchedulesEAL = new EAL.clsShiftSchedulesEAL();
            objShiftSchedulesEAL.PageIndex = 1;
            objShiftSchedulesEAL.PageRecord = 10000;
            objShiftSchedulesEAL.SortExpression = ddlOrderBy.SelectedValue;
            objShiftSchedulesEAL.SortDirection = "Asc";
            objShiftSchedulesEAL.StartTime = clsCommon.ToFormatedDate(txtFromDate.Text);
            objShiftSchedulesEAL.EndTime = clsCommon.ToFormatedDate(txtToDate.Text);
            objShiftSchedulesEAL.CompanyIdRef = TAClientCommon.clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            objShiftSchedulesEAL.DepartmentIdRef = TAClientCommon.clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            objShiftSchedulesEAL.EmployeeStatus = ddlStatus.SelectedValue;
            objShiftSchedulesEAL.WorkingRulesList = GetWorkingRuleList();
            if (ExportTo == "ExportToImage")
            {
                DataSet dsShiftScheduleData = objShiftSchedulesDAL.SelectShiftScheduleDetails_SchedulePlan(objShiftSchedulesEAL, SessionUtility.UserID);
                if (dsShiftScheduleData.Tables.Count > 0)
                {
                    dtShiftSchedulesForDisplay = dsShiftScheduleData.Tables[0];
                }
                ucPager.TotalRecordsCount = TAClientCommon.clsCheckDBNull.ToInt(dsShiftScheduleData.Tables[1].Rows[0][0]);
                if (dsShiftScheduleData.Tables.Count > 2)
                {
                    dtShiftSchedules = dsShiftScheduleData.Tables[2];
                }

                if (dtShiftSchedules.Rows.Count > 0)
                {
                    // The scheduler is given 20 px of height per shift row so the exported image
                    // has room for every row.
                    DayPilotScheduler1.Height = Unit.Pixel(20 * dtShiftSchedules.Rows.Count);
                }

                if (((IMasterPage)Page.Master).HasViewRights)
                {
                    DataTable dtShiftSchedulesExport = dtShiftSchedulesForDisplay;
                    AddResourceToScheduler(dtShiftSchedulesExport);
                    DayPilotScheduler1.StartDate = TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text);
                    DayPilotScheduler1.Days = TAClientCommon.clsCheckDBNull.ToInt(txtDays.Text);
                    setDataSourceAndBind();
                    divShiftPlanner.Visible = true;
                }
                else
                {
                    divShiftPlanner.Visible = false;
                }
            }
            else if (ExportTo == "ExportToExcel")
            {
                DataSet dsShiftScheduleData = objShiftSchedulesDAL.SchedulePlanner_ExportToExcel(objShiftSchedulesEAL, SessionUtility.UserID);
                Session["dtShiftSchedulesForExport"] = dsShiftScheduleData.Tables[0];
            }
            else if (ExportTo == "PublishRota")
            {
                DataSet dsShiftScheduleData = objShiftSchedulesDAL.SelectShiftScheduleDetails_SchedulePlan(objShiftSchedulesEAL, SessionUtility.UserID);
                Session["dtShiftSchedulesForPublishRota"] = dsShiftScheduleData;
            }
        }
    }

    /// <summary>
    /// Binds only for users with view rights. Otherwise the grid container is hidden. The resources
    /// must be added before setDataSourceAndBind so the events can be placed on their rows.
    /// </summary>
    public void BindDayScheduler()
    {        
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            DataTable dtShiftSchedulesForDisplay = GetShiftScheduleData();
            AddResourceToScheduler(dtShiftSchedulesForDisplay);
            DayPilotScheduler1.StartDate = TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text);
            DayPilotScheduler1.Days = TAClientCommon.clsCheckDBNull.ToInt(txtDays.Text);
            setDataSourceAndBind();
            divShiftPlanner.Visible = true;
        }
        else
        {
            divShiftPlanner.Visible = false;
        }
    }
    #endregion


    //Copy & Paste
    [System.Web.Services.WebMethod]
    public static int ValidateAndInsertEmployeeWorkingRule(string CopiedPatternDetails, string newStart, string newResource)
    {
        // Return codes read by the client: -3 means the target date is before the lock date, -4
        // means the range spans more than one working rule, and -2 means a timesheet in the range
        // is approved. -1 means there is no single usable working rule, 0 means the rule's
        // overtime option does not allow copying, and 1 means the pattern was copied.
        if(!clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(TAClientCommon.clsCheckDBNull.ToDateTime(newStart)))
        {
            return -3;
        }

        // CopiedPatternDetails is "start,end,employeeId". The pasted range keeps the copied
        // length, with the end taken one day before the given end. Copying from the 1st with end
        // the 8th gives a 6-day span, so a paste at the 10th runs to the 16th.
        string[] iPattern = CopiedPatternDetails.Split(new char[] { ',' });
        DateTime iStarDate = TAClientCommon.clsCheckDBNull.ToDateTime(iPattern[0]);
        DateTime iEndDate = TAClientCommon.clsCheckDBNull.ToDateTime(iPattern[1]);
        DateTime iPasteEndDate = iEndDate.AddDays(-1);
        decimal iCopiedEmployeeID = TAClientCommon.clsCheckDBNull.ToDecimal(iPattern[2]);

        decimal iPasteEmployeeID = TAClientCommon.clsCheckDBNull.ToDecimal(newResource);
        DateTime iPasteStartDate = TAClientCommon.clsCheckDBNull.ToDateTime(newStart);
        string sWorkingRuleCategory = string.Empty;

        TimeSpan ts = iPasteEndDate.Subtract(iStarDate);
        DateTime NewPasteDate = iPasteStartDate.AddDays(ts.Days);


        DAL.clsShiftSchedulesDAL objShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();

        if(!clsCommon.IsSingleWorkingRule(iPasteEmployeeID, iPasteStartDate, NewPasteDate))
        {
            return -4;
        }

        // Raise error if any of employee shifts between paste date range is approved.
        if (!objShiftSchedulesDAL.IsTimesheetApproved(iPasteEmployeeID, iPasteStartDate, NewPasteDate))
        {
            return -2;
        }

        int status = -1;        

        // Get work rule information with overtime options.
        DataTable dtWorkingRule = objShiftSchedulesDAL.SelectWorkingRuleListByDateRangeAndEmployeeId(iPasteEmployeeID, iPasteStartDate, NewPasteDate);
        // Finds the single working rule for the paste range. Ids 5, 5, 5 give 5, while ids 5, 5, 7
        // give -1 and stop the loop. A zero id is caught by the Select below.
        decimal iWorkingRule = 0;
        foreach (DataRow drWorkingRule in dtWorkingRule.Rows)
        {
            if (iWorkingRule > 0 && iWorkingRule != TAClientCommon.clsCheckDBNull.ToDecimal(drWorkingRule["WorkingRuleID"]))
            {
                iWorkingRule = -1;
                break;
            }
            iWorkingRule = TAClientCommon.clsCheckDBNull.ToDecimal(drWorkingRule["WorkingRuleID"]);
        }
        

        if (dtWorkingRule.Rows.Count <= 0 || iWorkingRule <= 0 ||  dtWorkingRule.Select("WorkingRuleID = 0").Length > 0)
        {
            status = -1;
        }
        else
        {
            if (dtWorkingRule.Rows.Count > 0)
            {
                int iOverTimeOption = 0;
                // GetHashCode on an int returns the int itself, so this filters on the enum's
                // numeric value. If any row uses per-day hour targets that option wins, and
                // otherwise the first row's option is used.
                DataRow[] drWorkingRule = dtWorkingRule.Select("OvertimeOptions = " + ((int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day).GetHashCode().ToString());
                if (drWorkingRule.Length > 0)
                {
                    iOverTimeOption = TAClientCommon.clsCheckDBNull.ToInt(drWorkingRule[0]["OvertimeOptions"]);
                }
                else
                {
                    iOverTimeOption = TAClientCommon.clsCheckDBNull.ToInt(dtWorkingRule.Rows[0]["OvertimeOptions"]);
                }

                // Copying only goes ahead when the rule uses neither of the two daily-target
                // overtime options. Those options give status 0 with nothing copied.
                if (iOverTimeOption != (int)clsEnum.WorkingRuleOvertimeOptions.Targets_of_Hours_per_Day && iOverTimeOption != (int)clsEnum.WorkingRuleOvertimeOptions.Daily_Overtime_Targets_for_each_Day_Schedule)
                {
                    EAL.clsSchedulePatternsEAL objShedulesEAL = new EAL.clsSchedulePatternsEAL();
                    objShedulesEAL.CopiedFromEmployeeIdRef = iCopiedEmployeeID;
                    objShedulesEAL.CopiedStartDate = iStarDate;
                    objShedulesEAL.CopiedEndDate = iPasteEndDate;
                    objShedulesEAL.EmployeeIDref = iPasteEmployeeID;
                    objShedulesEAL.PatternStartDate = iPasteStartDate;
                    objShedulesEAL.CreatedBy = SessionUtility.UserID;
                    objShedulesEAL.WorkingRuleIDref = iWorkingRule;
                    objShedulesEAL.CreatedDate = DateTime.Now;
                    objShiftSchedulesDAL.CopyPattern(objShedulesEAL);
                    clsCommon.DisposeOf(objShedulesEAL);
                    status = 1;
                }
                else
                {
                    status = 0;
                }
            }
        }
        clsCommon.DisposeOf(objShiftSchedulesDAL);
        return status;
    }

    [System.Web.Services.WebMethod]
    public static decimal SavePattern(string CopiedPatternDetails, string PatternName)
    {
        // Saves the copied range as a named pattern for the copied employee. The end is one day
        // before the given end, but never earlier than the start, so start and end both on the 1st
        // save a one-day pattern on the 1st.
        string[] sPatternDetails = CopiedPatternDetails.Split(new char[] { ',' });
        DateTime dtStarDate = TAClientCommon.clsCheckDBNull.ToDateTime(sPatternDetails[0]);
        DateTime dtEndDate = TAClientCommon.clsCheckDBNull.ToDateTime(sPatternDetails[1]);
        DateTime dtPatternEndDate = dtEndDate.AddDays(-1);
        if (dtPatternEndDate < dtStarDate)
        {
            dtPatternEndDate = dtStarDate;
        }
        decimal iEmployeeID = TAClientCommon.clsCheckDBNull.ToDecimal(sPatternDetails[2]);
        decimal patternID = -1;

        if (TAClientCommon.clsCheckDBNull.ToStr(PatternName) != string.Empty && iEmployeeID > 0)
        {
            DAL.clsShiftSchedulesDAL objShiftSchedulesDAL = new DAL.clsShiftSchedulesDAL();
            EAL.clsSchedulePatternsEAL objShedulesEAL = new EAL.clsSchedulePatternsEAL();
            objShedulesEAL.EmployeeIDref = iEmployeeID;
            objShedulesEAL.PatternStartDate = TAClientCommon.clsCheckDBNull.ToDateTime(dtStarDate);
            objShedulesEAL.PatternEndDate = TAClientCommon.clsCheckDBNull.ToDateTime(dtPatternEndDate);
            objShedulesEAL.PatternName = PatternName;
            objShedulesEAL.IsActive = true;
            patternID = objShiftSchedulesDAL.SavePattern(objShedulesEAL);
        }
        else
        {
            // An empty name or an employee id of zero or less saves nothing and returns 0.
            // Otherwise the id returned by the data layer is passed back to the client.
            patternID = 0;
        }
        return patternID;
    }
}
