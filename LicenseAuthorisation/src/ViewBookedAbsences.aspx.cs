#region NameSpaces

using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using TAClientCommon;
using DAL;
using EAL;

#endregion

public partial class Admin_ViewBookedAbsences :AdminBaseClass 
{
    #region Variable(s) And Constant(s)

    /// <summary>
    /// The sort direction used for the associated sort expression
    /// When you sort a column in the gvBookingList, this variable stores the
    /// sort direction, such as ascending (ASC) or descending (DESC), which the \
    /// list uses for the sort expression
    /// </summary>
    public clsEnum.SortDirectionType gvSortDirection
    {
        // An empty or missing ViewState entry means no sort has been chosen yet, so the getter
        // falls back to ascending without storing it.
        get
        {
            if (!clsCheckDBNull.ToStr(ViewState["gvSortDirection"]).Equals(string.Empty))
            {
                // The stored value is the enum itself, boxed in ViewState, so it is cast back
                // directly rather than parsed from its string form.
                return (clsEnum.SortDirectionType)ViewState["gvSortDirection"];
            }
            return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            this.ViewState["gvSortDirection"] = value;
        }
    }

    /// <summary>
    /// Current sorted column name
    /// When you sort a column in a list, this variable stores the
    /// field name that should be used to sort the list
    /// </summary>
    public string gvSortExpression
    {
        get
        {
            // On first read the default sort column is written into ViewState, so later postbacks
            // and the sort toggle see a non-empty expression.
            if (this.ViewState["gvSortExpression"] == null)
            {
                this.ViewState["gvSortExpression"] = "EmployeeCode";
            }
            return (clsCheckDBNull.ToStr(this.ViewState["gvSortExpression"]));
        }
        set
        {
            this.ViewState["gvSortExpression"] = value;
        }
    }
    
    #endregion

    #region Page Event(s)

    /// <summary>
    /// Page_Load event used to set rights to the control
    /// Also bind the details of the selected record
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {

        // Set user rights on the basis of user type
        SetPageAccessRights();

        if (!IsPostBack)
        {
            //Fill Company dropdown
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);

            //Fill Department dropdown
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);

            //Bind absence code checkbox list
            BindAbsenceCodeCheckList();

            //Restore Search controls to defaults
            ResetSearchControls();

            //Visible False the table 
            tdBookingList.Visible = false;

            //set field as per setting
            SetUIBySystemSettings();
        }

        txtEmployee.Focus();
        ContinueLoadReport();


    }

    private void ContinueLoadReport()
    {
        // The search button does not bind the grid directly: it registers a script that posts back
        // again with this event target, and only that second postback loads the data.
        if (clsCheckDBNull.ToStr(Request.Params[postEventSourceID]) == "DoPostManuallyForMaster")
        {
            // The argument built by StartDoPostBack contains "End" as a substring only, so it
            // differs from the exact "End" and the grid is bound on that postback.
            if (clsCheckDBNull.ToStr(Request.Params[postEventArgumentID]) != "End")
            {
                   
                try
                {
                    //to display loading div
                    for (int i = 0; i < 2; i++)
                    {
                        // Each iteration blocks the request thread for one second, about two
                        // seconds in total, so the loading overlay stays visible before the grid
                        // is bound.
                        System.Threading.Thread.Sleep(1000);
                    }

                    //bind grid
                    BindBookingGrid();

                    //end DoPostBack 
                    StartDoPostBack(false);
                }
                catch (Exception ex)
                {
                    lblErrorMsg.Text = ex.Message;
                    // On failure the loading overlay must be hidden from script, or it stays over
                    // the page covering the error message.
                    string strScript = "document.getElementById('divLoading').style.display = 'none';";
                    // Single quotes are escaped because the script is wrapped in a quoted string
                    // passed to setTimeout; the 300 ms delay lets the page render first.
                    ScriptManager.RegisterStartupScript(this.Page, GetType(), "EndMigrating", "setTimeout('" + strScript.Replace("'", @"\'") + "', " + 300 + ");", true);
                }
            }

        }
    }

    private void StartDoPostBack(bool IsLoading)
    {
        if (IsLoading)
        {
            string endArgument = "1" + ":End:";
            string LoadingMessage = "Please wait, loading...";
            // lblLoadingMessageId is referenced as a client-side JavaScript variable, so the page
            // markup must declare it before this script runs.
            string strScript = "document.getElementById('divLoading').style.display = 'block';document.getElementById(lblLoadingMessageId).innerHTML = '" + LoadingMessage + "';__doPostBack('DoPostManuallyForMaster','" + endArgument + "');";
            ScriptManager.RegisterStartupScript(this.Page, GetType(), "Start Migrating...", "setTimeout('" + strScript.Replace("'", @"\'") + "', " + 300 + ");", true);
        }
    }
    

    #endregion 

    #region General Private Function(s)

    /// <summary>
    /// Set user rights on the basis of user type
    /// </summary>
    private void SetPageAccessRights()
    {
        if (!((IMasterPage)Master).HasViewRights)
        {
            clsCommon.RedirectToErrorPage(Title);
        }
    }

    /// <summary>
    /// Set field as per settings
    /// </summary>
    private void SetUIBySystemSettings()
    {
        //if system holiday, sick display unit is "Days" then show Booked in days 
        if (SessionUtility.Holiday_SickDay_DisplayUnit == clsEnum.Holiday_Sick_Day_DisplayUnit.Days.GetHashCode())
        {
            // Columns 7 and 9 are shown in the non-days unit and 8 and 10 in days; the indexes are
            // tied to the column order in the grid markup, so reordering columns breaks this.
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

    /// <summary>
    /// Restore Search controls to defaults 
    /// </summary>
    private void ResetSearchControls()
    {
        //default absence code list all checked
        SetAbsenceCodeList();

        //default search date controls empty
        txtStartDate.Text = "";
        txtEndDate.Text = "";

        // An empty value selects the "All Company" item added when the dropdown is filled;
        // BindBookingGrid converts it with ToDecimal.
        ddlCompany.SelectedValue="";

        ddlDepartment.SelectedValue="";

        txtEmployee.Text = "";

    }

    /// <summary>
    /// Bind the List View
    /// </summary>
    private void BindBookingGrid()
    {
        // Rights are checked again here because sorting, paging and reset reach this method
        // without going through Page_Load's redirect path.
        if (!((IMasterPage)Master).HasViewRights)
        {
            lblErrorMessage.Text = "You do not have sufficient rights to view absence booking details.";
            return;
        }

        //Create instances
        clsAbsenceBookingsDAL APBObj = new clsAbsenceBookingsDAL();

        EAL.clsAbsenceBookingsEAL AbsenceBooking = new clsAbsenceBookingsEAL();

        #region set parameter

        // The pager's current page and size are copied before the loop; if the loop later lowers
        // CurrentPageNumber, this PageIndex is updated with it.
        AbsenceBooking.PageIndex = ucPager.CurrentPageNumber;
        AbsenceBooking.PageRecord = ucPager.PageSize;
        AbsenceBooking.SortExpression = gvSortExpression;
        AbsenceBooking.SortDirection = gvSortDirection.ToString();

        // Empty date boxes are converted by clsCheckDBNull.ToDateTime, so the query receives
        // whatever that helper returns for an empty string.
        AbsenceBooking.FromDate = clsCheckDBNull.ToDateTime(txtStartDate.Text);
        AbsenceBooking.ToDate = clsCheckDBNull.ToDateTime(txtEndDate.Text);
        AbsenceBooking.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
        AbsenceBooking.DepartmentIdRef = clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
        AbsenceBooking.EmployeeSearchString = txtEmployee.Text.Trim();

        //add filter to Absence Code
        AbsenceBooking.AbsenceCodeList = GetAbsenceCodeList();

        #endregion

        //Procedure is written to get all record and also with filter.
        DataSet dsBookingList;

        //Select records and find out that is there any record and current page is greater then 1 then decrease page no.
        while (true)
        {
            dsBookingList = APBObj.SelectBookedAbsenceDetails(AbsenceBooking, SessionUtility.UserID);

            DataTable dtBookingList = dsBookingList.Tables[0];

            if (dtBookingList.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
            {
                ucPager.CurrentPageNumber--;
                AbsenceBooking.PageIndex = ucPager.CurrentPageNumber;
            }
            else
            {
                break;
            }
        }

        //set total record count to pager control
        ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(dsBookingList.Tables[1].Rows[0][0]);

        //if record not found then disable export image button
        if (clsCheckDBNull.ToInt(dsBookingList.Tables[1].Rows[0][0]) <= 0)
        {
            imgBtnExport.Enabled = false;
        }
        else
        {
            imgBtnExport.Enabled = true;
        }

        clsCommon.BindGridPaging(dsBookingList.Tables[0], ref gvBookingList, ucPager.PageSize, ucPager.CurrentPageNumber);
        //Show table after search 
        tdBookingList.Visible = true;

        //dispose DAL and EAL
        clsCommon.DisposeOf(APBObj);
        clsCommon.DisposeOf(AbsenceBooking);
    }


    /// <summary>
    /// Bind Absence Code checkbox list
    /// </summary>
    private void BindAbsenceCodeCheckList()
    {
        DAL.clsAbsenceCodeDAL ObjAbsenceCodeDAL = new DAL.clsAbsenceCodeDAL();

        //Create instance of clsAbsenceCode
        EAL.clsAbsenceCodeEAL AbsenceCode = new EAL.clsAbsenceCodeEAL();

        DataTable dtAbsenceCode = ObjAbsenceCodeDAL.SelectCustomRecords(AbsenceCode, true);

        chkAbsenceCode.DataSource = dtAbsenceCode;
        chkAbsenceCode.DataTextField = "AbsenceCode";     //"AbsenceCode" is the field name of the absence code records
        chkAbsenceCode.DataValueField = "AbsenceCodeId";
        chkAbsenceCode.DataBind();

        //dispose objects
        clsCommon.DisposeOf(AbsenceCode);
        clsCommon.DisposeOf(ObjAbsenceCodeDAL);
        clsCommon.DisposeOf(dtAbsenceCode);

        //Default check all absence code
        SetAbsenceCodeList();

        // The client scripts keep the "all" checkbox, the checked items, the summary text box and
        // the hidden value in step; all four client IDs must match the markup.
        chkAbsenceCode.Attributes.Add("onclick", "javascript:CheckItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");
        chkCreatorAll.Attributes.Add("onclick", "javascript:CheckAllItem('" + chkCreatorAll.ClientID + "','" + chkAbsenceCode.ClientID + "','" + txtCreatorCombo.ClientID + "','" + hidCreatorVal.ClientID + "');");


    }

    /// <summary>
    /// Check all absence codes and display their names in the absence code text box
    /// </summary>
    private void SetAbsenceCodeList()
    {
        // check all by default
        chkCreatorAll.Checked = true;
        string strAbsenceCodeList = "";
        foreach (ListItem li in chkAbsenceCode.Items)
        {
            // Item text is joined with ", " only for display; the values sent to the query come
            // from GetAbsenceCodeList.
            strAbsenceCodeList += li.Text + ", ";
            li.Selected = true;
        }
        //trim unwanted chars and set choose absence code text box
        strAbsenceCodeList = strAbsenceCodeList.TrimEnd().TrimEnd(new char[] { ',' });
        txtCreatorCombo.Text = strAbsenceCodeList;
    }

    /// <summary>
    /// Getting comma seperated AbsenceId list from the checked Abscence code
    /// </summary>
    /// <returns></returns>
    private string GetAbsenceCodeList()
    {
        string AbenceCodeList = "";
        //check all checkbox items add its value
        foreach (ListItem li in chkAbsenceCode.Items)
        {
            if (li.Selected)
            {
                // Selected ids are joined with commas, e.g. ids 3 and 7 give "3,7"; with nothing
                // selected the list is empty.
                AbenceCodeList += li.Value + ",";
            }
        }
        //Remove unwanted chars
        AbenceCodeList = AbenceCodeList.TrimEnd().TrimEnd(new char[] { ',' });
        return AbenceCodeList;

    }

    /// <summary>
    /// to display "yes" when Absence booked in days
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public string IsBookedInDays(string type)
    {
        string yes = "";
        // type is compared with the Days value of the display-unit enum; non-numeric input goes
        // through ToInt and yields "No" unless it converts to that value.
        if (clsCheckDBNull.ToInt(type) == clsEnum.Holiday_Sick_Day_DisplayUnit.Days.GetHashCode())
        {
            yes = "Yes";
        }
        else
        {
            yes = "No";
        }
        return yes;
    }

    #endregion

    #region Event Handler(s)

    /// <summary>
    /// Handles the Click event of the Search Button
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        try
        {
            // Only a script is registered here; the data is bound on the follow-up postback
            // handled in ContinueLoadReport.
            StartDoPostBack(true);
        }
        catch (Exception ex)
        {
            lblErrorMsg.Text = ex.Message;
        }
    }

    /// <summary>
    /// Handles the Click event of the Reset Button
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
        BindBookingGrid();
    }

    /// <summary>
    /// Export List To Excel
    /// </summary>
    protected void imgBtnExport_Click(object sender, EventArgs e)
    {
        // Only the rows currently bound in the grid are exported, that is, the current page.
        if (gvBookingList.Rows.Count > 0)
        {
            string excelName = "BookedAbsences_";
            excelName += DateTime.Today.ToString("MMddyyyy") + ".xls";
            clsGridViewExportUtil.Export(excelName, gvBookingList);
        }
        else
        {
            lblErrorMessage.Text = "No record found to export";
        }
    }

    /// <summary>
    /// the event fired when data row is binding in grid view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvBookingList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        
    }

    /// <summary>
    /// the event fired when any column is sorting in grid view
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvBookingList_Sorting(object sender, GridViewSortEventArgs e)
    {
        //Sorting using custom paging
        if (string.Empty != gvSortExpression)
        {
            if (string.Compare(e.SortExpression, gvSortExpression, true) == 0)
            {
                //Toggle sort direction
                gvSortDirection = (clsEnum.SortDirectionType)((gvSortDirection == 0) ? 1 : 0);
            }
            else
            {
                gvSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        // The new column is stored after the comparison, because the comparison needs the previous
        // column.
        gvSortExpression = e.SortExpression;
        BindBookingGrid();
    }
    
    /// <summary>
    /// To fire the event of page index change of the pager control
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindBookingGrid();
    }
    #endregion


}
