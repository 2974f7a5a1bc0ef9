/*
 * Lets a user edit one weekday's overtime time bands in a working copy and then write them back
 * into the shared session data set. dtDayBands copies that weekday's rows from table 1 of
 * SessionUtility.tmpTimebandsOverTimeDetailSet into ViewState on first use. Add and Delete change
 * only that copy and rebind the grid. Save replaces the weekday's rows in the session table with
 * the copy and closes the frame.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using TAClientCommon;

/// <summary>
/// The time bands of one weekday of a "Fixed time bands for each day" overtime option. Opened in a
/// frame by ManageWorkingRuleOvertimeOptions (ShowManageTimeBandsForEachDayPage) with Data = encoded
/// "IND=<Weekday>&ID=<WorkingRuleOverTimeOptionID>&OvertimeOption=<option>"; it edits table 1 of the
/// session set tmpTimebandsOverTimeDetailSet and, when saved, calls window.parent.CloseOverTimeWindow().
/// </summary>
public partial class Common_ManageTimeBandsForEachDay : AdminBaseClass
{
    private int Weekday
    {
        // Weekday is decoded from the Data query string on every read, so it stays the same across
        // postbacks.
        get { return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IND")); }
    }

    /// <summary>The day's bands being edited, kept in ViewState until saved.</summary>
    private DataTable dtDayBands
    {
        get
        {
            if (ViewState["dtDayBands"] == null)
            {
                // Clone copies only the schema, so the working copy holds just this weekday's
                // rows. Because it is kept in ViewState, edits survive postbacks without touching
                // the session set until Save.
                DataTable dtBands = SessionUtility.tmpTimebandsOverTimeDetailSet.Tables[1].Clone();
                foreach (DataRow dr in SessionUtility.tmpTimebandsOverTimeDetailSet.Tables[1].Select("Weekday = " + Weekday))
                {
                    dtBands.ImportRow(dr);
                }
                ViewState["dtDayBands"] = dtBands;
            }
            return (DataTable)ViewState["dtDayBands"];
        }
    }

    /// <summary>RowIndex of the option the bands belong to: the saved option's row, or the newest row for an option being added.</summary>
    private object ParentRowIndex
    {
        get
        {
            DataTable dtOptions = SessionUtility.tmpTimebandsOverTimeDetailSet.Tables[0];
            decimal optionId = clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID"));
            DataRow[] drOptions = dtOptions.Select("WorkingRuleOverTimeOptionID = " + optionId);
            // An option ID above zero that matches a row gives that row's RowIndex. Otherwise, for
            // example ID=0 for an option not yet saved, the highest RowIndex in table 0 is used.
            return optionId > 0 && drOptions.Length > 0 ? drOptions[0]["RowIndex"] : dtOptions.Compute("MAX(RowIndex)", "");
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // The modulo maps 7 to 0, so IND=7 shows Sunday and IND=1 shows Monday.
            lblWeekday.Text = ((DayOfWeek)(Weekday % 7)).ToString();
            clsCommon.FillTimeCategoryDropdown(ddlCategory, "Select Category", "", true);
            BindBands();
        }
    }

    private void BindBands()
    {
        gvTimeBands.DataSource = dtDayBands;
        gvTimeBands.DataBind();
    }

    public string GetTimeFormat(object timeValue)
    {
        return clsCommon.DisplayWeeklyHoursBasedOnSystemSettings(clsCheckDBNull.ToTime24(timeValue, "en-US"), true);
    }

    protected void btnAdd_Click(object sender, EventArgs e)
    {
        DataRow dr = dtDayBands.NewRow();
        dr["ParentRowIndex"] = ParentRowIndex;
        // New bands get option reference 0; ParentRowIndex is what ties them to their option.
        dr["WorkingRuleOverTimeOptionIDref"] = 0;
        dr["StartTime"] = clsCommon.ConvertToTime24(txtStartTime.Text);
        dr["EndTime"] = clsCommon.ConvertToTime24(txtEndTime.Text);
        dr["TimeCategoryIdRef"] = clsCheckDBNull.ToDecimal(ddlCategory.SelectedValue);
        dr["TimeCategoryCode"] = ddlCategory.SelectedItem.Text;
        dr["OverTimeOption"] = clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "OvertimeOption"));
        dr["Weekday"] = Weekday;
        dr["WeekdayName"] = lblWeekday.Text;
        dtDayBands.Rows.Add(dr);
        txtStartTime.Text = txtEndTime.Text = "";
        BindBands();
    }

    protected void gvTimeBands_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // The grid is bound directly to this table, so the grid's row index is also the table's
        // row index.
        dtDayBands.Rows.RemoveAt(e.RowIndex);
        BindBands();
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        DataTable dtBands = SessionUtility.tmpTimebandsOverTimeDetailSet.Tables[1];
        // Select returns an array, so rows can be removed from the table while this loop runs.
        foreach (DataRow dr in dtBands.Select("Weekday = " + Weekday))
        {
            dtBands.Rows.Remove(dr);
        }
        foreach (DataRow dr in dtDayBands.Rows)
        {
            dtBands.ImportRow(dr);
        }
        // Commits the removals and imports, so the table is left with no pending row states.
        dtBands.AcceptChanges();
        ClientScript.RegisterStartupScript(GetType(), "Close", "window.parent.CloseOverTimeWindow();", true);
    }
}
