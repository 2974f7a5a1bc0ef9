/*
 * Lists working rules in a paged, sortable grid, filtered by rule name and payroll period type,
 * and gates each action on rights from the master page. The first request fills the period
 * dropdown, clears the filters and binds the grid. Search, reset, pager and sort events all call
 * BindGrid again. BindGrid reads the filters, the sort state kept in ViewState and the pager
 * position. Edit and Add New redirect to the schedule page with an encoded ID, using 0 for a new
 * rule. Delete goes through the data layer and then rebinds.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Mail;

using TAClientCommon;
public partial class Maintenance_workingrulelist : AdminBaseClass
{
    #region Page Properties

    /// <summary>
    /// Kept in ViewState so the direction survives postbacks; when nothing is stored it reads as
    /// Asc.
    /// </summary>
    public clsEnum.SortDirectionType gvWorkingRuleSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(TAClientCommon.clsCheckDBNull.ToStr(ViewState["gvWorkingRuleSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvWorkingRuleSortDirection"];
            }
            else
            {
                return clsEnum.SortDirectionType.Asc;
            }
        }
        set
        {
            ViewState["gvWorkingRuleSortDirection"] = value;
        }
    }

    /// <summary>
    /// The first read stores WorkingRuleName in ViewState, so the first header click on that column
    /// toggles its direction instead of starting over.
    /// </summary>
    public string gvWorkingRuleSortExpression
    {
        get
        {
            if (ViewState["gvWorkingRuleSortExpression"] == null)
            {
                ViewState["gvWorkingRuleSortExpression"] = "WorkingRuleName";
                
            }
            return (TAClientCommon.clsCheckDBNull.ToStr(ViewState["gvWorkingRuleSortExpression"]));
        }
        set
        {
            ViewState["gvWorkingRuleSortExpression"] = value;
        }
    }

    protected new System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return (System.Web.Profile.DefaultProfile)Context.Profile;
        }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)Context.ApplicationInstance;
        }
        

    }
    #endregion
    protected void Page_Load(object sender, EventArgs e)
    {
        SetPageAccessRights();
        // The dropdown is filled only on the first request because ViewState restores its items on
        // postback; adding them again would duplicate the list.
        if (!IsPostBack)
        {
            FilPayrollCalendarType(ddlPayrollCalendarType);
            ResetSearchControls();
        }
        txtSearchWorkingRuleName.Focus();
    }
    
    #region DropDown

    private void FilPayrollCalendarType(DropDownList ddlPayrollCalendarType)
    {
        // The empty value stands for no period filter; every other item carries the enum's numeric
        // value, with its display text built by ClearTextFromEnum.
        ddlPayrollCalendarType.Items.Add(new ListItem("All Payroll Period Type", string.Empty));
        foreach (clsEnum.PayrollCalendarType type in Enum.GetValues(typeof(clsEnum.PayrollCalendarType)))
        {            
            ddlPayrollCalendarType.Items.Add(new ListItem(clsCommon.ClearTextFromEnum(type.ToString()), Convert.ToInt32(type).ToString()));
        }
    }

    void ResetSearchControls()
    {
        txtSearchWorkingRuleName.Text = string.Empty;
        // This selects the "All" item, which exists only after FilPayrollCalendarType has run, so
        // Page_Load must call that method first.
        ddlPayrollCalendarType.SelectedValue = "";

        BindGrid();
    }

    private void BindGrid()
    {
        // Without view rights the data layer is never queried; the pager is reset and the grid is
        // bound empty.
        if (((IMasterPage)Master).HasViewRights)
        {
            DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
            EAL.clsWorkingRuleEAL objWorkingRuleEAL = new EAL.clsWorkingRuleEAL();
            objWorkingRuleEAL.WorkingRuleName = txtSearchWorkingRuleName.Text.Trim();            
            objWorkingRuleEAL.PayrollPeriodTypeID = TAClientCommon.clsCheckDBNull.ToDecimal(ddlPayrollCalendarType.SelectedValue);

            DataSet ds;
            DataTable dtbl;

            // If the requested page comes back empty, the loop steps back one page and queries
            // again until it gets rows or reaches page 1. For example, with 21 rows and page size
            // 10, deleting the only row on page 3 leaves page 3 empty, so the loop rebinds page 2.
            while (true)
            {
                ds = objWorkingRuleDAL.SelectCustomPagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvWorkingRuleSortExpression, gvWorkingRuleSortDirection.ToString(), objWorkingRuleEAL);
                dtbl = ds.Tables[0];
                if (dtbl.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber -= 1;
                }
                else
                {
                    break;
                }
            }

            // The second result table holds the total row count in its first cell; the pager uses
            // it to size its page links.
            ucPager.TotalRecordsCount = TAClientCommon.clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
            clsCommon.BindGridPaging(dtbl, ref gvWorkingRules, ucPager.PageSize, ucPager.CurrentPageNumber);
            clsCommon.DisposeOf(objWorkingRuleDAL);
            clsCommon.DisposeOf(objWorkingRuleEAL);
        }
        else
        {
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
            gvWorkingRules.DataSource = null;
            gvWorkingRules.DataBind();
            gvWorkingRules.CellSpacing = 0;
        }
    }

    #endregion

    #region Page Events

    /// <summary>
    /// Only the insert right is applied for the whole page; edit and delete rights are applied row
    /// by row in gvWorkingRules_RowDataBound.
    /// </summary>
    private void SetPageAccessRights()
    {
        if (((IMasterPage)Master).HasInsertRights == false)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to insert working rule.";
        }
    }

    protected void btnSearch_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Master).HasViewRights)
        {
            BindGrid();
        }
    }

    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
    }

    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        if (((IMasterPage)Master).HasInsertRights)
        {
            // The encoded "ID=0" tells the schedule page to create a new rule.
            Response.Redirect("../Maintenance/WorkingSchedule.aspx?Data=" + clsQueryString.QueryStringEncode("ID=0"));
        }
    }

    #endregion

    #region Control Events
    public void ucPager_OnPageIndexChange(Object sender, PagerCommandEventArgs e)
    {
        BindGrid();
    }
    #endregion

    protected void gvWorkingRules_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // The command names are compared case-sensitively. Rights are checked again here, not only
        // by disabling the row buttons.
        if (e.CommandName.ToString() == "EditItem" && ((IMasterPage)Master).HasEditRights)
        {
            Response.Redirect("../Maintenance/WorkingSchedule.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + e.CommandArgument.ToString()));
        }
        else if (e.CommandName.ToString() == "deleteItem" && ((IMasterPage)Master).HasDeleteRights)
        {
            DAL.clsWorkingRuleDAL objWorkingRuleDAL = new DAL.clsWorkingRuleDAL();
            decimal iWorkingRuleID = clsCheckDBNull.ToDecimal(e.CommandArgument.ToString());
            // A false result means the rule was not deleted, and the message says it is in use;
            // the grid is rebound either way.
            bool flag = objWorkingRuleDAL.Delete(iWorkingRuleID);
            if (!flag)
            {
                lblErrmsg.Text = "You can not delete this working rule as it is being used";
            }
            BindGrid();
            clsCommon.DisposeOf(objWorkingRuleDAL);
        }
    }

    protected void gvWorkingRules_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The no-records label text is replaced only for users without view rights.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (((IMasterPage)Master).HasViewRights == false)
            {
                ((Label)e.Row.FindControl("lblNoRecordsFound")).Text = "You do not have sufficient rights to view working rule records.";
            }
        }
        else if (e.Row.RowType == DataControlRowType.DataRow)
        {
            // Without the edit right, the row's button is shown greyed out and made inactive.
            if (((IMasterPage)Master).HasEditRights == false)
            {
                ImageButton imgbtnEditItem = (ImageButton)e.Row.FindControl("btnEdit");
                imgbtnEditItem.ImageUrl = "~/Images/disable_edit.gif";
                imgbtnEditItem.Enabled = false;
                imgbtnEditItem.ToolTip = "You do not have sufficient rights to edit this record.";
                clsCommon.DisposeOf(imgbtnEditItem);
            }

            // The delete button gets the same treatment as the edit button when the delete right
            // is missing.
            if (((IMasterPage)Master).HasDeleteRights == false)
            {
                ImageButton imgbtnDelete = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                imgbtnDelete.ImageUrl = "~/Images/disable_delete.png";
                imgbtnDelete.Enabled = false;
                imgbtnDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(imgbtnDelete);
            }

            //Removes the '_' from the Enum String Value(Payroll Calendar Type)
            e.Row.Cells[2].Text = clsCommon.ClearTextFromEnum(Enum.Parse(typeof(clsEnum.PayrollCalendarType), e.Row.Cells[2].Text).ToString());
        }
    }

    protected void gvWorkingRules_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the current column again flips the direction, while a different column restarts
        // at Asc; the name match ignores case. For example, WorkingRuleName Asc clicked again
        // gives Desc.
        if (gvWorkingRuleSortExpression != string.Empty)
        {
            if (string.Compare(e.SortExpression, gvWorkingRuleSortExpression, true) == 0)
            {
                gvWorkingRuleSortDirection = (gvWorkingRuleSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                gvWorkingRuleSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        // The new expression is stored only after the comparison, because the comparison needs the
        // previous one.
        gvWorkingRuleSortExpression = e.SortExpression;

        BindGrid();
    }
}
