// Designer partial of Admin_ImportEmployeeList (site/Admin/ImportEmployeeList.aspx):
// the controls of the markup that the code-behind uses.
public partial class Admin_ImportEmployeeList
{
    protected global::System.Web.UI.WebControls.Label lblErrorMessage;
    protected global::System.Web.UI.WebControls.Wizard wzImportExcel;
    protected global::System.Web.UI.WebControls.LinkButton lbDownloadSampleFile;
    protected global::System.Web.UI.WebControls.FileUpload uplExcelFile;
    protected global::System.Web.UI.WebControls.LinkButton lbImportedFile;
    protected global::System.Web.UI.WebControls.LinkButton lbUploadNew;
    protected global::System.Web.UI.WebControls.Label lblUploadedFilePath;
    protected global::System.Web.UI.WebControls.Label lblErrorMsgSelectFields;
    protected global::System.Web.UI.WebControls.GridView gvFields;
    protected global::System.Web.UI.WebControls.Label lblTotalRecords;
    protected global::System.Web.UI.WebControls.Label lblValidRecords;
    protected global::System.Web.UI.WebControls.Label lblInvalidRecords;
    protected global::System.Web.UI.WebControls.GridView gvInvalidRecord;
}
