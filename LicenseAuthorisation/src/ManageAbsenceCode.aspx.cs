/*
 * Lists absence codes in a paged, sortable grid, filtered by code text and time category and gated
 * by the master page's rights flags. BindGrid reads the filters, the pager and the sort state kept
 * in ViewState, then binds one page. Search, reset, sorting, paging and delete all end by calling
 * it. Add and edit redirect to AbsenceCode.aspx with an encoded ID query, while deletion runs in
 * place through the data layer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using DAL;
using EAL;
using TAClientCommon;
using System.Data;

public partial class Admin_ManageAbsenceCode : AdminBaseClass
{

    #region Properties

    //Sorting Direction
    public clsEnum.SortDirectionType gvAbsenceCodeSortDirection
    {
        get
        {
            // Falls back to Asc when nothing is stored. The stored value survives postbacks, so a
            // second click on the same column can reverse it.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvAbsenceCodeSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvAbsenceCodeSortDirection"];
            }
            else
            {
                return clsEnum.SortDirectionType.Asc;
            }
        }
        set
        {
            ViewState["gvAbsenceCodeSortDirection"] = value;
        }
    }

    //Sorting Expression
    public string gvAbsenceCodeSortExpression
    {
        get
        {
            // The default "AbsenceCode" is written into ViewState on first read and stays the
            // current sort until a column is clicked.
            if (ViewState["gvAbsenceCodeSortExpression"] == null)
            {
                ViewState["gvAbsenceCodeSortExpression"] = "AbsenceCode";
            }
            return clsCheckDBNull.ToStr(ViewState["gvAbsenceCodeSortExpression"]);
        }
        set
        {
            ViewState["gvAbsenceCodeSortExpression"] = value;
        }
    }

    #endregion

    #region Events

    protected void Page_Load(object sender, System.EventArgs e)
    {
        Title = "AbsenceCode List";

        // Cleared on every request so an earlier error or success text does not linger.
        lblErrmsg.Text = string.Empty;
        lblsuccessMail.Text = string.Empty;

        // Runs on every request, before binding, so the add button is disabled whenever insert
        // rights are missing.
        SetPageAccessRights();

        if (!IsPostBack)
        {
           
            clsCommon.FillTimeCategoryDropdown(ddlTimeCategory, "All Category", "", true);
            BindGrid();
        }
        txtSearchAbsenceCode.Focus();
    }

    protected void btnSearch_Click(object sender, System.EventArgs e)
    {
        BindGrid();
    }

    protected void btnReset_Click(object sender, System.EventArgs e)
    {
        ResetSearchControls();
    }

    protected void btnAddNew_Click(object sender, System.EventArgs e)
    {
        // Without insert rights the click does nothing. The redirect passes ID=0 rather than an
        // existing code's id.
        if (Master.HasInsertRights)
            Response.Redirect("AbsenceCode.aspx?Data=" + clsQueryString.QueryStringEncode("ID=0"));
    }
    #endregion

    #region Methods

    //This method used to reset all search controls.    
    private void ResetSearchControls()
    {
        txtSearchAbsenceCode.Text = "";
        ddlTimeCategory.SelectedValue = "";
        // Keeps the current pager page; BindGrid steps back if that page is now past the end.
        BindGrid();
    }

    //Getting Data from Database.
    private void BindGrid()
    {

        if (Master.HasViewRights)
        {
            clsAbsenceCodeDAL objgvDAL = new clsAbsenceCodeDAL();
            clsAbsenceCodeEAL objgvEAL = new clsAbsenceCodeEAL();

            objgvEAL.AbsenceCode = txtSearchAbsenceCode.Text.Trim();
            objgvEAL.TimeCategoryIDref = clsCheckDBNull.ToDecimal(ddlTimeCategory.SelectedValue);

            DataSet ds = new DataSet();
            DataTable dt = new DataTable();             

            //Set grid datasource and bind grid.
            do
            {
                // If the current page is empty and above 1, for example after deleting the only
                // row on page 3, the loop drops to page 2 and queries again. It stops on rows or
                // at page 1.
                ds = objgvDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvAbsenceCodeSortExpression, gvAbsenceCodeSortDirection.ToString(), objgvEAL);
                dt = ds.Tables[0];
                if (dt.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                }
                else
                {
                    break;
                }
            }
            while (true);
            // The second result table holds the total record count for the pager.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
            clsCommon.BindGridPaging(dt, ref gvAbsenceCodeList, ucPager.PageSize, ucPager.CurrentPageNumber);

            //dispose all object.
            clsCommon.DisposeOf(objgvDAL);
            clsCommon.DisposeOf(objgvEAL);
        }
        else
        {
            //Set grid datasource and bind grid.
            ucPager.CurrentPageNumber = 1;
            // Without view rights the grid is bound to nothing and the pager reset, so
            // RowDataBound puts the rights message in the empty-data row.
            ucPager.TotalRecordsCount = 0;
            gvAbsenceCodeList.DataSource = null;
            gvAbsenceCodeList.DataBind();
            gvAbsenceCodeList.CellSpacing = 0;
        }
    }

    public static string GetAbsenceBookingOptionText(Int16 AbsenceBookingOption)
    {
        // Maps the stored Int16 to an enum member's name turned into display text by
        // ClearTextFromEnum. A value matching neither member gives an empty string.
        if (AbsenceBookingOption == (Int16)clsEnum.AbsenceBookingOption.Use_Hours_For_booking)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.AbsenceBookingOption.Use_Hours_For_booking.ToString());
        }
        else if (AbsenceBookingOption == (Int16)clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetAllowLeaveTypeText(Int16 IsAllowLeaveType)
    {
        // Same mapping for the Yes/No leave-type flag; other values give an empty string.
        if (IsAllowLeaveType == (Int16)clsEnum.IsAllowLeaveType.Yes)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.IsAllowLeaveType.Yes.ToString());
        }
        else if (IsAllowLeaveType == (Int16)clsEnum.IsAllowLeaveType.No)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.IsAllowLeaveType.No.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    public static string GetReduce_E_H_S_DayUnitText(Int16 Reduce_E_H_S_DayUnit)
    {
        // Same mapping over three reduction options; unmatched values give an empty string.
        if (Reduce_E_H_S_DayUnit == (Int16)clsEnum.Reduce_E_H_S_DayUnit.No_Reduction)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.Reduce_E_H_S_DayUnit.No_Reduction.ToString());
        }
        else if (Reduce_E_H_S_DayUnit == (Int16)clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Holidays)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Holidays.ToString());
        }
        else if (Reduce_E_H_S_DayUnit == (Int16)clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Sick_days)
        {
            return clsCommon.ClearTextFromEnum(clsEnum.Reduce_E_H_S_DayUnit.Reduce_Employee_Sick_days.ToString());
        }
        else
        {
            return string.Empty;
        }
    }

    //Disables the add button when the user has no insert rights.
    private void SetPageAccessRights()
    {
        if (!Master.HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to create absence code.";
        }

    }
    #endregion

    #region GridViewEvents

    protected void gvAbsenceCodeList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The template's no-records text is replaced only when view rights are missing.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow && !Master.HasViewRights)
        {
            ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view absence code records.";

            return;
        }
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DataRowView drv = (DataRowView)e.Row.DataItem;

            if (!Master.HasEditRights)
            {
                //If has no Editrights,then set row as non editable mode.
                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                btnEdit.ImageUrl = "~/Images/disable_edit.gif";
                btnEdit.Enabled = false;
                btnEdit.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf(btnEdit);
            }

            // Fixed codes can never be deleted, whatever the user's rights. Clearing CommandName
            // means a posted click no longer matches "deleteItem" in RowCommand. The tooltip gives
            // the fixed-code reason ahead of the rights reason.
            if (!Master.HasDeleteRights || clsCheckDBNull.ToBool(drv["IsFixed"]))
            {
                //If has no delete rights or the code is fixed, then disable delete.
                ImageButton btnDelete = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                btnDelete.ImageUrl = "~/Images/disable_delete.png";
                btnDelete.Enabled = false;
                btnDelete.CommandName = "";
                if (clsCheckDBNull.ToBool(drv["IsFixed"]))
                {
                    btnDelete.ToolTip = "This is one of the system anamoly codes that can not be deleted.";
                }
                else
                {
                    btnDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                }
                clsCommon.DisposeOf(btnDelete);
            }

        }
    }

    //Grid Sorting.
    protected void gvAbsenceCodeList_Sorting(object sender, GridViewSortEventArgs e)
    {
        if (string.Empty != gvAbsenceCodeSortExpression)
        {
            // The match is case-insensitive. Clicking the current column flips its direction, and
            // another column restarts at Asc: AbsenceCode Asc, then click AbsenceCode gives Desc,
            // then click another column gives Asc on that column.
            if (string.Compare(e.SortExpression, gvAbsenceCodeSortExpression, true) == 0)
            {
                gvAbsenceCodeSortDirection = gvAbsenceCodeSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                gvAbsenceCodeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        gvAbsenceCodeSortExpression = e.SortExpression;
        BindGrid();
    }

    protected void gvAbsenceCodeList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Rights are checked again here, so a command posted from a disabled button has no effect.
        if (e.CommandName.ToString() == "EditItem" && Master.HasEditRights)
        {
            Response.Redirect("AbsenceCode.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + e.CommandArgument.ToString()));
        }
        if (e.CommandName.ToString() == "deleteItem" && Master.HasDeleteRights)
        {
            clsAbsenceCodeDAL objDAL = new clsAbsenceCodeDAL();
            decimal AbsenceCodeID = clsCheckDBNull.ToDecimal(e.CommandArgument.ToString());
            bool result = objDAL.Delete(AbsenceCodeID);

            // A false result is reported as the code being in use. The grid rebinds either way,
            // and BindGrid's step-back loop handles a page emptied by the delete.
            if (result == false)
            {
                lblErrmsg.Text = "Absence code is already in use so you can not delete this absence code.";
            }
            BindGrid();
            clsCommon.DisposeOf(objDAL);
        }
    }

    #endregion

    #region Paging Code

    //Call pager change event,to get new data.
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Rebinds the pager's current page with the current filters and sort.
        BindGrid();
    }

    #endregion
}
