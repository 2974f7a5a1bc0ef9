/*
 * Shows the signed-in employee's own details and a paged, sortable grid of their absence bookings.
 * Every request, postbacks included, runs Page_Load, which binds the grid and fills the detail
 * labels from the record found by SessionUtility.EmployeeId. The sort column and direction are
 * kept in ViewState so they survive postbacks. The sorting and pager handlers run after Page_Load
 * and bind the grid again with their updated state. Binding steps the pager back while the
 * requested page comes back empty, so a page past the end falls back to the last page that has
 * rows.
 */
#region Using Directives

using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using DAL;
using EAL;
using TAClientCommon;

using System.Data.SqlClient;
using Microsoft.Reporting.WebForms;
using System.Web.Security;
using System.Xml.Schema;
using System.Drawing.Drawing2D;

#endregion

public partial class EmployeeInformation : AdminBaseClass
{

    #region Properties

    /// <summary>
    /// Sort direction for the booking grid, kept in ViewState. When nothing is stored yet, the
    /// getter returns Asc.
    /// </summary>
    public clsEnum.SortDirectionType gvSortDirection
    {
        get
        {
            // ToStr turns a missing ViewState entry into an empty string, so the unboxing cast
            // below only runs when a value has been stored.
            if (!string.IsNullOrEmpty(clsCheckDBNull.ToStr(ViewState["gvSortDirection"])))
            {
                return (clsEnum.SortDirectionType)ViewState["gvSortDirection"];
            }
            else
                return clsEnum.SortDirectionType.Asc;
        }
        set
        {
            ViewState["gvSortDirection"] = value;
        }
    }

    /// <summary>
    /// Sort column for the booking grid. On the first read it is initialised to EmployeeCode and
    /// written back, so later reads return the same value.
    /// </summary>
    public string gvSortExpression
    {

        get
        {
            if (ViewState["gvSortExpression"] == null) ViewState["gvSortExpression"] = "EmployeeCode";
            return clsCheckDBNull.ToStr(ViewState["gvSortExpression"]);

        }
        set { ViewState["gvSortExpression"] = value; }
    }

    #endregion

    #region Page Events
    /// <summary>
    /// The grid is bound here before any pager or sort handler runs. Those handlers bind again with
    /// their new state.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        BindBookingGridForDashboard();

        FillControls();


    }
    #endregion

    #region Pager_Events



    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindBookingGridForDashboard();
    }

    #endregion

    #region Fill Controls
    private void FillControls()
    {




        clsEmployeeDAL objclsEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objclsEmployeeEAL = new clsEmployeeEAL();
        clsEncryptionDecryption objclsEncryptionDecryption = new clsEncryptionDecryption();
        // The employee record is looked up by the session's employee id. If no table comes back,
        // the label checks below run against the default-constructed entity.
        DataSet dsBooking = objclsEmployeeDAL.Select(SessionUtility.EmployeeId);
        if (dsBooking.Tables.Count > 0)
        {

            DataTable dtBookingTable = dsBooking.Tables[0];
            objclsEmployeeEAL = new clsEmployeeEAL(dtBookingTable);
        }

        // Each text field shows "-" when it is an empty string. The same pattern repeats for every
        // label below.
        if (objclsEmployeeEAL.EmployeeCode == "")
        {
            lblEmployeeCode.Text = "-";
        }
        else
        {
            lblEmployeeCode.Text = objclsEmployeeEAL.EmployeeCode;
        }
        if (objclsEmployeeEAL.FirstName == "")
        {
            lblFirstName.Text = "-";
        }
        else
        {
            lblFirstName.Text = objclsEmployeeEAL.FirstName;
        }
        if (objclsEmployeeEAL.LastName == "")
        {
            lblLastName.Text = "-";
        }
        else
        {
            lblLastName.Text = objclsEmployeeEAL.LastName;
        }
        if (objclsEmployeeEAL.ClockingNumber == "")
        {

            lblCardNumber.Text = "-";
        }
        else
        {
            lblCardNumber.Text = clsCheckDBNull.ToStr(objclsEmployeeEAL.ClockingNumber);
        }
        // DateTime.MinValue is treated as "no date", so both date labels show "-" in that case.
        if (objclsEmployeeEAL.BirthDate != DateTime.MinValue)
        {
            lblDateOfBirth.Text = clsCommon.GetDateString(objclsEmployeeEAL.BirthDate);
        }
        else
        {
            lblDateOfBirth.Text = "-";
        }
        if (objclsEmployeeEAL.StartDate != DateTime.MinValue)
        {
            lblStartDate.Text = clsCommon.GetDateString(objclsEmployeeEAL.StartDate);
        }
        else
        {
            lblStartDate.Text = "-";
        }
        // "Select Gen" is treated as an unset gender, as is an empty value elsewhere.
        if (objclsEmployeeEAL.Gender == "Select Gen")
        {
            lblGender.Text = "-";
        }
        else
        {
            lblGender.Text = clsCheckDBNull.ToStr(objclsEmployeeEAL.Gender);
        }

        // Only positive values are mapped. A positive value other than Married or Single maps to
        // an empty string, so the label is blank rather than "-".
        if (objclsEmployeeEAL.MaritalStatus > 0)
        {
            lblMaritalStatus.Text = clsCheckDBNull.ToStr(GetMaritalStatusText(clsCheckDBNull.ToInt16(objclsEmployeeEAL.MaritalStatus)));
        }
        else
        {
            lblMaritalStatus.Text = "-";
        }
        if (objclsEmployeeEAL.Children > 0)
        {
            lblChildren.Text = clsCheckDBNull.ToStr(objclsEmployeeEAL.Children);
        }
        else
        {
            lblChildren.Text = "-";
        }
        if (objclsEmployeeEAL.Nationality == "")
        {
            lblNationality.Text = "-";
        }
        else
        {
            lblNationality.Text = objclsEmployeeEAL.Nationality;
        }
        if (objclsEmployeeEAL.PayrollNumber == "")
        {
            lblPayrollNumber.Text = "-";
        }
        else
        {
            lblPayrollNumber.Text = objclsEmployeeEAL.PayrollNumber;
        }
        if (objclsEmployeeEAL.Religion == "")
        {
            lblReligion.Text = "-";
        }
        else
        {
            lblReligion.Text = objclsEmployeeEAL.Religion;
        }
        if (objclsEmployeeEAL.Title == "")
        {
            lblTitle.Text = "-";
        }
        else
        {
            lblTitle.Text = objclsEmployeeEAL.Title;
        }
        if (objclsEmployeeEAL.MiddleNameInitial == "")
        {
            lblMiddleIntial.Text = "-";
        }
        else
        {
            lblMiddleIntial.Text = objclsEmployeeEAL.MiddleNameInitial;
        }



    }
    #endregion

    #region BindBooking For Dashboard


    /// <summary>
    /// Builds the booking query from the pager's page and size, the ViewState sort state and the
    /// session employee. It then binds the grid and sets the pager's total from the second result
    /// table.
    /// </summary>
    private void BindBookingGridForDashboard()
    {

        clsAbsenceBookingsDAL objclsAbsenceBookingsDAL = new clsAbsenceBookingsDAL();
        clsAbsenceBookingsEAL objclsAbsenceBookingsEAL = new clsAbsenceBookingsEAL();

        objclsAbsenceBookingsEAL.PageIndex = ucPager.CurrentPageNumber;
        objclsAbsenceBookingsEAL.PageRecord = ucPager.PageSize;
        objclsAbsenceBookingsEAL.SortExpression = this.gvSortExpression;
        // Convert.ToString on the enum passes the member name, for example "Asc", to the data
        // layer.
        objclsAbsenceBookingsEAL.SortDirection = Convert.ToString(this.gvSortDirection);
        objclsAbsenceBookingsEAL.EmployeeIdref = SessionUtility.EmployeeId;



        DataSet dsBookings;

        // If the requested page is empty and is past page 1, the loop moves back one page and
        // queries again. For example, page 4 with rows only on pages 1–3 queries 4, then 3, and
        // binds 3. An empty page 1 ends the loop with an empty grid.
        while (true)
        {

            dsBookings = objclsAbsenceBookingsDAL.SelectBookedAbsenceDetails_ForDashboard(objclsAbsenceBookingsEAL, SessionUtility.AdminUserID);
            DataTable dtBookingTable = dsBookings.Tables[0];
            if (dtBookingTable.Rows.Count == 0)
            {
                if (ucPager.CurrentPageNumber <= 1)
                {
                    break;
                }
                else
                {
                    ucPager.CurrentPageNumber = ucPager.CurrentPageNumber - 1;
                    objclsAbsenceBookingsEAL.PageIndex = ucPager.CurrentPageNumber;
                }
            }
            else
            {
                break;
            }

        }
        DataTable dtBookings1 = dsBookings.Tables[0];
        // The first cell of the second result table is read as the total row count the pager uses
        // to compute its pages.
        ucPager.TotalRecordsCount = TAClientCommon.clsCheckDBNull.ToInt(dsBookings.Tables[1].Rows[0][0]);
        clsCommon.BindGridPaging(dtBookings1, ref gvBookingList, ucPager.PageSize, ucPager.CurrentPageNumber);
        clsCommon.DisposeOf(objclsAbsenceBookingsDAL);
        clsCommon.DisposeOf(objclsAbsenceBookingsEAL);

      

    }
    /// <summary>
    /// Maps a stored marital status number to display text built from the enum member name. Only
    /// Married and Single are recognised; any other value returns an empty string.
    /// </summary>
    public static string GetMaritalStatusText(short MaritalStatus)
    {
        if (MaritalStatus == ((int)clsEnum.MaritalStatus.Married))
        {

            return clsCommon.ClearTextFromEnum(clsEnum.MaritalStatus.Married.ToString());
        }
        else if (MaritalStatus == ((int)clsEnum.MaritalStatus.Single))
        {
            return clsCommon.ClearTextFromEnum(clsEnum.MaritalStatus.Single.ToString());
        }
        else
        {
            return string.Empty;
        }

    }
    /// <summary>
    /// Maps a status number to text built from the enum member name for Pending, Approved or
    /// Rejected. Any other value returns an empty string.
    /// </summary>
    public static string GetStatusTypeText(short Status)
    {
        if (Status == ((int)clsEnum.Status.Pending))
        {

            return clsCommon.ClearTextFromEnum(clsEnum.Status.Pending.ToString());
        }
        else if (Status == ((int)clsEnum.Status.Approved))
        {
            return clsCommon.ClearTextFromEnum(clsEnum.Status.Approved.ToString());
        }
        else if (Status == ((int)clsEnum.Status.Rejected))
        {
            return clsCommon.ClearTextFromEnum(clsEnum.Status.Rejected.ToString());
        }
        else
        {
            return string.Empty;
        }


    }


    #endregion



    protected void gvBookingList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
    }

    /// <summary>
    /// Clicking the current sort column again toggles the direction. A different column starts at
    /// Asc. Either way the new column is stored and the grid is rebound at the current page.
    /// </summary>
    protected void gvBookingList_Sorting(object sender, GridViewSortEventArgs e)
    {
        // The getter supplies EmployeeCode when unset, so this check only fails if an empty
        // expression was stored by an earlier sort.
        if ((string.Empty != gvSortExpression))
        {
            // The comparison ignores case, so "employeecode" counts as the same column as
            // "EmployeeCode".
            if ((string.Compare(e.SortExpression, this.gvSortExpression, true) == 0))
            {
                // Reverse sort direction
                int sort=0;
                // Flips the underlying enum value between 0 and 1. A stored 0 becomes 1, and
                // anything else becomes 0.
                if (this.gvSortDirection == 0)
                {
                    sort = 1;
                }
                else
                {
                    sort = 0;
                }
                gvSortDirection = (clsEnum.SortDirectionType)sort;
                        
            }
            else
            {
                // Sort by the new expression with default name direction
                gvSortDirection = clsEnum.SortDirectionType.Asc;
            }
        }

        // Remember current sort expression
        gvSortExpression = e.SortExpression;
        // Rebinds with the updated sort. The pager keeps its current page number.
        BindBookingGridForDashboard();



    }

}
