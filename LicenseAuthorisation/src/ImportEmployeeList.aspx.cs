using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;
using System.Data.OleDb;


using DAL;
using DayPilot.Web.Ui.Menu;
using TAClientCommon;

public partial class Admin_ImportEmployeeList : AdminBaseClass
{
    #region> "Properties:"
    /// <summary>
    /// "Gets or sets the Upload path."
    /// </summary>
    private string UploadFolder
    {
        set { this.ViewState["UploadFolder"] = value; }
        get { return clsCheckDBNull.ToStr(this.ViewState["UploadFolder"]); }
    }
    /// <summary>
    /// "Gets or sets the UploadedFilePath path."
    /// </summary>
    private string UploadedFilePath
    {
        set { this.lblUploadedFilePath.Text = value; }
        get { return clsCheckDBNull.ToStr(this.lblUploadedFilePath.Text); }
    }
    /// <summary>
    /// "Gets or sets the excel file field list."
    /// </summary>
    private DataTable ExcelFileFieldList
    {
        set { this.ViewState["ExcelFileFieldList"] = value; }
        get
        {
            if (this.ViewState["ExcelFileFieldList"] != null)
                return (DataTable)this.ViewState["ExcelFileFieldList"];
            return null;
        }
    }

    /// <summary>
    /// "Gets or sets the selected field list."
    /// </summary>
    private DataTable SelectedFieldList
    {
        set { this.ViewState["SelectedFieldList"] = value; }
        get
        {
            if (this.ViewState["SelectedFieldList"] != null)
                return (DataTable)this.ViewState["SelectedFieldList"];
            return null;
        }
    }
    /// <summary>
    /// "Gets or sets the Start From Line No."
    /// </summary>
    private int StartFromLineNo
    {
        set { this.ViewState["StartFromLineNo"] = value; }
        get { return clsCheckDBNull.ToInt(this.ViewState["StartFromLineNo"]); }
    }
    /// <summary>
    /// "Gets or sets the Date Format."
    /// </summary>
    private string DateFormat
    {
        set { this.ViewState["DateFormat"] = value; }
        get { return clsCheckDBNull.ToStr(this.ViewState["DateFormat"]); }
    }
    /// <summary>
    /// "Gets or sets the Record Count."
    /// </summary>
    private int RecordCount
    {
        set { this.ViewState["RecordCount"] = value; }
        get { return clsCheckDBNull.ToInt(this.ViewState["RecordCount"]); }
    }
    /// <summary>
    /// "Gets or sets the User Record Byte Count."
    /// </summary>
    private int UserRecordByteCount
    {
        set { this.ViewState["UserRecordByteCount"] = value; }
        get { return clsCheckDBNull.ToInt(this.ViewState["UserRecordByteCount"]); }
    }

    /// <summary>
    /// "Property for import file category like Excel, TXT etc."
    /// </summary>
    private int ImportFileCategory
    {
        get { return clsCheckDBNull.ToInt(this.ViewState["ImportFileCategory"]); }
        set { this.ViewState["ImportFileCategory"] = value; }
    }
    /// <summary>
    /// "iDevice id of TA Manager."
    /// </summary>
    private string iDeviceId
    {
        get { return clsCheckDBNull.ToStr(this.ViewState["iDeviceId"]); }
        set { this.ViewState["iDeviceId"] = value; }
    }
    #endregion

    #region> "Event Methods:"
    /// <summary>
    /// "It fires on load of the page."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            this.wzImportExcel.SideBarStyle.Width = Unit.Pixel(170);

            SetPageAccessRights();

            lblErrorMessage.Text = "";
            clsCommon.CreateDirectoryIfNotExists(ApplicationConfiguration.TempUploadPath);
            // Spaces are removed from the user name before it is used as a folder name, so each
            // user has a separate folder under the temp upload path.
            string strCompUploadPath = ApplicationConfiguration.TempUploadPath + SessionUtility.UserName.Replace(" ", "") + "/";
            clsCommon.CreateDirectoryIfNotExists(strCompUploadPath);
            this.UploadFolder = strCompUploadPath;

            lbDownloadSampleFile.Style.Add("display", "");
        }
    }

    /// <summary>
    /// "DataRowBound event."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvInvalidRecord_RowDataBound(object sender, GridViewRowEventArgs e)
    {

    }

    /// <summary>
    /// "Imported file download link click event."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbImportedFile_Click(object sender, EventArgs e)
    {
        clsCommon.DownloadFile(lbImportedFile.CommandArgument, this.Page);
    }
    /// <summary>
    /// "Upload new file click event."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void lbUploadNew_Click(object sender, EventArgs e)
    {
        lbImportedFile.Text = string.Empty;
        lbImportedFile.Visible = lbUploadNew.Visible = false;
    }
    protected void lbDownloadSampleFile_Click(object sender, EventArgs e)
    {
        string fileName = "";
        fileName = clsEnum.ImportFileCategory.CSV_Employee_file.ToString() + ".csv";
        clsCommon.DownloadFile(ApplicationConfiguration.ImportDataSampleFilesFolderPath + fileName, this.Page);
    }
    /// <summary>
    /// "Previous button click event for wizard."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void wzImportExcel_PreviousButtonClick(object sender, WizardNavigationEventArgs e)
    {
        int nextStep = e.NextStepIndex;
        if (nextStep != -1)
        {
            switch (nextStep)
            {
                case 0:
                    {
                        lbImportedFile.Visible = lbUploadNew.Visible = true;
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// "Next button click event for wizard."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void wzImportExcel_NextButtonClick(object sender, WizardNavigationEventArgs e)
    {
        int nextStep = e.NextStepIndex;
        if (nextStep != -1)
        {
            switch (nextStep)
            {
                //Validation of select field index.
                case 1:
                    {
                        // This step can go on without a new file, using the path kept from an
                        // earlier upload, which is the case when the user comes back through
                        // Previous.
                        if (uplExcelFile.HasFile || this.UploadedFilePath != "")
                        {
                            if (uplExcelFile.HasFile)
                            {
                                DateTime d = DateTime.Now;
                                // A timestamp down to the millisecond is added at the front, so
                                // two uploads with the same name do not overwrite each other in
                                // the user's folder. A file that is not an Excel workbook is read as
                                // comma-separated text and saved as .csv.
                                string fileExtension = Path.GetExtension(uplExcelFile.PostedFile.FileName);
                                string fileName = d.ToString("yyyyMMddHHmmssfff") + "_" + Path.GetFileNameWithoutExtension(uplExcelFile.PostedFile.FileName)
                                    + (fileExtension.StartsWith(".xls", StringComparison.OrdinalIgnoreCase) ? fileExtension : ".csv");
                                string fileUploadedPath = this.UploadFolder + fileName;
                                this.UploadedFilePath = Server.MapPath(fileUploadedPath);
                                uplExcelFile.PostedFile.SaveAs(this.UploadedFilePath);
                                lbImportedFile.Text = Path.GetFileName(uplExcelFile.PostedFile.FileName);
                                lbImportedFile.CommandArgument = this.UploadedFilePath;
                            }

                            // SetFieldsView reads the uploaded file, so it has to run after
                            // SaveAs.
                            SetFieldsView();
                            SetActiveViewIndex(1);
                        }
                        else
                        {
                            lblErrorMessage.Text = "Please upload file.";
                            e.Cancel = true;
                        }

                        break;
                    }
                //Validation of excel data rows and import of data.
                case 2:
                    {
                        SetExcelFieldIndexToSelectedFields();
                        ValidateAndImportData();
                        break;
                    }
            }
        }
    }
    /// <summary>
    /// "Finish button click event for wizard."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void wzImportExcel_FinishButtonClick(object sender, WizardNavigationEventArgs e)
    {
        this.ExcelFileFieldList = null;
        this.SelectedFieldList = null;
        // The redirect builds a new page with empty ViewState, which starts the wizard again from
        // the first step.
        Response.Redirect("ImportEmployeeList.aspx");
    }
    #endregion

    #region> "Non Event Methods:"
    /// <summary>
    /// "It sets the page access rights."
    /// </summary>
    private void SetPageAccessRights()
    {
        //Check for page rights.
        if (!((IMasterPage)Master).HasInsertRights)
        {
            // A user without insert rights is sent away on the first load, before any folder is
            // created.
            clsCommon.RedirectToErrorPage(this.Title);
        }
    }
    /// <summary>
    /// "Sets the excel field index to selected fields."
    /// </summary>
    private void SetExcelFieldIndexToSelectedFields()
    {
        //Iterate all the rows in grid view and set selected excel field index to selected fields
        for (int i = 0; i < gvFields.Rows.Count; i++)
        {
            foreach (GridViewRow dr in gvFields.Rows)
            {
                DropDownList ddlExcelFields = (DropDownList)dr.FindControl("ddlFieldList");
                HiddenField hdnColumnNumber = (HiddenField)dr.FindControl("hdnColumnNumber");
                // Rows in the field list are matched by ColumnNumber through the hidden field, not
                // by the grid's position.
                DataRow[] dr1 = this.SelectedFieldList.Select("ColumnNumber = " + clsCheckDBNull.ToStr(hdnColumnNumber.Value));
                // A selected value of 0 or below means "Select Field", and ExcelFieldIndex is then
                // left as it was.
                if (clsCheckDBNull.ToInt(ddlExcelFields.SelectedValue) > 0 && dr1.Length > 0)
                {
                    dr1[0]["ExcelFieldIndex"] = clsCheckDBNull.ToInt(ddlExcelFields.SelectedValue);
                }
            }
        }
    }
    /// <summary>
    /// "Validates the excel data and import data if validation passes for each row."
    /// </summary>
    private void ValidateAndImportData()
    {
        DataTable dtInvalidData = GetUploadDataTableStructure();
        DataTable dtValidData = dtInvalidData.Clone();
        DataTable dtExcelData = GetFieldsDataTable(false);

        //Iterate each row in excel and validate all fields according to rules and set variables
        //and add valid/invalid records into seprate tables.
        long rowIndex = 0;
        long validRecords = 0;
        long inValidRecords = 0;
        foreach (DataRow drExcel in dtExcelData.Rows)
        {
            rowIndex++;
            string errorMessage = string.Empty;
            object value = DBNull.Value;
            DataRow drValid = dtValidData.NewRow();
            //Iterate each field's definition and comapre with excel field information/data.
            foreach (DataRow drFormat in this.SelectedFieldList.Rows)
            {
                string currentColumn = string.Empty;
                // The value is passed by ref and comes back converted, or DBNull when the check
                // fails, so the row holds typed data or DBNull and never raw text.
                currentColumn = ValidateColumnData(drExcel, drFormat, ref value);
                if (currentColumn != string.Empty)
                {
                    // Each failing column adds a leading comma, and the commas are trimmed once
                    // the row is done, so two failures read "A,B".
                    errorMessage += "," + currentColumn;
                }
                drValid[clsCheckDBNull.ToStr(drFormat["Name"])] = value;
            }

            drValid["RowIndex"] = rowIndex;
            drValid["OriginalClockingID"] = Guid.NewGuid().ToString("B");
            drValid["ClockingDeviceConfigurationIDref"] = System.DBNull.Value;
            errorMessage = errorMessage.Trim(',');
            drValid["ErrorMessage"] = errorMessage;
            
            //If validation is ok in current excel row, then load current excel row into valid records datatable.
            if (errorMessage == string.Empty)
            {
                validRecords++;
                dtValidData.LoadDataRow(drValid.ItemArray, true);
            }
            //If validation is not ok in current excel row, then load current excel row into invalid records datatable.
            else if (errorMessage != string.Empty)
            {
                // The valid table is searched first in case this RowIndex was already loaded
                // there. Each RowIndex is new in this loop, so the check only matters if rows are
                // loaded again.
                DataRow[] drChk = dtValidData.Select("RowIndex = " + rowIndex.ToString());
                if (drChk.Length > 0)
                {
                    drChk[0].Delete();
                    validRecords--;
                    dtValidData.AcceptChanges();
                }

                // The invalid count goes up only the first time a RowIndex is seen, so loading one
                // row twice still counts it once.
                if (dtInvalidData.Select("RowIndex = " + clsCheckDBNull.ToStr(drValid["RowIndex"])).Length <= 0)
                {
                    inValidRecords++;
                }
                dtInvalidData.LoadDataRow(drValid.ItemArray, true);
            }
        }

        //If there is any invalid record then display
        //both valid and invalid record count and proceed will be disable in this case
        //else proceed with importing data into database.
        if (inValidRecords > 0)
        {
            lblTotalRecords.Text = (validRecords + inValidRecords).ToString();
            lblValidRecords.Text = validRecords.ToString();
            lblInvalidRecords.Text = inValidRecords.ToString();
            BindInvalidRecords(dtInvalidData);
        }
        else
        {
            // This runs only when every row passed, so dtValidData then holds every row of the
            // file.
            ImportData(dtValidData);
        }
    }

    /// <summary>
    /// "Imports the data."
    /// </summary>
    /// <param name="dtValidData">The dt valid data.</param>
    private void ImportData(DataTable dtValidData)
    {
        clsEmployeeDAL objclsEmployeeDAL = new clsEmployeeDAL();
        string strLoggedInUserId = clsCheckDBNull.ToStr(SessionUtility.UserID);
        //Get the no of Employee limit in Database.
        long iNoOfEmployeeLimit = clsCommon.GetNoOfEmployeeLimit();
        //Call the database layer, import data stored procedure according to import file type.

        DataSet dsInvalidRecords = objclsEmployeeDAL.ImportEmployeeListFile(dtValidData, string.Empty, strLoggedInUserId, iNoOfEmployeeLimit);

        // The procedure returns two tables: table 0 holds the rows it rejected and table 1 holds
        // the saved count in its first cell.
        DataTable dtStatusCode = dsInvalidRecords.Tables[1];
        DataTable dtInvalidRecord = dsInvalidRecords.Tables[0];

        lblTotalRecords.Text = dtValidData.Rows.Count.ToString();
        lblValidRecords.Text = clsCheckDBNull.ToStr(dtStatusCode.Rows[0][0]);
        // The invalid count is the number of rows sent minus the saved count the procedure
        // reports, so rows cut by the employee limit count as invalid too.
        lblInvalidRecords.Text = (dtValidData.Rows.Count - (clsCheckDBNull.ToInt(lblValidRecords.Text))).ToString();

        BindInvalidRecords(dtInvalidRecord);
    }
    /// <summary>
    /// "Binds the invalid records."
    /// </summary>
    /// <param name="dtInvalid">The dt invalid.</param>
    private void BindInvalidRecords(DataTable dtInvalid)
    {
        gvInvalidRecord.DataSource = dtInvalid;
        gvInvalidRecord.DataBind();
    }
    /// <summary>
    /// "To validate column data of excel row."
    /// </summary>
    /// <param name="drExcel">The dr excel.</param>
    /// <param name="drFormat">The dr format.</param>
    /// <returns></returns>
    private string ValidateColumnData(DataRow drExcel, DataRow drFormat, ref object columnValue)
    {
        string strErrorMessage = string.Empty;
        object value = DBNull.Value;

        string columnName = clsCheckDBNull.ToStr(drFormat["Name"]);
        string columnDisplayName = clsCheckDBNull.ToStr(drFormat["DisplayName"]);
        Type dataType = GetDotNetFrameworkType(clsCheckDBNull.ToStr(drFormat["DataType"]));
        bool isRequired = clsCheckDBNull.ToBool(drFormat["IsRequired"]);

        int iExcelFieldIndex = clsCheckDBNull.ToInt(drFormat["ExcelFieldIndex"]);
        int iFixedLineNo = clsCheckDBNull.ToInt(drFormat["FixedLineNo"]);

        //If excel field index is greater than zero then assign its value from excel field.
        if (iExcelFieldIndex > 0)
        {
            // ExcelFieldIndex is 1-based because 0 means "not mapped", so the column read is one
            // less: index 3 reads drExcel column 2.
            value = drExcel[clsCheckDBNull.ToInt(drFormat["ExcelFieldIndex"]) - 1];
        }

        //If fixed line number is greater than zero then above value is read from fixed line same as
        //iDevice and value is assigned from iDevice device dependenct prperty like its id.
        if (iFixedLineNo > 0)
        {
            // A fixed line number overrides any mapped column, so such fields always take
            // iDeviceId even when a file column was picked.
            value = iDeviceId;
        }

        columnValue = value;

        strErrorMessage = ValidateColumnData(columnName, columnDisplayName, dataType, isRequired, ref columnValue);

        return strErrorMessage;
    }
    /// <summary>
    /// "To validate column data of excel row."
    /// </summary>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="columnDisplayName">Display name for error messages.</param>
    /// <param name="dataType">Type of the data.</param>
    /// <param name="isRequired">if set to <c>true</c> [is required].</param>
    /// <param name="columnValue">The column value.</param>
    /// <returns></returns>
    private string ValidateColumnData(string columnName, string columnDisplayName, Type dataType, bool isRequired, ref object columnValue)
    {
        string strErrorMessage = string.Empty;
        object objFinalValue = DBNull.Value;
        //Validation/set data for string fields
        switch (dataType.FullName)
        {
            case "System.String":
                {
                    // An empty string is stored as DBNull (objFinalValue stays DBNull) and not as "".
                    // In the row, it reads back as DBNull.
                    string value = clsCheckDBNull.ToStr(columnValue);

                    if (isRequired && value == string.Empty)
                    {
                        strErrorMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }
                    if (value != string.Empty)
                    {
                        objFinalValue = value;
                    }
                    break;
                }
            //Validation/set data for double fields
            case "System.Double":
                {
                    double value = clsCheckDBNull.ToDbl(columnValue);
                    // TryParse runs on the raw text, and its result is what gets stored. When the
                    // column was not mapped, columnValue is DBNull and ToString() gives an empty
                    // string, so parsing fails, but that is not treated as an error.
                    if (!double.TryParse(columnValue.ToString(),out value))
                    {
                        if (columnValue != DBNull.Value)
                        {
                            strErrorMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                        }
                    }
                    // The mandatory check runs after the parse check and overwrites its message,
                    // so a row shows only one message per column.
                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strErrorMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strErrorMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objFinalValue = value;
                    }
                    else
                    {
                        objFinalValue = DBNull.Value;
                    }
                    break;
                }
            //Validation/set data for long fields
            case "System.Int64":
                {
                    long value = clsCheckDBNull.ToLong(columnValue);
                    // This follows the same order as the Double case: first the parse error for a
                    // value that is present, then the mandatory check, which can overwrite it.
                    if (!long.TryParse(columnValue.ToString(),out value))
                    {
                        if (columnValue != DBNull.Value)
                        {
                            strErrorMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                        }
                    }
                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strErrorMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strErrorMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objFinalValue = value;
                    }
                    else
                    {
                        objFinalValue = DBNull.Value;
                    }
                    break;
                }
            //Validation/set data for decimal fields
            case "System.Decimal":
                {
                    decimal value = clsCheckDBNull.ToDecimal(columnValue);
                    // This follows the same order as the Double case, and the parsed decimal uses
                    // the server's current culture.
                    if (!decimal.TryParse(columnValue.ToString(),out value))
                    {
                        if (columnValue != DBNull.Value)
                        {
                            strErrorMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                        }
                    }
                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strErrorMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strErrorMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objFinalValue = value;
                    }
                    else
                    {
                        objFinalValue = DBNull.Value;
                    }
                    break;
                }
            //Validation/set data for integer fields
            case "System.Int32":
                {
                    int value = clsCheckDBNull.ToInt(columnValue);
                    // This follows the same order as the Double case, and text that is too large
                    // for Int32 is reported as invalid data.
                    if (!int.TryParse(columnValue.ToString(),out value))
                    {
                        if (columnValue != DBNull.Value)
                        {
                            strErrorMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                        }
                    }
                    if (isRequired && columnValue == DBNull.Value)
                    {
                        strErrorMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    if (strErrorMessage == string.Empty && columnValue != DBNull.Value)
                    {
                        objFinalValue = value;
                    }
                    else
                    {
                        objFinalValue = DBNull.Value;
                    }
                    break;
                }
            //Validation/set data for datetime fields
            case "System.DateTime":
                {
                    DateTime value = clsCheckDBNull.ToDateTime(columnValue);

                    // A present value that converts to DateTime.MinValue is taken as unreadable.
                    // Because of this, a real MinValue date in the file can never be imported.
                    if (columnValue != DBNull.Value && value == DateTime.MinValue)
                    {
                        strErrorMessage = string.Format("{0} has some invalid data.", columnDisplayName);
                    }
                    else if (isRequired && value == DateTime.MinValue)
                    {
                        strErrorMessage = string.Format("{0} value is mandatory.", columnDisplayName);
                    }

                    // The default is DBNull, so a date that is empty or invalid is stored as
                    // DBNull and not as MinValue.
                    objFinalValue = DBNull.Value;
                    if (strErrorMessage == "" && value != DateTime.MinValue)
                    {
                        objFinalValue = value;
                    }
                    break;
                }
            //Validation/set data for boolean fields
            case "System.Boolean":
                {
                    // Booleans are never rejected: whatever the value, ToBool produces true or
                    // false and it is stored.
                    bool value = clsCheckDBNull.ToBool(columnValue);
                    objFinalValue = value;
                    break;
                }
        }

        //Asigning Updated Column valur when validation is ok.
        columnValue = objFinalValue;

        return strErrorMessage;
    }
    
    #region> "Page view methods:"
    /// <summary>
    /// "To set active view index of wizard."
    /// </summary>
    /// <param name="index">The index.</param>
    private void SetActiveViewIndex(int index)
    {
        this.wzImportExcel.ActiveStepIndex = index;
    }
    /// <summary>
    /// "Add excel field names and check whether all required field exists in excel file or not."
    /// </summary>
    private void SetFieldsView()
    {
        DataTable dtFields = GetFieldsDataTableByXmlTemplate();
        this.SelectedFieldList = dtFields;
        DataTable dtExcelFields = GetFieldsDataTable(true);

        if (dtExcelFields != null && dtFields != null)
        {
            this.ExcelFileFieldList = dtExcelFields;
            // ExcelFileFieldList is only needed while the grid binds, because
            // gvFields_RowDataBound fills each dropdown from it. It is then cleared to keep it out
            // of ViewState.
            this.SelectedFieldList = dtFields;
            BindFieldsGrid(this.SelectedFieldList);
            this.ExcelFileFieldList = null;
        }
        else
        {
            // When the schema or the file could not be read, the mapping is cleared, so the next
            // step has no field definitions.
            this.SelectedFieldList = null;
        }

        clsCommon.DisposeOf(dtExcelFields);
        clsCommon.DisposeOf(dtFields);
    }
    /// <summary>
    /// "Gets the fields data table and returns it."
    /// </summary>
    /// <param name="IsSelectingHeaderRow">if set to <c>true</c> [is selecting header row].</param>
    /// <returns></returns>
    private DataTable GetFieldsDataTable(bool IsSelectingHeaderRow)
    {
        DataTable dtFileData = new DataTable();

        try
        {
            Type myEnumType = typeof(clsEnum.ImportFileCategory);
            int category = ImportFileCategory;
            // Enum.Parse throws when ImportFileCategory is not a defined value. When it throws,
            // the catch leaves an empty table and shows "Can not read file."
            clsEnum.ImportFileCategory myStatus = (clsEnum.ImportFileCategory)Enum.Parse(myEnumType, category.ToString());
            // An Excel workbook is read through the data layer, any other file as comma-delimited text.
            dtFileData = Path.GetExtension(UploadedFilePath).StartsWith(".xls", StringComparison.OrdinalIgnoreCase) ? clsCommonDAL.SelectExcelSheetData(UploadedFilePath, false) : ParseDelimitedStringText();
                
        }
        catch (Exception)
        {
            lblErrorMessage.Text = "Can not read file.";
        }

        DataTable dtHeaderFields = new DataTable();
        if (IsSelectingHeaderRow)
        {
            dtHeaderFields.Columns.Add("FieldIndex", Type.GetType("System.Int32"));
            dtHeaderFields.Columns.Add("FieldName", Type.GetType("System.String"));
            // One entry is made per file column, named "Field 1", "Field 2" and so on. FieldIndex
            // is 1-based and is saved later as ExcelFieldIndex.
            if (dtFileData != null && dtFileData.Rows.Count > 0)
            {
                for (int i = 1; i <= dtFileData.Columns.Count; i++)
                {
                    DataRow drFieldinfo = dtHeaderFields.NewRow();
                    drFieldinfo["FieldIndex"] = i;
                    drFieldinfo["FieldName"] = "Field " + i.ToString();
                    dtHeaderFields.Rows.Add(drFieldinfo);
                }
            }

            return dtHeaderFields;
        }

        return dtFileData;
    }
    /// <summary>
    /// Gets the fields data table by XML template.
    /// </summary>
    /// <returns></returns>
    private DataTable GetFieldsDataTableByXmlTemplate()
    {
        DataTable dtFields = GetImportDataTableStructure();

        string strDeviceType = "EmployeeCSVReader";

        XmlDocument oXml = new XmlDocument();
        // GetHashCode on an enum returns its underlying int value, so this compares the stored
        // category with that enum member.
        if (ImportFileCategory == clsEnum.ImportFileCategory.Excel_File.GetHashCode())
        {
            oXml.Load(Server.MapPath(ApplicationConfiguration.ImportExcelDataFileSchemaPath));
        }
        else if (ImportFileCategory == clsEnum.ImportFileCategory.USB_Import_File.GetHashCode())
        {
            oXml.Load(Server.MapPath(ApplicationConfiguration.ImportUSBDataFileSchemaPath));
        }
        else
        {            
            oXml.Load(Server.MapPath(ApplicationConfiguration.ImportTextDataFileSchemaPath));
        }

        // Only the first DeviceTemplate of type EmployeeCSVReader is used, and any later one is
        // ignored.
        XmlNodeList xList = oXml.SelectNodes(".//DeviceTemplate[@type='" + strDeviceType + "']");
        if (xList.Count > 0)
        {
            XmlNode xTemplate = xList[0];
            XmlNodeList childNodes = xTemplate.ChildNodes;
            foreach (XmlNode xItem in childNodes)
            {
                switch (xItem.Name.ToLower())
                {
                    //Get Data Start From Line No.
                    case "startline":
                        {
                            StartFromLineNo = clsCheckDBNull.ToInt(xItem.InnerText);
                            break;
                        }
                    //Get Field List.
                    case "fields":
                        {
                            dtFields = GetFieldList(xItem);
                            break;
                        }
                    //Get Date Format.
                    case "dateformat":
                        {
                            DateFormat = clsCheckDBNull.ToStr(xItem.InnerText);
                            break;
                        }
                    //Get Total Record Count.
                    case "recordcount":
                        {
                            RecordCount = clsCheckDBNull.ToInt(xItem.InnerText);
                            break;
                        }
                    //Get User Record Byte Count.
                    case "userrecordbytecount":
                        {
                            UserRecordByteCount = clsCheckDBNull.ToInt(xItem.InnerText);
                            break;
                        }
                }
            }

            clsCommon.DisposeOf(childNodes);
            clsCommon.DisposeOf(xTemplate);
            dtFields.AcceptChanges();
        }
        else
        {
            lblErrorMsgSelectFields.Text = "File schema for this file type is not found.";
            // When it returns null, SetFieldsView skips binding the grid and clears the field
            // list.
            dtFields = null;
        }
        clsCommon.DisposeOf(xList);
        clsCommon.DisposeOf(oXml);
        return dtFields;
    }
    /// <summary>
    /// "Binds the fields grid."
    /// </summary>
    private void BindFieldsGrid(DataTable dt)
    {
        gvFields.DataSource = dt;
        gvFields.DataBind();
    }
    /// <summary>
    /// "Get Import Data TableStructure for the database to create import file."
    /// </summary>
    /// <returns></returns>
    private DataTable GetImportDataTableStructure()
    {
        DataTable dtFields = new DataTable();
        dtFields.Columns.Add(new DataColumn("ColumnNumber", Type.GetType("System.Int32")));
        dtFields.Columns.Add(new DataColumn("Name", Type.GetType("System.String")));
        dtFields.Columns.Add(new DataColumn("DisplayName", Type.GetType("System.String")));
        dtFields.Columns.Add(new DataColumn("IsRequired", Type.GetType("System.Boolean")));
        dtFields.Columns.Add(new DataColumn("DataType", Type.GetType("System.String")));
        dtFields.Columns.Add(new DataColumn("FieldNo", Type.GetType("System.String")));
        dtFields.Columns.Add(new DataColumn("RegexExp", Type.GetType("System.String")));
        dtFields.Columns.Add(new DataColumn("FixedLineNo", Type.GetType("System.Int32")));
        dtFields.Columns.Add(new DataColumn("ExcelFieldIndex", Type.GetType("System.Int32")));
        dtFields.Columns.Add(new DataColumn("ErrorMessage", Type.GetType("System.String")));

        return dtFields;
    }

    /// <summary>
    /// "Create/Gets the upload data table structure based on fields added in excel/TXT file from user."
    /// </summary>
    private DataTable GetUploadDataTableStructure()
    {
        DataTable dtMain = new DataTable();
        dtMain.Columns.Add("RowIndex", Type.GetType("System.Int64"));
        dtMain.Columns.Add("OriginalClockingID");
        dtMain.Columns.Add("ClockingDeviceConfigurationIDref", Type.GetType("System.Int64"));
        //Add columns with the name and datatype from selected fields control info.
        foreach (DataRow dr in this.SelectedFieldList.Rows)
        {
            string columnName = clsCheckDBNull.ToStr(dr["Name"]);
            string datatype = clsCheckDBNull.ToStr(dr["DataType"]);
            DataColumn dc = new DataColumn(columnName, GetDotNetFrameworkType(datatype));
            dtMain.Columns.Add(dc);
        }
        dtMain.Columns.Add("ErrorMessage");

        // GetDotNetFrameworkType returns null for an unknown SQL type name, and DataColumn then
        // treats the column as a string column.
        return dtMain.Copy();
    }
    /// <summary>
    /// "Gets type of the dot net framework from the sql data type specified."
    /// </summary>
    /// <param name="strSqlDbType">Type of the STR SQL db.</param>
    /// <returns></returns>
    private Type GetDotNetFrameworkType(string strSqlDbType)
    {
        Type localDataType = null;
        // Names that are not in this list give null. ValidateColumnData reads dataType.FullName
        // and would throw on a null.
        switch (strSqlDbType.ToUpper())
        {
            case "NVARCHAR":
            case "VARCHAR":
            case "NTEXT":
                {
                    localDataType = Type.GetType("System.String");
                    break;
                }
            case "BIGINT":
                {
                    localDataType = Type.GetType("System.Int64");
                    break;
                }
            case "INT":
                {
                    localDataType = Type.GetType("System.Int32");

                    break;
                }
            case "BIT":
                {
                    localDataType = Type.GetType("System.Boolean");

                    break;
                }
            case "DATETIME":
            case "DATE":
                {
                    localDataType = Type.GetType("System.DateTime");

                    break;
                }
            case "NUMERIC":
            case "DECIMAL":
                {
                    localDataType = Type.GetType("System.Decimal");

                    break;
                }
            case "FLOAT":
                {
                    localDataType = Type.GetType("System.Double");

                    // SQL FLOAT is mapped to Double.
                    break;
                }
        }

        return localDataType;
    }
    /// <summary>
    /// "Gridview row data bound event."
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void gvFields_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DropDownList ddlFieldList = (DropDownList)e.Row.FindControl("ddlFieldList");
            HiddenField hdnColumnNumber = (HiddenField)e.Row.FindControl("hdnColumnNumber");
            RequiredFieldValidator rfvFieldList = (RequiredFieldValidator)e.Row.FindControl("rfvFieldList");
            Label lblRequiredFieldMark = (Label)e.Row.FindControl("lblRequiredFieldMark");

            DataRow dr = ((DataRowView)e.Row.DataItem).Row;
            hdnColumnNumber.Value = clsCheckDBNull.ToStr(dr["ColumnNumber"]);
            rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "Name");
            rfvFieldList.Enabled = clsCheckDBNull.ToBool(dr["IsRequired"]);
            lblRequiredFieldMark.Visible = rfvFieldList.Enabled;

            // Item 0 is the "Select Field" entry, so the preset indexes below pick file fields 1
            // to 10 by position.
            clsCommon.FillDropDownList(ddlFieldList, this.ExcelFileFieldList, "FieldName", "FieldIndex", "Select Field", string.Empty, true, false);

            //Select Employee Number dropdown defaultly on the page load if column name is "EmpNumber".
            if (dr[1].ToString() == "EmpNumber")
            {
                // Employee number defaults to the first file column. The CSV is expected to follow
                // the order of the sample file.
                ddlFieldList.SelectedIndex = 1;
                rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "Empolyee Number");
            }
            //Select Card Number dropdown defaultly on the page load if column name is "CardNumber".
            if (dr[1].ToString() == "CardNumber")
            {
                ddlFieldList.SelectedIndex = 2;
                rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "Card Number");
            }
            //Select First Name dropdown defaultly on the page load if column name is "FirstName".
            if (dr[1].ToString() == "FirstName")
            {
                ddlFieldList.SelectedIndex = 3;
                rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "First Name");
            }
            //Select Sur Name dropdown defaultly on the page load if column name is "Surname".
            if (dr[1].ToString() == "Surname")
            {
                ddlFieldList.SelectedIndex = 4;
                rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "Surname");
            }
            //Select Company dropdown defaultly on the page load if column name is "Company".
            if (dr[1].ToString() == "Company")
            {
                ddlFieldList.SelectedIndex = 5;
            }
            //Select Branch dropdown defaultly on the page load if column name is "Branch".
            if (dr[1].ToString() == "Branch")
            {
                ddlFieldList.SelectedIndex = 6;
            }
            //Select Department dropdown defaultly on the page load if column name is "Department".
            if (dr[1].ToString() == "Department")
            {
                ddlFieldList.SelectedIndex = 7;
            }
            //Select WorkingRuleId dropdown defaultly on the page load if column name is "WorkingRuleId".
            if (dr[1].ToString() == "WorkingRuleId")
            {
                ddlFieldList.SelectedIndex = 8;
            }
            //Select StartDate dropdown defaultly on the page load if column name is "StartDate".
            if (dr[1].ToString() == "StartDate")
            {
                ddlFieldList.SelectedIndex = 9;
                rfvFieldList.ErrorMessage = string.Format("Please select excel field for {0}.", "Employee Start Date");
            }
            //Select WorkingRuleStartDate dropdown defaultly on the page load if column name is "WorkingRuleStartDate".
            if (dr[1].ToString() == "WorkingRuleStartDate")
            {
                ddlFieldList.SelectedIndex = 10;
            }

            clsCommon.DisposeOf(lblRequiredFieldMark);
            clsCommon.DisposeOf(ddlFieldList);
            clsCommon.DisposeOf(rfvFieldList);
            clsCommon.DisposeOf(hdnColumnNumber);
        }
    }
    /// <summary>
    /// "Gets the field list."
    /// </summary>
    /// <param name="xFieldList">The x field list.</param>
    /// <returns></returns>
    private DataTable GetFieldList(XmlNode xFieldList)
    {
        DataTable dtFieldList = GetImportDataTableStructure();

        // ColumnNumber starts at 2: colNo goes up once before the loop and once again for each
        // field.
        int colNo = 0;
        colNo++;
        foreach (XmlNode xField in xFieldList.ChildNodes)
        {
            colNo++;
            DataRow drField = dtFieldList.NewRow();
            drField["ColumnNumber"] = colNo;
            drField["Name"] = string.Empty;
            drField["DisplayName"] = string.Empty;
            drField["IsRequired"] = false;
            drField["FieldNo"] = string.Empty;
            drField["RegexExp"] = string.Empty;
            drField["FixedLineNo"] = 0;
            drField["DataType"] = string.Empty;
            drField["ExcelFieldIndex"] = 0;
            drField["ErrorMessage"] = string.Empty;

            XmlNodeList lstFieldItems = xField.ChildNodes;
            foreach (XmlNode xFieldItem in lstFieldItems)
            {
                switch (xFieldItem.Name.ToLower())
                {
                    case "name":
                        {
                            drField["Name"] = clsCheckDBNull.ToStr(xFieldItem.InnerText);
                            break;
                        }
                    case "displayname":
                        {
                            drField["DisplayName"] = clsCheckDBNull.ToStr(xFieldItem.InnerText);
                            break;
                        }
                    case "isrequired":
                        {
                            drField["IsRequired"] = clsCheckDBNull.ToBool(xFieldItem.InnerText);
                            break;
                        }
                    case "datatype":
                        {
                            drField["DataType"] = xFieldItem.InnerText;
                            break;
                        }
                    case "fieldno":
                        {
                            drField["FieldNo"] = clsCheckDBNull.ToStr(xFieldItem.InnerText);
                            break;
                        }
                    case "regexexp":
                        {
                            drField["RegexExp"] = clsCheckDBNull.ToStr(xFieldItem.InnerText);
                            break;
                        }
                    case "fixedlineno":
                        {
                            // Text such as "3" is stored in an Int32 column, and the DataTable
                            // converts it. Text that is not a number throws.
                            drField["FixedLineNo"] = clsCheckDBNull.ToStr(xFieldItem.InnerText);
                            break;
                        }
                }
            }
            dtFieldList.Rows.Add(drField);
            clsCommon.DisposeOf(lstFieldItems);
        }

        return dtFieldList;
    }
    #endregion

    #region> "File reading methods:"
    /// <summary>
    /// "Parses the CSV text."
    /// </summary>
    /// <returns></returns>
    private DataTable ParseDelimitedStringText()
    {
        string sLine = "";

        DataTable dtFileData = new DataTable();

        bool hasRecords = false;

        try
        {
            StreamReader oTextReader = new StreamReader(this.UploadedFilePath);
            string cDelimiter = ",";
            // Lines before the schema's StartLine (StartFromLineNo) are skipped; without one,
            // every line is data.
            int lineNo = 0;
            while ((sLine = oTextReader.ReadLine()) != null)
            {
                lineNo++;
                if (lineNo < this.StartFromLineNo)
                {
                    continue;
                }
                // The split is a plain one on commas, so quoted commas are not handled, and with
                // cDelimiter fixed to "," the TAB branch is never taken.
                string[] arrStrDelimiter = cDelimiter == "TAB" ? sLine.Split('\t') : sLine.Split(Convert.ToChar(cDelimiter));
                if (arrStrDelimiter.Length > 0)
                {
                    if (!hasRecords)
                    {
                        hasRecords = true;
                        // The first line sets the number of columns. A later line with more fields
                        // than that makes Rows.Add throw, and the catch ends the read and drops
                        // the rows read so far.
                        for (int i = 0; i < arrStrDelimiter.Length; i++)
                        {
                            dtFileData.Columns.Add("Field" + i.ToString());
                        }
                    }

                    dtFileData.Rows.Add(arrStrDelimiter);
                    dtFileData.AcceptChanges();
                }
            }
        }
        catch (Exception)
        {
            lblErrorMessage.Text = "Can not read file.";
            dtFileData = new DataTable();
        }

        return dtFileData;
    }
    /// <summary>
    ///"Parses the FCW string text."
    /// </summary>
    /// <param name="isForHeaderRow">if set to <c>true</c> [is for header row].</param>
    /// <returns></returns>
    private DataTable ParseFCWStringText(bool isForHeaderRow)
    {
        DataTable dtData = new DataTable();
        return dtData;
    }
    /// <summary>
    /// "Parses the fixed format string text."
    /// </summary>
    /// <param name="isForHeaderRow">if set to <c>true</c> [is for header row].</param>
    /// <returns></returns>
    private DataTable ParseFixedFormatStringText(bool isForHeaderRow)
    {
        DataTable dtData = new DataTable();
        return dtData;
    }
    /// <summary>
    /// "Parses the USB import file data."
    /// </summary>
    /// <param name="isForHeaderRow">if set to <c>true</c> [is for header row].</param>
    /// <returns></returns>
    private DataTable ParseUSBFileData(bool isForHeaderRow)
    {
        DataTable dtData = new DataTable();
        dtData.Columns.Add("ClockingNumber");
        dtData.Columns.Add("ClockingDateTime");
        return dtData;
    }
    /// <summary>
    /// "Extracts the field value."
    /// </summary>
    /// <param name="strExtractedFieldExpression">The STR extracted field expression.</param>
    /// <returns></returns>
    private string ExtractFieldValue(string strExtractedFieldExpression)
    {
        string strFieldValue = "";
        // IndexOf returns -1 when there is no '="', and adding 2 then starts the value at
        // character 1.
        int valueStartIndex = strExtractedFieldExpression.IndexOf("=\"") + 2;
        strFieldValue = strExtractedFieldExpression.Substring(valueStartIndex).Trim('"');
        return strFieldValue;
    }
    /// <summary>
    /// "Extracts the field header."
    /// </summary>
    /// <param name="strExtractedFieldExpression">The STR extracted field expression.</param>
    /// <returns></returns>
    private string ExtractFieldHeader(string strExtractedFieldExpression)
    {
        string strFieldValue = "";
        int valueStartIndex = strExtractedFieldExpression.IndexOf("=\"");
        // Without '="' the index is -1, and Substring throws ArgumentOutOfRangeException.
        strFieldValue = strExtractedFieldExpression.Substring(0, valueStartIndex).Trim('"');
        return strFieldValue;
    }
    /// <summary>
    /// "Gets the bytes from file."
    /// </summary>
    /// <param name="fullFilePath">The full file path.</param>
    /// <returns></returns>
    private Byte[] GetBytesFromFile(string fullFilePath)
    {
        FileStream fs = File.OpenRead(fullFilePath);
        try
        {
            // Create a byte array of file stream length
            byte[] bytes = new byte[fs.Length];
            //Read block of bytes from stream into the byte array
            fs.Read(bytes, 0, System.Convert.ToInt32(fs.Length));
            //Close the File Stream
            fs.Close();
            return bytes; //return the byte data
        }
        finally
        {
            fs.Close();
        }

    }

    #endregion

    /// <summary>
    /// This is read while the page is being constructed, so a value that cannot be converted gives
    /// whatever ToDateTime returns for bad input.
    /// </summary>
    readonly DateTime dt2000 = clsCheckDBNull.ToDateTime(ApplicationConfiguration.USBImportDefaultDate);
    #endregion
    
}
