/*
 * Shows one leave booking as read-only text: on the first request it reads a booking id from the
 * Data query value and fills the page labels from the first row the data layer returns for it.
 * Free-text columns are HTML-encoded before display, and dates go through the shared date
 * formatter. The booked time and the status are derived from coded columns.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DAL;
using TAClientCommon;

public partial class HolidayPlanningInfoPopupForEmployeePortal : AdminBaseClass
{
    #region PageEvents

    protected void Page_Load(object sender, EventArgs e)
    {
        // Details are loaded only on the initial request, not on postbacks.
        if (!IsPostBack)
        {
            decimal decBookingID = clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
            // An id of zero or less skips the lookup, so every label keeps its markup default.
            if (decBookingID > 0)
            {
                FillDetails(decBookingID);
            }
        }
    }
    #endregion
    #region Methods

    private void FillDetails(decimal BookingId)
    {
        clsAbsenceBookingsDAL objBookingBAL = new clsAbsenceBookingsDAL();
        DataTable dtResult = objBookingBAL.SelectByHeaderId_ForLeaveRequests(BookingId);

        // With no rows the labels are left untouched; with several rows only the first is shown.
        if (dtResult.Rows.Count > 0)
        {
            lblAbsenceCode.Text = HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(dtResult.Rows[0]["AbsenceCode"]));
            lblEmployeeCode.Text = HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(dtResult.Rows[0]["EmployeeCode"]));
            lblAbsenceStartDate.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(dtResult.Rows[0]["AbsenceStartDate"]));
            lblAbsenceEndDate.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(dtResult.Rows[0]["AbsenceEndDate"]));
            lblComments.Text = HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(dtResult.Rows[0]["Note"]));
            lblCreatedDate.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(dtResult.Rows[0]["CreatedDate"]));

            string AbsenceTime = "";
            // Under the daily-settings option the text comes from the IsFullDay and IsHalfDay
            // flags, with full day checked first; if neither is set, AbsenceTime stays empty. Any
            // other option shows BookingInTime formatted as hours, for example "4:30 hours booked"
            // if the formatter gives "4:30".
            int intBookingOption = clsCheckDBNull.ToInt(dtResult.Rows[0]["BookingOption"]);

            if (intBookingOption == (int)clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings)
            {
                if (clsCheckDBNull.ToBool(dtResult.Rows[0]["IsFullDay"]) == true)
                {
                    AbsenceTime = "Full day booked";
                }
                else if (clsCheckDBNull.ToBool(dtResult.Rows[0]["IsHalfDay"]) == true)
                {
                    AbsenceTime = "Half day booked";
                }
            }
            else
            {
                AbsenceTime = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToTime24(dtResult.Rows[0]["BookingInTime"], "en-US"), false, false) + " hours booked";
            }

            lblAbsenceTime.Text = AbsenceTime;

            // Only Pending, Approved and Rejected are mapped to text; any other status value
            // leaves lblStatus as it was.
            if  (clsCheckDBNull.ToInt(dtResult.Rows[0]["Status"])==(int)clsEnum.Status.Pending)
            {
                lblStatus.Text = clsCommon.ClearTextFromEnum(clsEnum.Status.Pending.ToString());
            }
            else if (clsCheckDBNull.ToInt(dtResult.Rows[0]["Status"]) == (int)clsEnum.Status.Approved) 
            {
                lblStatus.Text = clsCommon.ClearTextFromEnum(clsEnum.Status.Approved.ToString());
            }
            else if (clsCheckDBNull.ToInt(dtResult.Rows[0]["Status"]) == (int)clsEnum.Status.Rejected)
            {
                lblStatus.Text = clsCommon.ClearTextFromEnum(clsEnum.Status.Rejected.ToString());
            }

        }
    }
    #endregion
}
