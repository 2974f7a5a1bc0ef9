/*
 * Builds a holiday-planner grid of employees against every day in a chosen date range, with days
 * coloured by absence bookings. On first load the filter dropdowns and the absence-code checklist
 * are filled, with every code selected. The Go button and the pager both call BindTable. BindTable
 * first calls GetHolidayPlanningData, which fetches one page of employees and fills dtBookingData
 * with booking rows. It then splits the range into months, and GetDays emits one cell per day
 * through AddTableCell. The day cells query dtBookingData, so it must be loaded within the same
 * request before the table is built.
 */
using System;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Globalization;
using AjaxControls = AjaxControlToolkit;
using TAClientCommon;
using DAL;
using EAL;
using System.Web.UI.HtmlControls;

public partial class Admin_HolidayPlanner : AdminBaseClass
{
    #region Properties 

    /// <summary>
    /// Holds the third result table of the latest GetHolidayPlanningData call, with one row per
    /// booked day. It lives only for the current request, so it is filled only when BindTable runs.
    /// </summary>
    public DataTable dtBookingData
    {
        set;
        get;
    }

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
    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {

        // Filters and the checklist are set up only on first load, because SetAbsenceCodeList
        // would otherwise reselect every code and undo the user's choices on each postback.
        if (!IsPostBack)
        {
            txtFromDate.Attributes.Add("readOnly", "true");
            txtToDate.Attributes.Add("readOnly", "true");

            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);
            clsCommon.FillFilterPayPeriodDropdown(ddlPayPeriod);

            BindAbsenceCodeCheckList();
            tdBookingList.Visible = false;
           
        }
        txtFromDate.Focus();

        // Registered on every request, postbacks included, so the client filter handler runs about
        // 100 ms after each render.
        Page.ClientScript.RegisterStartupScript(GetType(), "OnEmployeeFilterOptionChange", "setTimeout('OnEmployeeFilterOptionChange();', 100);", true);
    }

    private void BindAbsenceCodeCheckList()
    {
        clsAbsenceCodeDAL objAbsenceCodeDAL = new clsAbsenceCodeDAL();
        clsAbsenceCodeEAL objAbsenceCodeEAL = new clsAbsenceCodeEAL();

        DataTable dtAbsenceCode = objAbsenceCodeDAL.SelectCustomRecords(objAbsenceCodeEAL, false);

        chkAbsenceCode.DataSource = dtAbsenceCode;
        chkAbsenceCode.DataTextField = "AbsenceCode";
        chkAbsenceCode.DataValueField = "AbsenceCodeId";
        chkAbsenceCode.DataBind();

        clsCommon.DisposeOf(objAbsenceCodeEAL);
        clsCommon.DisposeOf(objAbsenceCodeDAL);
        clsCommon.DisposeOf(dtAbsenceCode);

        // Starts with all codes selected. The onclick handlers pass the client IDs of the all box,
        // the checklist, the text box and the hidden field to the browser functions.
        SetAbsenceCodeList();
        chkAbsenceCode.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
    }

    protected void btnGo_Click(object sender, EventArgs e)
    {
        lblMessage.Text = string.Empty;
        BindTable();
    }
    #endregion

    #region Methods
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindTable();
    }

    private void SetAbsenceCodeList()
    {
        // With items HOL and SICK the loop builds "HOL, SICK, "; TrimEnd drops the space and
        // TrimEnd(',') drops the comma, giving "HOL, SICK".
        chkCreatorAll.Checked = true;
        string abscenceCodeList = "";
        foreach (ListItem item in chkAbsenceCode.Items)
        {
            abscenceCodeList += item.Text + ", ";
            item.Selected = true;
        }
        abscenceCodeList = abscenceCodeList.TrimEnd().TrimEnd(',');
        txtCreatorCombo.Text = abscenceCodeList;
    }

    private string GetAbsenceCodeList()
    {
        // Joins the values of the selected items, not their texts. Selected values 3 and 7 give
        // "3,7," and then "3,7"; with nothing selected the result is an empty string.
        string abscenceCodeList = "";
        foreach (ListItem item in chkAbsenceCode.Items)
        {
            if (item.Selected)
            {
                abscenceCodeList += item.Value + ",";
            }
        }
        abscenceCodeList = abscenceCodeList.TrimEnd().TrimEnd(',');
        return abscenceCodeList;
    }

    private DataTable GetHolidayPlanningData()
    {
        DataTable dtHolidayPlanningData = new DataTable();

        // Without both dates no query runs and an empty table is returned.
        if (txtFromDate.Text.Trim() != "" && txtToDate.Text.Trim() != "")
        {
            clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
            clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();
            DataSet ds = new DataSet();

            objEmployeeEAL.PageIndex = ucPager.CurrentPageNumber;
            objEmployeeEAL.PageRecord = ucPager.PageSize;
            objEmployeeEAL.SortExpression = ddlOrderBy.SelectedValue;
            objEmployeeEAL.SortDirection = clsEnum.SortDirectionType.Asc.ToString();
            objEmployeeEAL.FromDate = clsCommon.ToFormatedDate(txtFromDate.Text);
            objEmployeeEAL.ToDate = clsCommon.ToFormatedDate(txtToDate.Text);
            objEmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            objEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            objEmployeeEAL.PayrollCalendarIdref = clsCheckDBNull.ToDecimal(ddlPayPeriod.SelectedValue);
            objEmployeeEAL.AbsenceCodeList = GetAbsenceCodeList();
            
            // If the requested page is now past the end, for example after the filters narrow the
            // result, the loop steps back one page and queries again. It stops once rows come back
            // or page 1 is reached.
            do
            {
                ds = objEmployeeDAL.SelectHolidayPlanningDetails(objEmployeeEAL, SessionUtility.UserID);
                if (ds.Tables.Count > 0)
                {
                    dtHolidayPlanningData = ds.Tables[0];
                }
                if (dtHolidayPlanningData.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                    objEmployeeEAL.PageIndex = ucPager.CurrentPageNumber;
                }
                else
                {
                    break;
                }
            }
            while (true);
            
            
            // The second result table carries the total row count for the pager. The third, when
            // present, holds the per-day bookings used to colour cells.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);

            if (ds.Tables.Count > 2)
                dtBookingData = ds.Tables[2];
        }

        return dtHolidayPlanningData;
    }

    private void BindTable()
    { 
        // Without view rights only the message is set and no table is built.
        if (!Master.HasViewRights)
        {
            lblMessage.Text = "You do not have sufficient rights to view Holiday planning data.";
            return; 
        }

        DateTime fromDate = clsCommon.ToFormatedDate(txtFromDate.Text.Trim());
        DateTime toDate = clsCommon.ToFormatedDate(txtToDate.Text.Trim());

        DataTable dtHolidayPlanner = GetHolidayPlanningData();
   

        //Get list of month from and to date.
        DataTable dtMonth = new DataTable();
        dtMonth.Columns.Add("Date");
        dtMonth.Columns.Add("Month");

        // Adds one row per month touched by the range: the first keeps the start day and later
        // ones start on day 1. From 15 Jan to 10 Mar this gives 15 Jan, 1 Feb and 1 Mar. The
        // do-while adds the first month even if the end date is earlier.
        DateTime newtDate = fromDate;
        do
        {
            DataRow dr = dtMonth.NewRow();
            dr["Date"] = newtDate;
            dr["Month"] = CultureInfo.CurrentCulture.DateTimeFormat.GetMonthName(newtDate.Month);

            dtMonth.Rows.Add(dr);
            newtDate = new DateTime(newtDate.Year, newtDate.Month, 1);
            newtDate = newtDate.AddMonths(1);

        } while (newtDate <= toDate);


        //Create table to show monthwise present/absent in attendance report format.
        HtmlTable table = new HtmlTable();
        table.Border = 0;


        //Add All months name as a header.
        HtmlTableRow headerRow = new HtmlTableRow();
        // Two empty heading cells sit over the Number and Name columns so each month heading lines
        // up with its days.
        AddTableCellMonth(ref headerRow, string.Empty, MainHeaderColor, 0, "gridheading", 0);
        AddTableCellMonth(ref headerRow, string.Empty, MainHeaderColor, 0, "gridheading", 0);
        foreach (DataRow dr in dtMonth.Rows)
        {
            GetDays(ref headerRow, clsCheckDBNull.ToStr(dr["Month"]), clsCommon.ToFormatedDate(dr["Date"]), true, true);
        }
        table.Rows.Add(headerRow);

        //Add day number as a second row in header.
        HtmlTableRow subHeadetRow = new HtmlTableRow();
        AddTableCellMonth(ref subHeadetRow, "Number", SubHeaderColor, 0, string.Empty , 100);
        AddTableCellMonth(ref subHeadetRow, "Name", SubHeaderColor, 0, string.Empty , 150);
        foreach (DataRow dr in dtMonth.Rows)
        {
            GetDays(ref subHeadetRow, clsCheckDBNull.ToStr(dr["Month"]), clsCommon.ToFormatedDate(dr["Date"]), false, true);
        }
        table.Rows.Add(subHeadetRow);

        if (dtHolidayPlanner.Rows.Count > 0)
        {
            //Show record on table with all date.
            for (int i = 0; i < dtHolidayPlanner.Rows.Count; i++)
            {
                HtmlTableRow row = new HtmlTableRow();
                AddTableCellMonth(ref row, clsCheckDBNull.ToStr(dtHolidayPlanner.Rows[i]["ClockingNumber"]), SubHeaderColor, 0, string.Empty, 100);
                AddTableCellMonth(ref row, clsCheckDBNull.ToStr(dtHolidayPlanner.Rows[i]["EmployeeName"]), SubHeaderColor, 0, string.Empty, 150);

                foreach (DataRow dr in dtMonth.Rows)
                {
                    GetDays(ref row, clsCheckDBNull.ToStr(dr["Month"]), clsCommon.ToFormatedDate(dr["Date"]), false, false, clsCheckDBNull.ToDecimal(dtHolidayPlanner.Rows[i]["EmployeeId"]));
                }
                table.Rows.Add(row);
            }
        }
        else
        {
            //Show no record found message.
            HtmlTableRow row = new HtmlTableRow();

            // The message cell spans the whole-day difference plus two: 1 Jan to 10 Jan gives 9 +
            // 2 = 11 columns.
            TimeSpan objTimeSpan = toDate.Subtract(fromDate);
            int Days = objTimeSpan.Days + 2;

            AddTableCell(ref row, "No Record Found", 150, string.Empty, Days, 0, new DateTime(), 0);
            table.Rows.Add(row);        
        }
       
        pnlCustomTable.Controls.Add(table);
        tdBookingList.Visible = true;
    }
   
    //Add date as a text in cell table.
    private void AddTableCell(ref HtmlTableRow row, string text, int width, string bgColor, int colspan, int id, DateTime date, decimal employeeId, string textAlign = "")
    {
        // A zero width or colspan and an empty colour leave those attributes unset. A zero-width
        // inner panel fills its cell at 100%.
        HtmlTableCell hCell = new HtmlTableCell();        
        hCell.Attributes.Add("class", "tablecell");
        hCell.Attributes.Add("nowrap", "nowrap");
        if (textAlign != "")
        {
            hCell.Style.Add("text-align", textAlign);
        }
        if (width > 0)
        {
            hCell.Width = width.ToString();
        }
        if (colspan > 0)
        {
            hCell.ColSpan = colspan;
        }
        if (bgColor != string.Empty)
        {
            hCell.BgColor = bgColor;
        }

        Label lbl = new Label();
        lbl.Text = text;

        Panel panel = new Panel();
        panel.Style.Add("height", "20px");
        panel.Attributes.Add("nowrap", "nowrap");
        if (width > 0)
        {
            panel.Style.Add("Width", width.ToString() + "px");           
        }
        else
        {
            panel.Style.Add("Width", "100%");
        }       
        string absenceBookingID = "";
        // A positive id is a day number. The booking is matched on month, day and employee only,
        // and its id goes into the panel id.
        if (id > 0)
        {
            DataRow[] drRow = dtBookingData.Select("AbsenceMonth = " + date.Month + " AND AbsenceDay = " + date.Day + " AND EmployeeIdref = " + employeeId);
            if (drRow.Length > 0)
            {
                absenceBookingID = clsCheckDBNull.ToStr(drRow[0]["AbsenceBookingID"]);
            }
        }

        // Only employee day cells get an id, shaped divplan_{employee}_{short date}__{booking id},
        // with the booking part empty when nothing matched. Header and weekend cells pass employee
        // 0 and get no id.
        if (employeeId > 0 && id > 0)
        {
            panel.ID = "divplan_" + employeeId + "_" + date.ToShortDateString() + "__" + absenceBookingID;
        }
        
        panel.Controls.Add(lbl);
        hCell.Controls.Add(panel);
        row.Cells.Add(hCell);
    }

    //Get number of days from from and to date.
    private void GetDays(ref HtmlTableRow row, string monthName, DateTime currentDate, bool isHeader, bool showText, decimal EmployeeIdRef = 0)
    {
        // Adds this month's share of the range to a row: one spanning month cell when isHeader,
        // otherwise one cell per day.
        DateTime fromDate = clsCommon.ToFormatedDate(txtFromDate.Text.Trim());
        DateTime toDate = clsCommon.ToFormatedDate(txtToDate.Text.Trim());

        int fromDay = 0;
        int toDay = 0;

        // If either parsed date equals DateTime.MinValue, nothing is added.
        if (fromDate != DateTime.MinValue && toDate != DateTime.MinValue)
        {
            // Each month runs from currentDate's day to the month end, or to the end date's day in
            // the final month. With 15 Jan to 10 Mar, January covers 15..31, so its heading spans
            // 31 - 15 + 1 = 17 columns; March covers 1..10.
            fromDay = currentDate.Day;
            toDay = DateTime.DaysInMonth(currentDate.Year, currentDate.Month);

            if (toDate.Year == currentDate.Year && toDate.Month == currentDate.Month)
            {
                toDay = toDate.Day;
            }

            if (!isHeader)
            {
                for (int i = fromDay; i <= toDay; i++)
                {
                    string bgColor = string.Empty;

                    if (!isHeader && !showText)
                    {
                        // A booked day takes the DisplayColor of the first matching row.
                        DataRow[] drRow = dtBookingData.Select("AbsenceMonth = " + currentDate.Month + " AND AbsenceDay = " + i + " AND EmployeeIdref = " + EmployeeIdRef);

                        if (drRow.Length > 0)
                        {
                            bgColor = clsCheckDBNull.ToStr(drRow[0]["DisplayColor"]);
                        }
                    }
                    decimal dEmployeeIdRef = EmployeeIdRef;
                    DateTime dtCheckDate = new DateTime(currentDate.Year, currentDate.Month, i);
                    // Weekends override any booking colour and pass employee 0, so no panel id is
                    // set.
                    if (dtCheckDate.DayOfWeek == DayOfWeek.Saturday || dtCheckDate.DayOfWeek == DayOfWeek.Sunday)
                    {
                        bgColor = SatSunHeaderColor;
                        dEmployeeIdRef = 0;
                    }


                    if (!showText)
                    {
                         AddTableCell(ref row, string.Empty, 20, bgColor, 0, i, dtCheckDate, dEmployeeIdRef);
                    }
                    else
                    {
                        // Sub-header cells show the day number on the sub-header colour, whatever
                        // the weekday.
                        AddTableCell(ref row, i.ToString(), 20, SubHeaderColor, 0, i, dtCheckDate, 0);                     
                    }   
                }
            }
            else
            {
                AddTableCellMonth(ref row, monthName, MainHeaderColor, toDay - fromDay + 1, "gridheading", 0);
            }
        }
    }

    //Add month name as a text in cell table.
    private void AddTableCellMonth(ref HtmlTableRow row, string text, string bgColor, int colspan, string className, int width = 0)
    {
        HtmlTableCell hCell = new HtmlTableCell();
        hCell.Attributes.Add("class", className);
        hCell.Attributes.Add("nowrap", "nowrap");


        if (width > 0)
            hCell.Width = width.ToString() + "px";


        if (colspan > 0)
            hCell.ColSpan = colspan;

        if (bgColor != string.Empty)
            hCell.BgColor = bgColor;


        // InnerText is HTML-encoded.
        hCell.InnerText = text;
        row.Cells.Add(hCell);
    }
    #endregion
}
