using System;
using System.Web.Services;
using System.Web.UI;
using DAL;
using EAL;
using TAClientCommon;

public partial class Maintenance_viewamenddata : AdminBaseClass
{
    /// <summary>
    /// Get a value indicating whether it is in popup mode.
    /// </summary>
    private bool IsPopup
    {
        get { return clsCheckDBNull.ToBool(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IsPopup")); }
    }

    protected void Page_PreInit(object sender, EventArgs e)
    {
        /*If this popup is being called from manage clocking page - set popup master page.*/
        if (IsPopup)
        {
            this.Page.MasterPageFile = "../Masterpage/PopupMaster.master";
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }


    /// <summary>
    /// Calculate data for selected date range.
    /// </summary>
    [WebMethod(EnableSession = true)]
    public static decimal CalculateClocking(string CalculationDate, string NewCalculationDate, string isCalculationDone)
    {
        decimal result = -1;
        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();

        clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();
        objEmployeeEAL.CalculationStartDate = clsCheckDBNull.ToDateTime(CalculationDate, SessionUtility.DefaultUICulture).ToString("dd-MMM-yyyy");

        objEmployeeEAL.IsSingleWorkingRule = false;

        try
        {

            if (!clsCheckDBNull.ToBool(isCalculationDone))
            {
                /*Calculate data for Rule set based on database setting. Without refreshing Actual Clockings. - Actual Clocking are preserved.*/
                System.Data.DataTable dt = objEmployeeDAL.CalculateClockingData(objEmployeeEAL);

                //Update sp error (if any) to log 
                if (dt != null && dt.Rows.Count > 0)
                {
                    try
                    {
                        if (clsCheckDBNull.ToStr(dt.Rows[0]["Result"]) != string.Empty)
                        {
                            clsCommon.UpdateLog("View Amend Data : Error Occured", clsCheckDBNull.ToStr(dt.Rows[0]["Result"]));
                        }
                    }
                    catch (Exception ex)
                    {
                        clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.Message);
                        if (ex.InnerException != null)
                        {
                            clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.InnerException.Message);
                            clsCommon.UpdateLog("View Amend Data : lnkCalculation_Refresh_Click", ex.InnerException.StackTrace);
                        }
                    }
                }
            }
            //Update last calculation date to shift exception table.
            clsCommon.InsertLastCalculationDate(clsCheckDBNull.ToDateTime(NewCalculationDate, SessionUtility.DefaultUICulture));
            result = 1;
        }
        catch (Exception ex)
        {
            result = 0;
            throw ex;
        }
        return result;
    }

}
