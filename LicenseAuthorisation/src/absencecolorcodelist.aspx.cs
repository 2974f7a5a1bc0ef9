/*
 * Lists absence codes in a grid that is paged on the server and can be sorted. The sort column and
 * direction live in ViewState, and the pager control supplies the page number and size.
 * BindAbsenceCode fetches one page plus the total count and binds both. It runs on first load, on
 * each sort click and on each page change.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using DAL;
using EAL;
using TAClientCommon;

/// <summary>
/// Description : Absence Code list 
/// </summary>
public partial class Common_absencecolorcodelist : AdminBaseClass
{
    #region Events
    protected void Page_Load(object sender, EventArgs e)
    {
        // On postbacks the grid relies on its own view state and is rebound only by the sort and
        // pager handlers.
        if (!IsPostBack)
        {
            BindAbsenceCode();
        }

    }


    #region GridEvents
   
    protected void gvAbsenceCodeList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The getter defaults to "AbsenceCode", so this test fails only if an empty expression was
        // stored. Clicking the current column flips its direction: Asc to Desc, then back to Asc.
        // Clicking another column starts it at Asc.
        if (gvAbsenceCodeSortExpression != string.Empty)
        {
            // Column names are compared without regard to case.
            if (String.Compare(e.SortExpression, this.gvAbsenceCodeSortExpression, true) == 0)
            {
                this.gvAbsenceCodeSortDirection = this.gvAbsenceCodeSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc;
            }
            else
            {
                this.gvAbsenceCodeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }
        // The expression is stored after the direction is chosen, so the next click is compared
        // against this column.
        this.gvAbsenceCodeSortExpression = e.SortExpression;
        BindAbsenceCode();
    }
    #endregion
    #endregion
    /// <summary>
    /// Bind grid for Absence Code list
    /// </summary>
    private void BindAbsenceCode()
    {
        clsAbsenceCodeDAL objAbsenceCodeDal = new clsAbsenceCodeDAL();
        clsAbsenceCodeEAL objAbsenceCodeEAL = new clsAbsenceCodeEAL();
        DataSet ds;
        DataTable dt;
        // If the current page comes back empty, it steps back one page at a time. For example, if
        // page 5 is empty it tries 4, then 3, and so on, until rows appear or page 1 is reached.
        // Page 1 is accepted even when empty.
        while (true)
        {
            ds = objAbsenceCodeDal.PagingData(ucPager.CurrentPageNumber, ucPager.PageSize, gvAbsenceCodeSortExpression, gvAbsenceCodeSortDirection.ToString(), objAbsenceCodeEAL);
            dt = ds.Tables[0];
            if (dt.Rows.Count > 0 || ucPager.CurrentPageNumber <= 1)
                break;
            ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
        }
        // The second result table holds the total record count in its first cell, and the pager
        // uses it.
        ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);
        clsCommon.BindGridPaging(dt, ref gvAbsenceCodeList, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(objAbsenceCodeDal);
        clsCommon.DisposeOf(objAbsenceCodeEAL);
    }
    #region Pager
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        // Rebinds with the pager's current page number and the sort stored in ViewState.
        BindAbsenceCode();
    }
    #endregion
    #region Sorting
    /// <summary>
    /// Get/Set the sort direction from viewstate.
    /// </summary>
    public clsEnum.SortDirectionType gvAbsenceCodeSortDirection
    {
        get
        {
            // When nothing usable is stored, the direction defaults to Asc.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvAbsenceCodeSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvAbsenceCodeSortDirection"];
            }

            return clsEnum.SortDirectionType.Asc;
        }

        set
        {
            ViewState["gvAbsenceCodeSortDirection"] = value;
        }
    }
    /// <summary>
    /// Get/Set the sort expression from viewstate.
    /// </summary>
    public string gvAbsenceCodeSortExpression
    {
        get
        {            
                if (ViewState["gvAbsenceCodeSortExpression"] == null)
            {
                // The default is written back into ViewState, so later postbacks read it as the
                // stored value.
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
} 
