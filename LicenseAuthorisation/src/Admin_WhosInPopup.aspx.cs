/*
 * Shows who is currently clocked in as a paged, sortable grid and writes a JavaScript array of
 * their clocking locations for a map view. BindGrid runs on every load and again after sort or
 * page changes, querying with the pager's page and the ViewState sort settings. Each row's
 * employee link calls ViewLocation with its row position when coordinates exist, and is made inert
 * otherwise.
 */
using System;
using TAClientCommon;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Web.Util;
using TimeAttendanceClient;

public partial class Admin_WhosInPopup : AdminBaseClass
{
    #region Properties

    /// <summary>
    /// The sort column and direction persist in ViewState, and they default to ClockingDateTime and
    /// Asc.
    /// </summary>
    public string gvEmployeeSortExpression
    {
        get
        {
            if (ViewState["gvEmployeeSortExpression"] == null)
            {
                ViewState["gvEmployeeSortExpression"] = "ClockingDateTime";
            }
            return clsCheckDBNull.ToStr(ViewState["gvEmployeeSortExpression"]);
        }
        set { ViewState["gvEmployeeSortExpression"] = value; }
    }
    public clsEnum.SortDirectionType gvEmployeeSortDirection
    {
        get
        {
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvEmployeeSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvEmployeeSortDirection"];
            }

            return clsEnum.SortDirectionType.Asc;
        }
        set { ViewState["gvEmployeeSortDirection"] = value; }
    }
    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        BindGrid();
    }

    #endregion

    /// <summary>
    /// Bind grid fill employees details
    /// </summary>
    private void BindGrid()
    {
        DAL.clsEmployeeDAL objEmployee = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL objEmployeeEAL = new EAL.clsEmployeeEAL();
        List<string> arrLocationObject = new List<string>();
        DataSet ds;
        DataTable dtbl;
        // While the page comes back empty and is beyond page 1, the loop steps back until rows
        // appear or page 1 is reached. Tables 0 and 1 are read without a count check, so the query
        // must return both.
        while (true)
        {
            ds = objEmployee.SelectWhoIsClockedIn(ucPager.CurrentPageNumber, ucPager.PageSize, gvEmployeeSortExpression, gvEmployeeSortDirection.ToString(), objEmployeeEAL, SessionUtility.UserID);
            dtbl = ds.Tables[0];
            if (dtbl.Rows.Count == 0 && ucPager.CurrentPageNumber > 1)
            {
                ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
            }
            else
                break;
        }
        ucPager.TotalRecordsCount = clsCheckDBNull.ToInt(ds.Tables[1].Rows[0][0]);

        if (dtbl.Rows.Count > 0)
        {
            foreach (DataRow row in dtbl.Rows)
            {
                string strLat = Convert.ToString(row["Location_lat"]);
                string strLng = Convert.ToString(row["Location_long"]);
                string EmployeeName = Convert.ToString(row["EmployeeName"]);
                string ClockingNumber = Convert.ToString(row["ClockingNumber"]);
                DateTime dt = Convert.ToDateTime(row["ClockingDateTime"]);
                string strDate = dt.ToString("dd-MMM-yyy");


                DateTime dt1 = Convert.ToDateTime(row["ClockingDateTime"]);
                string strTime = dt1.ToString("hh:mm tt");



                string strLocation = string.Empty;
                // Each clocking becomes one quoted JavaScript string of six pipe-separated fields:
                // latitude, longitude, name, clocking number, date and time. The four database
                // text fields are JavaScript-string-encoded so that quotes or backslashes in them
                // cannot end the literal. For example, 51.5, -0.12, A B and 1001 produce
                // '51.5|-0.12|A B|1001|' followed by the date and the time. The yyy year pattern
                // still prints a four-digit year in full.
                strLocation = "'" + HttpUtility.JavaScriptStringEncode(strLat) + "|" + HttpUtility.JavaScriptStringEncode(strLng) + "|" + HttpUtility.JavaScriptStringEncode(EmployeeName.ToString()) + "|" + HttpUtility.JavaScriptStringEncode(ClockingNumber.ToString()) + "|"+strDate+"|"+strTime+"'";
                strLocation = strLocation.Replace(" ' ", " ' ' ");

                arrLocationObject.Add(strLocation);
            }
        }

        // Entries are comma-joined into the array literal, and with no rows the script declares an
        // empty locationList.
        string strLocationArray = string.Join(",", arrLocationObject.ToArray());

        plc.Text = "<script type='text/javascript' language='javascript'> var locationList = new Array(" + strLocationArray.ToString() + "); </script>";

        clsCommon.BindGridPaging(dtbl, ref gvEmployeeList, ucPager.PageSize, ucPager.CurrentPageNumber);

        clsCommon.DisposeOf(objEmployee);
        clsCommon.DisposeOf(objEmployeeEAL);

        if (dtbl.Rows.Count > 0)
        {

            // Coordinates are re-read from the grid's DataKeys, so its key names must include
            // Location_lat and Location_long. Rows with both values call ViewLocation with the row
            // position i, while rows missing either are styled as plain text and their click is
            // cancelled.
            for (int i = 0; i <= gvEmployeeList.Rows.Count - 1; i++)
            {
                string strLat = clsCheckDBNull.ToStr(gvEmployeeList.DataKeys[i]["Location_lat"].ToString());
                string strLng = clsCheckDBNull.ToStr(gvEmployeeList.DataKeys[i]["Location_long"].ToString());
                LinkButton lnkbtn = ((LinkButton)gvEmployeeList.Rows[i].FindControl("lnkEmployeeName"));


                if (strLat != "" && strLng != "")
                {
                    lnkbtn.Attributes.Add("onclick", "return ViewLocation('" + i + "')");
                }
                else
                {
                    lnkbtn.Style.Add("color", "Black");
                    lnkbtn.Style.Add("text-decoration", "none");
                    lnkbtn.Attributes.Add("onclick", "return false;");
                }

           }
        }
    }

    /// <summary>
    /// Gridview event for sorting the column(s).
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvEmployeeList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // With a stored expression, clicking the same column again (case-insensitive) flips
        // between Asc and Desc, and any other column starts at Asc. For example, clicking
        // ClockingDateTime while it is Asc gives Desc, and clicking EmployeeName next gives Asc.
        if (string.Empty != gvEmployeeSortExpression)
        {
            if (string.Compare(e.SortExpression, gvEmployeeSortExpression, true) == 0)
            {
                gvEmployeeSortDirection = (gvEmployeeSortDirection == clsEnum.SortDirectionType.Asc ? clsEnum.SortDirectionType.Desc : clsEnum.SortDirectionType.Asc);
            }
            else
            {
                gvEmployeeSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }

        gvEmployeeSortExpression = e.SortExpression;

        // Page_Load has already bound with the previous sort, so this second bind applies the new
        // one.
        BindGrid();
    }

    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindGrid();
    }
}
