/*
 * Runs a three-step import wizard that reads an uploaded clocking file, maps its columns to the
 * fields in an XML template for the chosen device, checks every row and passes the rows to the
 * data layer for import. In step 0 the user picks a device and a file type; the type sets
 * ImportFileCategory, which then decides the accepted extensions, the delimiter controls, the
 * template file and the parser. Moving to step 1 saves the upload in a per-user folder, loads the
 * template into view state and reads the file's first lines so each template field can be mapped
 * to a file column. Moving to step 2 writes the chosen columns into SelectedFieldList, parses the
 * whole file again and checks each value against its SQL type. If any row fails, the failing rows
 * are shown and nothing is imported; otherwise all rows go to ImportDataFile and the rows it
 * returns are shown. View state carries the template settings between postbacks, so SetFieldsView
 * must run before any full parse.
 */
#region

using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Text.RegularExpressions;
using DAL;
using TAClientCommon;
using EAL;

#endregion

public partial class Admin_ImportTAFile : AdminBaseClass
{
    #region Global Variables

    #region Page Fields

    protected System.Web.UI.WebControls.Literal lblUploadExcelFileTitle;
    protected System.Web.UI.WebControls.Label lblUploadExcelFileNotes;
    protected System.Web.UI.WebControls.ValidationSummary vsStep1;
    protected System.Web.UI.WebControls.Label lblErrorMessage;
    protected System.Web.UI.WebControls.Label lblDevice;
    protected System.Web.UI.WebControls.DropDownList ddlDevice;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvDevice;
    protected System.Web.UI.WebControls.Label lblImportFileType;
    protected System.Web.UI.WebControls.DropDownList ddlImportFileType;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvImportFileType;
    protected System.Web.UI.WebControls.LinkButton lbDownloadSampleFile;
    protected System.Web.UI.WebControls.Label lblDelimeter;
    protected System.Web.UI.WebControls.DropDownList ddlDelimeter;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvDelimeter;
    protected System.Web.UI.WebControls.Label lblSelectFile;
    protected System.Web.UI.WebControls.FileUpload uplExcelFile;
    protected System.Web.UI.WebControls.CustomValidator cvExcelFile;
    protected System.Web.UI.WebControls.Label lblUploadedFilePath;
    protected System.Web.UI.WebControls.Label lblRegularExpression;
    protected System.Web.UI.WebControls.LinkButton lbImportedFile;
    protected System.Web.UI.WebControls.LinkButton lbUploadNew;
    protected System.Web.UI.WebControls.CheckBox chkFirstLineHeader;
    protected System.Web.UI.WebControls.WizardStep wsUploadFile;
    protected System.Web.UI.WebControls.Literal lblSelectFieldTitle;
    protected System.Web.UI.WebControls.Label lblSelectFieldNotes;
    protected System.Web.UI.WebControls.ValidationSummary vsStep2rgFields;
    protected System.Web.UI.WebControls.Label lblErrorMsgSelectFields;
    protected System.Web.UI.WebControls.Label lblNote;
    protected System.Web.UI.WebControls.GridView gvFields;
    protected System.Web.UI.WebControls.WizardStep ws;
    protected System.Web.UI.WebControls.Literal lblCompleteImportTitle;
    protected System.Web.UI.WebControls.Label lblCompletedImportNotes;
    protected System.Web.UI.WebControls.Label lblTotalRecordsTitle;
    protected System.Web.UI.WebControls.Label lblTotalRecords;
    protected System.Web.UI.WebControls.Label lblValidRecordsTitle;
    protected System.Web.UI.WebControls.Label lblValidRecords;
    protected System.Web.UI.WebControls.Label lblInvalidRecordsTitle;
    protected System.Web.UI.WebControls.Label lblInvalidRecords;
    protected System.Web.UI.WebControls.GridView gvInvalidRecord;
    protected System.Web.UI.WebControls.WizardStep WizardStep1;
    protected System.Web.UI.WebControls.Wizard wzImportExcel;
    #endregion

    #region Property
    /// <summary>
    /// Virtual path of the user's temporary folder, set once in Page_Load. The step-1 handler
    /// appends a time-stamped file name to it and maps the result to a physical path.
    /// </summary>
    private string UploadFolder
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["UploadFolder"]);
        }
        set
        {
            ViewState["UploadFolder"] = value;
        }
    }

    /// <summary>
    /// Physical path of the saved upload. It is kept in a label's Text rather than in view state.
    /// An empty string means no file has been saved yet. A non-empty value lets cvExcelFile and the
    /// step-1 handler reuse the earlier file when nothing new is posted. lbUploadNew_Click and the
    /// finish handler clear it.
    /// </summary>
    private string UploadedFilePath
    {
        get
        {
            return clsCheckDBNull.ToStr(lblUploadedFilePath.Text);
        }
        set
        {
            lblUploadedFilePath.Text = value;
        }
    }

    /// <summary>
    /// Header list of the uploaded file, with FieldIndex and FieldName columns. SetFieldsView sets
    /// it only while BindFieldsGrid runs, so gvFields_RowDataBound can fill each mapping dropdown,
    /// and then sets it back to null.
    /// </summary>
    private DataTable ExcelFileFieldList
    {
        get
        {
            if (ViewState["ExcelFileFieldList"] != null)
            {
                return (DataTable)ViewState["ExcelFileFieldList"];
            }
            return null;
        }
        set
        {
            ViewState["ExcelFileFieldList"] = value;
        }
    }

    /// <summary>
    /// Template field rows, shaped by GetImportDataTableStructure. Null means no template matched
    /// the device, and the step-1 handler then keeps the wizard on step 0. The fixed-width,
    /// fixed-format and USB parsers, the upload table builder and the row checks all read it, so it
    /// must be set before them.
    /// </summary>
    private DataTable SelectedFieldList
    {
        get
        {
            if (ViewState["SelectedFieldList"] != null)
            {
                return (DataTable)ViewState["SelectedFieldList"];
            }
            return null;
        }
        set
        {
            ViewState["SelectedFieldList"] = value;
        }
    }

    /// <summary>
    /// One-based number of the first file line the text parsers read, taken from the template's
    /// startline element. At 0 or 1, parsing starts at the first line.
    /// </summary>
    private int StartFromLineNo
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["StartFromLineNo"]);
        }
        set
        {
            ViewState["StartFromLineNo"] = value;
        }
    }

    private string DateFormat
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["DateFormat"]);
        }
        set
        {
            ViewState["DateFormat"] = value;
        }
    }

    /// <summary>
    /// Size in bytes of the count block at the start of a USB file, from the template's recordcount
    /// element. It is also the offset at which the first record begins.
    /// </summary>
    private int RecordCount
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["RecordCount"]);
        }
        set
        {
            ViewState["RecordCount"] = value;
        }
    }

    /// <summary>
    /// Length in bytes of one USB record, from the template's userrecordbytecount element. It is
    /// the step between the start offsets of consecutive records.
    /// </summary>
    private int UserRecordByteCount
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["UserRecordByteCount"]);
        }
        set
        {
            ViewState["UserRecordByteCount"] = value;
        }
    }

    /// <summary>
    /// Integer value of clsEnum.ImportFileCategory for the chosen file type. 0 means no type is
    /// resolved, and no parser case then matches.
    /// </summary>
    private int ImportFileCategory
    {
        get
        {
            return clsCheckDBNull.ToInt(ViewState["ImportFileCategory"]);
        }
        set
        {
            ViewState["ImportFileCategory"] = value;
        }
    }

    /// <summary>
    /// Device identifier read from the header line of a fixed-format file. ValidateColumnData
    /// stores it in every field whose FixedLineNo is above 0, in place of any mapped column.
    /// </summary>
    private string iDeviceId
    {
        get
        {
            return clsCheckDBNull.ToStr(ViewState["iDeviceId"]);
        }
        set
        {
            ViewState["iDeviceId"] = value;
        }
    }
    #endregion
    #endregion

    #region Page Events

    /// <summary>
    /// Setup runs only on the first request. SetDefault runs on every request, so the sample link
    /// and delimiter state follow the current category after each postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            wzImportExcel.SideBarStyle.Width = Unit.Pixel(170);
            // The rights check runs before any folder is created, so a user without insert rights
            // is redirected first.
            SetPageAccessRights();
            lblErrorMessage.Text = "";
            clsCommon.CreateDirectoryIfNotExists(ApplicationConfiguration.TempUploadPath);
            // The folder name drops the spaces from the user name: a user name "A B" gives
            // TempUploadPath + "AB/". IsInsideUserUploadFolder builds the same string, so the two
            // must stay in step.
            string tempUserUploadedFolder = ApplicationConfiguration.TempUploadPath + SessionUtility.UserName.Replace(" ", "") + "/";
            clsCommon.CreateDirectoryIfNotExists(tempUserUploadedFolder);
            UploadFolder = tempUserUploadedFolder;

            clsCommon.FillClockingDeviceDropdown(ddlDevice, "Select Device", "", true);

            // The file-type list depends on the device. On first load it is filled for the device
            // list's initial value, which is the "Select Device" prompt with an empty value.
            clsCommon.FillClockingDeviceSupportedFileTypeDropdown(ddlImportFileType
                      , clsCheckDBNull.ToDecimal(ddlDevice.SelectedValue), "Select FileType", "", true);

            ddlDevice.Focus();
        }
        SetDefault();
    }

    /// <summary>
    /// Accepts either a newly posted file or one saved on an earlier pass. It passes only when the
    /// file extension is one whole entry of the pipe-separated list set in
    /// ddlImportFileType_SelectedIndexChanged.
    /// </summary>
    protected void cvExcelFile_ServerValidate(object sender, ServerValidateEventArgs e)
    {
        lblErrorMessage.Text = "";
        lblErrorMsgSelectFields.Text = "";
        clsCommon.UpdateLog(Title, "UploadedFilePath = " + UploadedFilePath);
        if (uplExcelFile.HasFile || UploadedFilePath != "")
        {
            string fileName = UploadedFilePath;
            // A newly posted file takes precedence over the retained path, so its extension is the
            // one checked.
            if (uplExcelFile.HasFile)
            {
                fileName = uplExcelFile.PostedFile.FileName;
            }

            // Pipes around both values make the test match whole entries only. The list
            // ".xls|.xlsx" becomes "|.xls|.xlsx|". A file "a.XLSX" gives "|.xlsx|" after ToLower
            // and is found. A file "a.xl" gives "|.xl|" and is not found, although ".xl" alone is
            // a substring of ".xls".
            string imgFormat = "|" + Path.GetExtension(fileName) + "|";
            string semiColList = "|" + lblRegularExpression.Text + "|";

            if (semiColList.ToLower().Trim().Contains(imgFormat.ToLower()))
            {
                e.IsValid = true;
            }
            else
            {
                e.IsValid = false;
            }
        }
        else
        {
            e.IsValid = false;
        }
    }

    protected void gvInvalidRecord_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    /// <summary>
    /// The path comes from the CommandArgument set when the file was saved. It is downloaded only
    /// if it resolves inside the current user's upload folder; otherwise the click does nothing.
    /// </summary>
    protected void lbImportedFile_Click(object sender, EventArgs e)
    {
        string filePath = lbImportedFile.CommandArgument;
        if (!IsInsideUserUploadFolder(filePath))
        {
            return;
        }
        clsCommon.DownloadFile(filePath, Page);
    }

    /// <summary>
    /// Both paths are resolved with Path.GetFullPath, so ".." segments collapse before the prefix
    /// test. The base folder is given exactly one trailing separator, so a sibling such as
    /// "...\AB2\x" does not pass for folder "AB". The comparison ignores case. A null or empty path
    /// returns false.
    /// </summary>
    private bool IsInsideUserUploadFolder(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return false;
        }
        string userFolder = ApplicationConfiguration.TempUploadPath + SessionUtility.UserName.Replace(" ", "") + "/";
        string baseFolder = Path.GetFullPath(Server.MapPath(userFolder)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(filePath);
        return fullPath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Drops the retained file and re-enables the upload control, so the next step-1 move requires
    /// a new file to be posted.
    /// </summary>
    protected void lbUploadNew_Click(object sender, EventArgs e)
    {
        UploadedFilePath = string.Empty;
        uplExcelFile.Enabled = true;
        lbImportedFile.Text = string.Empty;
        lbImportedFile.Visible = false;
        lbUploadNew.Visible = false;
    }

    /// <summary>
    /// Builds the sample name from the category's enum name plus an extension, so CSV_File gives
    /// "CSV_File.csv", and appends it to the sample folder path. The USB category has no case here,
    /// but EnableDisableControls hides the link for it.
    /// </summary>
    protected void lbDownloadSampleFile_Click(object sender, EventArgs e)
    {
        if (clsCheckDBNull.ToDecimal(ddlImportFileType.SelectedValue) > 0)
        {
            string strFileName = "";
            switch ((clsEnum.ImportFileCategory)Enum.Parse(typeof(clsEnum.ImportFileCategory), ImportFileCategory.ToString()))
            {
                case clsEnum.ImportFileCategory.Fixed_Column_Width_Text_File:
                    strFileName = clsEnum.ImportFileCategory.Fixed_Column_Width_Text_File.ToString() + ".txt";
                    break;
                case clsEnum.ImportFileCategory.Deliminated_Text_File:
                    strFileName = clsEnum.ImportFileCategory.Deliminated_Text_File.ToString() + ".txt";
                    break;
                case clsEnum.ImportFileCategory.CSV_File:
                    strFileName = clsEnum.ImportFileCategory.CSV_File.ToString() + ".csv";
                    break;
                case clsEnum.ImportFileCategory.Excel_File:
                    strFileName = clsEnum.ImportFileCategory.Excel_File.ToString() + ".xlsx";
                    break;
                case clsEnum.ImportFileCategory.Fixed_Format_File:
                    strFileName = "Fixed_Format_File.txt";
                    break;
            }
            clsCommon.DownloadFile(ApplicationConfiguration.ImportDataSampleFilesFolderPath + strFileName, Page);
        }
    }

    /// <summary>
    /// Going back to step 0 shows the retained file and locks the upload control, so the same file
    /// is reused unless lbUploadNew is clicked.
    /// </summary>
    protected void wzImportExcel_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
    {
        if (e.NextStepIndex == 0)
        {
            lbImportedFile.Visible = true;
            lbUploadNew.Visible = true;
            uplExcelFile.Enabled = false;
        }
    }

    protected void wzImportExcel_NextButtonClick(object sender, WizardNavigationEventArgs e)
    {
        // Failed validators, including cvExcelFile, cancel the move, so the step handlers below
        // run only on valid input.
        if (!Page.IsValid)
        {
            e.Cancel = true;
            return;
        }
        switch (e.NextStepIndex)
        {
            case 1:
                {
                    if (uplExcelFile.HasFile || UploadedFilePath != "")
                    {
                        if (uplExcelFile.HasFile)
                        {
                            // The saved name is a 17-digit yyyyMMddHHmmssfff stamp, an underscore
                            // and the client file name. Repeated uploads of the same name
                            // therefore land in different files. Path.GetFileName drops any folder
                            // part the browser sends with the name.
                            DateTime _dtNow = DateTime.Now;
                            string strName = _dtNow.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileName(uplExcelFile.PostedFile.FileName);
                            string filerelativepath = UploadFolder + strName;
                            UploadedFilePath = Server.MapPath(filerelativepath);
                            uplExcelFile.PostedFile.SaveAs(UploadedFilePath);
                            lbImportedFile.Text = Path.GetFileName(uplExcelFile.PostedFile.FileName);
                            // The physical path is also stored as the download link's argument,
                            // which lbImportedFile_Click checks before serving it.
                            lbImportedFile.CommandArgument = UploadedFilePath;
                        }
                        // SetFieldsView leaves SelectedFieldList null when no template matches.
                        // Its message is copied to the step-0 label, because the cancelled move
                        // keeps the wizard on that step.
                        SetFieldsView();
                        if (SelectedFieldList == null)
                        {
                            lblErrorMessage.Text = lblErrorMsgSelectFields.Text;
                            e.Cancel = true;
                            return;
                        }
                        SetActiveViewIndex(1);
                    }
                    else
                    {
                        lblErrorMessage.Text = "Please upload file.";
                        e.Cancel = true;
                        return;
                    }
                    break;
                }
            case 2:
                {
                    // The grid's column choices must reach SelectedFieldList before the import
                    // runs, because ValidateColumnData reads ExcelFieldIndex from those rows.
                    SetExcelFieldIndexToSelectedFields();
                    ValidateAndImportData();
                    break;
                }
        }
    }

    /// <summary>
    /// Clears the import state, then redirects to a fresh request. That request goes through
    /// first-load setup again and starts the wizard at step 0.
    /// </summary>
    protected void wzImportExcel_FinishButtonClick(object sender, WizardNavigationEventArgs e)
    {
        UploadedFilePath = string.Empty;
        ExcelFileFieldList = null;
        SelectedFieldList = null;
        Response.Redirect("ImportTAFile.aspx");
    }

    /// <summary>
    /// Refills the file types for the new device and resets the category to 0. This hides the
    /// sample link and disables the delimiter controls until a type is chosen again.
    /// </summary>
    protected void ddlDevice_SelectedIndexChanged(object sender, EventArgs e)
    {
        clsCommon.FillClockingDeviceSupportedFileTypeDropdown(ddlImportFileType
                    , clsCheckDBNull.ToDecimal(ddlDevice.SelectedValue), "Select FileType", "", true);
        ImportFileCategory = 0;
        EnableDisableControls();
    }

    /// <summary>
    /// Looks up the device and file-type pair and takes FileCategory from the first row returned;
    /// no row gives 0. The category then sets the extension list that cvExcelFile checks.
    /// </summary>
    protected void ddlImportFileType_SelectedIndexChanged(object sender, EventArgs e)
    {
        clsClockingDataStatusDAL objClockingDataStatusDAL = new clsClockingDataStatusDAL();

        DataTable dtSupportedImports = objClockingDataStatusDAL.SelectClockingDeviceSupportedFileTypes(
                clsCheckDBNull.ToDecimal(ddlDevice.SelectedValue), clsCheckDBNull.ToDecimal(ddlImportFileType.SelectedValue));

        if (dtSupportedImports.Rows.Count > 0)
        {
            ImportFileCategory = clsCheckDBNull.ToInt(dtSupportedImports.Rows[0]["FileCategory"]);
        }
        else
        {
            ImportFileCategory = 0;
        }
        EnableDisableControls();

        if (ImportFileCategory == (int)clsEnum.ImportFileCategory.Deliminated_Text_File ||
            ImportFileCategory == (int)clsEnum.ImportFileCategory.Fixed_Column_Width_Text_File ||
            ImportFileCategory == (int)clsEnum.ImportFileCategory.Fixed_Format_File)
        {
            lblRegularExpression.Text = ".txt";
        }
        else if (ImportFileCategory == (int)clsEnum.ImportFileCategory.CSV_File)
        {
            lblRegularExpression.Text = ".csv";
        }
        else if (ImportFileCategory == (int)clsEnum.ImportFileCategory.Excel_File)
        {
            // Entries are joined with "|", the separator that cvExcelFile wraps and searches.
            lblRegularExpression.Text = ".xls" + "|" + ".xlsx";
        }
        else if (ImportFileCategory == (int)clsEnum.ImportFileCategory.USB_Import_File)
        {
            lblRegularExpression.Text = ".kq" + "|" + ".nkq";
        }
        else
        {
            // With category 0, or any category not listed above, the four common extensions are
            // all accepted.
            lblRegularExpression.Text = ".xlsx" + "|" + ".csv" + "|" + ".txt" + "|" + ".xls";
        }
    }

    #endregion

    #region User Defined Function

    #region Non DB Related

    /// <summary>
    /// The sample link shows for any category above 0 except USB files. The delimiter dropdown and
    /// its required validator are on only for delimited text, since ParseDelimitedStringText always
    /// uses a comma for CSV.
    /// </summary>
    private void EnableDisableControls()
    {
        if (ImportFileCategory > 0)
        {
            lbDownloadSampleFile.Visible = true;
        }
        else
        {
            lbDownloadSampleFile.Visible = false;
        }

        if (ImportFileCategory == (int)clsEnum.ImportFileCategory.USB_Import_File)
        {
            lbDownloadSampleFile.Visible = false;
        }


        if (ImportFileCategory == (int)clsEnum.ImportFileCategory.Deliminated_Text_File)
        {
            ddlDelimeter.Enabled = true;
            rfvDelimeter.Enabled = true;
        }
        else
        {
            ddlDelimeter.Enabled = false;
            rfvDelimeter.Enabled = false;
        }
    }

    private void SetPageAccessRights()
    {
        // The cast requires the master page to implement IMasterPage; otherwise it throws
        // InvalidCastException.
        if (!((IMasterPage)Master).HasInsertRights)
            clsCommon.RedirectToErrorPage(Title);
    }

    /// <summary>
    /// Each grid row's hidden field holds the template's ColumnNumber, which finds the matching
    /// SelectedFieldList row. A dropdown value above 0 is a one-based file column and is written to
    /// ExcelFieldIndex. A row left at the prompt keeps its previous value, which is 0 from
    /// GetFieldList.
    /// </summary>
    private void SetExcelFieldIndexToSelectedFields()
    {
        for (int i = 0; i < gvFields.Rows.Count; i++)
        {
            foreach (GridViewRow gvRow in gvFields.Rows)
            {
                DropDownList ddlFieldList = (DropDownList)gvRow.FindControl("ddlFieldList");
                HiddenField hdnCulumnNumber = (HiddenField)gvRow.FindControl("hdnColumnNumber");

                // The hidden value goes into a DataTable filter expression, so it must be numeric
                // for the Select to parse.
                DataRow[] drSelectedFields = SelectedFieldList.Select("ColumnNumber = " + clsCheckDBNull.ToStr(hdnCulumnNumber.Value));
                if (clsCheckDBNull.ToInt(ddlFieldList.SelectedValue) > 0 && drSelectedFields.Length > 0)
                {
                    drSelectedFields[0]["ExcelFieldIndex"] = clsCheckDBNull.ToInt(ddlFieldList.SelectedValue);
                }
            }
        }
    }

    /// <summary>
    /// Parses the whole file again without its header line, checks every template field of every
    /// row and joins the messages into one text per row. If any row fails, only the counts and the
    /// failing rows are shown and nothing is imported. For example, 10 rows with 2 failures show
    /// total 10, valid 8 and invalid 2. With no failures, every row goes to ImportData.
    /// </summary>
    private void ValidateAndImportData()
    {
        DataTable dtUploadDataTable = GetUploadDataTableStructure();
        // Clone copies only the columns, so valid and failing rows are kept in two tables with the
        // same layout.
        DataTable dtValidData = dtUploadDataTable.Clone();

        DataTable dtExcelData = GetFieldsDataTable(false);
        long lngExcelRowIndex = 0;
        long lngTrueRowCount = 0;
        long lngInvalidRowCount = 0;
        foreach (DataRow excelRow in dtExcelData.Rows)
        {
            lngExcelRowIndex++;

            string strErrorMessage = string.Empty;
            // Declared outside the field loop; each ValidateColumnData call overwrites it through
            // ref before it is stored.
            object columnValue = DBNull.Value;
            DataRow drUploaded = dtValidData.NewRow();

            foreach (DataRow importFormat in SelectedFieldList.Rows)
            {
                string colMessage = string.Empty;
                colMessage = ValidateColumnData(excelRow, importFormat, ref columnValue);

                if (colMessage != string.Empty)
                {
                    // Each message gets a leading comma, and the join is trimmed below. Two
                    // failures give ",A value is mandatory.,B has some invalid data.", which
                    // becomes "A value is mandatory.,B has some invalid data.".
                    strErrorMessage = strErrorMessage + "," + colMessage;
                }

                // The column is found by the template's Name. The stored value is the converted
                // one, or DBNull when the check failed or no value was given.
                drUploaded[clsCheckDBNull.ToStr(importFormat["Name"])] = columnValue;
            }

            // RowIndex is the one-based position among parsed data rows after any header row is
            // removed, not the line number in the file.
            drUploaded["RowIndex"] = lngExcelRowIndex;
            // Every row gets a new GUID in braces format ("B").
            drUploaded["OriginalClockingID"] = System.Guid.NewGuid().ToString("B");
            drUploaded["ClockingDeviceConfigurationIDref"] = DBNull.Value;
            strErrorMessage = strErrorMessage.Trim(',');
            drUploaded["ErrorMessage"] = strErrorMessage;

            if (strErrorMessage == string.Empty)
            {
                lngTrueRowCount++;
                // With acceptChanges true, LoadDataRow adds the values as an unchanged row. The
                // tables have no primary key, so it always adds a new row.
                dtValidData.LoadDataRow(drUploaded.ItemArray, true);
            }
            else if (strErrorMessage != string.Empty)
            {
                // Before a failure is recorded, any valid row with the same RowIndex is deleted
                // and the valid count lowered. The invalid count rises only when that index is not
                // already in the failure table.
                DataRow[] drTrueRow = dtValidData.Select("RowIndex = " + lngExcelRowIndex.ToString());
                if (drTrueRow.Length > 0)
                {
                    drTrueRow[0].Delete();
                    lngTrueRowCount--;
                    dtValidData.AcceptChanges();
                }
                DataRow[] drRow = dtUploadDataTable.Select("RowIndex = " + clsCheckDBNull.ToStr(drUploaded["RowIndex"]));
                if (drRow.Length <= 0)
                {
                    lngInvalidRowCount++;
                }
                dtUploadDataTable.LoadDataRow(drUploaded.ItemArray, true);
            }
        }
        // One failing row is enough to block the whole import.
        if (lngInvalidRowCount > 0)
        {
            lblTotalRecords.Text = (lngTrueRowCount + lngInvalidRowCount).ToString();
            lblValidRecords.Text = lngTrueRowCount.ToString();
            lblInvalidRecords.Text = lngInvalidRowCount.ToString();

            BindInvalidRecords(dtUploadDataTable);
        }
        else
        {
            ImportData(dtValidData);
        }
    }

    /// <summary>
    /// ImportDataFile returns the rows it did not accept. The counts follow from that: 8 rows sent
    /// and 1 returned show total 8, valid 7 and invalid 1. The returned rows are then listed in
    /// gvInvalidRecord.
    /// </summary>
    private void ImportData(DataTable dtValidData)
    {
        clsClockingDataStatusDAL objClockingDataStatusDAL = new clsClockingDataStatusDAL();
        DataTable dtInvalid = objClockingDataStatusDAL.ImportDataFile(dtValidData, string.Empty);

        lblTotalRecords.Text = dtValidData.Rows.Count.ToString();
        lblValidRecords.Text = (dtValidData.Rows.Count - dtInvalid.Rows.Count).ToString();
        lblInvalidRecords.Text = dtInvalid.Rows.Count.ToString();
        BindInvalidRecords(dtInvalid);
    }

    private void BindInvalidRecords(DataTable dtInvalid)
    {
        gvInvalidRecord.DataSource = dtInvalid;
        gvInvalidRecord.DataBind();
    }

    /// <summary>
    /// Picks the raw value for one template field from one parsed row, then hands it to the typed
    /// check. ExcelFieldIndex is one-based like the dropdown values, so index 3 reads column 2. An
    /// unmapped field (index 0) stays DBNull. A field with FixedLineNo above 0 always takes
    /// iDeviceId, because that test runs after the column read.
    /// </summary>
    private string ValidateColumnData(DataRow drExcel, DataRow drFormat, ref Object columnValue)
    {
        string strValidationMessage = string.Empty;
        Object objValue = DBNull.Value;

        string colName = clsCheckDBNull.ToStr(drFormat["Name"]);
        string colDisplayName = clsCheckDBNull.ToStr(drFormat["DisplayName"]);
        Type colType = GetDotNetFrameworkType(clsCheckDBNull.ToStr(drFormat["DataType"]));
        bool isRequired = clsCheckDBNull.ToBool(drFormat["IsRequired"]);
        int excelFieldIndex = clsCheckDBNull.ToInt(drFormat["ExcelFieldIndex"]);
        int fixedLineNo = clsCheckDBNull.ToInt(drFormat["FixedLineNo"]);

        if (excelFieldIndex > 0)
        {
            objValue = drExcel[clsCheckDBNull.ToInt(drFormat["ExcelFieldIndex"]) - 1];
        }

        if (fixedLineNo > 0)
        {
            objValue = iDeviceId;
        }

        columnValue = objValue;

        strValidationMessage = ValidateColumnData(colName, colDisplayName, colType, isRequired, ref columnValue);
        return strValidationMessage;
    }


    /// <summary>
    /// Converts the value to the field's CLR type and returns "" on success or one message. When a
    /// field is both malformed and required, the later mandatory message replaces the invalid-data
    /// message. Numeric parsing uses TryParse without a culture, so the server's current culture
    /// decides the decimal separator.
    /// </summary>
    private string ValidateColumnData(string columnName, string columnDisplayName, Type dataType, bool isRequired, ref Object columnValue)
    {
        string strValidationMessage = string.Empty;
        Object objValue = null;
        string strColType = dataType.FullName;
        switch (strColType)
        {
            // An empty string yields a mandatory message when required. Either way objValue stays
            // null instead of becoming an empty string.
            case "System.String":
                {
                    string strCellValue = clsCheckDBNull.ToStr(columnValue);
                    if (isRequired && strCellValue == string.Empty)
                    {
                        strValidationMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }
                    if (strCellValue != string.Empty)
                    {
                        objValue = strCellValue;
                    }
                }
                break;

            case "System.Double":
                {
                    double dblValue = clsCheckDBNull.ToDbl(columnValue);
                    // Only DBNull counts as missing. An empty string from a text parser fails
                    // TryParse and gives "has some invalid data." rather than the mandatory
                    // message. The same holds for the other numeric cases below.
                    if (!double.TryParse(columnValue.ToString(), out dblValue) && columnValue != DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                    }

                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strValidationMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objValue = dblValue;
                    }
                    else
                    {
                        objValue = DBNull.Value;
                    }
                }
                break;

            case "System.Int64":
                {
                    long lngValue = clsCheckDBNull.ToLong(columnValue);
                    // "12.5" fails long.TryParse and gives the invalid-data message with a DBNull
                    // value, while "12" is stored as 12L.
                    if (!long.TryParse(columnValue.ToString(), out lngValue) && columnValue != DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                    }

                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strValidationMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objValue = lngValue;
                    }
                    else
                    {
                        objValue = DBNull.Value;
                    }
                }
                break;

            case "System.Decimal":
                {
                    decimal deciValue = clsCheckDBNull.ToDecimal(columnValue);
                    if (!decimal.TryParse(columnValue.ToString(), out deciValue) && columnValue != DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                    }

                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strValidationMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objValue = deciValue;
                    }
                    else
                    {
                        objValue = DBNull.Value;
                    }
                }
                break;

            case "System.Int32":
                {
                    int intValue = clsCheckDBNull.ToInt(columnValue);
                    // A value outside the Int32 range fails TryParse, so it is reported as invalid
                    // data.
                    if (!int.TryParse(columnValue.ToString(), out intValue) && columnValue != DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                    }

                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strValidationMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strValidationMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objValue = intValue;
                    }
                    else
                    {
                        objValue = DBNull.Value;
                    }
                }
                break;

            case "System.DateTime":
                {
                    // DateTime.MinValue from the conversion is treated as "no date". A present
                    // value that converts to it is invalid, and a required field whose value is
                    // missing reports as mandatory.
                    DateTime datetimeValue = clsCheckDBNull.ToDateTime(columnValue);

                    if (columnValue != DBNull.Value && datetimeValue == DateTime.MinValue)
                    {
                        strValidationMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                    }
                    else if (isRequired && datetimeValue == DateTime.MinValue)
                    {
                        strValidationMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    objValue = DBNull.Value;

                    // Only a converted date other than MinValue is kept; every other case stores
                    // DBNull.
                    if (strValidationMessage == "" && datetimeValue != DateTime.MinValue)
                    {
                        objValue = datetimeValue;
                    }
                }
                break;

            case "System.Boolean":
                {
                    // Boolean fields never produce a message; the converted value is stored
                    // whatever the input was.
                    bool boolValue = clsCheckDBNull.ToBool(columnValue);

                    objValue = boolValue;
                }
                break;

            // Types GetDotNetFrameworkType does not list produce no message and a null value.
            default:
                {
                    break;
                }
        }

        columnValue = objValue;

        return strValidationMessage;
    }

    /// <summary>
    /// Hides the sample link with CSS display on top of the Visible setting from
    /// EnableDisableControls. It runs on every request.
    /// </summary>
    private void SetDefault()
    {
        if (clsCheckDBNull.ToDecimal(ddlImportFileType.SelectedValue) > 0)
        {
            lbDownloadSampleFile.Style.Add("display", "");
        }
        else
        {
            lbDownloadSampleFile.Style.Add("display", "none");
        }

        EnableDisableControls();
    }

    private void SetActiveViewIndex(int index)
    {
        wzImportExcel.ActiveStepIndex = index;
    }

    /// <summary>
    /// The template is loaded first because the fixed-width, fixed-format and USB parsers read
    /// SelectedFieldList and StartFromLineNo. Then the file's header list is read. The grid is
    /// bound only when both tables exist; otherwise SelectedFieldList is set to null, which the
    /// step-1 handler reads as failure.
    /// </summary>
    private void SetFieldsView()
    {
        //Create datatable which contains all fields that need to be imported 
        //Parse data of uploaded file and create the datatable of its format
        DataTable dtFieldList = GetFieldsDataTableByXmlTemplate();
        SelectedFieldList = dtFieldList;

        DataTable dtExcelData = GetFieldsDataTable(true);

        if (dtExcelData != null && dtFieldList != null)
        {
            ExcelFileFieldList = dtExcelData;
            SelectedFieldList = dtFieldList;
            BindFieldsGrid(SelectedFieldList);
            ExcelFileFieldList = null;
        }
        else
        {
            SelectedFieldList = null;
        }
        clsCommon.DisposeOf(dtExcelData);
        clsCommon.DisposeOf(dtFieldList);
    }

    /// <summary>
    /// Header mode asks clsCommonDAL for the sheet schema. Data mode asks for the rows, passing
    /// whether the first line holds names.
    /// </summary>
    private DataTable GetExcelFieldsDataTable(bool IsSelectingHeaderRow)
    {
        if (IsSelectingHeaderRow)
        {
            return clsCommonDAL.SelectExcelSheetSchema(UploadedFilePath, false);
        }
        else
        {
            return clsCommonDAL.SelectExcelSheetData(UploadedFilePath, chkFirstLineHeader.Checked);
        }
    }

    /// <summary>
    /// Chooses the parser for the current category. A parse exception sets "Can not read file." and
    /// leaves an empty table. In header mode it returns a FieldIndex/FieldName list; in data mode
    /// it returns the parsed rows.
    /// </summary>
    private DataTable GetFieldsDataTable(bool IsSelectingHeaderRow)
    {
        DataTable dtFileData = new DataTable();

        try
        {
            // The category number is parsed back to the enum. 0 or an unlisted number matches no
            // case, and the table stays empty.
            switch ((clsEnum.ImportFileCategory)Enum.Parse(typeof(clsEnum.ImportFileCategory), ImportFileCategory.ToString()))
            {
                case clsEnum.ImportFileCategory.Fixed_Column_Width_Text_File:
                    {
                        dtFileData = ParseFCWStringText(IsSelectingHeaderRow);
                        break;
                    }
                case clsEnum.ImportFileCategory.Deliminated_Text_File:
                    {
                        dtFileData = ParseDelimitedStringText(IsSelectingHeaderRow);
                        break;
                    }
                case clsEnum.ImportFileCategory.CSV_File:
                    {
                        dtFileData = ParseDelimitedStringText(IsSelectingHeaderRow);
                        break;
                    }
                case clsEnum.ImportFileCategory.Excel_File:
                    {
                        dtFileData = GetExcelFieldsDataTable(IsSelectingHeaderRow);
                        break;
                    }
                case clsEnum.ImportFileCategory.Fixed_Format_File:
                    {
                        dtFileData = ParseFixedFormatStringText(IsSelectingHeaderRow);
                        break;
                    }
                case clsEnum.ImportFileCategory.USB_Import_File:
                    {
                        dtFileData = ParseUSBFileData(IsSelectingHeaderRow);
                        break;
                    }


            }
        }
        catch (Exception)
        {
            lblErrorMessage.Text = "Can not read file.";
        }

        // A text file's line of field names only names the fields; it is no data (the Excel reader skips it).
        if (!IsSelectingHeaderRow && chkFirstLineHeader.Checked && dtFileData.Rows.Count > 0 && (ImportFileCategory == (int)clsEnum.ImportFileCategory.CSV_File
            || ImportFileCategory == (int)clsEnum.ImportFileCategory.Deliminated_Text_File || ImportFileCategory == (int)clsEnum.ImportFileCategory.Fixed_Column_Width_Text_File))
        {
            dtFileData.Rows.RemoveAt(0);
        }

        DataTable dtHeaderRow = new DataTable();

        // Header entries are one-based. With the checkbox on, names come from the first parsed
        // row. With it off, three columns give (1, "Field 1"), (2, "Field 2") and (3, "Field 3").
        // These indexes become the dropdown values that ValidateColumnData lowers by one.
        if (IsSelectingHeaderRow)
        {
            dtHeaderRow.Columns.Add("FieldIndex", System.Type.GetType("System.Int32"));
            dtHeaderRow.Columns.Add("FieldName", System.Type.GetType("System.String"));

            if (dtFileData != null && dtFileData.Rows.Count > 0)
            {
                if (chkFirstLineHeader.Checked)
                {
                    DataRow dr = dtFileData.Rows[0];
                    for (int i = 0; i < dtFileData.Columns.Count; i++)
                    {
                        DataRow drHeader = dtHeaderRow.NewRow();
                        drHeader["FieldIndex"] = i + 1;
                        drHeader["FieldName"] = clsCheckDBNull.ToStr(dr[i]);
                        dtHeaderRow.Rows.Add(drHeader);
                    }
                }
                else
                {
                    for (int i = 1; i <= dtFileData.Columns.Count; i++)
                    {
                        DataRow drHeader = dtHeaderRow.NewRow();
                        drHeader["FieldIndex"] = i;
                        drHeader["FieldName"] = "Field " + i.ToString();
                        dtHeaderRow.Rows.Add(drHeader);
                    }
                }
            }

            return dtHeaderRow;
        }
        else
        {
            return dtFileData;
        }
    }

    /// <summary>
    /// Loads the device's template from the schema file for the category: Excel, USB or text. It
    /// sets StartFromLineNo, DateFormat, RecordCount and UserRecordByteCount as side effects and
    /// returns the field list. When no template matches, it sets the error text and returns null.
    /// </summary>
    private DataTable GetFieldsDataTableByXmlTemplate()
    {
        DataTable dtSelectedFields = GetImportDataTableStructure();
        string strImportingFileDeviceType = string.Empty;

        if (ddlDevice.SelectedValue != string.Empty)
        {
            // The template type is the enum member name for the selected device number. An empty
            // selection leaves the type as "".
            strImportingFileDeviceType = Enum.GetName(typeof(clsEnum.ClockingDevices), clsCheckDBNull.ToInt(ddlDevice.SelectedValue));
        }

        XmlDocument xDoc = new XmlDocument();
        if (ImportFileCategory == (int)clsEnum.ImportFileCategory.Excel_File)
        {
            xDoc.Load(Server.MapPath(ApplicationConfiguration.ImportExcelDataFileSchemaPath));
        }
        else if (ImportFileCategory == (int)clsEnum.ImportFileCategory.USB_Import_File)
        {
            xDoc.Load(Server.MapPath(ApplicationConfiguration.ImportUSBDataFileSchemaPath));
        }
        else
        {
            xDoc.Load(Server.MapPath(ApplicationConfiguration.ImportTextDataFileSchemaPath));
        }

        // Only the first DeviceTemplate element whose type attribute equals the name is used.
        string xnExpression = ".//DeviceTemplate[@type='" + strImportingFileDeviceType + "']";
        XmlNodeList xnDeviceList = xDoc.SelectNodes(xnExpression);
        if (xnDeviceList.Count > 0)
        {
            XmlNode xn = xnDeviceList[0];
            XmlNodeList xnChildList = xn.ChildNodes;
            foreach (XmlNode xNode in xnChildList)
            {
                // Child elements are matched case-insensitively, and unknown ones are ignored. If
                // a template holds several fields elements, the last one read sets the list.
                switch (xNode.Name.ToLower())
                {
                    case ("startline"):
                        {
                            StartFromLineNo = clsCheckDBNull.ToInt(xNode.InnerText);
                            break;
                        }
                    case ("fields"):
                        {
                            dtSelectedFields = GetFieldList(xNode);
                            break;
                        }
                    case ("dateformat"):
                        {
                            DateFormat = clsCheckDBNull.ToStr(xNode.InnerText);
                            break;
                        }
                    case ("recordcount"):
                        {
                            RecordCount = clsCheckDBNull.ToInt(xNode.InnerText);
                            break;
                        }
                    case ("userrecordbytecount"):
                        {
                            UserRecordByteCount = clsCheckDBNull.ToInt(xNode.InnerText);
                            break;
                        }
                }
            }
            clsCommon.DisposeOf(xnChildList);
            clsCommon.DisposeOf(xn);
            // A template without a fields element returns the empty structure created above, so
            // the mapping grid has no rows.
            dtSelectedFields.AcceptChanges();
        }
        else
        {
            lblErrorMsgSelectFields.Text = "File schema for this file type is not found.";
            dtSelectedFields = null;
        }
        clsCommon.DisposeOf(xnDeviceList);
        clsCommon.DisposeOf(xDoc);

        return dtSelectedFields;
    }

    /// <summary>
    /// DataBind raises gvFields_RowDataBound once for each template field.
    /// </summary>
    private void BindFieldsGrid(DataTable dt)
    {
        gvFields.DataSource = dt;
        gvFields.DataBind();
    }

    /// <summary>
    /// Layout of one template field. FieldNo holds "start,length" for fixed-width text or "x,byte
    /// count" for USB files. ExcelFieldIndex is the chosen one-based file column, filled from the
    /// grid.
    /// </summary>
    private DataTable GetImportDataTableStructure()
    {
        DataTable dtImportDataStructure = new DataTable()
        {
            Columns =   {
                {"ColumnNumber", Type.GetType("System.Int32")},
                {"Name", Type.GetType("System.String")},
                {"DisplayName", Type.GetType("System.String")},
                {"IsRequired", Type.GetType("System.Boolean")},
                {"DataType", Type.GetType("System.String")},
                {"FieldNo", Type.GetType("System.String")},
                {"RegexExp", Type.GetType("System.String")},
                {"FixedLineNo", Type.GetType("System.Int32")},
                {"ExcelFieldIndex", Type.GetType("System.Int32")},
                {"ErrorMessage", Type.GetType("System.String")}
            }
        };
        return dtImportDataStructure;
    }

    /// <summary>
    /// Builds the table the row checks fill: RowIndex, OriginalClockingID and
    /// ClockingDeviceConfigurationIDref, then one typed column per template field named by its
    /// Name, then ErrorMessage. A template field whose Name repeats, or equals one of these fixed
    /// names, makes Columns.Add throw.
    /// </summary>
    private DataTable GetUploadDataTableStructure()
    {
        DataTable dtUploadDataTable = new DataTable();
        dtUploadDataTable.Columns.Add("RowIndex", Type.GetType("System.Int64"));
        dtUploadDataTable.Columns.Add("OriginalClockingID");
        dtUploadDataTable.Columns.Add("ClockingDeviceConfigurationIDref", Type.GetType("System.Int64"));

        foreach (DataRow Column in SelectedFieldList.Rows)
        {
            string colName = clsCheckDBNull.ToStr(Column["Name"]);
            string colType = clsCheckDBNull.ToStr(Column["DataType"]);
            DataColumn dataColumn = new DataColumn(colName, (GetDotNetFrameworkType(colType)));
            dtUploadDataTable.Columns.Add(dataColumn);
        }
        dtUploadDataTable.Columns.Add("ErrorMessage");
        return dtUploadDataTable.Copy();
    }

    /// <summary>
    /// Maps an SQL type name to a CLR type, ignoring case, so "nvarchar" gives String and "float"
    /// gives Double. Any name not listed, such as "MONEY", gives null.
    /// </summary>
    private Type GetDotNetFrameworkType(string strSqlDbType)
    {
        Type dataType = null;
        switch (strSqlDbType.ToUpper())
        {
            case "NVARCHAR":
            case "VARCHAR":
            case "NTEXT":
                dataType = Type.GetType("System.String");
                break;
            case "BIGINT":
                dataType = Type.GetType("System.Int64");
                break;
            case "INT":
                dataType = Type.GetType("System.Int32");
                break;
            case "BIT":
                dataType = Type.GetType("System.Boolean");
                break;
            case "DATETIME":
            case "DATE":
                dataType = Type.GetType("System.DateTime");
                break;
            case "NUMERIC":
            case "DECIMAL":
                dataType = Type.GetType("System.Decimal");
                break;
            case "FLOAT":
                dataType = Type.GetType("System.Double");
                break;
        }

        return dataType;
    }

    /// <summary>
    /// Runs for data rows only. It stores the template's ColumnNumber in the hidden field so
    /// SetExcelFieldIndexToSelectedFields can find the row after postback. It enables the
    /// dropdown's required validator and the required mark only for fields marked IsRequired.
    /// </summary>
    protected void gvFields_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DropDownList ddlFieldList = (DropDownList)e.Row.FindControl("ddlFieldList");
            HiddenField hdnColumnNumber = (HiddenField)e.Row.FindControl("hdnColumnNumber");
            RequiredFieldValidator rfvFieldList = (RequiredFieldValidator)e.Row.FindControl("rfvFieldList");
            Label lblRequiredFieldMark = (Label)e.Row.FindControl("lblRequiredFieldMark");

            DataRow drRow = ((DataRowView)e.Row.DataItem).Row;
            hdnColumnNumber.Value = clsCheckDBNull.ToStr(drRow["ColumnNumber"]);
            rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "Name");
            rfvFieldList.Enabled = clsCheckDBNull.ToBool(drRow["IsRequired"]);
            lblRequiredFieldMark.Visible = rfvFieldList.Enabled;

            // Fills the dropdown from ExcelFileFieldList, with FieldName as text and FieldIndex as
            // value, plus a prompt whose value is empty. ExcelFileFieldList must therefore be set
            // while the grid binds.
            clsCommon.FillDropDownList(ddlFieldList, ExcelFileFieldList, "FieldName", "FieldIndex", "Select Field", string.Empty, true, false);

            clsCommon.DisposeOf(lblRequiredFieldMark);
            clsCommon.DisposeOf(ddlFieldList);
            clsCommon.DisposeOf(rfvFieldList);
            clsCommon.DisposeOf(hdnColumnNumber);
        }
    }

    /// <summary>
    /// Turns each child of the fields element into one template row, starting every column at a
    /// default so missing child elements still give usable values.
    /// </summary>
    private DataTable GetFieldList(XmlNode xFieldList)
    {
        DataTable dtFieldList = GetImportDataTableStructure();
        int colIndex = 0;
        // Numbering starts at 1, or at 2 when the header checkbox is on, so three fields get 2, 3
        // and 4. ColumnNumber only links grid rows back to template rows and does not decide which
        // file column is read.
        if (chkFirstLineHeader.Checked)
        {
            colIndex = colIndex + 1;
        }
        foreach (XmlNode xNode in xFieldList.ChildNodes)
        {
            colIndex++;
            DataRow dr = dtFieldList.NewRow();
            dr["ColumnNumber"] = colIndex;
            dr["Name"] = string.Empty;
            dr["DisplayName"] = string.Empty;
            dr["IsRequired"] = false;
            dr["FieldNo"] = string.Empty;
            dr["RegexExp"] = string.Empty;
            dr["FixedLineNo"] = 0;
            dr["DataType"] = string.Empty;
            dr["ExcelFieldIndex"] = 0;
            dr["ErrorMessage"] = string.Empty;

            XmlNodeList xnChildList = xNode.ChildNodes;
            foreach (XmlNode xChildNode in xnChildList)
            {
                switch (xChildNode.Name.ToLower())
                {
                    case ("name"):
                        {
                            dr["Name"] = clsCheckDBNull.ToStr(xChildNode.InnerText);
                            break;
                        }
                    case ("displayname"):
                        {
                            dr["DisplayName"] = clsCheckDBNull.ToStr(xChildNode.InnerText);
                            break;
                        }
                    case ("isrequired"):
                        {
                            dr["IsRequired"] = clsCheckDBNull.ToBool(xChildNode.InnerText);
                            break;
                        }
                    case ("datatype"):
                        {
                            dr["DataType"] = xChildNode.InnerText;
                            break;
                        }
                    case ("fieldno"):
                        {
                            dr["FieldNo"] = clsCheckDBNull.ToStr(xChildNode.InnerText);
                            break;
                        }
                    case ("regexexp"):
                        {
                            dr["RegexExp"] = clsCheckDBNull.ToStr(xChildNode.InnerText);
                            break;
                        }
                    case ("fixedlineno"):
                        {
                            dr["FixedLineNo"] = clsCheckDBNull.ToStr(xChildNode.InnerText);
                            break;
                        }
                }
            }
            dtFieldList.Rows.Add(dr);
            clsCommon.DisposeOf(xnChildList);
        }
        return dtFieldList;
    }


    /// <summary>
    /// Splits each line from StartFromLineNo on one delimiter and returns one row per line, with
    /// columns Field0, Field1 and so on. CSV always uses a comma. Other categories use the dropdown
    /// value, where "TAB" means a tab character and any other value must be a single character, or
    /// Convert.ToChar throws and the empty table is returned.
    /// </summary>
    private DataTable ParseDelimitedStringText(Boolean isForHeaderRow)
    {
        string inputLine = "";
        DataTable dtFixedColumnWise = new DataTable();
        try
        {
            StreamReader sr = new StreamReader(UploadedFilePath);
            string strWithBy = ",";
            if (ImportFileCategory != (int)clsEnum.ImportFileCategory.CSV_File)
            {
                strWithBy = ddlDelimeter.SelectedValue;
            }

            long LinesCount = 0;
            bool IsStructureCreated = false;
            while ((inputLine = sr.ReadLine()) != null)
            {
                if (LinesCount > StartFromLineNo + 1 && isForHeaderRow) { break; }
                LinesCount++;
                string[] readvalues = new string[] { };
                if (LinesCount >= StartFromLineNo)
                {
                    switch (strWithBy)
                    {
                        case "TAB":
                            readvalues = inputLine.Split('\t');
                            break;
                        default:
                            readvalues = inputLine.Split(Convert.ToChar(strWithBy));
                            break;
                    }
                    if (readvalues.Length > 0)
                    {
                        // Column count is fixed by the first line that is read. A later line with
                        // more values fails the add, and the catch ends the parse and drops the
                        // rows read so far.
                        if (!IsStructureCreated)
                        {
                            IsStructureCreated = true;
                            for (int r = 0; r < readvalues.Length; r++)
                            {
                                dtFixedColumnWise.Columns.Add("Field" + r.ToString());
                            }
                        }

                        // A line with fewer values than columns fills only its leading columns,
                        // and the rest stay DBNull.
                        dtFixedColumnWise.Rows.Add(readvalues);
                        dtFixedColumnWise.AcceptChanges();
                    }
                }
            }
        }
        catch (Exception)
        {
            lblErrorMessage.Text = "Can not read file.";
            dtFixedColumnWise = new DataTable();
        }

        return dtFixedColumnWise;
    }



    /// <summary>
    /// Cuts each line from StartFromLineNo into the template fields, with one column per field
    /// Name. Unlike the delimited parser, an exception here keeps the rows already read and sets
    /// the error text.
    /// </summary>
    private DataTable ParseFCWStringText(Boolean isForHeaderRow)
    {
        DataTable dtFixedColumnWise = new DataTable();
        try
        {
            StreamReader sr = new StreamReader(UploadedFilePath);

            long LinesCount = 0;
            string inputLine = "";
            if (SelectedFieldList.Rows.Count > 0)
            {

                for (int i = 0; i < SelectedFieldList.Rows.Count; i++)
                {
                    dtFixedColumnWise.Columns.Add(clsCheckDBNull.ToStr(SelectedFieldList.Rows[i]["Name"]));
                }

                while ((inputLine = sr.ReadLine()) != null)
                {
                    if (LinesCount > StartFromLineNo + 1 && isForHeaderRow) { break; }
                    LinesCount++;
                    if (LinesCount >= StartFromLineNo)
                    {
                        DataRow dr = dtFixedColumnWise.NewRow();
                        int columnStartIndex = 0;
                        int columnLength = 0;
                        string columnValue = "";

                        for (int i = 0; i < SelectedFieldList.Rows.Count; i++)
                        {
                            columnStartIndex = 0;
                            columnLength = 0;
                            columnValue = string.Empty;
                            // FieldNo "start,length" is one-based. On the line "ABCDEFGHIJ", "5,3"
                            // gives Substring(4, 3) = "EFG". "9,5" runs past the end and takes the
                            // rest, "IJ". "12,2" starts past the end and gives "". A field with no
                            // FieldNo stays "".
                            if (clsCheckDBNull.ToStr(SelectedFieldList.Rows[i]["FieldNo"]).Length > 0)
                            {
                                string[] strConfig = clsCheckDBNull.ToStr(SelectedFieldList.Rows[i]["FieldNo"]).Split(',');
                                columnStartIndex = clsCheckDBNull.ToInt(strConfig[0]);
                                if (strConfig.Length > 1)
                                {
                                    columnLength = clsCheckDBNull.ToInt(strConfig[1]);
                                }
                                // A start beyond the line is clamped to just past its end, and a
                                // field that would run past the end falls back to taking the rest
                                // of the line. A short line therefore yields a partial or empty
                                // value instead of failing the whole row.
                                if (columnStartIndex > inputLine.Length)
                                {
                                    columnStartIndex = inputLine.Length + 1;
                                }
                                if (columnStartIndex + columnLength > inputLine.Length)
                                {
                                    columnLength = 0;
                                }
                                if (columnLength > 0)
                                {
                                    columnValue = inputLine.Substring(columnStartIndex - 1, columnLength);
                                }
                                else
                                {
                                    columnValue = inputLine.Substring(columnStartIndex - 1);
                                }
                                clsCommon.DisposeOf(strConfig);
                            }
                            dr[clsCheckDBNull.ToStr(SelectedFieldList.Rows[i]["Name"])] = columnValue;
                        }
                        dtFixedColumnWise.Rows.Add(dr);
                        dtFixedColumnWise.AcceptChanges();
                    }
                }
            }
        }
        catch (Exception)
        {
            lblErrorMessage.Text = "Can not read file.";
        }
        return dtFixedColumnWise;
    }

    /// <summary>
    /// Parses a file with one header line and regex-tagged data lines. The first template field
    /// with FixedLineNo above 0 names the header line and the pattern that reads the device id from
    /// it. Every other line from StartFromLineNo becomes a row whose fields hold the first match of
    /// their own pattern. Exceptions are swallowed without a message, leaving the rows read so far.
    /// </summary>
    private DataTable ParseFixedFormatStringText(Boolean isForHeaderRow)
    {
        DataTable dtFixedColumnWise = new DataTable();
        try
        {
            StreamReader sr = new StreamReader(UploadedFilePath);

            long LinesCount = 0;
            string inputLine = "";
            if (SelectedFieldList.Rows.Count > 0)
            {
                int i;
                for (i = 0; i < SelectedFieldList.Rows.Count; i++)
                {
                    dtFixedColumnWise.Columns.Add(clsCheckDBNull.ToStr(SelectedFieldList.Rows[i]["Name"]));
                }

                DataRow[] drFields = SelectedFieldList.Select("FixedLineNo > 0");
                string strRegexExp = "";
                string strDeviceHash = "";
                int iFixedLineNo = 0;
                if (drFields.Length > 0)
                {
                    iFixedLineNo = clsCheckDBNull.ToInt(drFields[0]["FixedLineNo"]);
                    strRegexExp = clsCheckDBNull.ToStr(drFields[0]["RegexExp"]);
                }
                while ((inputLine = sr.ReadLine()) != null)
                {
                    if (LinesCount > StartFromLineNo + 1 && isForHeaderRow) { break; }
                    LinesCount++;
                    // The header line is matched by number whether or not it falls before
                    // StartFromLineNo. It never becomes a data row.
                    if (iFixedLineNo == LinesCount)
                    {
                        //Extract device header and value 
                        if (strRegexExp.Length > 0)
                        {
                            Regex r = new Regex(strRegexExp, RegexOptions.IgnoreCase);
                            MatchCollection regexMatchResult = r.Matches(inputLine);

                            if (regexMatchResult.Count > 0)
                            {
                                // For a match such as Code="17", the id becomes "17" and the
                                // header name becomes "Code". The id is kept in view state, so it
                                // is still set when ValidateColumnData runs on a later postback.
                                iDeviceId = ExtractFieldValue(clsCheckDBNull.ToStr(regexMatchResult[0]));
                                strDeviceHash = ExtractFieldHeader(clsCheckDBNull.ToStr(regexMatchResult[0]));
                            }
                        }
                    }
                    else
                    {
                        if (LinesCount >= StartFromLineNo)
                        {
                            DataRow dr = dtFixedColumnWise.NewRow();
                            string columnValue = "";

                            for (int i1 = 0; i1 < SelectedFieldList.Rows.Count; i1++)
                            {
                                columnValue = string.Empty;
                                if (clsCheckDBNull.ToInt(SelectedFieldList.Rows[i1]["FixedLineNo"]) > 0)
                                {
                                    // In header mode, fields show the part before =" so the
                                    // mapping dropdowns list names. In data mode they hold the
                                    // part inside the quotes. A field whose pattern does not match
                                    // keeps "".
                                    if (isForHeaderRow)
                                    {
                                        columnValue = strDeviceHash;
                                    }
                                    else
                                    {
                                        columnValue = iDeviceId.ToString();
                                    }
                                }
                                else if (clsCheckDBNull.ToStr(SelectedFieldList.Rows[i1]["RegexExp"]).Length > 0)
                                {
                                    Regex r = new Regex(clsCheckDBNull.ToStr(SelectedFieldList.Rows[i1]["RegexExp"]), RegexOptions.IgnoreCase);
                                    MatchCollection regexMatchResult = r.Matches(inputLine);

                                    if (regexMatchResult.Count > 0)
                                    {
                                        columnValue = clsCheckDBNull.ToStr(regexMatchResult[0]);
                                        if (isForHeaderRow)
                                        {

                                            columnValue = ExtractFieldHeader(columnValue);
                                        }
                                        else
                                        {
                                            columnValue = ExtractFieldValue(columnValue);
                                        }
                                    }
                                }

                                dr[clsCheckDBNull.ToStr(SelectedFieldList.Rows[i1]["Name"])] = columnValue;
                            }
                            dtFixedColumnWise.Rows.Add(dr);
                            dtFixedColumnWise.AcceptChanges();
                        }
                    }
                }
            }

        }
        catch (Exception)
        {

        }
        // In data mode the last parsed row is removed, so five data lines yield four rows. Header
        // mode keeps every row.
        if (!isForHeaderRow && dtFixedColumnWise.Rows.Count > 0)
        {
            dtFixedColumnWise.Rows[dtFixedColumnWise.Rows.Count - 1].Delete();
            dtFixedColumnWise.AcceptChanges();
        }
        return dtFixedColumnWise;
    }

    /// <summary>
    /// Reads a binary USB file into ClockingNumber and ClockingDateTime rows. The first RecordCount
    /// bytes give the number of records. Record j starts at RecordCount + j * UserRecordByteCount
    /// and holds the clocking number bytes followed by the date bytes. Both byte counts come from
    /// the second part of the matching template field's FieldNo. Exceptions are swallowed, leaving
    /// the rows already added.
    /// </summary>
    private DataTable ParseUSBFileData(Boolean isForHeaderRow)
    {
        DataTable dtFixedColumnWise = new DataTable();
        dtFixedColumnWise.Columns.Add("ClockingNumber");
        dtFixedColumnWise.Columns.Add("ClockingDateTime");
        try
        {
            byte[] bytesFromFile = GetBytesFromFile(UploadedFilePath);
            Byte[] bytesRecordCount = new Byte[RecordCount];

            int iStartIndexClockingNumber = 0;
            int iStatrIndexClockingDateTime = 0;

            //Fetching clocking number index from selected fields
            DataRow[] drClockingNumber;
            string[] ClockingNumber;
            DataRow[] drClockingDate;
            string[] ClockingDate;
            if (SelectedFieldList != null && SelectedFieldList.Rows.Count > 0)
            {
                drClockingNumber = SelectedFieldList.Select("name='ClockingNumber'");
                if (drClockingNumber != null && drClockingNumber.Length > 0)
                {
                    ClockingNumber = clsCheckDBNull.ToStr(drClockingNumber[0]["fieldno"]).Split(',');
                    if (ClockingNumber.Length > 1)
                    {
                        // Only the part after the comma is used, as a byte length; the first part
                        // of FieldNo is ignored here.
                        iStartIndexClockingNumber = clsCheckDBNull.ToInt(ClockingNumber[1]);
                    }
                }

                drClockingNumber = null;
                drClockingDate = SelectedFieldList.Select("name='ClockingDateTime'");
                if (drClockingDate != null && drClockingDate.Length > 0)
                {
                    ClockingDate = clsCheckDBNull.ToStr(drClockingDate[0]["fieldno"]).Split(',');
                    if (ClockingDate.Length > 1)
                    {
                        iStatrIndexClockingDateTime = clsCheckDBNull.ToInt(ClockingDate[1]);
                    }
                }
            }

            Byte[] bytesClockingNumber = new Byte[iStartIndexClockingNumber];
            Byte[] bytesClockigDateTime = new Byte[iStatrIndexClockingDateTime];
            int iUserDataRecordLength = UserRecordByteCount;

            if (bytesFromFile.Length > 0)
            {
                int i;
                for (i = 0; i < RecordCount; i++)
                {
                    bytesRecordCount[i] = bytesFromFile[i];
                }

                int iNumberOfDataRecords = 0;

                if (bytesRecordCount != null && bytesRecordCount.Length > 0)
                {
                    // The count bytes are turned into a hex string by IxdaVio.Fast.ToHexString and
                    // parsed in base 16.
                    iNumberOfDataRecords = Convert.ToInt32(IxdaVio.Fast.ToHexString(bytesRecordCount), 16);
                }

                for (int j = 0; j < iNumberOfDataRecords; j++)
                {
                    // With RecordCount 2, UserRecordByteCount 8 and 4 number bytes, record 0 reads
                    // its number from bytes 2 to 5 and its date from byte 6. Record 1 starts at
                    // byte 10.
                    int iRecordStartIndex = RecordCount + j * iUserDataRecordLength;
                    int iClockingDateStartIndex = RecordCount + j * iUserDataRecordLength + iStartIndexClockingNumber;

                    for (i = 0; i < iStartIndexClockingNumber; i++)
                    {
                        bytesClockingNumber[i] = bytesFromFile[iRecordStartIndex + i];
                    }

                    for (i = 0; i < iStatrIndexClockingDateTime; i++)
                    {
                        bytesClockigDateTime[i] = bytesFromFile[iClockingDateStartIndex + i];
                    }


                    // With no number length configured, the byte array is empty and the number
                    // stays 0.
                    int iClockingNumber = 0;
                    if (bytesClockingNumber != null && bytesClockingNumber.Length > 0)
                    {
                        iClockingNumber = Convert.ToInt32(IxdaVio.Fast.ToHexString(bytesClockingNumber), 16);
                    }

                    string sClockingDateTime = IxdaVio.Fast.ToHexString(bytesClockigDateTime);

                    int iClockingDateTime = Convert.ToInt32(sClockingDateTime, 16);
                    // The stored value is a count of seconds added to the configured USB base
                    // date. The result is formatted as yyyy-MM-dd HH:mm:ss, which the DateTime
                    // validation later parses back from text in any culture.
                    DateTime dtClockingDateTime = dt2000.AddSeconds(Convert.ToDouble(iClockingDateTime));

                    DataRow dr = dtFixedColumnWise.NewRow();
                    dr["ClockingNumber"] = iClockingNumber.ToString();
                    dr["ClockingDateTime"] = dtClockingDateTime.ToString("yyyy-MM-dd HH:mm:ss");

                    dtFixedColumnWise.Rows.Add(dr);
                }

            }
        }
        catch
        {
        }
        return dtFixedColumnWise;
    }

    /// <summary>
    /// Returns the text after the first =" with quote marks trimmed from both ends. For Code="17",
    /// IndexOf gives 4, the cut starts at 6, and '17"' trims to "17". Text without =" gives IndexOf
    /// -1, and the result starts at its second character.
    /// </summary>
    private string ExtractFieldValue(string strExtractedFieldExpression)
    {
        string strFieldValue = "";
        int iStartIndex = strExtractedFieldExpression.IndexOf("=\"") + 2;
        strFieldValue = strExtractedFieldExpression.Substring(iStartIndex).Trim('"');
        return strFieldValue;
    }
    /// <summary>
    /// Returns the text before the first =", so Code="17" gives "Code". Text without =" makes
    /// Substring throw ArgumentOutOfRangeException, which the catch in ParseFixedFormatStringText
    /// absorbs.
    /// </summary>
    private string ExtractFieldHeader(string strExtractedFieldExpression)
    {
        string strFieldHeader = "";
        int iStartIndex = strExtractedFieldExpression.IndexOf("=\"");
        strFieldHeader = strExtractedFieldExpression.Substring(0, iStartIndex).Trim('"');
        return strFieldHeader;
    }

    /// <summary>
    /// Returns the bytes from file.
    /// </summary>
    /// <param name="fullFilePath">The full file path.</param>
    /// <returns></returns>
    private byte[] GetBytesFromFile(string fullFilePath)
    {
        // Sizes the buffer to the whole file and reads it in one call. Convert.ToInt32 throws for
        // files of 2 GB or more. The finally block closes the stream even when reading throws.
        FileStream fs = File.OpenRead(fullFilePath);
        try
        {
            byte[] bytes = new byte[fs.Length];
            fs.Read(bytes, 0, Convert.ToInt32(fs.Length));
            fs.Close();
            return bytes;
        }
        finally
        {
            fs.Close();
        }

    }

    #endregion

    #endregion

    /// <summary>
    /// Base date for USB clocking times, converted from the configured USBImportDefaultDate each
    /// time the page object is created. ParseUSBFileData adds each record's seconds count to it.
    /// </summary>
    private DateTime dt2000 = clsCheckDBNull.ToDateTime(ApplicationConfiguration.USBImportDefaultDate); 
}
