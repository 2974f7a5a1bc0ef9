/*
 * Employee-portal shift planner. The user picks a date range, a day count and working rules, and
 * sees their shift schedule in a DayPilot scheduler that can be exported as PNG or Excel. The Go
 * button normalises the dates and calls BindDayScheduler. That method queries the data layer,
 * turns each row of the first result table into a scheduler resource, and binds the scheduler to
 * the third result table held in the dtShiftSchedules property. The working-rule checklist is
 * bound once on first load with every item selected, and its selection is sent with each query as
 * a comma-separated id list. The render handlers format each shift cell and hover bubble from the
 * event's tag fields.
 */
#region NameSpaces
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using DayPilot.Web.Ui;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Events.Bubble;

using Microsoft.Reporting.WebForms;
using System.Data.SqlClient;
using System.IO;

using DAL;
using EAL;
using TAClientCommon;
#endregion

public partial class Admin_ShiftPlannerEmployee : AdminBaseClass
{

    #region Other Functions

    #region FillControls
    /// <summary>
    /// Order matters here. GetShiftScheduleData must run before setDataSourceAndBind because it
    /// fills this.dtShiftSchedules, which the bind step reads.
    /// </summary>
    public void BindDayScheduler()
    {
        DataTable dtEmployee = GetShiftScheduleData();

        AddResourceToScheduler(dtEmployee);

        // The scheduler's visible window is taken straight from the from-date and day-count text
        // boxes, not from the to-date.
        DayPilotScheduler1.StartDate = TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text);

        DayPilotScheduler1.Days = TAClientCommon.clsCheckDBNull.ToInt(txtDays.Text);
        setDataSourceAndBind();

        divShiftPlanner.Visible = true;
    }
    #endregion

    #region AddResourceToScheduler
    /// <summary>
    /// Clearing the resources first keeps a rebind from duplicating rows. Each data row becomes one
    /// scheduler row, identified by EmployeeId and named by ClockingNumber, with an extra column
    /// showing EmployeeName.
    /// </summary>
    private void AddResourceToScheduler(DataTable dtEmployee)
    {
        DayPilotScheduler1.Resources.Clear();
        DayPilot.Web.Ui.Resource resource;
        for (int i = 0; i < dtEmployee.Rows.Count; i++)
        {
           

            resource = new DayPilot.Web.Ui.Resource(TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[i]["ClockingNumber"]), TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[i]["EmployeeId"]));
            resource.Expanded = true;
            resource.Columns.Add(new DayPilot.Web.Ui.ResourceColumn(TAClientCommon.clsCheckDBNull.ToStr(dtEmployee.Rows[i]["EmployeeName"])));
             
            DayPilotScheduler1.Resources.Add(resource);
        }
    }
    #endregion
    
    #region GetShiftScheduleData
    /// <summary>
    /// Returns an empty table when either date box is blank, and the query is skipped in that case.
    /// A single page of up to 1000 rows is requested, sorted by employee name.
    /// </summary>
    private DataTable GetShiftScheduleData()
    {
        // This local table shadows the dtShiftSchedules property. The local one holds the resource
        // rows; this.dtShiftSchedules holds the event rows.
        DataTable dtShiftSchedules = new DataTable();
        if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
        {
            clsShiftSchedulesDAL objclsShiftSchedulesDAL = new clsShiftSchedulesDAL();
            clsShiftSchedulesEAL objclsShiftSchedulesEAL = new clsShiftSchedulesEAL();

            objclsShiftSchedulesEAL.PageIndex = 1;
            objclsShiftSchedulesEAL.PageRecord = 1000;
            objclsShiftSchedulesEAL.SortExpression = "EmployeeName";
            objclsShiftSchedulesEAL.SortDirection = "Asc";
            objclsShiftSchedulesEAL.StartTime = clsCommon.ToFormatedDate(txtFromDate.Text);
            objclsShiftSchedulesEAL.EndTime = clsCommon.ToFormatedDate(txtToDate.Text);
            objclsShiftSchedulesEAL.EmployeeIDref = SessionUtility.EmployeeId;
            // Passes the comma-separated ids of the checked working rules, as built by
            // GetWorkingRuleList.
            objclsShiftSchedulesEAL.WorkingRulesList = GetWorkingRuleList();

            DataSet dsShiftTimesWithOpenHours = objclsShiftSchedulesDAL.SelectShiftScheduleDetails_SchedulePlan_ForEmployeePortal(objclsShiftSchedulesEAL, SessionUtility.AdminUserID);
            if (dsShiftTimesWithOpenHours.Tables.Count > 0)
            {
                dtShiftSchedules = dsShiftTimesWithOpenHours.Tables[0];
            }
            // The third table holds the shift events the scheduler binds to. If fewer than three
            // tables come back, the property keeps whatever it held earlier in this request.
            if (dsShiftTimesWithOpenHours.Tables.Count > 2)
            {
                this.dtShiftSchedules = dsShiftTimesWithOpenHours.Tables[2];
            }
        }
        return dtShiftSchedules;
    }

    /// <summary>
    /// Export variant of the schedule query, allowing up to 10000 rows. "ExportToImage" rebuilds
    /// the scheduler on the page for rendering to PNG. "ExportToExcel" runs a separate export query
    /// and leaves its first table in Session for the Excel click handler. Any other value does
    /// nothing.
    /// </summary>
    public void GetShiftScheduleDataForExport(string ExportTo)
    {
        DataTable dtShiftSchedules = new DataTable();
        if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
        {
            clsShiftSchedulesDAL objclsShiftSchedulesDAL = new clsShiftSchedulesDAL();
            clsShiftSchedulesEAL objclsShiftSchedulesEAL = new clsShiftSchedulesEAL();

            objclsShiftSchedulesEAL.PageIndex = 1;
            objclsShiftSchedulesEAL.PageRecord = 10000;
            objclsShiftSchedulesEAL.SortExpression = "EmployeeName";
            objclsShiftSchedulesEAL.SortDirection = "Asc";

            objclsShiftSchedulesEAL.StartTime = clsCommon.ToFormatedDate(txtFromDate.Text);
            objclsShiftSchedulesEAL.EndTime = clsCommon.ToFormatedDate(txtToDate.Text);
            objclsShiftSchedulesEAL.EmployeeIDref = SessionUtility.EmployeeId;
            objclsShiftSchedulesEAL.WorkingRulesList = GetWorkingRuleList();

            if (ExportTo == "ExportToImage")
            {
                DataSet dsShiftTimesWithOpenHours = objclsShiftSchedulesDAL.SelectShiftScheduleDetails_SchedulePlan_ForEmployeePortal(objclsShiftSchedulesEAL, SessionUtility.AdminUserID);
                if (dsShiftTimesWithOpenHours.Tables.Count > 0)
                {
                    dtShiftSchedules = dsShiftTimesWithOpenHours.Tables[0];
                }
                if (dsShiftTimesWithOpenHours.Tables.Count > 2)
                {
                    this.dtShiftSchedules = dsShiftTimesWithOpenHours.Tables[2];
                }
                // Sizes the scheduler at 20 pixels per event row, so 15 event rows give a
                // 300-pixel-high image.
                if (this.dtShiftSchedules.Rows.Count > 0)
                {
                    DayPilotScheduler1.Height = Unit.Pixel(20 * this.dtShiftSchedules.Rows.Count);
                }
                AddResourceToScheduler(dtShiftSchedules);

                DayPilotScheduler1.StartDate = clsCheckDBNull.ToDateTime(txtFromDate.Text);

                DayPilotScheduler1.Days = clsCheckDBNull.ToInt(txtDays.Text);
                setDataSourceAndBind();


                divShiftPlanner.Visible = true;
            }
            else if (ExportTo == "ExportToExcel")
            {
                DataSet dsShiftTimesWithOpenHours = objclsShiftSchedulesDAL.SchedulePlanner_ExportToExcel_ForEmployeePortal(objclsShiftSchedulesEAL, SessionUtility.AdminUserID);
                // Passed through Session; imgBtnExcelExport_Click reads this key right after this
                // call.
                Session["dtShiftSchedulesForExport"] = dsShiftTimesWithOpenHours.Tables[0];
                
            }
        }
    }
    #endregion

    #endregion

    #region Event Handling

    #region Page_Init
    /// <summary>
    /// The page culture and UI culture come from the session before load. This affects
    /// culture-sensitive formatting later, such as the "MMM" month names in the export file name.
    /// </summary>
    protected void Page_Init(object sender, EventArgs e)
    {
        base.Culture = SessionUtility.DefaultUICulture;
        base.UICulture = SessionUtility.DefaultUICulture;
    }
    #endregion

    #region Page_Load
    /// <summary>
    /// Only on first load: the date boxes are made read-only so dates are chosen through the
    /// calendar extender, the working rules are bound and all selected, and the planner is hidden
    /// until Go is clicked. On every request the client filter script is scheduled to run 100 ms
    /// after startup.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            //Attribute to show the Calender Extender when texbox is focused
            txtFromDate.Attributes.Add("readOnly", "true");
            txtToDate.Attributes.Add("readOnly", "true");

            BindWorkingRuleCheckList();

            divShiftPlanner.Visible = false;
        }
        
        ibFromDate.Focus();

        Page.ClientScript.RegisterStartupScript(this.GetType(), "OnEmployeeFilterOptionChange", "setTimeout('OnEmployeeFilterOptionChange(false);', 100);", true);
    }
    #endregion

    #region imgBtnExport_Click
    /// <summary>
    /// Sets the scheduler width to fit every day before exporting. The width is the sum of the
    /// row-header column widths plus days times the cell width. For example, widths "80,150" with 7
    /// days and a cell width of 40 give 230 + 280 = 510 pixels. The scheduler is then rebuilt and
    /// written to the response as a PNG attachment.
    /// </summary>
    protected void imgBtnExport_Click(object sender, EventArgs e)
    {
        IsExport = true;
        string[] arrWidths = DayPilotScheduler1.RowHeaderColumnWidths.Split(',');
        int intControlWidth = 0;

        for (int i = 0; i < arrWidths.Length; i++)
        {
            intControlWidth = intControlWidth + clsCheckDBNull.ToInt(arrWidths[i]);
        }
        DayPilotScheduler1.Width = Unit.Pixel(intControlWidth + (clsCheckDBNull.ToInt(txtDays.Text) * DayPilotScheduler1.CellWidth));

        GetShiftScheduleDataForExport("ExportToImage");
        string dtshShortMonth = "";

        // Builds the file-name suffix from the short month names. A range from January into
        // February gives "ShiftPlanner_Jan_Feb.png". Only month numbers are compared, so the same
        // month in two different years adds one suffix.
        if (clsCheckDBNull.ToDateTime(txtFromDate.Text.Trim()) != DateTime.MinValue)
        {
            dtshShortMonth = "_" + clsCheckDBNull.ToDateTime(txtFromDate.Text).ToString("MMM");
        }
        if (clsCheckDBNull.ToDateTime(txtFromDate.Text.Trim()) != DateTime.MinValue)
        {
            if (clsCheckDBNull.ToDateTime(txtFromDate.Text).Month != clsCheckDBNull.ToDateTime(txtToDate.Text).Month)
            {
                dtshShortMonth = dtshShortMonth + "_" + clsCheckDBNull.ToDateTime(txtToDate.Text).ToString("MMM");
            }
        }
        string fileName = "ShiftPlanner" + dtshShortMonth + ".png";
        Response.Clear();
        Response.ContentType = "image/png";
        Response.AddHeader("content-disposition", "attachment;filename=" + fileName);
        MemoryStream memoryStream = DayPilotScheduler1.Export(System.Drawing.Imaging.ImageFormat.Png);
        memoryStream.WriteTo(Response.OutputStream);
        // Ending the response stops further page processing, so only the image bytes reach the
        // client.
        Response.End();
    }
    #endregion

    #region imgBtnExcelExport_Click
    /// <summary>
    /// Renders the exported table as an HTML grid with no header row, preceded by a small border
    /// style, and sends it as an .xls attachment that Excel opens. Response.End then ends the
    /// request.
    /// </summary>
    protected void imgBtnExcelExport_Click(object sender, ImageClickEventArgs e)
    {
        GetShiftScheduleDataForExport("ExportToExcel");

        DataTable dt = new DataTable();
        dt = (DataTable)Session["dtShiftSchedulesForExport"];

        DataGrid dgExportShiftSchedules = new DataGrid();
        dgExportShiftSchedules.DataSource = dt;
        dgExportShiftSchedules.ShowHeader = false;
        dgExportShiftSchedules.DataBind();

        Response.ClearContent();
        Response.Buffer = true;
        Response.AddHeader("content-disposition", "attachment; filename=EmployeeShiftSchedule.xls");
        Response.ContentType = "application/vnd.ms-excel";
        StringWriter oStringWriter = new StringWriter();
        System.Web.UI.HtmlTextWriter oHtmlTextWriter = new System.Web.UI.HtmlTextWriter(oStringWriter);
        dgExportShiftSchedules.RenderControl(oHtmlTextWriter);
        Response.Write("<style> TABLE {border-width: thin;} TD {border-width: thin;} </style>");
        Response.Write(oStringWriter.ToString());
        Response.End();
        dgExportShiftSchedules = null;

    }
    #endregion

    #region DayPilotScheduler1_BeforeEventRender
    /// <summary>
    /// Runs once per shift event. It makes every event read-only (no move, resize or click) and
    /// starts with empty text and the common context menu. Only events whose tag carries a positive
    /// ShiftScheduleID get shift styling, time text and the special menu.
    /// </summary>
    protected void DayPilotScheduler1_BeforeEventRender(object sender, BeforeEventRenderEventArgs e)
    {
        
        e.InnerHTML = string.Empty;
        e.BackgroundRepeat = "repeat-x";
        e.EventMoveEnabled = false;
        e.EventResizeEnabled = false;
        e.EventClickEnabled = false;
        e.DurationBarVisible = false;

        if (DayPilotScheduler1.IsExport)
        {
            DayPilotScheduler1.HeaderFontSize = "11px";
            DayPilotScheduler1.EventFontSize = "11px";
        }

        e.ContextMenuClientName = "cmCommon";

        decimal intShiftScheduleId = 0;
        string colorName = string.Empty;

        if (e.Tag.Count > 0)
        {
            colorName = string.Empty;
            intShiftScheduleId = clsCheckDBNull.ToDecimal(e.Tag["ShiftScheduleID"]);

            if (intShiftScheduleId > 0)
            {
                e.CssClass = "planner_ShiftCell";
               
                // ShiftNumber 1 shows the first start/end pair and any other number shows the
                // second pair. For split shifts the first part opens a parenthesis and the second
                // closes it, so the two cells read as one bracketed shift.
                if (clsCheckDBNull.ToBool(e.Tag["IsSplitShift"]) == true)
                {
                    if (clsCheckDBNull.ToInt(e.Tag["ShiftNumber"]) == 1)
                    {
                        e.InnerHTML = "(" + clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true);
                    }
                    else
                    {
                        e.InnerHTML = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime2"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime2"]), true, true) + ")";
                    }
                }
                else
                {
                    if (clsCheckDBNull.ToInt(e.Tag["ShiftNumber"]) == 1)
                    {
                        e.InnerHTML = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true);
                    }
                    else
                    {
                        e.InnerHTML = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime2"]), true, true) + " - " + clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime2"]), true, true);
                    }
                   
                }
                    
                e.ContextMenuClientName = "cmSpecial";
                // An explicit DisplayColor wins. Without one, the colour depends on whether the
                // shift is a main or an optional shift.
                colorName  = clsCheckDBNull.ToStr(e.Tag["DisplayColor"]);     

                    if (colorName != string.Empty)
                    {
                        e.BackgroundColor = colorName;
                    }
                    else
                    {
                        if (clsCheckDBNull.ToBool(e.Tag["IsMainShift"]) == true)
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
    #endregion

    #region DayPilotScheduler1_BeforeResHeaderRender
    /// <summary>
    /// Outside export, the top-left corner header is replaced with a three-column table labelled
    /// "No", "Name" and a blank column. During export the corner is left as is, and fonts are set
    /// to 11px to match the event cells.
    /// </summary>
    protected void DayPilotScheduler1_BeforeResHeaderRender(object sender, BeforeHeaderRenderEventArgs e)
    {
        if (e.IsCorner && (!DayPilotScheduler1.IsExport))
        {
            e.InnerHTML = String.Format(@"<div style='height: 19px; overflow: hidden; border-right-color: #000000; border-right-width: 1px; border-right-style: solid;' title=''></div><table width='100%' height='21px' cellpadding='0' cellspacing='0' ><tr><td style='width:79px; border-right-color: #000000; border-right-width: 1px; border-right-style: solid; border-top: #000000; border-top-width: 1px; border-top-style: solid; color:#000000; width:49px !important; ' align='center' >{0}</td><td style='border-right-color: #000000; border-right-width: 1px; border-right-style: solid; border-top: #000000; border-top-width: 1px; border-top-style: solid; color:#000000; ' align='center' >{1}</td><td style='border-right-color: #000000; border-right-width: 1px; border-right-style: solid; border-top: #000000; border-top-width: 1px; border-top-style: solid; color:#000000;width:25px !important; ' align='center' >{2}</td></tr></table>", "No", "Name", "&nbsp;");
        }

        if (DayPilotScheduler1.IsExport)
        {
            DayPilotScheduler1.HeaderFontSize = "11px";
            DayPilotScheduler1.EventFontSize = "11px";
        }
    }
    #endregion

    #region DayPilotScheduler1_EventMenuClick
    protected void DayPilotScheduler1_EventMenuClick(object sender, EventMenuClickEventArgs e)
    {
       
    }
    #endregion

    #region DayPilotBubble1_RenderEventBubble
    /// <summary>
    /// Builds the hover text from the event's tag. Split shifts list both start/end pairs and both
    /// roles; other shifts list one pair and one role. Empty role names are omitted, and the shift
    /// type is always shown.
    /// </summary>
    protected void DayPilotBubble1_RenderEventBubble(object sender, RenderEventBubbleEventArgs e)
    {
        StringBuilder text = new StringBuilder();
        bool isSplitShift = clsCheckDBNull.ToBool(e.Tag["IsSplitShift"]);

        if (isSplitShift == true) 
        {
            text.AppendFormat("Start time1: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true));
            text.AppendFormat("End time1: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true));
            text.AppendFormat("Start time2: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime2"]), true, true));
            text.AppendFormat("End time2: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime2"]), true, true));
            if (clsCheckDBNull.ToStr(e.Tag["RoleName"]) != "")
            {
                text.AppendFormat("Role1: {0}<br />", clsCheckDBNull.ToStr(e.Tag["RoleName"]));
            }
            if (clsCheckDBNull.ToStr(e.Tag["Role2Name"]) != "")
            {
                text.AppendFormat("Role2: {0}<br />", clsCheckDBNull.ToStr(e.Tag["Role2Name"]));
            }
            text.AppendFormat("Shift Type: {0}<br />", clsCheckDBNull.ToBool(e.Tag["IsMainShift"]) == true ? "Main Shift" : "Optional Shift");

        }
        else
        {
            text.AppendFormat("Start time: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["StartTime"]), true, true));
            text.AppendFormat("End time: {0}<br />", clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(e.Tag["EndTime"]), true, true));
            if (clsCheckDBNull.ToStr(e.Tag["RoleName"]) != "")
            {
                text.AppendFormat("Role: {0}<br />", clsCheckDBNull.ToStr(e.Tag["RoleName"]));
            }
            text.AppendFormat("Shift Type: {0}<br />", clsCheckDBNull.ToBool(e.Tag["IsMainShift"]) == true ? "Main Shift" : "Optional Shift");
        }
        e.InnerHTML = text.ToString();
    }
    #endregion

    #endregion

    #region Binding WorkingRule
    /// <summary>
    /// Loads the working rules through an empty criteria object, binds names as text and ids as
    /// values, then selects every item. The client-side onclick handlers receive the client ids of
    /// the "all" checkbox, the list, the summary text box and the hidden field so the scripts can
    /// keep them in step.
    /// </summary>
    private void BindWorkingRuleCheckList()
    {
        clsWorkingRuleDAL objclsWorkingRuleDAL = new clsWorkingRuleDAL();
        clsWorkingRuleEAL objclsWorkingRuleEAL = new clsWorkingRuleEAL();

        DataTable dt = objclsWorkingRuleDAL.SelectByCriteria(objclsWorkingRuleEAL);

        chkWorkingRule.DataSource = dt;
        chkWorkingRule.DataTextField = "WorkingRuleName";
        chkWorkingRule.DataValueField = "WorkingRuleId";
        chkWorkingRule.DataBind();

        clsCommon.DisposeOf(objclsWorkingRuleDAL);
        clsCommon.DisposeOf(objclsWorkingRuleEAL);
        clsCommon.DisposeOf(dt);
        SetWorkingRuleList();

        chkWorkingRule.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkWorkingRule.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkWorkingRule.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
    }
    /// <summary>
    /// Selects every rule, ticks the "all" box and shows the names in the summary box. For example,
    /// "Day, Night, " is trimmed to "Day, Night": first the trailing space is removed, then the
    /// trailing comma.
    /// </summary>
    private void SetWorkingRuleList()
    {
        chkCreatorAll.Checked = true; string tmpStr = "";
        foreach (ListItem item in chkWorkingRule.Items)
        {
            tmpStr += item.Text + ", ";
            item.Selected = true;
        }
        tmpStr = tmpStr.TrimEnd().TrimEnd(',');
        txtCreatorCombo.Text = tmpStr;
    }
    /// <summary>
    /// Joins the values of the selected rules. For example, ids 3 and 5 give "3,5". When nothing is
    /// selected the result is an empty string.
    /// </summary>
    private string GetWorkingRuleList()
    {
        string tmpStr = "";
        foreach (ListItem item in chkWorkingRule.Items)
        {
            if (item.Selected == true)
            {
                tmpStr += item.Value + ",";
            }
        }
        tmpStr = tmpStr.TrimEnd().TrimEnd(',');
        return tmpStr;
    }
    #endregion

    #region setDataSourceAndBind
    /// <summary>
    /// Binds to the property, so the caller must have filled dtShiftSchedules earlier in the same
    /// request.
    /// </summary>
    private void setDataSourceAndBind()
    {
       DayPilotScheduler1.DataSource = this.dtShiftSchedules;

       DayPilotScheduler1.DataBind();
    }
    
    #endregion

    #region Primary Buttons

    #region btnGo_Click
    /// <summary>
    /// SetToDateAndDays returns a '|'-separated from date, to date and day count. The text boxes
    /// are overwritten only when it returns more than one part. The scheduler is then rebuilt with
    /// the adjusted values.
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        IsExport = false;
        lblErrorMessage.Text = string.Empty;

        string[] arrToDate = SetToDateAndDays(txtFromDate.Text, txtToDate.Text, txtDays.Text, true).Split('|');

        if (arrToDate.Length > 1)
        {
            txtFromDate.Text = arrToDate[0];
            txtToDate.Text = arrToDate[1];
            txtDays.Text = arrToDate[2];
        }
        
        BindDayScheduler();
        

        txtDays.Focus();

        clsCommon.QueryStringEncode("StartDate=" + TAClientCommon.clsCheckDBNull.ToStr(TAClientCommon.clsCheckDBNull.ToDateTime(txtFromDate.Text)) + "&EndDate=" + TAClientCommon.clsCheckDBNull.ToStr(TAClientCommon.clsCheckDBNull.ToDateTime(txtToDate.Text)));
    }
    #endregion

    #region btnReset_Click
    /// <summary>
    /// Restores the default filter state: all working rules selected, the dates and days cleared,
    /// and the planner hidden. No data is queried.
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        IsExport = false;
        lblErrorMessage.Text = string.Empty;

        SetWorkingRuleList();
        
        txtFromDate.Text = "";
        txtToDate.Text = "";
        txtDays.Text = "";

        divShiftPlanner.Visible = false;

    }
    #endregion

    #endregion

    #region Property
    /// <summary>
    /// Kept in ViewState so it survives postbacks. It is set true by the PNG export and false by Go
    /// and Reset.
    /// </summary>
    private bool IsExport
    {
        get
        {
            return clsCheckDBNull.ToBool(ViewState["IsExport"]);
        }
        set
        {
            ViewState["IsExport"] = value;
        }
    }

    /// <summary>
    /// A plain auto-property, not stored in ViewState or Session. It holds data only within the
    /// request that fills it.
    /// </summary>
    public DataTable dtShiftSchedules { get; set; }

    #endregion

}
