/*
 * Shows one clocking's employee code and name, its date, weekday and time, and its latitude and
 * longitude. The record is found by the ActualClockingID taken from the encoded "Data"
 * query-string value. Only the first returned row is used. If no row is found, the labels and
 * hidden fields keep their markup values.
 */
using System;
using System.Data;
using System.Web.UI;
using TAClientCommon;


public partial class Common_ViewClockingLocation : AdminBaseClass
{

    #region Property

    /// <summary>
    /// Actual clocking id get from query string
    /// </summary>
    private string ActualClockingID
    {
        get { return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ActualClockingID")); }
    }
    #endregion
    #region Event
    protected void Page_Load(object sender, EventArgs e)
    {
        string ClockingID;
        DataTable dt = new DataTable();
        ClockingID = ActualClockingID;


        DAL.clsEmployeeLoginDAL emplDal = new DAL.clsEmployeeLoginDAL();
        EAL.clsEmployeeLoginEAL emplLoginEAL = new EAL.clsEmployeeLoginEAL();
        emplLoginEAL.ActualClockingID = ClockingID;
        dt = emplDal.SelectLocation(emplLoginEAL);
        if (dt.Rows.Count > 0)
        {

            // Convert.ToDecimal throws on a DBNull, so a clocking row without coordinates fails
            // here.
            decimal Latitude = Convert.ToDecimal(dt.Rows[0]["Location_Lat"]);
            decimal Longitude = Convert.ToDecimal(dt.Rows[0]["Location_Long"]);
            hfLocationLong.Value = Convert.ToString(Longitude);
            hfLocationLat.Value = Convert.ToString(Latitude);

            lblEmployeeCode.Text = Convert.ToString(dt.Rows[0]["EmployeeCode"]);

            // The first and last names are joined with two spaces.
            lblEmployeeName.Text = Convert.ToString(dt.Rows[0]["FirstName"])+"  "+ Convert.ToString(dt.Rows[0]["LastName"]);
            // The "yyy" pattern prints a four-digit year in full, so a date shows like 05-Mar plus
            // the year.
            lblClockingDate.Text = Convert.ToDateTime(dt.Rows[0]["OriginalClockingDateTime"]).ToString("dd-MMM-yyy");  
            lblClockingDay.Text = Convert.ToDateTime(dt.Rows[0]["OriginalClockingDateTime"]).DayOfWeek.ToString();
            // This is 12-hour time with a designator, so 14:05 shows as "02:05 PM".
            lblClockingTime.Text = Convert.ToDateTime(dt.Rows[0]["OriginalClockingDateTime"]).ToString("hh:mm tt");
           
         }
    }
    #endregion
}
