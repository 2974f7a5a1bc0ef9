/*
 * On first load, shows the ID and DATE query-string values in two labels, HTML-encoded so any
 * markup in them is displayed as text. The dropdown change handler has an empty body.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using TimeWatchDAL;
using TimeWatchBusinessLayer;
using TAClientCommon;

public partial class _TestPopup : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            lblId.Text = HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(Request.QueryString["ID"]));
            lblDate.Text = HttpUtility.HtmlEncode(clsCheckDBNull.ToStr(Request.QueryString["DATE"]));
        }
    }

    protected void ddlTest_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
