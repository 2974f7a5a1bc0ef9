/*
 * Shows the signed-in employee's booked absences in a paged, sortable grid that can be filtered by
 * status, a date range and a set of absence codes. The first load fills the filters with defaults,
 * and every load rebinds the grid through BindBookingGrid, which reads the filter controls, the
 * pager and the sort state. Sort column and direction are kept in ViewState, so they survive
 * postbacks. Search does not query directly: it emits a script that shows a loading panel and
 * posts back again, and ContinueLoadReport handles that second request.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TAClientCommon;

public partial class EmployeeInformation_ViewBookedAbsenceForEmployeePortal : AdminBaseClass
{
    #region Properties

    /// <summary>
    /// initialise the applicationn instance object
    /// </summary>
    protected ASP.global_asax ApplicationInstance
    {
        // Casts the request's application object to the site's typed global class; the cast throws
        // if the types differ.
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }

    protected System.Web.Profile.DefaultProfile Profile
    {
        get { return (System.Web.Profile.DefaultProfile)this.Context.Profile; }
    }

    /// <summary>
    /// Property for direction of Sorting  
    /// </summary>
    public clsEnum.SortDirectionType gvSortDirection
    {
        get
        {
            // An empty ViewState slot means no sort has been chosen yet, so ascending is used.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvSortDirection"])))
                return (clsEnum.SortDirectionType)ViewState["gvSortDirection"];
            else
                return clsEnum.SortDirectionType.Asc;
        }
        set { ViewState["gvSortDirection"] = value; }
    }

    /// <summary>
    /// Property for expression of sorting   
    /// </summary>
    public string gvSortExpression
    {
        get
        {
            // The default sort column is written into ViewState on first read, so the stored value
            // persists from then on.
            if (ViewState["gvSortExpression"] == null)
                ViewState["gvSortExpression"] = "EmployeeCode";
            return TAClientCommon.clsCheckDBNull.ToStr(ViewState["gvSortExpression"]);
        }
        set { ViewState["gvSortExpression"] = value; }
    }

    #endregion Properties

    #region Events

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Filter setup only runs on the first request, because on postbacks the controls
            // restore their own state and selections.
            FillStatus(drpStatus);
            BindAbsenceCodeCheckList();
            ResetSearchControls();
            tdBookingList.Visible = false;
            SetUIBySystemSettings();
        }
        // Runs on every request, so later event handlers such as the status change or paging bind
        // the grid a second time with their new settings.
        BindBookingGrid();
        ContinueLoadReport();
    }
    #endregion Page Events

    protected void drpStatus_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Changing the status filter also sets the pager back to 10 rows per page before
        // rebinding.
        ucPager.PageSize = 10;
        BindBookingGrid();
    }

    #endregion Events

    #region Methods

    /// <summary>
    /// Fills the status dropdown with all status values
    /// </summary>
    /// <param name="drpStatus"></param>
    private void FillStatus(DropDownList drpStatus)
    {
        // The leading item has an empty value, and BindBookingGrid passes it through ToInt like
        // any other status value.
        drpStatus.Items.Add(new ListItem("Select All", string.Empty));
        foreach (clsEnum.Status status in Enum.GetValues(typeof(clsEnum.Status)))
        {
            // Each item shows the enum name converted by ClearTextFromEnum and carries the enum's
            // numeric value as a string.
            drpStatus.Items.Add(new ListItem(clsCommon.ClearTextFromEnum(status.ToString()), Convert.ToInt32(status).ToString()));
            drpStatus.SelectedIndex = 0;
        }
    }

    private void ContinueLoadReport()
    {
        // Acts only on the script-driven postback from StartDoPostBack; that call sends the
        // argument "1:End:", which is not equal to "End", so it passes this check.
        if (TAClientCommon.clsCheckDBNull.ToStr(Request.Params[postEventSourceID]) == "DoPostManuallyForMaster" && TAClientCommon.clsCheckDBNull.ToStr(Request.Params[postEventArgumentID]) != "End")
        {
            try
            {
                // Two 250 ms sleeps hold the request for about half a second before the grid is
                // bound again.
                for (int iCount = 0; iCount < 2; iCount++)
                {
                    System.Threading.Thread.Sleep(250);
                }

                BindBookingGrid();

                // Passing false registers no script, so no further automatic postback follows.
                StartDoPostBack(false);
            }
            catch (Exception ex)
            {
                lblErrorMsg.Text = ex.Message;
                // On error the loading panel is hidden after 300 ms so the page does not stay
                // blocked.
                string jsCode = "document.getElementById('divLoading').style.display = 'none';";
                ScriptManager.RegisterStartupScript(Page, this.GetType(), "EndMigrating", "setTimeout('" + jsCode.Replace("'", "\\'") + "', 300);", true);
            }
        }
    }

    /// <param name="IsLoading"></param>
    private void StartDoPostBack(bool IsLoading)
    {
        if (IsLoading)
        {
            // Builds the postback argument "1:End:".
            string loadControls = "1".ToString() + Convert.ToString(":End:");
            string message = "Please wait, loading...";
            string jsCode = "document.getElementById('divLoading').style.display = 'block';" +
                "document.getElementById(lblLoadingMessageId).innerHTML = '" + message + "';" +
                "__doPostBack('DoPostManuallyForMaster','" + loadControls + "');";
            // Single quotes are escaped because the script is placed inside a quoted setTimeout
            // string; after 300 ms it shows the loading panel, sets the message in the element
            // whose id is in lblLoadingMessageId and posts back as DoPostManuallyForMaster.
            ScriptManager.RegisterStartupScript(Page, this.GetType(), "Start Migrating...", "setTimeout('" + jsCode.Replace("'", "\\'") + "', 300);", true);
        }
    }

    private void SetUIBySystemSettings()
    {
        // Columns 7 to 10 work as two pairs: in Days mode columns 8 and 10 show, otherwise columns
        // 7 and 9 show, so the indexes must match the column order in the markup.
        if (SessionUtility.Holiday_SickDay_DisplayUnit == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Days)
        {
            gvBookingList.Columns[7].Visible = false;
            gvBookingList.Columns[8].Visible = true;
            gvBookingList.Columns[9].Visible = false;
            gvBookingList.Columns[10].Visible = true;
        }
        else
        {
            gvBookingList.Columns[7].Visible = true;
            gvBookingList.Columns[8].Visible = false;
            gvBookingList.Columns[9].Visible = true;
            gvBookingList.Columns[10].Visible = false;
        }

    }

    /// <param name="Status"></param>
    /// <returns></returns>
    public static string GetStatusTypeText(short Status)
    {
        // Only Pending, Approved and Rejected get display text; any other number returns an empty
        // string.
        if (Status == (int)clsEnum.Status.Pending)
            return clsCommon.ClearTextFromEnum(clsEnum.Status.Pending.ToString());
        else if (Status == (int)clsEnum.Status.Approved)
            return clsCommon.ClearTextFromEnum(clsEnum.Status.Approved.ToString());
        else if (Status == (int)clsEnum.Status.Rejected)
            return clsCommon.ClearTextFromEnum(clsEnum.Status.Rejected.ToString());
        else
            return string.Empty;
    }

    private void ResetSearchControls()
    {
        drpStatus.SelectedIndex = 0;
        // Ticks every absence code again and rebuilds the summary text.
        SetAbsenceCodeList();
        txtStartDate.Text = "";
        txtEndDate.Text = "";
    }
    #endregion Methods

    #region Methods

    private void BindBookingGrid()
    {
        DAL.clsAbsenceBookingsDAL objAbsence = new DAL.clsAbsenceBookingsDAL();
        EAL.clsAbsenceBookingsEAL objAbsenceEAL = new EAL.clsAbsenceBookingsEAL();
        // The pager's page and size, the sort state and all filters go into one criteria object
        // for the query.
        objAbsenceEAL.PageIndex = ucPager.CurrentPageNumber;
        objAbsenceEAL.PageRecord = ucPager.PageSize;
        objAbsenceEAL.SortExpression = gvSortExpression;
        objAbsenceEAL.SortDirection = gvSortDirection.ToString();
        objAbsenceEAL.FromDate = TAClientCommon.clsCheckDBNull.ToDateTime(txtStartDate.Text);
        objAbsenceEAL.ToDate = TAClientCommon.clsCheckDBNull.ToDateTime(txtEndDate.Text);
        objAbsenceEAL.Status = TAClientCommon.clsCheckDBNull.ToInt(drpStatus.SelectedValue);
        objAbsenceEAL.EmployeeIdref = SessionUtility.EmployeeId;
        objAbsenceEAL.AbsenceCodeList = GetAbsenceCodeList();

        DataSet ds;
        DataTable dt;
        while (true)
        {
            ds = objAbsence.SelectBookedAbsenceDetails_ForLeaveRequests(objAbsenceEAL, SessionUtility.AdminUserID);
            dt = ds.Tables[0];

            // If the requested page comes back empty but is beyond page 1, the loop steps back one
            // page and queries again. For example, page 3 with no rows retries page 2, then page
            // 1, and stops at page 1 even when that is empty.
            if (dt.Rows.Count != 0 || ucPager.CurrentPageNumber <= 1)
                break;

            ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
            objAbsenceEAL.PageIndex = ucPager.CurrentPageNumber;
        }

        // The second result table holds the total record count in its first cell; the pager uses
        // it, and export is enabled only when it is above zero.
        ucPager.TotalRecordsCount = TAClientCommon.clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
        if (TAClientCommon.clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]) <= 0)
            imgBtnExport.Enabled = false;
        else
            imgBtnExport.Enabled = true;
        clsCommon.BindGridPaging(dt, ref gvBookingList, ucPager.PageSize, ucPager.CurrentPageNumber);
        tdBookingList.Visible = true;

        clsCommon.DisposeOf(objAbsence);
        clsCommon.DisposeOf(objAbsenceEAL);
    }

    private void BindAbsenceCodeCheckList()
    {
        DAL.clsAbsenceCodeDAL objAbsenceCodeDAL = new DAL.clsAbsenceCodeDAL();
        EAL.clsAbsenceCodeEAL objAbsenceCodeEAL = new EAL.clsAbsenceCodeEAL();

        // Loads the absence codes and binds their code text and id to the check list; the table is
        // disposed once the items exist.
        DataTable dt = objAbsenceCodeDAL.SelectCustomRecords(objAbsenceCodeEAL, true);
        chkAbsenceCode.DataSource = dt;
        chkAbsenceCode.DataTextField = "AbsenceCode";
        chkAbsenceCode.DataValueField = "AbsenceCodeId";
        chkAbsenceCode.DataBind();

        clsCommon.DisposeOf(objAbsenceCodeEAL);
        clsCommon.DisposeOf(objAbsenceCodeDAL);
        clsCommon.DisposeOf(dt);

        SetAbsenceCodeList();

        // Both client click handlers get the client ids of the select-all box, the code list, the
        // summary text box and the hidden field, so the browser script can keep them in step.
        chkAbsenceCode.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");

    }

    private void SetAbsenceCodeList()
    {
        chkCreatorAll.Checked = true;
        string strCreatorAll = "";
        foreach (ListItem li in chkAbsenceCode.Items)
        {
            // With codes HOL and SICK this builds "HOL, SICK, "; TrimEnd then drops the trailing
            // space and comma to leave "HOL, SICK".
            strCreatorAll += li.Text + ", ";
            li.Selected = true;
        }
        strCreatorAll = strCreatorAll.TrimEnd().TrimEnd(',');
        txtCreatorCombo.Text = strCreatorAll;
    }
    private string GetAbsenceCodeList()
    {
        string strAbsenceCodeList = "";
        foreach (ListItem li in chkAbsenceCode.Items)
        {
            if (li.Selected == true)
            {
                // Collects the ids of ticked codes, for example "3,7"; if none are ticked it
                // returns an empty string.
                strAbsenceCodeList = strAbsenceCodeList + li.Value + ",";
            }
        }
        strAbsenceCodeList = strAbsenceCodeList.TrimEnd().TrimEnd(',');

        return strAbsenceCodeList;
    }

    /// <param name="type"></param>
    /// <returns></returns>
    public string IsBookedInDays(string type)
    {
        string displayUnits = "";
        // Returns "Yes" only when the value converts to the Days unit; anything else, including
        // text that does not convert, gives "No".
        if (TAClientCommon.clsCheckDBNull.ToInt(type) == (int)clsEnum.Holiday_Sick_Day_DisplayUnit.Days)
        {
            displayUnits = "Yes";
        }
        else
        {
            displayUnits = "No";
        }
        return displayUnits;
    }

    #endregion Methods

    #region Button Events
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // Starts the two-step load: the actual requery happens on the postback the emitted
            // script triggers.
            StartDoPostBack(true);
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
        // The reset filters take effect straight away with a direct rebind.
        BindBookingGrid();
    }
    #endregion

    #region GridView Events

    protected void imgBtnExport_Click(object sender, EventArgs e)
    {
        // Exports the rows currently held by the grid; the file name has the form BookedAbsences_
        // followed by the server's date as month, day and four-digit year, then .xls.
        if (gvBookingList.Rows.Count > 0)
        {
            string strFileName = "BookedAbsences_" + System.DateTime.Today.ToString("MMddyyyy") + ".xls";
            clsGridViewExportUtil.Export(strFileName, gvBookingList);
        }
        else
        {
            lblErrorMessage.Text = "No record found to export";
        }
    }

    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindBookingGrid();
    }

    protected void gvBookingList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    protected void gvBookingList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the current sort column again (compared case-insensitively) flips the
        // direction: a direction whose numeric value is 0 becomes Desc, any other becomes Asc.
        // Clicking a different column starts at Asc.
        if (string.Empty != gvSortExpression)
        {
            if (string.Compare(e.SortExpression, gvSortExpression, true) == 0)
            {
                gvSortDirection = ((int)gvSortDirection == 0) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }

        // The new column is stored before the rebind so BindBookingGrid queries with it.
        gvSortExpression = e.SortExpression;
        BindBookingGrid();
    }
    #endregion
}
