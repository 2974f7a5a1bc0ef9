/*
 * Lets the user give each time category a pay element number, then exports hours per employee and
 * category as CSV text. BindGrid projects Session["dtSagePayroll"] into distinct categories for
 * the first tab and into distinct export rows. Depending on SessionUtility.rdoEmployeeCode, those
 * export rows are keyed by employee code or by payroll number. btnNext_Click runs BindDisplayGrid,
 * which saves each entered number to the database and copies it into the cached export rows before
 * showing them on the second tab. btnExport_Click turns those rows into CSV in
 * Session["CSVFileData"] and calls the parent window's DownloadCSVData and Refresh.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Microsoft.Practices.EnterpriseLibrary.Data;
using TAClientCommon;

public partial class Reports_SagePayrollWizard : AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on the first request keeps the typed pay element numbers in the grid's text
        // boxes across later postbacks.
        if (!IsPostBack)
        {
            SetPageAccessRights();
            BindGrid();
        }
    }

    /// <summary>
    /// Relies on grid row i matching row i of Session["dtCategoriesdistinct"], and on DataKeys
    /// holding decimal TimeCategoryID values. Each entered number goes to the category table, to
    /// every export row of that category, and to the database through UpdateWithPayElementNumber.
    /// </summary>
    private void BindDisplayGrid()
    {
        
        EAL.clsTimeCategoryEAL objTimeCategoryEAL = new EAL.clsTimeCategoryEAL();
        DAL.clsTimeCategoryDAL objTimeCategoryDAL = new DAL.clsTimeCategoryDAL(); ;
        DataTable dtCategory = (DataTable)Session["dtCategoriesdistinct"]; ;
        DataTable dtExct = (DataTable)Session["dtDatatoExport"]; ;
        for (int i = 0; i < gvSagePayrollWizard.Rows.Count; i++)
        {

            TextBox txtPayElementNumber = (TextBox)gvSagePayrollWizard.Rows[i].Cells[1].FindControl("txtPayElementNumber");
            decimal lblTimeCategoryID = (decimal)gvSagePayrollWizard.DataKeys[i].Value;
            dtCategory.Rows[i]["PayElementNumber"] = txtPayElementNumber.Text;
            for (int j = 0; j < dtExct.Rows.Count; j++)
            {
                if ((decimal)dtExct.Rows[j]["TimeCategoryID"] == lblTimeCategoryID)
                {
                    dtExct.Rows[j]["PayElementNumber"] = txtPayElementNumber.Text;
                }
            }
            objTimeCategoryEAL.PayElementNumber = txtPayElementNumber.Text;
            objTimeCategoryEAL.TimeCategoryId = lblTimeCategoryID;
            objTimeCategoryDAL.UpdateWithPayElementNumber(objTimeCategoryEAL);


        }
        // The updated rows are cached for btnExport_Click.
        Session["dtExporttoCSV"] = dtExct;

        if (dtExct.Rows.Count > 0)
        {
            gvSagePayrollWizardDisplay.DataSource = dtExct;
            gvSagePayrollWizardDisplay.DataBind();
            gvSagePayrollWizardDisplay.CellSpacing = 1;
        }
        else
        {
            BindEmptyDisplayGrid();
        }

        // Moves to the second tab and locks the first until btnBack_Click reverses it.
        tcExportPayrollDetails.ActiveTab = tcExportPayrollDetails.Tabs[1];
        tcExportPayrollDetails.Tabs[1].Enabled = true;
        tcExportPayrollDetails.Tabs[0].Enabled = false;
    }

    private void BindGrid()
    {
        DataTable dataTable = new DataTable();
        if (Session["dtSagePayroll"] != null)
        {
            dataTable = (DataTable) Session["dtSagePayroll"];
        }
        else
        {
            // Opened from the menu before any timesheet summary: no rows, as after a summary with none.
            foreach (string column in new string[] { "TimeCategoryID", "CategoryName", "PayElementNumber", "EmployeeCode", "PayrollNumber", "Total_Hours" })
            {
                dataTable.Columns.Add(column);
            }
        }
        // ToTable(true, ...) keeps only distinct rows over the listed columns, so each category
        // and employee or payroll number appears once with its hours.
        DataView view = new DataView(dataTable);
        if (SessionUtility.rdoEmployeeCode)
        {
            DataTable dtexct = view.ToTable(true, new string[] { "TimeCategoryID", "EmployeeCode","PayElementNumber", "Total_Hours" });
            Session["dtDatatoExport"] = dtexct;
            gvSagePayrollWizardDisplay.Columns[3].Visible = false;
        }
        else
        {

            DataTable dtexct = view.ToTable(true, new string[] { "TimeCategoryID", "PayrollNumber", "PayElementNumber", "Total_Hours" });
            Session["dtDatatoExport"] = dtexct;
            gvSagePayrollWizardDisplay.Columns[2].Visible = false;
        }
        DataTable dt = view.ToTable(true, new string[] { "TimeCategoryID", "CategoryName", "PayElementNumber" });
        Session["dtCategoriesdistinct"] = dt;
        if (dt.Rows.Count > 0)
        {
            gvSagePayrollWizard.DataSource = dt;
            gvSagePayrollWizard.DataBind();
            gvSagePayrollWizard.CellSpacing = 1;
            // The second tab stays disabled until Next has copied the numbers into the export
            // rows.
            tcExportPayrollDetails.Tabs[1].Enabled = false;
        }
        else
        {
            BindEmptyGrid();
        }
              
    }

    private void BindEmptyGrid()
    {
        gvSagePayrollWizard.DataSource = null;
        gvSagePayrollWizard.DataBind();
        gvSagePayrollWizard.CellSpacing = 0;
        // With no rows the grid is bound empty and disabled.
        gvSagePayrollWizard.Enabled = false;
    }
    private void BindEmptyDisplayGrid()
    {
        gvSagePayrollWizardDisplay.DataSource = null;
        gvSagePayrollWizardDisplay.DataBind();
        gvSagePayrollWizardDisplay.CellSpacing = 0;
        gvSagePayrollWizardDisplay.Enabled = false;
    }
    private void SetPageAccessRights()
    {
        if (!Master.HasViewRights)
            clsCommon.RedirectToErrorPage(this.Title);


    }

    /// <summary>
    /// Writes each row as comma-joined values without quoting. Column 2 must hold hours as "h:mm"
    /// and becomes hours with hundredths: "8:15" gives "08" and 15*100/60 = 25, so "08.25". The
    /// text is left in Session["CSVFileData"] for the parent page's download.
    /// </summary>
    protected void ExportDataTableToCSV(DataTable dtSagePayrollExport)
    {
        string strBuffer = string.Empty;
        for (int i = 0; i < dtSagePayrollExport.Rows.Count; i++)
        {
            for (int j = 0; j < dtSagePayrollExport.Columns.Count; j++)
            {
                if (j == 2)
                {
                    strBuffer += clsCheckDBNull.ToInt(dtSagePayrollExport.Rows[i][j].ToString().Split(':')[0]).ToString("00") + "." + clsCheckDBNull.ToInt(clsCheckDBNull.ToDecimal(dtSagePayrollExport.Rows[i][j].ToString().Split(':')[1]) * 100 / 60).ToString("00") + ",";
                    
                }
                else
                {
                    strBuffer += dtSagePayrollExport.Rows[i][j].ToString() + ",";
                }
            }
            // Drops the trailing comma of the current row only, since each earlier row already
            // ends with a newline.
            strBuffer = strBuffer.TrimEnd(',');
            strBuffer += System.Environment.NewLine;
        }

        Session["CSVFileData"] = strBuffer;

    }
    private void CloseCurrentPopup()
    {
        ClientScript.RegisterStartupScript(GetType(), "DownloadCSVData", "window.parent.DownloadCSVData();", true);
    }
    public void ucPager_OnPageIndexChange(object sender, PagerCommandEventArgs e)
    {
        BindDisplayGrid();
    }
    public void ucPager_OnPageIndexChange_SagePayroll(object sender, PagerCommandEventArgs e)
    {
        BindGrid();
    }
    protected void btnNext_Click(object sender, EventArgs e)
    {
        
        BindDisplayGrid();
        
    }
    protected void btnBack_Click(object sender, EventArgs e)
    {
        tcExportPayrollDetails.ActiveTab = tcExportPayrollDetails.Tabs[0];
        tcExportPayrollDetails.Tabs[1].Enabled = false;
        tcExportPayrollDetails.Tabs[0].Enabled = true;
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        DAL.clsEmployeeDAL _objEmployeeDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL _objEmployeeEAL = new EAL.clsEmployeeEAL();
        DataTable dt = (DataTable)Session["dtExporttoCSV"];
        DataView dv = new DataView(dt);
        if (SessionUtility.rdoEmployeeCode)
        {
            // A non-distinct projection whose third column is Total_Hours, the column
            // ExportDataTableToCSV converts.
            DataTable dtexct = dv.ToTable(false, new string[] { "EmployeeCode", "PayElementNumber", "Total_Hours" });
            ExportDataTableToCSV(dtexct);
        }
        else
        {
            DataTable dtexct = dv.ToTable(false, new string[] { "PayrollNumber", "PayElementNumber", "Total_Hours" });
            ExportDataTableToCSV(dtexct);
        }
        CloseCurrentPopup();
        // The parent refresh runs 500 ms after the download call is queued.
        ClientScript.RegisterStartupScript(this.GetType(), "SetView", "setTimeout('window.parent.Refresh();', 500);", true);
    }
}
