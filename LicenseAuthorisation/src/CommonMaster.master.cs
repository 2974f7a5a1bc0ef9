using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TAClientCommon;
using System.Reflection;
using System.ServiceModel;


public partial class MasterPage_CommonMaster : System.Web.UI.MasterPage
{
    /// <summary>
    /// Shows only the version. This master does no session or rights checks.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        Assembly assembly = Assembly.GetExecutingAssembly();
        System.Version version = assembly.GetName().Version;
        lblVersionNo.Text = "Version No : " + version.Major.ToString() + "." + version.Minor.ToString() + "." + version.Build.ToString() + "." + version.Revision.ToString();
    }
}
