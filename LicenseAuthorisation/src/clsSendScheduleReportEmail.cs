/*
 * Runs scheduled report emails from a self-renewing ASP.NET cache timer. LoadStaticCache inserts
 * an item that expires at once. Its update callback, like ReportUpdatedCallback, calls SendMail
 * and then inserts a new item due one minute later whose callback is the other method, so the two
 * keep alternating. SendMail reads the schedule rows. For each due row it loads that row's saved
 * filter parameters into static properties, renders the chosen local report to a PDF file, emails
 * it and records the send. ResetFilterValues, GetFilterCriteria, SetReportParameters and
 * LocalReport_SubreportProcessing all read or write those same statics, so they hold one schedule
 * row's values at a time and are shared process-wide.
 */
using Microsoft.Reporting.WebForms;
using System;
using System.Data;
using System.Data.SqlTypes;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using TAClientCommon;

/// <summary>
/// Derives from Page, but everything here is static and driven by cache callbacks rather than by
/// page requests. All state lives in the static properties below, so every caller in the
/// application domain shares one copy.
/// </summary>
public class clsSendScheduleReportEmail : System.Web.UI.Page
{
    /// <summary>
    /// Gate that SendMail checks before it renders anything: a row is processed only while this is
    /// false. It starts true. LoadStaticCache and both cache callbacks set it to false. SendMail
    /// sets it back to true only after looping over a non-empty schedule table.
    /// </summary>
    public static bool App_call = true;
    public static string AppKeyEndTime { get; set; }
    /// <summary>
    /// Copied from the current schedule row and handed back unchanged when the send is recorded.
    /// </summary>
    public static int EmailSendDuration { get; set; }
    public static DateTime ScheduleStartDate { get; set; }
    public static DateTime ScheduleEndDate { get; set; }
    /// <summary>
    /// Time of day from the schedule row, converted by ToTime24 with en-US named explicitly rather
    /// than the thread culture; it is stored back with the send record.
    /// </summary>
    public static string EmailSendTime { get; set; }
    /// <summary>
    /// Recipient text from the schedule row, passed as is to SendMailByEmailType.
    /// </summary>
    public static string EmailRecipient { get; set; }
    public static DateTime LastEmailSendDate { get; set; }
    /// <summary>
    /// Compared with the current time to decide whether the row is due on this pass.
    /// </summary>
    public static DateTime NextEmailSendDate { get; set; }
    /// <summary>
    /// Report number from the schedule row. SendMail's switch and GetFilterCriteria handle the
    /// numbers 1 to 11, and any other value falls to their empty default branches.
    /// </summary>
    public static int Report { get; set; }
    public static System.Data.DataTable dtSendEmailData { get; set; }
    /// <summary>
    /// Key of the schedule row being handled. It is used to fetch that row's parameter table and to
    /// identify the row when the send is recorded.
    /// </summary>
    public static decimal ScheduleReportEmailId { get; set; }
    public static System.Data.DataTable dtReportParameters { get; set; }

   
    /// <summary>
    /// Filter values for the schedule row being processed, filled by matching parameter rows by
    /// name. The ...Name partners hold the display text that only GetFilterCriteria uses.
    /// ResetFilterValues clears them all before each due row's parameters are read.
    /// </summary>
    public static string EmployeeCode { get; set; }
    public static int CompanyIdRef { get; set; }
    public static int DepartmentIdRef { get; set; }
    public static string CompanyIdRefName { get; set; }
    public static string DepartmentIdRefName { get; set; }
    public static string ClockingNumber { get; set; }
    public static string Status { get; set; }
    public static string StatusName { get; set; }
    public static string Warnings { get; set; }
    public static string WarningsList { get; set; }
    public static decimal WorkingRule { get; set; }
    public static string WorkingRuleName { get; set; }
    /// <summary>
    /// Start date of the chosen working-rule period. It is computed from the rule's period list
    /// rather than stored directly, and it is DateTime.MinValue after a reset.
    /// </summary>
    public static DateTime WorkingPeriod { get; set; }
    public static string WorkingPeriodName { get; set; }
    public static decimal GroupBy { get; set; }
    public static string GroupByName { get; set; }
    public static string ClassificationType { get; set; }
    public static string ClassificationTypeName { get; set; }
    public static decimal Employee { get; set; }
    public static string EmployeeName { get; set; }
    public static decimal LeaveEntitlement { get; set; }
    public static string LeaveEntitlementName { get; set; }
    /// <summary>
    /// When true, the Leave Summary report leaves the employee and entitlement filters unset, and
    /// the subreport handler asks for quarter data. It also replaces the whole filter text with a
    /// fixed phrase.
    /// </summary>
    public static bool ShowQuarterData { get; set; }
    public static string RolesCombo { get; set; }
    /// <summary>
    /// Number of days back from the current time used to compute FromDate; 0 after a reset makes
    /// FromDate equal ToDate.
    /// </summary>
    public static double LastDays { get; set; }
    public static DateTime ToDate { get; set; }
    public static DateTime FromDate { get; set; }
    /// <summary>
    /// User id from the parameters. It is passed to every report query and used to look up
    /// UserName; 0 means no User parameter was given.
    /// </summary>
    public static decimal User { get; set; }
    /// <summary>
    /// Decrypted from the license row at the start of each SendMail pass and sent to every report
    /// as its CompanyName parameter.
    /// </summary>
    public static string CompanyName { get; set; }
    public static string UserName { get; set; }
    /// <summary>
    /// DateCulture from the system settings. It is applied to the thread for the whole pass and
    /// sent to every report as its CurrentCulture parameter.
    /// </summary>
    public static string DefaultUICulture { get; set; }
    /// <summary>
    /// Display unit from the system settings, passed to the reports whose rdlc declares a
    /// DurationDisplayUnit parameter.
    /// </summary>
    public static string DurationDisplayUnit { get; set; }
    /// <summary>
    /// Holds the EmailSendTime of the last schedule row whose send was recorded.
    /// </summary>
    public static string CheckEmailSendTime { get; set; }

    /// <summary>
    /// Starts the timer chain: it clears the gate and inserts a cache item whose expiry hands
    /// control to ReportRemovedCallback. It does nothing while an item named InitialCache is in the
    /// cache.
    /// </summary>
    public static void LoadStaticCache()
    {

        // Only this key is checked. After its callback has run and returned a null object the item
        // leaves the cache, so a later call would insert it again and start a second, parallel
        // chain.
        if (System.Web.HttpRuntime.Cache["InitialCache"] == null)
        {
            DateTime dt = DateTime.Now;
            App_call = false;
            // An absolute expiration of now with zero sliding expiration makes the item expire at
            // the cache's next expiry check. This overload then runs ReportRemovedCallback before
            // removal. The stored time value itself is never read.
            System.Web.HttpRuntime.Cache.Insert("InitialCache", dt, null, DateTime.Now, TimeSpan.Zero, new
    System.Web.Caching.CacheItemUpdateCallback(ReportRemovedCallback));
              }
    }

    

    /// <summary>
    /// Cache update callback. It runs a SendMail pass, lets its own item be dropped, and schedules
    /// the next pass under a different key whose callback is ReportUpdatedCallback.
    /// </summary>
    public static void ReportRemovedCallback(String key,
CacheItemUpdateReason reason, out Object expensiveObject, out
CacheDependency dependency, out DateTime absoluteExpiration, out
TimeSpan slidingExpiration)
    {
        // Clears the gate so SendMail renders due rows on this pass; SendMail may have left it
        // true after the previous pass.
        App_call = false;
        SendMail();
        // A null expensiveObject tells the cache to remove the item instead of renewing it, so the
        // next pass depends entirely on the insert below.
        expensiveObject = null;
        dependency = null;
        absoluteExpiration = Cache.NoAbsoluteExpiration;
        slidingExpiration = Cache.NoSlidingExpiration;
        // SendMail catches its own exceptions, so this insert is reached even after a failed pass.
        // The new item expires one minute after SendMail returns, so the gap between passes is
        // about one minute plus the time the pass took.
        System.Web.HttpRuntime.Cache.Insert("ReportRemovedCallbackCache", DateTime.Now, null,  System.DateTime.Now.AddMinutes(1), TimeSpan.Zero, new
    System.Web.Caching.CacheItemUpdateCallback(ReportUpdatedCallback));
        
    }

    /// <summary>
    /// Mirror of ReportRemovedCallback. It runs a pass and inserts a one-minute item whose callback
    /// is ReportRemovedCallback again, so the two methods and their two keys alternate
    /// indefinitely.
    /// </summary>
    public static void ReportUpdatedCallback(String key,
CacheItemUpdateReason reason, out Object expensiveObject, out
CacheDependency dependency, out DateTime absoluteExpiration, out
TimeSpan slidingExpiration)
    {
        App_call = false;
            SendMail();
        expensiveObject = null;
        dependency = null;
        absoluteExpiration = Cache.NoAbsoluteExpiration;
        slidingExpiration = Cache.NoSlidingExpiration;
        // Inserted after SendMail returns; the key differs from ReportRemovedCallback's so each
        // round replaces no live item of the other callback.
        System.Web.HttpRuntime.Cache.Insert("ReportUpdatedCallbackCache", DateTime.Now, null, System.DateTime.Now.AddMinutes(1), TimeSpan.Zero, new
    System.Web.Caching.CacheItemUpdateCallback(ReportRemovedCallback));

    }

    /// <summary>
    /// Reads every schedule row from the database, and for each row whose NextEmailSendDate is due,
    /// renders the chosen report to PDF, emails it and records the send. All state lives in static
    /// properties shared by both callbacks. An exception while handling one row is logged and the
    /// remaining rows are still processed. Any other exception is logged in the outer catch. The reports are made in the settings' date
    /// culture, as the pages' requests make theirs, and the thread's culture is given back after.
    /// </summary>
    public static void SendMail()
    {
        // Both cultures are captured before anything can throw, so the finally block can restore
        // them even when the settings read or the CultureInfo constructor fails.
        CultureInfo threadCulture = Thread.CurrentThread.CurrentCulture, threadUICulture = Thread.CurrentThread.CurrentUICulture;
        try
        {

            DAL.clsLicenseInfoDAL DLicenseInfo = new DAL.clsLicenseInfoDAL();
            EAL.clsLicenseInfoEAL ELicenseInfo = new EAL.clsLicenseInfoEAL();
            clsEncryptionDecryption clsEncrypt = new clsEncryptionDecryption();

            // The license table is wrapped by the EAL constructor, and only its decrypted company
            // name is kept for the reports.
            System.Data.DataTable dtLicense = DLicenseInfo.SelectAll();
            ELicenseInfo = new EAL.clsLicenseInfoEAL(dtLicense);
            CompanyName = clsEncrypt.GetDecrypt(ELicenseInfo.CompanyName);

            DAL.clsSystemSettingsDAL DSys = new DAL.clsSystemSettingsDAL();
            System.Data.DataTable dtSys = DSys.Select();
            // Reads the first settings row, so the settings table must hold at least one row.
            // Otherwise the index throws and the outer catch logs it before any schedule is looked
            // at.
            DefaultUICulture = TAClientCommon.clsCheckDBNull.ToStr(dtSys.Rows[0]["DateCulture"]);
            DurationDisplayUnit = TAClientCommon.clsCheckDBNull.ToStr(dtSys.Rows[0]["DurationDisplayUnit"]);
            // Sets both thread cultures from the settings for the rest of the pass, which affects
            // how reports format numbers and dates. A culture name that CultureInfo rejects throws
            // here into the outer catch.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture = new CultureInfo(DefaultUICulture);

            DAL.clsEmployeeDAL Demp = new DAL.clsEmployeeDAL();
            // Eemp is created once and reused for every schedule row in the pass. A property one
            // row assigns, for example EmployeeStatus (set only when Status is not empty), stays
            // set for later rows that do not assign it.
            EAL.clsEmployeeEAL Eemp = new EAL.clsEmployeeEAL();
            
            // Called with 0 to get the schedule list. The same procedure called with a schedule id
            // later returns that schedule's parameter table as its second table.
            System.Data.DataTable dsNew = Demp.SendEmailScheduleReports(0).Tables[0];

            if (dsNew != null && dsNew.Rows.Count > 0)
            {
                for (int i = 0; i < dsNew.Rows.Count; i++)
                {
                    // A failure in one schedule is logged and the loop moves on to the next row.
                    // The statics it set stay until a later row overwrites or resets them.
                    try
                    {
                    if (dsNew !=  null && dsNew.Rows.Count>0)
                    {
                        // Each column is copied only when present. When a column is absent, its
                        // property keeps whatever value an earlier row or pass left there.
                        if (dsNew.Columns.Contains("ScheduleReportEmailId"))
                        {
                            ScheduleReportEmailId = clsCheckDBNull.ToDecimal(dsNew.Rows[i]["ScheduleReportEmailId"]);
                        }
                        if (dsNew.Columns.Contains("ScheduleStartDate"))
                        {
                            ScheduleStartDate = clsCheckDBNull.ToDateTime(dsNew.Rows[i]["ScheduleStartDate"]);
                        }
                        if (dsNew.Columns.Contains("ScheduleEndDate"))
                        {
                            ScheduleEndDate = clsCheckDBNull.ToDateTime(dsNew.Rows[i]["ScheduleEndDate"]);
                        }
                        if (dsNew.Columns.Contains("EmailSendDuration"))
                        {
                            EmailSendDuration = clsCheckDBNull.ToInt(dsNew.Rows[i]["EmailSendDuration"]);

                        }
                        if (dsNew.Columns.Contains("EmailSendTime"))
                        {
                            // The time is converted with en-US named explicitly, independent of
                            // the DateCulture applied to the thread above.
                            EmailSendTime = clsCheckDBNull.ToTime24(dsNew.Rows[i]["EmailSendTime"],"en-US");

                        }
                        if (dsNew.Columns.Contains("EmailRecipient"))
                        {
                            EmailRecipient = clsCheckDBNull.ToStr(dsNew.Rows[i]["EmailRecipient"]);
                        }
                        if (dsNew.Columns.Contains("Report"))
                        {
                            Report = clsCheckDBNull.ToInt(dsNew.Rows[i]["Report"]);
                        }
                        if (dsNew.Columns.Contains("LastEmailSendDate"))
                        {
                            LastEmailSendDate = clsCheckDBNull.ToDateTime(dsNew.Rows[i]["LastEmailSendDate"]);
                        }

                      

                        if (dsNew.Columns.Contains("NextEmailSendDate"))
                        {
                            NextEmailSendDate = clsCheckDBNull.ToDateTime(dsNew.Rows[i]["NextEmailSendDate"]);
                        }
                    
                       

                        // A row is rendered only while the gate is false, which is the state each
                        // cache callback leaves it in before calling this method.
                        if(App_call==false)
                        {
                            // Due test: a row whose NextEmailSendDate is 09:00 is processed on any
                            // pass that starts its check at or after 09:00. A row dated 09:01
                            // waits for a later pass, about a minute on.
                            if (NextEmailSendDate <= System.DateTime.Now)
                            {

                                ReportViewer rvReport = new ReportViewer();
                                DataTable dt1 = new System.Data.DataTable();
                                ReportDataSource rds = new ReportDataSource();

                                // Fetches this schedule's own data. Its filter parameters come
                                // from the second table as rows of name, value and display name.
                                DataSet dsReport = Demp.SendEmailScheduleReports(ScheduleReportEmailId);
                                DataTable dtReportParameters = dsReport.Tables[0];
                                dtReportParameters = dsReport.Tables[1];
                                // Resetting before the parameter loop means a filter absent from
                                // this schedule's parameters becomes empty or zero rather than
                                // keeping the previous schedule's value.
                                ResetFilterValues();
                                if (dtReportParameters != null && dtReportParameters.Rows.Count > 0)
                                    {
                                        // Each parameter row is matched by exact name against the
                                        // known filters. Unknown names are ignored, and when a
                                        // name repeats, the last row's value wins.
                                        for (int iParam = 0; iParam < dtReportParameters.Rows.Count; iParam++)
                                        {
                                            if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "EmployeeCode")
                                            {
                                                EmployeeCode = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "CompanyIdRef")
                                            {
                                                CompanyIdRef = clsCheckDBNull.ToInt(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                CompanyIdRefName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);

                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "DepartmentIdRef")
                                            {
                                                DepartmentIdRef = clsCheckDBNull.ToInt(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                DepartmentIdRefName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);

                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "ClockingNumber")
                                            {
                                                ClockingNumber = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "Status")
                                            {
                                                Status = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                StatusName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "LastDay(s)")
                                            {
                                                // Read as a 16-bit integer and stored in a double,
                                                // so only whole day counts come through.
                                                LastDays = clsCheckDBNull.ToInt16(dtReportParameters.Rows[iParam]["ReportParameterValue"]);

                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "Warnings")
                                            {
                                                Warnings = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                WarningsList = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "WorkingRule")
                                            {
                                                // Get the working rule id ref
                                                WorkingRule = clsCheckDBNull.ToDecimal(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                WorkingRuleName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "WorkingPeriod")
                                            {

                                                // The stored value is an offset, not a date. The
                                                // working rule's period list is loaded, and the row
                                                // flagged IsCurrentPeriod anchors the offset. With
                                                // the current row at index 5 and a value of -1, the
                                                // ClockingDate at index 4 is used; with 0, the
                                                // current row's own date. WorkingRule must already
                                                // hold the rule id, so its parameter row has to come
                                                // earlier in the table than this one.
                                                DAL.clsWorkingRuleDAL DWork = new DAL.clsWorkingRuleDAL();
                                                EAL.clsWorkingRuleEAL EWork = new EAL.clsWorkingRuleEAL();
                                                EWork.WorkingRuleID = WorkingRule;
                                                System.Data.DataTable dtdate = DWork.SelectDatePeriods(EWork);

                                                DateTime currentPeriodStart = DateTime.MinValue;
                                                DateTime offsetPeriodStart = DateTime.MinValue;
                                                // Every row is scanned. If more than one row is
                                                // flagged current, the last one decides
                                                // WorkingPeriod; if none is flagged, WorkingPeriod
                                                // stays DateTime.MinValue from the reset.
                                                for (int idate = 0; idate < dtdate.Rows.Count; idate++) 
                                                {
                                                    bool HaveCurrent = clsCheckDBNull.ToBool(dtdate.Rows[idate]["IsCurrentPeriod"]); ;
                                                    if (HaveCurrent == true)
                                                    {
                                                        currentPeriodStart = clsCheckDBNull.ToDateTime(dtdate.Rows[idate]["ClockingDate"]);
                                                        offsetPeriodStart = clsCheckDBNull.ToDateTime(dtdate.Rows[idate + (clsCheckDBNull.ToInt(dtReportParameters.Rows[iParam]["ReportParameterValue"]))]["ClockingDate"]);


                                                        if (clsCheckDBNull.ToInt(dtReportParameters.Rows[iParam]["ReportParameterValue"]) == 0)
                                                        {
                                                            WorkingPeriod = currentPeriodStart;
                                                        }
                                                        else
                                                        {
                                                            WorkingPeriod = offsetPeriodStart;
                                                            
                                                        }


                                                    } 
                                                 
                                                }
                                                // The display name is taken from the parameter row
                                                // as stored, not derived from the computed date.
                                                WorkingPeriodName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "Group By")
                                            {
                                                GroupBy = clsCheckDBNull.ToDecimal(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                GroupByName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "ClassificationType")
                                            {
                                                ClassificationType = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                ClassificationTypeName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "Employee")
                                            {
                                                Employee = clsCheckDBNull.ToDecimal(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                EmployeeName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "LeaveEntitlement")
                                            {
                                                LeaveEntitlement = clsCheckDBNull.ToDecimal(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                                LeaveEntitlementName = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValueName"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "ShowQuarterData")
                                            {
                                                ShowQuarterData = clsCheckDBNull.ToBool(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "RolesCombo")
                                            {
                                                RolesCombo = clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterValue"]);
                                            }
                                            else if (clsCheckDBNull.ToStr(dtReportParameters.Rows[iParam]["ReportParameterName"]) == "User")
                                            {

                                                User = clsCheckDBNull.ToDecimal(dtReportParameters.Rows[iParam]["ReportParameterValue"]);

                                            }

                                        }

                                        // Looks up UserName for the PrintedBy parameter. When User
                                        // is 0 the EAL keeps its default UserId. The first row of
                                        // the first table is read, so the lookup must return at
                                        // least one row. This block runs only when the schedule
                                        // has parameter rows; otherwise UserName keeps its
                                        // previous value.
                                        DAL.clsUserDAL DU = new DAL.clsUserDAL();
                                        EAL.clsUserEAL EU = new EAL.clsUserEAL();
                                        if (User > 0)
                                        {
                                            EU.UserId = User;
                                        }

                                        DataSet dsUser = DU.getUserDetails(EU);
                                        UserName = clsCheckDBNull.ToStr(dsUser.Tables[0].Rows[0]["UserName"]);

                                    }

                                // The window ends at the current time and starts LastDays earlier.
                                // For example, LastDays 7 with ToDate at 10:30 gives a FromDate
                                // seven days back at 10:30, and LastDays 0 makes both equal. Only
                                // the reports whose queries take dates use it.
                                ToDate = System.DateTime.Now;

                                FromDate = ToDate.AddDays(-LastDays); 

                                // fileName names the PDF written under the download folder. dt is
                                // a one-column, one-row table that carries the report name to
                                // SendMailByEmailType.
                                string fileName = string.Empty;
                                DataTable dt = new System.Data.DataTable();

                                // Each case runs its query, sets the rdlc path, sets the common
                                // and the report-specific parameters, and builds a data source.
                                // That source's name must match the dataset name inside the rdlc.
                                // ReportPath is set before SetReportParameters because LocalReport
                                // checks parameter names against the loaded definition.
                                switch (Report)
                                {
                                    case 1:  // Employee List Report 
                                        // Passes the employee-list filters straight through; the
                                        // first table of the result is the report's data.
                                        dt1 = Demp.SelectForReport(User, EmployeeCode, CompanyIdRef, DepartmentIdRef, Status, ClockingNumber).Tables[0];
                                        rvReport.ProcessingMode = ProcessingMode.Local;
                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/EmployeeList.rdlc";
                                        SetReportParameters(rvReport); 
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("Employee", dt1);

                                        string repName1 = ReportName("1");
                                        // The file name is the report name, then the date as
                                        // ddMMyyyy, then the time as hhmmss (hh is the 12-hour
                                        // hour), then .PDF. That makes fourteen digits between the
                                        // name and the extension.
                                        fileName = repName1 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        // The column name ReportName is what the email sender
                                        // reads from this table; the same name is written as the
                                        // single row.
                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr1 = dt.NewRow();
                                        dr1["ReportName"] = ReportName("1");
                                        dt.Rows.Add(dr1);
                                        dt.AcceptChanges();

                                        break; 

                                    case 2:    // Error Report
                                        // The error report is limited to the FromDate to ToDate
                                        // window along with company and department.
                                        dt1 = Demp.SelectErrorReport(User, FromDate, ToDate, CompanyIdRef, DepartmentIdRef).Tables[0];
                                        rvReport.ProcessingMode = ProcessingMode.Local;
                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/ErrorReport.rdlc";
                                        SetReportParameters(rvReport);
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("ErrorReport", dt1);

                                        string repName2 = ReportName("2");
                                        fileName = repName2 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr2 = dt.NewRow();
                                        dr2["ReportName"] = ReportName("2");
                                        dt.Rows.Add(dr2);
                                        dt.AcceptChanges();
                                        break;

                                    case 3:    // Employee Warnings

                                        // Warnings carries the warning codes chosen for this
                                        // schedule, and WarningsList carries their display text
                                        // for the filter line.
                                        dt1 = Demp.SelectEmployeeWarning(User, EmployeeCode, FromDate, ToDate, Warnings, CompanyIdRef, DepartmentIdRef).Tables[0];

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/EmployeeWarning.rdlc";
                                        SetReportParameters(rvReport);
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("EmployeeWarning", dt1);

                                        string repName3 = ReportName("3");
                                        fileName = repName3 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr3 = dt.NewRow();
                                        dr3["ReportName"] = ReportName("3");
                                        dt.Rows.Add(dr3);
                                        dt.AcceptChanges();

                                        break;
                                    case 4:      // Timesheet Summary

                                        // Timesheet Summary filters by working rule and the period
                                        // date worked out in the parameter loop, not by the
                                        // LastDays window.
                                        Eemp.EmployeeSearchString = EmployeeCode;
                                        Eemp.CompanyIdRef = CompanyIdRef;
                                        Eemp.DepartmentIdRef = DepartmentIdRef;

                                        Eemp.WorkingRuleIDref = WorkingRule;
                                        Eemp.WorkingRulePeriodDate = WorkingPeriod;

                                        dt1 = Demp.SelectTimesheetSummaryReport(Eemp, User, true);

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptTimesheetSummary.rdlc";
                                        SetReportParameters(rvReport);

                                        // An extra parameter this rdlc declares, set after the
                                        // four common ones.
                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("tblTimesheetSummary", dt1);

                                        string repName4 = ReportName("4");
                                        fileName = repName4 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr4 = dt.NewRow();
                                        dr4["ReportName"] = ReportName("4");
                                        dt.Rows.Add(dr4);
                                        dt.AcceptChanges();
                                        break;
                                    case 5:   // Employee Timesheet

                                        Eemp.EmployeeSearchString = EmployeeCode;
                                        Eemp.CompanyIdRef = CompanyIdRef;
                                        Eemp.DepartmentIdRef = DepartmentIdRef;

                                        Eemp.WorkingRuleIDref = WorkingRule;
                                        Eemp.WorkingRulePeriodDate = WorkingPeriod;
                                        // Status is applied only when the schedule supplied one;
                                        // otherwise Eemp keeps any status an earlier row set.
                                        if (Status != string.Empty)
                                        {
                                            Eemp.EmployeeStatus = Status;
                                        }
                                        
                                        dt1 = Demp.SelectEmployeeTimesheetSummaryReport(Eemp, User);

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptEmployeeTimesheet.rdlc";
                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName5 = ReportName("5");
                                        fileName = repName5 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr5 = dt.NewRow();
                                        dr5["ReportName"] = ReportName("5");
                                        dt.Rows.Add(dr5);
                                        dt.AcceptChanges();
                                        break;
                                    case 6:  // Employee Timesheet

                                        // Unlike reports 4 and 5, this timesheet uses the LastDays
                                        // window instead of a working-rule period.
                                        Eemp.FromDate = FromDate;
                                        Eemp.ToDate = ToDate;
                                        Eemp.EmployeeSearchString = EmployeeCode;

                                        Eemp.CompanyIdRef = CompanyIdRef;
                                        Eemp.DepartmentIdRef = DepartmentIdRef;
                                        if (Status != string.Empty)
                                        {
                                            Eemp.EmployeeStatus = Status;
                                        }


                                        dt1 = Demp.SelectTimesheetReport(Eemp, User);

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptTimesheet.rdlc";
                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName6 = ReportName("6");
                                        fileName = repName6 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr6 = dt.NewRow();
                                        dr6["ReportName"] = ReportName("6");
                                        dt.Rows.Add(dr6);
                                        dt.AcceptChanges();
                                        break;

                                    case 7:   // Employee Timesheet Summary

                                        Eemp.FromDate = FromDate;
                                        Eemp.ToDate = ToDate;
                                        Eemp.CompanyIdRef = CompanyIdRef;
                                        // GroupBy picks the classification dimension, and
                                        // ClassificationType is the value within it, sent through
                                        // ClassificationTypeName.
                                        Eemp.GroupBy = GroupBy;
                                        Eemp.ClassificationTypeName = ClassificationType;
                                        Eemp.EmployeeSearchString = EmployeeCode;

                                        if (Status != string.Empty)
                                        {
                                            Eemp.EmployeeStatus = Status;
                                        }
                                        
                                        dt1 = Demp.SelectEmployeeTimesheetWithClassification(Eemp, User);

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptEmployeeTimesheetWithClassification.rdlc";
                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        // The Classification parameter receives GroupBy's numeric
                                        // value as text, for example "2".
                                        rvReport.LocalReport.SetParameters(new ReportParameter("Classification", clsCheckDBNull.ToStr(GroupBy)));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName7 = ReportName("7");
                                        fileName = repName7 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr7 = dt.NewRow();
                                        dr7["ReportName"] = ReportName("7");
                                        dt.Rows.Add(dr7);
                                        dt.AcceptChanges();

                                        break;

                                    case 8:
                                        // Manually Adjusted Clockings Report

                                        Eemp.FromDate = FromDate;
                                        Eemp.ToDate = ToDate;
                                        Eemp.EmployeeSearchString = EmployeeCode;

                                        Eemp.CompanyIdRef = CompanyIdRef;
                                        Eemp.DepartmentIdRef = DepartmentIdRef;
                                        

                                        dt1 = Demp.SelectTimesheetReport_ManuallyAdjustedClockings(Eemp, User);

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptTimeSheetReportManuallyAdjustedClockings.rdlc";
                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName8 = ReportName("8");
                                        fileName = repName8 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr8 = dt.NewRow();
                                        dr8["ReportName"] = ReportName("8");
                                        dt.Rows.Add(dr8);
                                        dt.AcceptChanges();

                                        break;

                                    case 9:   // Leave

                                        Eemp.EmployeeSearchString = EmployeeCode;
                                        Eemp.CompanyIdRef = CompanyIdRef;
                                        Eemp.DepartmentIdRef = DepartmentIdRef;
                                        Eemp.FromDate = FromDate;
                                        Eemp.ToDate = ToDate;
                                        // The leave report reuses the Warnings parameter as its
                                        // absence code list.
                                        Eemp.AbsenceCodeList = Warnings;

                                        dt1 = Demp.SelectLeaveReport(Eemp, User);

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptLeaveReport.rdlc";
                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName9 = ReportName("9");
                                        fileName = repName9 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr9 = dt.NewRow();
                                        dr9["ReportName"] = ReportName("9");
                                        dt.Rows.Add(dr9);
                                        dt.AcceptChanges();

                                        break;
                                    case 10: // Leave Summary
                                        // With quarter data off, the summary is narrowed to one
                                        // employee and one entitlement period; with it on, those
                                        // Eemp fields are not assigned here.
                                        if (ShowQuarterData == false)
                                        {
                                            Eemp.EmployeeId = Employee;
                                            Eemp.EmployeeLeaveID = LeaveEntitlement;
                                        }
                                        dt1 = Demp.SelectLeaveSummaryReport(Eemp, false, User);
                                        rvReport.LocalReport.DataSources.Clear();
                                        // A new ReportViewer is made for each row, so this handler
                                        // is attached once per render. It reads ShowQuarterData,
                                        // LeaveEntitlement and User, which still hold this row's
                                        // values while Render runs below.
                                        rvReport.LocalReport.SubreportProcessing += new SubreportProcessingEventHandler(LocalReport_SubreportProcessing);
                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/RptLeaveSummary.rdlc";
                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName10 = ReportName("10");
                                        fileName = repName10 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr10 = dt.NewRow();
                                        dr10["ReportName"] = ReportName("10");
                                        dt.Rows.Add(dr10);
                                        dt.AcceptChanges();

                                        break;
                                    case 11: // Role TRacking Analysis

                                        DAL.clsRoleDAL DRole = new DAL.clsRoleDAL();
                                        dt1 = DRole.SelectNoOfHoursForRole(3, EmployeeCode, FromDate, ToDate, RolesCombo, CompanyIdRef, DepartmentIdRef).Tables[0];

                                        rvReport.LocalReport.ReportPath =
                                            System.Web.HttpRuntime.AppDomainAppPath + "Reports/ReportFile/rptRoleTrackingAnalysis.rdlc";

                                        SetReportParameters(rvReport);

                                        rvReport.LocalReport.SetParameters(new ReportParameter("DurationDisplayUnit", DurationDisplayUnit));
                                        rvReport.LocalReport.DataSources.Clear();
                                        rds = new ReportDataSource("DataSet1", dt1);

                                        string repName11 = ReportName("11");
                                        fileName = repName11 + DateTime.Now.ToString("ddMMyyyyhhmmss") + ".PDF";

                                        dt.Columns.Add("ReportName", typeof(string));
                                        DataRow dr11 = dt.NewRow();
                                        dr11["ReportName"] = ReportName("11");
                                        dt.Rows.Add(dr11);
                                        dt.AcceptChanges();

                                        break;
                                    default:
                                        break;
                                }

                                // The source built by the chosen case is added once, after the
                                // switch; each case cleared the collection first, so the report
                                // sees only this source.
                                rvReport.LocalReport.DataSources.Add(rds);
                              
                                // The folder is created on first use so File.Create below has
                                // somewhere to write; the same root and relative text are used for
                                // the write and for the email path.
                                if (!Directory.Exists(System.Web.HttpRuntime.AppDomainAppPath + "~/Reports/download/"))
                                {
                                    Directory.CreateDirectory(System.Web.HttpRuntime.AppDomainAppPath + "~/Reports/download/");
                                }


                                    string mime = ""; string encoding = ""; string extension = ""; Warning [] warnings;string [] strids;
                                // Renders synchronously to PDF bytes with no device info. The mime
                                // type, encoding, extension, stream ids and warnings are required
                                // out arguments, and none is read afterwards.
                                byte [] result = rvReport.LocalReport.Render("PDF",null,out mime,out encoding,out extension,out strids,out warnings);


                                // File.Create overwrites a file of the same name, so two sends of
                                // the same report within one second would share a file.
                                using (FileStream fs = File.Create(System.Web.HttpRuntime.AppDomainAppPath + "~/Reports/download/" + fileName))
                                {
                                    fs.Write(result, 0, result.Length);
                                }
                                    
                                {
                                    string path = clsCheckDBNull.ToStr(System.Web.HttpRuntime.AppDomainAppPath + "~/Reports/download/" + fileName);
                                    {
                                        bool b = false;
                                        // Sends the saved PDF by its path, with dt supplying the
                                        // report name; the returned flag only decides whether a
                                        // warning is logged below.
                                        b = clsSendEmail.SendMailByEmailType(clsSendEmail.EmailTypes.REPORT_EMAIL, dt, EmailRecipient, "",false, path);
                               
                                        {

                                        // The send is recorded whether or not the email call
                                        // reported success. It uses the current time, the schedule
                                        // id, and this row's duration and send time.
                                        DateTime dt2 = DateTime.Now;
                                        Eemp.IsScheduleReportSend = true;
                                        Eemp.ScheduleReportID = ScheduleReportEmailId;
                                        Eemp.EmailSendDuration = EmailSendDuration;
                                        Eemp.EmailSendTime = EmailSendTime;
                                        Demp.ScheduleReportEmailUpdate(Eemp, dt2);
                                            CheckEmailSendTime = EmailSendTime;

                                            // A false result is logged as a general warning
                                            // without naming the schedule or recipients.
                                            if (b == false)
                                            {
                                                clsCommon.UpdateLog("", "Error occured while sending the email, some recipients might not received the email due to incorrect email address. ");
                                            }
                                        }

                                    }                              
                                }
                                   
                            }
                        }


                    }
                    }
                    catch (Exception exRow)
                    {
                        // Logs the message and stack trace of the row's failure; the loop then
                        // continues with the next schedule.
                        clsCommon.UpdateLog("", "Error Occured : " + exRow.Message);
                        clsCommon.UpdateLog("", "Error Occured : " + clsCheckDBNull.ToStr(exRow.StackTrace));
                    }

                }
               
                // Reached only after looping over a non-empty table, so an empty schedule list
                // leaves the gate false.
                App_call = true;
            }

        }
        catch (Exception ex)
        {
            // Catches failures outside the per-row handler, such as the license, settings or
            // schedule-list reads. The inner exception is logged too when there is one.
            clsCommon.UpdateLog("", "Error Occured : " + ex.Message);
            clsCommon.UpdateLog("", "Error Occured : " + clsCheckDBNull.ToStr(ex.StackTrace));
            if (ex.InnerException != null)
            {
                clsCommon.UpdateLog("", "Error Occured : " + clsCheckDBNull.ToStr(ex.InnerException.Message));
                clsCommon.UpdateLog("", "Error Occured : " + clsCheckDBNull.ToStr(ex.InnerException.StackTrace));
            }
        }
        finally
        {
            // Restores the cultures captured at the start, so the callback thread leaves with the
            // culture it came in with.
            Thread.CurrentThread.CurrentCulture = threadCulture;
            Thread.CurrentThread.CurrentUICulture = threadUICulture;
        }
    }

    /// <summary>
    /// Clears the static filter values so each schedule starts without another schedule's filters.
    /// </summary>
    private static void ResetFilterValues()
    {
        EmployeeCode = string.Empty;
        CompanyIdRef = 0;
        DepartmentIdRef = 0;
        CompanyIdRefName = string.Empty;
        DepartmentIdRefName = string.Empty;
        ClockingNumber = string.Empty;
        Status = string.Empty;
        StatusName = string.Empty;
        Warnings = string.Empty;
        WarningsList = string.Empty;
        WorkingRule = 0;
        WorkingRuleName = string.Empty;
        // MinValue marks that no working period was computed for this schedule.
        WorkingPeriod = DateTime.MinValue;
        WorkingPeriodName = string.Empty;
        GroupBy = 0;
        GroupByName = string.Empty;
        ClassificationType = string.Empty;
        ClassificationTypeName = string.Empty;
        Employee = 0;
        EmployeeName = string.Empty;
        LeaveEntitlement = 0;
        LeaveEntitlementName = string.Empty;
        ShowQuarterData = false;
        RolesCombo = string.Empty;
        // With 0 days, FromDate equals ToDate.
        LastDays = 0;
        // User 0 makes the user lookup leave UserId at its default.
        User = 0;
    }

    /// <summary>
    /// Maps a report number, given as text, to the display name from clsEnum.ReportList as cleaned
    /// by ClearTextFromEnum. Any other text, including numbers outside 1 to 11, returns an empty
    /// string. The result is used both in the PDF file name and in the row sent with the email.
    /// </summary>
    private static string ReportName(string Report)
    {
        string strReportName = string.Empty;
        if (Report == "1")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Employee_List_Report.ToString());
        }
        else if (Report == "2")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Error_Report.ToString());
        }
        else if (Report == "3")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Employee_Warning_Report.ToString());
        }
        else if (Report == "4")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Timesheet_Summary.ToString());
        }
        else if (Report == "5")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Employee_Timesheet.ToString());
        }
        else if (Report == "6")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Employee_Timesheet_Custom_Date_Range.ToString());
        }
        else if (Report == "7")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Employee_Timesheet_With_Classification.ToString());
        }
        else if (Report == "8")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Manually_Adjusted_Clockings_Report.ToString());
        }
        else if (Report == "9")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Employee_Leave_Report.ToString());
        }
        else if (Report == "10")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Leave_Summary_Report.ToString());
        }
        else if (Report == "11")
        {
            strReportName = clsCommon.ClearTextFromEnum(clsEnum.ReportList.Role_Tracking_Analysis.ToString());
        }
        return strReportName;

    }

    /// <summary>
    /// Sets the four parameters that every scheduled rdlc must declare. It must run after
    /// ReportPath is set and after the filters are loaded, because GetFilterCriteria reads the
    /// static filter values for the current Report.
    /// </summary>
    private static void SetReportParameters(ReportViewer rvReport)
    {
        string strUserName = UserName;
        string strReportFilter = GetFilterCriteria();
        string strUICulture = DefaultUICulture;
        rvReport.LocalReport.SetParameters(new ReportParameter("PrintedBy", strUserName));
        rvReport.LocalReport.SetParameters(new ReportParameter("FilterCriteria", strReportFilter));
        rvReport.LocalReport.SetParameters(new ReportParameter("CurrentCulture", strUICulture));
        rvReport.LocalReport.SetParameters(new ReportParameter("CompanyName", CompanyName));
    }

    /// <summary>
    /// Builds the readable filter line shown on the report, picking the fields for the current
    /// Report value from the statics and their display names. Most pieces end with ", ", and the
    /// trailing separator is stripped at the end.
    /// </summary>
    private static string GetFilterCriteria()
    {
        string strFilterCriteria = string.Empty;

        switch (Report)
        {
            case 1: // Employee List Report
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code  Like " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName )!= "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                if (ClockingNumber != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Clocking Number Like " + ClockingNumber.Trim() + ", ";
                }

                // Status is always appended, so the line ends with "Status : " even when no status
                // display name was given.
                strFilterCriteria = strFilterCriteria + "Status : " + StatusName + ", ";
                break;
            case 2: // Error Report 
                if (clsCheckDBNull.ToStr(FromDate) != string.Empty)
                {
                    // The slashes are quoted, so the date always prints as day/month/year with a
                    // literal '/' whatever DateCulture set as the thread's date separator.
                    strFilterCriteria = strFilterCriteria + "From : " + FromDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(ToDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "To : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                break;
            case 3: // Employee Warning Report
                if (clsCheckDBNull.ToStr(FromDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "From : " + FromDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(ToDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "To : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employe : " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                // Appended with no trailing separator because it is always the last piece for this
                // report.
                strFilterCriteria = strFilterCriteria + "Warning Code List : " + WarningsList;
                break;
            case 4:   // Timesheet Summary
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code Or First Name Or Last Name Like " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                strFilterCriteria = strFilterCriteria + "Working Rule : " + WorkingRuleName + ", ";
                strFilterCriteria = strFilterCriteria + "Working Period : " + WorkingPeriodName + ", ";
                break;
            case 5:   // Employee Timesheet
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code Or First Name Or Last Name Like " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                strFilterCriteria = strFilterCriteria + "Working Rule : " + WorkingRuleName + ", ";
                strFilterCriteria = strFilterCriteria + "Working Period : " + WorkingPeriodName + ", ";
                break;

            case 6:  // Employee Timesheet

                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code Or First Name Or Last Name Like: " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(FromDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "From Date: " + FromDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(ToDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "To Date : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                break;
            case 7:  // Employee Timesheet Summary
                if (clsCheckDBNull.ToStr(FromDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "From Date: " + FromDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(ToDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "To Date : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code Or First Name Or Last Name Like : " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(GroupByName) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Group By : " + GroupByName + ", ";
                }
                // The "All ..." values mean no single classification was chosen, so no name is
                // shown for them.
                if (ClassificationType != string.Empty && ClassificationType != "All Branch"
                    && ClassificationType != "All Department" && ClassificationType != "All Designation"
                    && ClassificationType != "All Grade")
                {
                    // GroupBy 1 to 4 pick the Branch, Department, Designation or Grade label; any
                    // other value adds nothing.
                    if (GroupBy == 1)
                        strFilterCriteria = strFilterCriteria + "Branch Name : " + ClassificationTypeName + ", ";
                    if (GroupBy == 2)
                        strFilterCriteria = strFilterCriteria + "Department Name : " + ClassificationTypeName + ", ";
                    if (GroupBy == 3)
                        strFilterCriteria = strFilterCriteria + "Designation Name : " + ClassificationTypeName + ", ";
                    if (GroupBy == 4)
                        strFilterCriteria = strFilterCriteria + "Grade Name : " + ClassificationTypeName + ", ";
                }
                break;
            case 8:  // Manually Adjusted Clockings Report
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code Or First Name Or Last Name Like: " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(FromDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "From Date: " + FromDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(ToDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "To Date : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                break;
            case 9:  // Leave
                // Report 9 starts the line by assignment with both dates, so they always appear
                // first whatever other filters follow.
                strFilterCriteria = "From Date : " + FromDate.ToString("dd'/'MM'/'yyyy") + ", To Date : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee Code Or First Name Or Last Name Or Clocking Number Like " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                strFilterCriteria = strFilterCriteria + "Absence Code List : " + WarningsList;

                break;
            case 10: // Leave Summary
                if (clsCheckDBNull.ToStr(Employee) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee : " + EmployeeName + ", ";
                }
                if (clsCheckDBNull.ToStr(LeaveEntitlementName) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Leave Entitlement Period : " + LeaveEntitlementName + ", ";
                }
                if (ShowQuarterData)
                {
                    // Replaces the whole line, dropping the employee and entitlement pieces built
                    // above.
                    strFilterCriteria = "Current Quarter's Leave Data";
                }
                break;
            case 11: // Role Tracking Analysis
                if (clsCheckDBNull.ToStr(FromDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "From : " + FromDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (clsCheckDBNull.ToStr(ToDate) != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "To : " + ToDate.ToString("dd'/'MM'/'yyyy") + ", ";
                }
                if (EmployeeCode != string.Empty)
                {
                    strFilterCriteria = strFilterCriteria + "Employee : " + EmployeeCode.Trim() + ", ";
                }
                if (clsCheckDBNull.ToStr(CompanyIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Company: " + CompanyIdRefName + ", ";
                }
                if (clsCheckDBNull.ToStr(DepartmentIdRefName) != "")
                {
                    strFilterCriteria = strFilterCriteria + "Department: " + DepartmentIdRefName + ", ";
                }
                strFilterCriteria = strFilterCriteria + "Role List : " + RolesCombo.Trim();
                break;
            default:
                break;
        }

        // Removes the trailing separator. For example, "Company: A, Department: B, " becomes
        // "Company: A, Department: B," after Trim() and "Company: A, Department: B" after
        // Trim(',').
        strFilterCriteria = strFilterCriteria.Trim().Trim(',');
        return strFilterCriteria;
    }

    /// <summary>
    /// Supplies the rows for each leave-summary subreport instance as it renders. The employee id
    /// comes from the first value of the subreport's EmployeeIdref parameter, and the entitlement
    /// is applied only when quarter data is off. The source name dsSubLeaveSummary must match the
    /// subreport's dataset.
    /// </summary>
    protected static void LocalReport_SubreportProcessing(object sender, SubreportProcessingEventArgs e)
    {
        DAL.clsEmployeeDAL DEmployee = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL EEmployee = new EAL.clsEmployeeEAL();
        EEmployee.EmployeeId = clsCheckDBNull.ToDecimal(e.Parameters["EmployeeIdref"].Values[0]);
        if (ShowQuarterData == false)
        {
            EEmployee.EmployeeLeaveID = clsCheckDBNull.ToDecimal(LeaveEntitlement);
        }
        System.Data.DataTable dtSubLeaveSummary = new System.Data.DataTable();
        // Quarter mode and the user id come from the statics set for the schedule row that is
        // rendering.
        dtSubLeaveSummary = DEmployee.SelectLeaveSummarySubReport(EEmployee,ShowQuarterData,User);

        e.DataSources.Add(new ReportDataSource("dsSubLeaveSummary", dtSubLeaveSummary));

        clsCommon.DisposeOf(DEmployee);
        clsCommon.DisposeOf(EEmployee);
        clsCommon.DisposeOf(dtSubLeaveSummary);

    }
}
