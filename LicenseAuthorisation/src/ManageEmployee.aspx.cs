#region NameSpaces

using System;
using System.Web;
using System.Data;
using System.Web.UI;
using System.Configuration;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.SessionState;
using TAClientCommon;
using DAL;
using EAL;

#endregion 

public partial class Admin_ManageEmployee :  AdminBaseClass
{
    #region Variable(s) And Constant(s)

    /// <summary>
    /// The sort direction used for the associated sort expression
    /// When you sort a column in the gvEmployeeList, this variable stores the
    /// sort direction, such as ascending (ASC) or descending (DESC), which the \
    /// list uses for the sort expression
    /// </summary>
    public clsEnum.SortDirectionType gvEmployeeSortDirection
    {
        get
        {
            if (!clsCheckDBNull.ToStr(ViewState["gvEmployeeSortDirection"]).Equals(string.Empty))
            {
                return (clsEnum.SortDirectionType)ViewState["gvEmployeeSortDirection"];
            }
            return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            this.ViewState["gvEmployeeSortDirection"] = value;
        }
    }

    /// <summary>
    /// Current sorted column name
    /// When you sort a column in a gvEmployeeList, this variable stores the
    /// field name that should be used to sort the list
    /// </summary>
    public string gvEmployeeSortExpression
    {
        get
        {
            if (this.ViewState["gvEmployeeSortExpression"] == null)
            {
                this.ViewState["gvEmployeeSortExpression"] = "EmployeeCode";
            }
            return (clsCheckDBNull.ToStr(this.ViewState["gvEmployeeSortExpression"]));
        }
        set
        {
            this.ViewState["gvEmployeeSortExpression"] = value;
        }
    }

    /// <summary>
    /// property for Export To Excel
    /// </summary>
    public bool IsExportToExcel
    {
        // Not kept in ViewState, so it only holds within one request; the export handler sets it
        // and clears it around a single bind.
        set;
        get;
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
        //Set page title
        this.Title = "Employee List";

        //Clear warning message
        lblErrmsg.Text = string.Empty;

        // Messages are cleared on every request so that text from an earlier postback is not shown
        // again.
        lblsuccessMail.Text = string.Empty;

        // Set user rights on the basis of user type
        SetPageAccessRights();

        // Loading data for the first time
        if (!IsPostBack)
        {
            //Bind Company
            clsCommon.FillCompanyDropdown(ddlCompany, "All Company", "", true);

            //Bind Department
            clsCommon.FillFilterDepartmentDropdown(ddlDepartment);

            //Bind Branch
            clsCommon.FillFilterBranchDropdown(ddlBranch);

            // Resetting search controls
            ResetSearchControls();
        }

        //Set employee code text box focus
        txtSearchEmployeeCode.Focus();


        // CSV export is enabled on every request from the session setting, not just on first load.
        if (!SessionUtility.IsEnableEmployeeExport)
            imgBtnCsvExport.Enabled = false;
        else
            imgBtnCsvExport.Enabled = true;
    }
    #endregion

    #region Control Event(s)

    /// <summary>
    /// Invokes when search button is clicked
    /// </summary>
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindGrid();
    }

    /// <summary>
    /// Invokes when reset button is clicked
    /// </summary>
    protected void btnReset_Click(object sender, EventArgs e)
    {
        // ResetSearchControls binds the grid itself, so no separate bind is needed here.
        ResetSearchControls();
    }

    /// <summary>
    /// Invokes when add new button is clicked
    /// </summary>
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Master).HasInsertRights)
        {
            // The id is passed through clsQueryString.QueryStringEncode; "ID=0" opens
            // Employee.aspx for a new record.
            Response.Redirect("Employee.aspx?Data=" + clsQueryString.QueryStringEncode("ID=0"));
        }
    }

    /// <summary>
    /// Export List To Excel
    /// </summary>
    protected void imgBtnExport_Click(object sender, ImageClickEventArgs e)
    {
        // The flag must be set before BindGrid so the action columns are hidden in the grid that
        // is written to the file.
        IsExportToExcel = true;
        BindGrid();

        // Only the page currently bound in the grid is exported, not every matching employee.
        clsCommon.ExportGridToExcel(gvEmployeeList, "Employee_list.xls");

        IsExportToExcel = false;
    }

    /// <summary>
    /// event created for download csv file 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnDownloadCSV_Click(object sender, EventArgs e)
    {
        // The CSV text is read from session; this handler does not build or check it, so another
        // request must have stored it.
        string csv = (string)System.Web.HttpContext.Current.Session["CSVFileData"];
        //response
        Response.Clear();
        Response.ContentType = "text/csv";
        // The attachment header makes the browser download the text instead of showing it.
        Response.AddHeader("content-disposition", "attachment;filename=BelveLorNames.csv");
        Response.Write(csv);
        Response.Flush();
        // Response.End stops the request, normally by throwing ThreadAbortException, so the search
        // call below does not run after a completed download.
        Response.End();

        //btnSearch click
        btnSearch_Click(btnSearch, null);

    }
    #endregion

    #region General Private Function(s)

    /// <summary>
    /// Function used to reset search controls
    /// </summary>
    private void ResetSearchControls()
    {
        // The page size is taken from the session setting on each reset, overriding any size
        // chosen on the pager.
        ucPager.PageSize = SessionUtility.Page_Size;

        // Setting all search controls to the default value
        txtSearchEmployeeCode.Text = "";
        txtSearchFirstName.Text = "";
        txtSearchLastName.Text = "";
        txtSearchClockingNumber.Text = "";
        ddlBranch.SelectedValue = "";
        ddlDepartment.SelectedValue = "";
        // "C" is the status selected by default; rows with status "T" are treated as terminated in
        // RowDataBound.
        ddlStatus.SelectedValue = "C";
        ddlCompany.SelectedValue = "";

        // Bind the grid...
        BindGrid();
    }

    /// <summary>
    /// Function used to browse records
    /// </summary>
    private void BindGrid()
    {
        //Check view right's
        if (((IMasterPage)Master).HasViewRights)
        {
            //Create instances
           clsEmployeeDAL objEmployeeDAL=new clsEmployeeDAL();

           EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();

            // Copy search filter to employee object
            objEmployeeEAL.EmployeeCode = txtSearchEmployeeCode.Text.Trim();	
            objEmployeeEAL.FirstName=txtSearchFirstName.Text.Trim();
            objEmployeeEAL.LastName=txtSearchLastName.Text.Trim();
            objEmployeeEAL.ClockingNumber = clsCheckDBNull.ToStr(txtSearchClockingNumber.Text.Trim());
            objEmployeeEAL.BranchIdRef=clsCheckDBNull.ToDecimal(ddlBranch.SelectedValue);
            objEmployeeEAL.DepartmentIdRef=clsCheckDBNull.ToDecimal(ddlDepartment.SelectedValue);
            objEmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(ddlCompany.SelectedValue);
            objEmployeeEAL.EmployeeStatus = ddlStatus.SelectedValue;

            //add to session for export purpose
            List<string> searchemployee = new List<string>();
            // The order of these eight values is positional, so any code that reads
            // "searchemployee" from session relies on it staying the same.
            searchemployee.Add(txtSearchEmployeeCode.Text.Trim());
            searchemployee.Add(txtSearchFirstName.Text.Trim());
            searchemployee.Add(txtSearchLastName.Text.Trim());
            searchemployee.Add(clsCheckDBNull.ToStr(txtSearchClockingNumber.Text.Trim()));
            searchemployee.Add(clsCheckDBNull.ToStr(ddlBranch.SelectedValue));
            searchemployee.Add(clsCheckDBNull.ToStr(ddlDepartment.SelectedValue));
            searchemployee.Add(clsCheckDBNull.ToStr(ddlCompany.SelectedValue));
            searchemployee.Add(ddlStatus.SelectedValue);
            Session["searchemployee"] = searchemployee;

            //Procedure is written to get all employee record and also with filter.
            DataSet empDetails;
            // While the current page is empty and above page 1, the page number is lowered and the
            // query repeated; page 1 always ends the loop.
            while (true)
            {
                //selcting results
                empDetails = objEmployeeDAL.SelectCustomPagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvEmployeeSortExpression, gvEmployeeSortDirection.ToString(), objEmployeeEAL, SessionUtility.UserID);

                DataTable dtEmployeeData = empDetails.Tables[0];

                //when no record and current page > 1 then subtract current page no. 
                if (dtEmployeeData.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber--;
                }
                else //else exit the loop
                {
                    break;
                }
            }

            //set record count
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(empDetails.Tables[1].Rows[0][0]);

            //hide action columns for excel
            if (IsExportToExcel)
            {
                // Columns 9 to 11 hold the row actions and are hidden only for the Excel export;
                // the indexes follow the column order in the markup.
                gvEmployeeList.Columns[9].Visible = false;
                gvEmployeeList.Columns[10].Visible = false;
                gvEmployeeList.Columns[11].Visible = false;
            }
            else
            {
                gvEmployeeList.Columns[9].Visible = true;
                gvEmployeeList.Columns[10].Visible = true;
                gvEmployeeList.Columns[11].Visible = true;
            }

            clsCommon.BindGridPaging(empDetails.Tables[0], ref gvEmployeeList, ucPager.PageSize, ucPager.CurrentPageNumber);

            // Disposing DAL and EAL class objects used
            clsCommon.DisposeOf(objEmployeeDAL);
            clsCommon.DisposeOf(objEmployeeEAL);
        }
        else
        {
            //when no rights bind fully empty gridview 
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
            gvEmployeeList.DataSource = null;
            gvEmployeeList.DataBind();
            gvEmployeeList.CellSpacing = 0;
        }
    }

    /// <summary>
    /// used to display account type
    /// </summary>
    /// <param name="Type"></param>
    /// <returns></returns>
    public string GetTypeText(int Type)
    {
        // Any value other than the Demo enum value, including unknown ones, is shown as "Full".
        if (Type == clsEnum.Type.Demo.GetHashCode())
        {
            return "Demo";
        }
        else
        {
            return "Full";
        }
    }


    /// <summary>
    /// Function used to set the rights as per the user rights
    /// </summary>
    private void SetPageAccessRights()
    {
        // The button is enabled first and then disabled by each failing check; the rights check
        // runs last, so its tooltip wins when both fail.
        btnAddNew.Enabled = true;
        btnAddNew.ToolTip = "Click here to add new employee.";
        //please don't use this method to check weather user has add right or not 

        //Check insert right if user don't have insert right then disable "Add New" button
        //also checks employee's account type(demo or full) and employee's limit in comparison with 
        //purchased no. of employee
        if (!clsCommon.ValidateEmployeeLimit())
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "System can not allow to insert more employee as per no. of employee limit.";
        }

        // The button state is recomputed on every request, and after a delete, because the
        // employee limit can change.
        if (!((IMasterPage)Master).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert employee.";
        }



    }
    #endregion

    #region Grid View Events

    #region Row Data Bound

    /// <summary>
    /// Occurs when a data row is binded
    /// </summary>
    /// <param name="sender">Source of this event</param>
    /// <param name="e">GridViewRowEventArgs that contains event data</param>
    protected void gvEmployeeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        //If no rights and empty data set then display message.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Master).HasViewRights)
            {
                ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view employee records.";
            }
        }
        else if (e.Row.RowType == DataControlRowType.DataRow)
        {
            //if no rights for update..change button property to not active 
            if (!((IMasterPage)Master).HasEditRights)
            {
                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                btnEdit.ImageUrl = "~/Images/disable_edit.gif";
                btnEdit.Enabled = false;
                btnEdit.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf(btnEdit);
            }

            DataRowView drvEmployee = (DataRowView)e.Row.DataItem;
            string strEmployeeStatus = clsCheckDBNull.ToStr(drvEmployee["EmployeeStatus"]);

            // A terminated employee's terminate button is disabled whatever the user's rights, and
            // the message says why.
            if (strEmployeeStatus == "T")
            {
                ImageButton lnkDeleteUser = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                lnkDeleteUser.ImageUrl = "~/Images/disable_inactive.gif";
                lnkDeleteUser.Enabled = false;
                lnkDeleteUser.ToolTip = "Employee has been terminated.";
                clsCommon.DisposeOf(lnkDeleteUser);
            }
            else
            {
                //if no rights for delete..change button property to not active 
                if (!((IMasterPage)Master).HasDeleteRights)
                {
                    ImageButton lnkDeleteUser = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                    lnkDeleteUser.ImageUrl = "~/Images/disable_inactive.gif";
                    lnkDeleteUser.Enabled = false;
                    lnkDeleteUser.ToolTip = "You do not have sufficient rights to delete this record.";
                    clsCommon.DisposeOf(lnkDeleteUser);
                }

            }

            // The delete control is swapped for a disabled image only if both controls exist in
            // the row template; otherwise nothing is changed.
            if (!((IMasterPage)Master).HasDeleteRights)
            {
                ImageButton lnkDeleteEmployee = (ImageButton)e.Row.FindControl("lnkDeleteEmployee");

                HtmlImage lnkDeleteimg = (HtmlImage)e.Row.FindControl("lnkDeleteEmployeeDisabled");

                if (lnkDeleteimg != null && lnkDeleteEmployee!=null)
                {
                    lnkDeleteimg.Visible = true;
                    lnkDeleteEmployee.Visible = false;
                    clsCommon.DisposeOf(lnkDeleteimg);
                    clsCommon.DisposeOf(lnkDeleteEmployee);
                }
                
            }
        }

    }
    #endregion

    #region Row sorting
    /// <summary>
    /// Occurs when a user clicks the sort button to sort a gird column
    /// </summary>
    /// <param name="sender">Source of this event</param>
    /// <param name="e">GridViewSortEventArgs that contains event data</param>
    protected void gvEmployeeList_Sorting(object sender, GridViewSortEventArgs e)
    {
        //Sorting using custom paging
        if (string.Empty != gvEmployeeSortExpression)
        {
            if (string.Compare(e.SortExpression, gvEmployeeSortExpression, true) == 0)
            {
                //Toggle sort direction
                gvEmployeeSortDirection = (clsEnum.SortDirectionType)((gvEmployeeSortDirection == 0) ? 1 : 0);
            }
            else
            {
                gvEmployeeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvEmployeeSortExpression = e.SortExpression;

        BindGrid();
    }
    #endregion

    #region Grid's Commands
    /// <summary>
    /// Occurs when a button is clicked in a GridView control
    /// </summary>
    /// <param name="sender">Source of this event</param>
    /// <param name="e">GridViewCommandEventArgs that contains event data</param>
    protected void gvEmployeeList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName.ToString() == "EditItem")
        {
            // Rights are checked again on the server because a disabled button in the markup does
            // not stop a posted command.
            if (((IMasterPage)Master).HasEditRights)
            {
                // QueryString
                Response.Redirect("Employee.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + e.CommandArgument.ToString()));
            }
        }
        else if (e.CommandName.ToString() == "terminateItem")
        {
            if (((IMasterPage)Master).HasDeleteRights)
            {
                clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
                clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();

                //set the employee id
                objEmployeeEAL.EmployeeId = clsCheckDBNull.ToInt(e.CommandArgument.ToString());

                //set modified by
                objEmployeeEAL.ModifiedBy = SessionUtility.UserID;

                //set modified date
                objEmployeeEAL.ModifiedDate = DateTime.Now;

                //Terminate the record
                objEmployeeDAL.TerminateEmployee(objEmployeeEAL);

                //Rebind the list
                BindGrid();

                clsCommon.DisposeOf(objEmployeeDAL);
            }
        }
        else if (e.CommandName.ToString() == "deleteItem")
        {
            if (((IMasterPage)Master).HasDeleteRights)
            {
                clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
                clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();
                
                objEmployeeEAL.EmployeeId = clsCheckDBNull.ToInt(e.CommandArgument.ToString());

                //Delete the record
                string AlreadyUsed = objEmployeeDAL.DeleteEmployee(objEmployeeEAL);

                // A non-empty result from DeleteEmployee means the employee is still referenced
                // and was not deleted.
                if (AlreadyUsed != string.Empty)
                {
                    lblErrmsg.Text = "Employee is already in use so you can not delete this Employee. Please check applied pattern,save pattern of this employee.";
                }

                //Rebind list
                BindGrid();
                // After a delete the employee count changes, so the employee limit check for the
                // Add New button is run again.
                SetPageAccessRights();
                clsCommon.DisposeOf(objEmployeeDAL);
            }
        }
    }

   
    /// <summary>
    /// To fire the event of page index change of the pager control
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindGrid();
    }
    #endregion

    #endregion

    #region Override Function(s)
    /// <summary>
    /// To avoid the run time error as "Control 'gvEmployeeList' of type 'GridView' must be placed inside a form tag with runat=server"
    /// </summary>
    /// <param name="control">returns control</param>
    public override void VerifyRenderingInServerForm(Control control)
    {
    }
    #endregion
}
