/*
 * Builds an employee shift schedule grid. It has a month-heading row, a day-number row, and then
 * one row per employee with a cell for each day; a day with a shift is colored, and weekends are
 * shaded. Page_Load fills the filter controls on the first request. The Go button and pager
 * changes both check the master page's view rights before calling BindTable. BindTable first calls
 * GetShiftScheduleData, which returns the paged employee list and also stores per-day shift rows
 * in dtShiftScheduleData. GetDays later filters that table for each employee and day, so the fetch
 * has to come before the rows are drawn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Globalization;
using DAL;
using TAClientCommon;

public partial class UserControl_ucShiftSchedule : System.Web.UI.UserControl
{
    #region Properties

    /// <summary>
    /// Holds the per-day shift rows from the third result table. GetDays queries it by ShiftMonth,
    /// ShiftDay and EmployeeIdref, and GetShiftScheduleData assigns it.
    /// </summary>
    public DataTable dtShiftScheduleData { get; set; }

    private string MainHeaderColor
    {
        get { return "#a7c7df"; }
    }

    private string SubHeaderColor
    {
        get { return "#d8dee3"; }
    }

    private string SatSunHeaderColor
    {
        get { return "#f4f6f7"; }
    }

    /// <summary>
    /// Background for a day that has a matching shift row; the weekend shade applied in GetDays
    /// overrides it.
    /// </summary>
    private string AllocatedShiftColor
    {
        get { return "Red"; }
    }
    #endregion

    #region Events

    /// <summary>
    /// Display employee shift schedule in calendar view / table view
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so btnGo stays disabled for users without
        // view rights.
        SetPageAccessRights();       
        if (!IsPostBack)
        {
            // The rendered boxes are read-only, so dates can't be typed in, but their posted
            // values are still parsed by ToFormatedDate.
            txtFromDate.Attributes.Add("readOnly", "true");
            txtToDate.Attributes.Add("readOnly", "true");                                           

            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", string.Empty, true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            clsCommon.FillFilterPayPeriodDropdown(ddlPayPeriod);
            BindWorkingRuleCheckList();
            // The grid container stays hidden until BindTable has drawn a grid.
            tdBookingList.Visible = false;
        }
        txtFromDate.Focus();
        // Registered on every load; it calls the client-side OnEmployeeFilterOptionChange after a
        // 100 ms delay.
        Page.ClientScript.RegisterStartupScript(this.GetType(), "OnEmployeeFilterOptionChange", "setTimeout('OnEmployeeFilterOptionChange(false);', 100);", true);
    }
    
    /// <summary>
    /// Binds working rule checklist to be used for filtering shift schedule listing
    /// </summary>
    private void BindWorkingRuleCheckList()
    {
        clsWorkingRuleDAL WorkingRuleDAL = new clsWorkingRuleDAL();
        EAL.clsWorkingRuleEAL WorkingRuleEAL = new EAL.clsWorkingRuleEAL();

        // A newly created criteria object is passed, and no filter values are set on it here.
        DataTable dtWorkingRule = WorkingRuleDAL.SelectByCriteria(WorkingRuleEAL);

        chkWorkingRule.DataSource = dtWorkingRule;
        chkWorkingRule.DataTextField = "WorkingRuleName";
        chkWorkingRule.DataValueField = "WorkingRuleId";
        chkWorkingRule.DataBind();

        // The DAL, criteria and table are disposed only after DataBind has copied their rows into
        // checklist items.
        clsCommon.DisposeOf(WorkingRuleDAL);
        clsCommon.DisposeOf(WorkingRuleEAL);
        clsCommon.DisposeOf(dtWorkingRule);

        // Every rule starts out selected, so the first search is filtered by all working rules.
        SetWorkingRuleList();

        // The client IDs tie together the checklist, the "all" checkbox, the summary text box and
        // the hidden field, so the client scripts can keep them in step.
        chkWorkingRule.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkWorkingRule.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkWorkingRule.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
    }

    /// <summary>
    /// Display shift schedule calendar view based on the params passed
    /// </summary>
    protected void btnGo_Click(object sender, EventArgs e)
    {
        // The view-rights check is repeated on the server, so the grid is built only for users who
        // have view rights.
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            lblMessage.Text = string.Empty;
            BindTable();
        }
    }
    
    /// <summary>
    /// The pager has already moved CurrentPageNumber, which GetShiftScheduleData reads when it
    /// rebuilds the whole grid.
    /// </summary>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {       
        if (((IMasterPage)Page.Master).HasViewRights)
        {
            BindTable();
        }
    }
    #endregion

    #region Table Headers
    /// <summary>
    /// Wraps the label in a 20px-high div. For employee 12 on a day with schedule 40, the div ID is
    /// "divplan_12_" plus the culture's short date plus "__40", and a divplanClick handler is
    /// attached.
    /// </summary>
    private void AddTableCell(ref HtmlTableRow row, string text, int width, string bgColor, int colspan, int id, DateTime date, decimal employeeId, decimal ShiftScheduleId, string textAlign = "")
    {
        HtmlTableCell cell = new HtmlTableCell();
        cell.Attributes.Add("class", "tablecell");
        cell.Attributes.Add("nowrap", "nowrap");

        // Leaving textAlign at its empty default adds no alignment style.
        if(textAlign != "")
        {
            cell.Style.Add("text-align", textAlign);
        }

        // The width is set on the cell as a bare number and on the div in px; a width of zero
        // makes the div 100% wide.
        if (width > 0)
        {
            cell.Width = width.ToString();
        }

        if (colspan > 0)
        {
            cell.ColSpan = colspan;
        }

        if (bgColor != string.Empty)
        {
            cell.BgColor = bgColor;
        }

        Label label = new Label();
        label.Text = text;

        Panel div = new Panel();
        div.Style.Add("height", "20px");
        div.Attributes.Add("nowrap", "nowrap");
       
        if (width > 0)
        {
            div.Style.Add("Width", width.ToString() + "px");
        }
        else
            div.Style.Add("Width", "100%");

        string id_temp = "";
        // A schedule ID of zero or less leaves the suffix empty, so the ID ends in "__".
        if (ShiftScheduleId > 0)
        {
            id_temp = ShiftScheduleId.ToString();
        }
       
        // id is the day number. Header rows and weekend cells pass employee 0, so they get neither
        // an ID nor a click handler.
        if (employeeId > 0 && id > 0)
        {
            div.ID = "divplan_" + employeeId.ToString() + "_" + date.ToShortDateString() + "__" + id_temp;
            div.Attributes.Add("onclick", "javascript:divplanClick(this," + employeeId.ToString() + ",'" + date.ToShortDateString() + "');");
        }

        div.Controls.Add(label);
        cell.Controls.Add(div);
        row.Cells.Add(cell);
    }

    /// <summary>
    /// Adds cells for one month, running from currentDate's day up to the month's end, or up to
    /// ToDate's day in ToDate's month. For 20 Jan to 10 Mar this gives Jan 20–31, all of Feb, and
    /// Mar 1–10. In header mode it adds a single month-name cell spanning those days instead.
    /// </summary>
    private void GetDays(ref HtmlTableRow row, string monthName, DateTime currentDate, bool isHeader, bool showText, decimal EmployeeIdRef)
    {
        DateTime FromDate = clsCommon.ToFormatedDate(txtFromDate.Text.Trim());
        DateTime ToDate = clsCommon.ToFormatedDate(txtToDate.Text.Trim());

        int IStartDay = 0;
        int IEndDay = 0;

        // If either text box parses to DateTime.MinValue, nothing is added for this month.
        if (FromDate != DateTime.MinValue && ToDate != DateTime.MinValue)
        {
            IStartDay = currentDate.Day;
            IEndDay = DateTime.DaysInMonth(currentDate.Year, currentDate.Month);

            // Only the month that ToDate falls in is cut short; every earlier month runs to its
            // last day.
            if (ToDate.Year == currentDate.Year && ToDate.Month == currentDate.Month)
            {
                IEndDay = ToDate.Day;
            }

            if (!isHeader)
            {

                for (int i = IStartDay; i <= IEndDay; i++)
                {
                    decimal iShiftScheduleId = 0;
                    decimal iEmployeeIdref = EmployeeIdRef;
                    string sCellColor = string.Empty;
                    // Only employee rows (showText false) look up shifts; the day-number row skips
                    // the lookup.
                    if (!isHeader && !showText)
                    {                        
                        // For example, month 3, day 5 and employee 12 give "ShiftMonth = 3 AND
                        // ShiftDay = 5 AND EmployeeIdref = 12". Only the first matching row's
                        // ShiftScheduleID is used.
                        string sFilter = "ShiftMonth = " + currentDate.Month.ToString() + " AND ShiftDay = " + i.ToString();
                        sFilter = sFilter + " AND EmployeeIdref = " + EmployeeIdRef.ToString();
                        DataRow[] drFilter = dtShiftScheduleData.Select(sFilter);

                        if (drFilter.Length > 0)
                        {
                            iShiftScheduleId = clsCheckDBNull.ToDecimal(drFilter[0]["ShiftScheduleID"]);
                            sCellColor = this.AllocatedShiftColor;
                        }
                    }

                    DateTime ShiftDate = new DateTime(currentDate.Year, currentDate.Month, i);

                    // A weekend overrides both the allocated color and the employee ID, so weekend
                    // cells are shaded and not clickable even when a shift row matched.
                    if(ShiftDate.DayOfWeek == DayOfWeek.Saturday || ShiftDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        sCellColor =  this.SatSunHeaderColor;
                        iEmployeeIdref = 0;
                    }

                    if (!showText)
                    {
                        AddTableCell(ref row, string.Empty, 20, sCellColor , 0, i, ShiftDate, iEmployeeIdref, iShiftScheduleId, "");
                    }
                    else
                    {                        
                        // Day numbers always use SubHeaderColor; the weekend color chosen above
                        // applies only to employee rows.
                        AddTableCell(ref row, i.ToString(), 20, SubHeaderColor, 0, i, ShiftDate, iEmployeeIdref, iShiftScheduleId, "");
                    }
                }

            }
            else
            {
                // The colspan equals the number of day cells the month gets, such as 12 for Jan
                // 20–31.
                AddTableCellMonth(ref row, monthName, this.MainHeaderColor, (IEndDay - IStartDay) + 1, "gridheading");
            }
        }
    }

    /// <summary>
    /// Sets the text through InnerText, so the text is HTML-encoded rather than rendered as markup.
    /// </summary>
    private void AddTableCellMonth(ref HtmlTableRow row, string text, string bgColor, int colspan, string className, int width = 0)
    {
        HtmlTableCell cell = new HtmlTableCell();

        cell.Attributes.Add("class", className);
        cell.Attributes.Add("nowrap", "nowrap");

        if (width > 0)
        {
            cell.Width = width.ToString() + "px";
        }

        if (colspan > 0)
        {
            cell.ColSpan = colspan;
        }

        if (bgColor != string.Empty)
        {
            cell.BgColor = bgColor;
        }

        cell.InnerText = text;

        row.Cells.Add(cell);
    }

    private void SetPageAccessRights()
    {
        // The button is disabled with an explanatory tooltip rather than hidden.
        if (((IMasterPage)this.Page.Master).HasViewRights == false)
        {            
            btnGo.Enabled = false;
            btnGo.ToolTip = "You do not have sufficient rights to view shift schedule details.";
        }
    }
    #endregion

    #region DataTable and List manipulation methods


    /// <summary>
    /// Set working rule list to be used for filtering
    /// </summary>
    private void SetWorkingRuleList()
    {
        // Selects every rule and shows their names in the summary box. "Day, Night, " is trimmed
        // of the trailing space and then the comma, giving "Day, Night".
        chkCreatorAll.Checked = true;
        string workingRuleList = "";
                
        foreach (ListItem li in chkWorkingRule.Items)
        {
            workingRuleList = workingRuleList + li.Text + ", ";
            li.Selected = true;
        }

        workingRuleList = workingRuleList.TrimEnd().TrimEnd(',');
        txtCreatorCombo.Text = workingRuleList;
    }
    
    /// <summary>
    /// Get comma separated working rule list to be used for filtering
    /// </summary>
    private string GetWorkingRuleList()
    {
        // Joins the values of the selected rules, such as "3,7"; with none selected the result is
        // an empty string.
        string workingRuleList = "";        

        foreach (ListItem li in chkWorkingRule.Items)
        {
            if (li.Selected)
            {
                workingRuleList = workingRuleList + li.Value + ",";
            }
        }

        workingRuleList = workingRuleList.TrimEnd().TrimEnd(',');

        return workingRuleList;
    }
    
    /// <summary>
    /// Get shift schedule data based on params
    /// </summary>
    private DataTable GetShiftScheduleData()
    {
        // If either date box is blank, an empty table is returned, and the pager count and
        // dtShiftScheduleData are left as they were.
        DataTable dtData = new DataTable();

        if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
        {

            clsShiftSchedulesDAL ShiftScheduleDAL = new clsShiftSchedulesDAL();
            EAL.clsShiftSchedulesEAL ShiftScheduleEAL = new EAL.clsShiftSchedulesEAL();
            ShiftScheduleEAL.PageIndex = ucPager.CurrentPageNumber;
            ShiftScheduleEAL.PageRecord = ucPager.PageSize;
            ShiftScheduleEAL.SortExpression = ddlOrderBy.SelectedValue;
            // Rows are always sorted ascending, on the column chosen in ddlOrderBy.
            ShiftScheduleEAL.SortDirection = "Asc";
            ShiftScheduleEAL.StartTime = clsCommon.ToFormatedDate(txtFromDate.Text);
            ShiftScheduleEAL.EndTime = clsCommon.ToFormatedDate(txtToDate.Text);
            ShiftScheduleEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            ShiftScheduleEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            ShiftScheduleEAL.PayrollCalendarIdref = clsCheckDBNull.ToDecimal(ddlPayPeriod.SelectedValue);            
            ShiftScheduleEAL.WorkingRulesList = GetWorkingRuleList();
            
            // While the current page comes back empty and is past page 1, the loop steps back one
            // page and queries again. For example, if filters shrink the result so page 4 is
            // empty, page 3 is tried next. The loop stops at the first page with rows or at page
            // 1.
            while (true)
            {
                DataSet dsShiftScheduleDetails = ShiftScheduleDAL.SelectShiftScheduleDetails(ShiftScheduleEAL, SessionUtility.UserID);

                if (dsShiftScheduleDetails.Tables.Count > 0)
                {
                    dtData = dsShiftScheduleDetails.Tables[0];
                }

                if (dtData.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                    ShiftScheduleEAL.PageIndex = ucPager.CurrentPageNumber;
                    continue;
                }
                // The first cell of the second result table gives the total record count that the
                // pager pages over.
                ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(dsShiftScheduleDetails.Tables[1].Rows[0][0]);

                // The third result table, when present, holds the per-day shift rows that GetDays
                // looks up.
                if (dsShiftScheduleDetails.Tables.Count > 2)
                {
                    dtShiftScheduleData = dsShiftScheduleDetails.Tables[2];
                }
                break;
            }
        }

        return dtData;
    }    
    #endregion
    /// <summary>
    /// Draw dynamic calendar data
    /// </summary>
    private void BindTable()
    {
        DateTime FromDate = clsCommon.ToFormatedDate(txtFromDate.Text.Trim());
        DateTime ToDate = clsCommon.ToFormatedDate(txtToDate.Text.Trim());

        // Fetched before any rows are built, so dtShiftScheduleData is current when GetDays reads
        // it.
        DataTable dtShiftSchedules = GetShiftScheduleData();
        DataTable dtMonthYears = new DataTable();

        dtMonthYears.Columns.Add("Date");
        dtMonthYears.Columns.Add("Month");

        // Adds one row per month, from FromDate's month through ToDate's month. The first row
        // keeps FromDate's day and later rows start on the 1st; for 20 Jan to 10 Mar this gives 20
        // Jan, 1 Feb and 1 Mar. Because it is a do-while, there is always at least one row.
        DateTime vDate = FromDate;

        do
        {
            DataRow drMonthYear = dtMonthYears.NewRow();
            drMonthYear["Date"] = vDate;
            drMonthYear["Month"] = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(vDate.Month);

            dtMonthYears.Rows.Add(drMonthYear);

            // Resetting to the 1st before adding a month means each later row starts at day 1,
            // which GetDays uses as its first day.
            vDate = new DateTime(vDate.Year, vDate.Month, 1);
            vDate = vDate.AddMonths(1);
        }
        while (vDate <= ToDate);

        HtmlTable planner = new HtmlTable();
        planner.Border = 0;

        HtmlTableRow row = new HtmlTableRow();
        // Two blank heading cells sit above the Number and Name columns.
        AddTableCellMonth(ref row, string.Empty, MainHeaderColor, 0, "gridheading" , 0);
        AddTableCellMonth(ref row, string.Empty, MainHeaderColor, 0, "gridheading", 0);
        
        foreach (DataRow dr in dtMonthYears.Rows)
        {
            // Columns added without a type hold strings, so the Date value is parsed back with
            // ToFormatedDate.
            GetDays(ref row, clsCheckDBNull.ToStr(dr["Month"]), clsCommon.ToFormatedDate(dr["Date"]), true, true, 0);
        }

        planner.Rows.Add(row);
        
        HtmlTableRow row2 = new HtmlTableRow();
        AddTableCellMonth(ref row2, "Number", SubHeaderColor,0, "", 100);
        AddTableCellMonth(ref row2, "Name", SubHeaderColor, 0, "", 150);

        foreach (DataRow dr in dtMonthYears.Rows)
        {
            GetDays(ref row2, clsCheckDBNull.ToStr(dr["Month"]), clsCommon.ToFormatedDate(dr["Date"]), false, true, 0);
        }

        planner.Rows.Add(row2);

        if (dtShiftSchedules.Rows.Count > 0)
        {
            for (int i = 0; i < dtShiftSchedules.Rows.Count; i++)
            {
                HtmlTableRow row3 = new HtmlTableRow();
                // Each employee row starts with the clocking number and name, followed by that
                // employee's day cells for every month.
                AddTableCellMonth(ref row3, clsCheckDBNull.ToStr(dtShiftSchedules.Rows[i]["ClockingNumber"]), SubHeaderColor, 0, "", 100);
                AddTableCellMonth(ref row3, clsCheckDBNull.ToStr(dtShiftSchedules.Rows[i]["EmployeeName"]), SubHeaderColor, 0, "", 150);

                foreach (DataRow dr in dtMonthYears.Rows)
                {
                    GetDays(ref row3, clsCheckDBNull.ToStr(dr["Month"]), clsCommon.ToFormatedDate(dr["Date"]), false, false, clsCheckDBNull.ToDecimal(dtShiftSchedules.Rows[i]["EmployeeId"]));
                }

                planner.Rows.Add(row3);
                                
            }
        }
        else
        {
            HtmlTableRow row3 = new HtmlTableRow();

            // The span is the whole days between the dates plus 2; 1 Mar to 10 Mar gives 9 + 2 =
            // 11.
            TimeSpan difference = ToDate.Subtract(FromDate);
            int iSpan = difference.Days + 2;

            // Passing day 0 and employee 0 leaves this message cell without a div ID or click
            // handler.
            AddTableCell(ref row3, "No Record Found", 150,string.Empty , iSpan , 0 , DateTime.MinValue, 0 , 0);
            planner.Rows.Add(row3);

        }

        // The finished table is added to the panel, and the container hidden on first load is
        // shown.
        pnlCustomTable.Controls.Add(planner);
        tdBookingList.Visible = true;

    }
    
}
