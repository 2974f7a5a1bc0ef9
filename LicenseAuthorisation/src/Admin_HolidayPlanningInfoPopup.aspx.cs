/*
 * Shows one absence booking in a popup. The booking header ID comes from the encoded Data query
 * value, and when it is positive, the first row returned for that header fills the labels.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Net.Mail;
using System.Web.Util;
using TimeAttendanceClient;
using TAClientCommon;

public partial class Admin_HolidayPlanningInfoPopup : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Only an ID above zero loads anything; otherwise the labels keep their markup values.
            decimal ABookingHeaderID = clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
            if (ABookingHeaderID > 0)
            {
                FillDetails(ABookingHeaderID);
            }
        }        

    }


    #region Other Methods

    private void FillDetails(decimal BookingId)
    {
        DAL.clsAbsenceBookingsDAL objAbsenceBookingsDAL = new DAL.clsAbsenceBookingsDAL();

        DataTable dt = objAbsenceBookingsDAL.SelectByHeaderId(BookingId);

        if (dt.Rows.Count > 0)
        {
            lblAbsenceCode.Text = clsCheckDBNull.ToStr(dt.Rows[0]["AbsenceCode"]);
            
            lblEmployeeCode.Text = clsCheckDBNull.ToStr(dt.Rows[0]["EmployeeCode"]);            
            lblAbsenceStartDate.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(dt.Rows[0]["AbsenceStartDate"]));
            lblAbsenceEndDate.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(dt.Rows[0]["AbsenceEndDate"]));
            // The free-text note is HTML-encoded because Label text is written into the page as
            // markup; the other fields are codes or formatted dates.
            lblComments.Text = HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(dt.Rows[0]["Note"]));
            lblCreatedDate.Text = clsCommon.GetDateString(clsCheckDBNull.ToDateTime(dt.Rows[0]["CreatedDate"]));

            string strAbsenceTime = "";
            int bookingOption = clsCheckDBNull.ToInt(dt.Rows[0]["BookingOption"]);

                        
            // Bookings calculated from daily settings are described as a full or half day, with
            // IsFullDay checked first, and the time text stays empty if neither flag is set. Any
            // other option shows BookingInTime, read as a 24-hour time in en-US format and
            // formatted by system settings, followed by "hours booked". GetHashCode on the enum
            // yields its integer value for the comparison.
            if (bookingOption == clsEnum.AbsenceBookingOption.Calculate_Hours_From_Daily_Settings.GetHashCode())
            {
                if (clsCheckDBNull.ToBool(dt.Rows[0]["IsFullDay"]))
                {
                    strAbsenceTime = "Full day booked";
                }
                else if (clsCheckDBNull.ToBool(dt.Rows[0]["IsHalfDay"]))
                {
                    strAbsenceTime = "Half day booked";
                }
            }
            else
            {
                strAbsenceTime = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToTime24(dt.Rows[0]["BookingInTime"], "en-US"), false, false) + " hours booked";
            }

            lblAbsenceTime.Text = strAbsenceTime.ToString();
        }
    }

    #endregion
}
