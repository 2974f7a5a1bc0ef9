using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using TAClientCommon;
 
public partial class Reports_PopupEmailReport : AdminBaseClass
{
    /// <summary>
    /// refresh control id for refreshing parent page data
    /// </summary>
    private string Refreshbtn
    {
        get
        {
            return clsCheckDBNull.ToStr(Session["lnkRefreshData"]);
        }
    }

    /// <summary>
    /// Page_Load event : binds the report formats on first load
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on first load keeps the view-state items and the user's selection across
        // postbacks. Binding again would also add the items a second time.
        if (!IsPostBack)
        {
            BindReportFormat();
        }
    }

    #region Methods

    /// <summary>
    /// methods used to bind report format
    /// </summary>
    private void BindReportFormat()
    {
        // Each item goes in at index 0, so the last insert ends up first. The final order is the
        // placeholder, then Word, PDF and Excel.
        drpFormat.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.Report_Format.Excel.ToString()), clsEnum.Report_Format.Excel.GetHashCode().ToString()));
        drpFormat.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.Report_Format.PDF.ToString()), clsEnum.Report_Format.PDF.GetHashCode().ToString()));
        drpFormat.Items.Insert(0, new ListItem(clsCommon.ClearTextFromEnum(clsEnum.Report_Format.Word.ToString()), clsEnum.Report_Format.Word.GetHashCode().ToString()));
        // The placeholder's value is "-1", so it can be told apart from a real format value.
        drpFormat.Items.Insert(0, new ListItem("Select report format", "-1"));       
    }

    /// <summary>
    /// methods refresh the parent page data
    /// </summary>
    private void RefreshParentPage()
    {
        // The parent page reads these session values when it refreshes, so they must be stored
        // before this script runs.
        ClientScript.RegisterStartupScript(GetType(), "SetView", "setTimeout('refreshParentDocument(\\'" + Refreshbtn + "\\');', 500);", true);
    }

    #endregion

    #region Events

    /// <summary>
    /// click handler executed when send mail button is clicked
    /// </summary>
    protected void btnSendMail_Click(object sender, EventArgs e)
    {
        Session["EmailAddress"] = clsCheckDBNull.ToStr(txtEmail.Text);
        Session["Report_Format"] = drpFormat.SelectedValue;
        RefreshParentPage();
    }
    #endregion

}
