/*
 * Works out the end date of a payroll period from a start date and the name of a payroll period
 * type, for client script to call without a postback. Page_Load does nothing, and the Profile and
 * ApplicationInstance properties return the context's objects cast to their typed forms.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DayPilot.Web.Ui;
using DayPilot.Web.Ui.Events;
using DayPilot.Web.Ui.Enums;
using System.Globalization;
using System.Security.Cryptography;
using System.Web.Configuration;
using DAL;
using System.Web.Services;
using System.Web.Script.Services;

public partial class Maintenance_WorkingSchedule : AdminBaseClass
{
    #region Properties

    protected UserControl_ucWorkingschedule ucWorkingschedule1;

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

    /// <summary>
    /// Being a static page method, it reads no page controls or ViewState; it works only from its
    /// two arguments.
    /// </summary>
    [WebMethod]
    [ScriptMethod()]
    public static string SetEndDate(DateTime strStartDate, string strPayrollPeriod)
    {
        int daysToAdd = 0;

        int MonthsToAdd = 0;

        // Enum.Parse takes a member name or a numeric string, and throws ArgumentException for
        // anything else.
        clsEnum.PayrollCalendarType payPeriod = (clsEnum.PayrollCalendarType)Enum.Parse(typeof(clsEnum.PayrollCalendarType), strPayrollPeriod);

        // Only these four types set an offset; any other member leaves both at zero, so the end
        // date equals the start date.
        switch (payPeriod)
        {
            case clsEnum.PayrollCalendarType.Weekly:
                daysToAdd = 7;
                break;
            case clsEnum.PayrollCalendarType.Bi_Weekly:
                daysToAdd = 14;
                break;
            case clsEnum.PayrollCalendarType.Four_Weekly:
                daysToAdd = 28;
                break;
            case clsEnum.PayrollCalendarType.Monthly:
                MonthsToAdd = 1;
                break;
        }

        string strAns = string.Empty;
        DateTime StartDate = clsCommon.ToFormatedDate(strStartDate.ToString(System.Globalization.CultureInfo.CreateSpecificCulture(SessionUtility.DefaultUICulture)));
        DateTime endDate = clsCommon.ToFormatedDate((object)strStartDate);
        if (MonthsToAdd == 0)
        {
            // For Bi_Weekly, a start on the 1st of a month gives an end on the 15th.
            endDate = StartDate.AddDays((double)daysToAdd);
        }
        else
        {
            // AddMonths keeps the day number but clamps it to the target month's length, so 31
            // January plus one month gives the last day of February.
            endDate = StartDate.AddMonths(MonthsToAdd);
        }
        DateTime NEwStartDateString = clsCommon.ToFormatedDate(endDate.ToString(System.Globalization.CultureInfo.CreateSpecificCulture(SessionUtility.DefaultUICulture)));
        strAns = NEwStartDateString.ToShortDateString();
        // The returned text is endDate written in the current thread culture's short date pattern.
        strAns = Convert.ToDateTime(endDate).ToShortDateString();
        return strAns;

    }


    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
