/*
 * Runs SQL typed into the page against the default Enterprise Library database, but only when the
 * entered password matches a fixed string. With the checkbox ticked, the text runs as a query and
 * its first result table is bound to a grid. Otherwise it runs as a non-query and the count of
 * affected rows is shown. A session flag set on a correct password lets grid paging run the query
 * again. Any error is shown in the label.
 */
using System;
using System.Web.UI;
using Microsoft.Practices.EnterpriseLibrary.Data;

public partial class _DataCheck : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Click handlers run after Page_Load, so clearing the label here keeps a message only for
        // the postback that set it.
        lblDispaly.Text = "";
    }

    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The match is case-sensitive and ignores only leading and trailing spaces.
        if (string.Compare(txtPassword.Text.Trim(), "MAINTENANCE_PASSWORD_PLACEHOLDER") == 0)
        {
            // The flag is set before the query runs, so it stays set even if the query fails.
            Session["DataCheckAuthorized"] = true;
            try
            {
                if (chkSelect.Checked)
                {
                    bindGrid();
                }
                else
                {
                    runQuery();
                }

            }
            catch (Exception ex)
            {
                // Only the outer message and the first inner message are shown; deeper inner
                // exceptions are dropped.
                lblDispaly.Text = ex.Message + "<br/>";
                if (ex.InnerException != null)
                {
                    lblDispaly.Text += ex.InnerException.Message;
                }
            }
        }
        else
        {
            lblDispaly.Text = "You are not authorized";
        }
    }

    private void runQuery()
    {
        try
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = txtQuery.Text.Trim();
            int rowEffected = db.ExecuteNonQuery(System.Data.CommandType.Text, sqlCommand);
            lblDispaly.Text = "Your Query run successfully. <b>" + rowEffected.ToString() + "</b> Rows modified";
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    private void bindGrid()
    {
        try
        {
            Database db = DatabaseFactory.CreateDatabase();
            string sqlCommand = txtQuery.Text.Trim();
            // Only the first result set is bound. A statement that returns no result set leaves no
            // table here, so this index throws.
            System.Data.DataTable dtResult = db.ExecuteDataSet(System.Data.CommandType.Text, sqlCommand).Tables[0];
            gvResult.DataSource = dtResult;
            gvResult.DataBind();
        }
        catch (Exception e)
        {
            throw e;
        }
    }

    protected void gvResult_PageIndexChanging(object sender, System.Web.UI.WebControls.GridViewPageEventArgs e)
    {
        // Paging runs the query again, so it needs the password to have been taken in this
        // session; the password box is not sent back with the page.
        if (Session["DataCheckAuthorized"] == null)
        {
            lblDispaly.Text = "You are not authorized";
            return;
        }
        // The new page index must be set before rebinding. bindGrid reads the query again from the
        // posted-back text box.
        gvResult.PageIndex = e.NewPageIndex;
        bindGrid();
    }
} 
