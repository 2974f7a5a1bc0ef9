/*
 * Company list user control that searches by company code and name and shows the results in a
 * sorted, paged grid. The hosting page's master, cast to IMasterPage, supplies view, insert, edit
 * and delete rights. Those rights gate both the buttons shown and the server-side actions. Sort
 * column and direction live in ViewState so they survive postbacks. BindGrid does all the data
 * loading: first load, search, reset, sort, page change and delete all end by calling it. Add and
 * edit leave the control by redirecting to Company.aspx with an encoded ID in the query string.
 */
using System;
using System.Data;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TAClientCommon;
using DAL;
using EAL;

public partial class UserControl_ucCompany : System.Web.UI.UserControl
{

    #region "Properties"

    #region "gvCompanySortDirection Property"
    /// <summary>
    /// Getter falls back to Asc when ViewState has no value or one that converts to an empty
    /// string; otherwise it casts the stored object back to the enum.
    /// </summary>
    public clsEnum.SortDirectionType gvCompanySortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvCompanySortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvCompanySortDirection"];
            }

            return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            ViewState["gvCompanySortDirection"] = value;
        }
    }
    #endregion

    #region "gvCompanySortExpression Property"
    /// <summary>
    /// Reading this seeds "CompanyCode" into ViewState on first use, so the sort handler always has
    /// a non-null previous column to compare against.
    /// </summary>
    public string gvCompanySortExpression
    {
        get
        {
            if (ViewState["gvCompanySortExpression"] == null)
                ViewState["gvCompanySortExpression"] = "CompanyCode";
            return clsCheckDBNull.ToStr(ViewState["gvCompanySortExpression"]);
        }
        set
        {
            ViewState["gvCompanySortExpression"] = value;
        }
    }
    #endregion

    #endregion

    #region "Page Event Methods"
    protected void Page_Load(object sender, EventArgs e)
    {
        // Messages are cleared on every request; the delete handler runs after Page_Load, so any
        // error it sets in the same request still shows.
        lblErrmsg.Text = string.Empty;
        lblsuccessMail.Text = string.Empty;
        SetPageAccessRights();
        // Only the first request binds here; postbacks rebind from their own event handlers.
        if (!IsPostBack)
        {
            BindGrid();
        }
    }
    protected void btnSearch_Click(object sender, EventArgs e)
    {
        BindGrid();
    }
    protected void btnReset_Click(object sender, EventArgs e)
    {
        ResetSearchControls();
    }
    protected void btnAddNew_Click(object sender, EventArgs e)
    {
        // The check is repeated on the server even though SetPageAccessRights disables the button;
        // "ID=0" is passed instead of an existing company ID.
        if ((this.Page.Master as IMasterPage).HasInsertRights)
        {
            // Redirecting to Crud page
            Response.Redirect("Company.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + 0));
        }
    }

    #endregion

    #region "Methods" 
    /// <summary>
    /// Clears both filters and rebinds at once, so the grid returns to the unfiltered list; the
    /// pager's current page is kept.
    /// </summary>
    private void ResetSearchControls()
    {
        txtSearchCompanyCode.Text = "";
        txtSearchCompanyName.Text = "";
        BindGrid();

    }
    /// <summary>
    /// Fetches one page with the current filters, sort and user ID, then tells the pager the total
    /// count; without view rights it shows an empty grid instead.
    /// </summary>
    private void BindGrid()
    {
        if ((this.Page.Master as IMasterPage).HasViewRights)
        {
            clsCompanyDAL objclsCompanyDAL = new clsCompanyDAL();
            clsCompanyEAL objclsCompanyEAL = new clsCompanyEAL();
            objclsCompanyEAL.CompanyCode = txtSearchCompanyCode.Text.Trim();
            objclsCompanyEAL.CompanyName = txtSearchCompanyName.Text.Trim();
            objclsCompanyEAL.UserIdRef = SessionUtility.UserID;

            DataSet ds;
            DataTable dt;
            // If the requested page now has no rows, it steps back one page and fetches again,
            // stopping at page 1. Example: with page size 10, deleting the only row on page 3
            // leaves page 3 empty, so page 2 is loaded.
            while (true)
            {
                ds = objclsCompanyDAL.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvCompanySortExpression, gvCompanySortDirection.ToString(), objclsCompanyEAL);

                dt = ds.Tables[0];
                if (dt.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
                {
                    ucPager.CurrentPageNumber--;
                    continue;
                }
                break;
            }

            // The data layer's second table holds the total record count in its first cell; the
            // pager needs it to work out the number of pages.
            ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
            clsCommon.BindGridPaging(dt, ref gvCompanyList, ucPager.PageSize, ucPager.CurrentPageNumber);
            clsCommon.DisposeOf(objclsCompanyDAL);
            clsCommon.DisposeOf(objclsCompanyEAL);
        }
        else
        {
            // Binding a null source makes the grid render its empty-data row, and RowDataBound
            // then swaps in the no-rights message.
            ucPager.CurrentPageNumber = 1;
            ucPager.TotalRecordsCount = 0;
            gvCompanyList.DataSource = null;
            gvCompanyList.DataBind();
            gvCompanyList.CellSpacing = 0;
        }
    }
    #endregion

    #region "Security Setting Methods"
    /// <summary>
    /// This method is use for set page control rights according to user name rights 
    /// </summary>
    private void SetPageAccessRights()
    {
        // Only disables the button; nothing here enables it again.
        if (!(this.Page.Master as IMasterPage).HasInsertRights)
        {
            btnAddNew.Enabled = false;
            btnAddNew.ToolTip = "You do not have sufficient rights to create company.";
        }
    }
    #endregion

    #region "Gridview Events"
    protected void gvCompanyList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // The empty-data text is replaced only for users without view rights, so an empty search
        // result keeps its normal message.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow && (!(this.Page.Master as IMasterPage).HasViewRights))
        {
            Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
            lblNoRecordsFound.Text = "You do not have sufficient rights to view company records.";
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            if (!(this.Page.Master as IMasterPage).HasEditRights)
            {
                // Expects the row template to contain an ImageButton named "btnEdit"; the cast
                // fails if it is missing.
                ImageButton btnEdit = (ImageButton)e.Row.FindControl("btnEdit");
                btnEdit.ImageUrl = "~/Images/disable_edit.gif";
                btnEdit.Enabled = false;
                btnEdit.ToolTip = "You do not have sufficient rights to edit company record.";
                clsCommon.DisposeOf(btnEdit);
            }

            if (!(this.Page.Master as IMasterPage).HasDeleteRights)
            {

                // The delete button in the template is named "lnkDeleteUser".
                ImageButton lnkBtnDelete = (ImageButton)e.Row.FindControl("lnkDeleteUser");
                lnkBtnDelete.ImageUrl = "~/Images/disable_delete.png";
                lnkBtnDelete.Enabled = false;
                lnkBtnDelete.ToolTip = "You do not have sufficient rights to delete company record.";
                clsCommon.DisposeOf(lnkBtnDelete);
            }

        }
    }
    protected void gvCompanyList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // Clicking the current sort column again (compared without regard to case) flips the
        // direction; clicking a different column starts at Asc. Example: CompanyCode Asc, then
        // CompanyCode gives Desc, then CompanyName gives Asc.
        if (string.Empty != gvCompanySortExpression)
        {
            if (string.Compare(e.SortExpression, gvCompanySortExpression, true) == 0)
            {
                gvCompanySortDirection =
                ((gvCompanySortDirection == clsEnum.SortDirectionType.Asc) ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                gvCompanySortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        // Stored only after the comparison, because the toggle needs the previous column.
        gvCompanySortExpression = e.SortExpression;
        BindGrid();
    }
    protected void gvCompanyList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        // Command names are compared with exact case, and the matching right is checked again so a
        // disabled button is not the only guard.
        if (e.CommandName.ToString() == "EditItem" && (this.Page.Master as IMasterPage).HasEditRights)
        {
            Response.Redirect("Company.aspx?Data=" + clsQueryString.QueryStringEncode("ID=" + e.CommandArgument.ToString()));
        }
        else if (e.CommandName.ToString() == "deleteItem" && (this.Page.Master as IMasterPage).HasDeleteRights)
        {
            clsCompanyDAL objclsCompanyDAL = new clsCompanyDAL();
            decimal cmpid = clsCheckDBNull.ToDecimal(e.CommandArgument.ToString());
            // A false result is reported as the company being in use.
            bool k = objclsCompanyDAL.Delete(cmpid);
            if (!k)
            {
                lblErrmsg.Text = "Company is already in use so you can not delete this company.";
            }
            // Rebinds whether or not the delete succeeded; the page-step-back loop in BindGrid
            // covers a page emptied by the delete.
            BindGrid();
            clsCommon.DisposeOf(objclsCompanyDAL);
        }
    }
    /// <summary>
    /// This Event is fired when the Page Index is clicked in  ControlPager
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Rebinds using whatever page number ucPager now holds.
        BindGrid();
    }
    #endregion

}
