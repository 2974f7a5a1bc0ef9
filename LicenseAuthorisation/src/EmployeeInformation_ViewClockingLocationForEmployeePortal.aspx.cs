/*
 * Looks up one clocking by the ActualClockingID decoded from the "Data" query string and shows its
 * employee code, name, date, weekday and time, putting the latitude and longitude into hidden
 * fields. Only the first returned row is read; an empty result leaves every control as rendered.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using DAL;
using EAL;
using TAClientCommon;

public partial class EmployeeInformation_ViewClockingLocationForEmployeePortal : AdminBaseClass
{
    #region "Property"
    /// <summary>
    /// Get the Query String 
    /// </summary>
    private string ActualClockingID
    {
        // The whole "Data" value goes to clsQueryString.GetValueFromQueryString, which pulls the
        // named key out of it, and the result is turned into a string by clsCheckDBNull.ToStr.
        get { return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ActualClockingID")); }
    }
    #endregion

    #region "Events"

    /// <summary>
    /// Events occurs on Page Load.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        DataTable dt = new DataTable();
        string ActualClockid = ActualClockingID;
        clsEmployeeLoginDAL objDAL = new clsEmployeeLoginDAL();
        clsEmployeeLoginEAL objEAL = new clsEmployeeLoginEAL();
        objEAL.ActualClockingID = ActualClockid;
         dt = objDAL.SelectLocation(objEAL);
         if (dt.Rows.Count > 0)
         {
             decimal LocationLat = Convert.ToDecimal(dt.Rows[0]["Location_Lat"]);
             decimal LocationLong = Convert.ToDecimal(dt.Rows[0]["Location_Long"]);
             hfLocationLong.Value = Convert.ToString(LocationLong);
             hfLocationLat.Value = Convert.ToString(LocationLat);
             lblEmployeeCode.Text = Convert.ToString(dt.Rows[0]["EmployeeCode"]);
             lblEmployeeName.Text = Convert.ToString(dt.Rows[0]["FirstName"]) + "  " + Convert.ToString(dt.Rows[0]["LastName"]);
             // "dd-MMM-yyy" gives a two-digit day and an abbreviated month name, and the year has
             // at least three digits, so a four-digit year appears in full.
             lblClockingDate.Text = Convert.ToDateTime(dt.Rows[0]["OriginalClockingDateTime"]).ToString("dd-MMM-yyy");
             lblClockingDay.Text = Convert.ToDateTime(dt.Rows[0]["OriginalClockingDateTime"]).DayOfWeek.ToString();
             // "hh:mm tt" is a 12-hour format, so 14:30 shows as 02:30 PM.
             lblClockingTime.Text = Convert.ToDateTime(dt.Rows[0]["OriginalClockingDateTime"]).ToString("hh:mm tt");


         }    
      
    }
    #endregion
}
