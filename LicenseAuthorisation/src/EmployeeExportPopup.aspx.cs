/*
 * Exports employee data to a fixed-name CSV file in a server folder whose path comes from the
 * database. The first load runs the export query with an empty filter only to show that folder
 * path. Export rebuilds the filter from the session list "searchemployee" plus the terminal count,
 * writes the first result table as CSV and stores the text in session. It then asks the parent
 * window to download and refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using DAL;
using TAClientCommon;



#region Using directive for 'Application' Specific
using EAL;

#endregion


public partial class Admin_EmployeeExportPopup : AdminBaseClass
{
    #region Page_Load

    protected void Page_Load(object sender, System.EventArgs e)
    {

        if (!IsPostBack)
        {

            clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();

            clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();           


            DataSet dsSource = objEmployeeDAL.SelectEmployeeExportData(objEmployeeEAL, SessionUtility.UserID);

            // The second table of the export data set carries the configured folder path. A
            // missing table or row throws here.
            DataTable dtTemp = dsSource.Tables[1];

            string FilePath = clsCheckDBNull.ToStr(dtTemp.Rows[0]["EmployeeExportFilePath"]);
            txtFilePath.Text = FilePath;

        }

    }
    #endregion


    #region Events

    #region Export 

    protected void btnExport_Click(object sender, System.EventArgs e)
    {

        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();

        clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();

         // The session list must hold at least eight strings in this fixed order: code, first
         // name, last name, clocking number, branch, department, company and status.
         List<string> lstEmployee = (List<string>)Session["searchemployee"];

         objEmployeeEAL.EmployeeCode = lstEmployee[0];
         objEmployeeEAL.FirstName = lstEmployee[1];
         objEmployeeEAL.LastName = lstEmployee[2];
         objEmployeeEAL.ClockingNumber = lstEmployee[3];
         objEmployeeEAL.BranchIdRef = clsCheckDBNull.ToDecimal(lstEmployee[4]);
         objEmployeeEAL.DepartmentIdRef = clsCheckDBNull.ToDecimal(lstEmployee[5]);
         objEmployeeEAL.CompanyIdRef = clsCheckDBNull.ToDecimal(lstEmployee[6]);
         objEmployeeEAL.EmployeeStatus = lstEmployee[7];
         objEmployeeEAL.NoOfTerminals =clsCheckDBNull.ToDecimal(txtNoOfTerminals.Text);

        DataSet dsSource = objEmployeeDAL.SelectEmployeeExportData(objEmployeeEAL, SessionUtility.UserID);

        DataTable dt = dsSource.Tables[0];
       

        DataTable dtTemp = dsSource.Tables[1];

        // The path is read again from the data set, so edits made in txtFilePath do not change
        // where the file is written.
        string FilePath = clsCheckDBNull.ToStr(dtTemp.Rows[0]["EmployeeExportFilePath"]);



        // The parent download and refresh scripts are registered only when the file was written.
        if (ExportDataTableToCSV(dt, FilePath))
        {
            CloseCurrentPopup(); 
            ClientScript.RegisterStartupScript(GetType(), "SetView", "setTimeout('window.parent.Refresh();', 500);", true);
        }

    }


    #endregion   


    /// <summary>
    /// Cells are joined with commas using ToString, and each row ends with Environment.NewLine.
    /// TrimEnd strips every trailing comma, so ("A1","Smith") gives "A1,Smith" and ("A1","","")
    /// gives "A1".
    /// </summary>
    protected bool ExportDataTableToCSV(DataTable dtBinder, string FilePath)
    {
        string strResultData = string.Empty;

        //Build the CSV file data as a Comma separated string.
        for (int i = 0; i < dtBinder.Rows.Count; i++)
        {
            for (int j = 0; j < dtBinder.Columns.Count; j++)
            {
                strResultData += dtBinder.Rows[i][j].ToString() + ',';

            }

            strResultData= strResultData.TrimEnd(',');
            strResultData += Environment.NewLine;

        }       

        string csv = strResultData;

        // The CSV text goes into session even when the folder turns out to be missing.
        Session["CSVFileData"] = strResultData;

        if (Directory.Exists(FilePath))
        {
            // The fixed name means each export replaces the previous file, because WriteAllText
            // overwrites.
            string fileName = "STCommsNames.csv";

            File.WriteAllText(FilePath + "\\" + fileName, csv);
        }
        else
        {
            ScriptManager.RegisterStartupScript(this, GetType(), "alertMessage", "alert('File path does not exists!');", true);
            return false;
        }

        return true;
    }

    #endregion   
    

    /// <summary>
    /// This does not close anything itself. It only registers a call to DownloadCSVData on the
    /// parent window.
    /// </summary>
    private void CloseCurrentPopup()
    {
        ClientScript.RegisterStartupScript(GetType(), "DownloadCSVData", "window.parent.DownloadCSVData();", true);
    }
}
