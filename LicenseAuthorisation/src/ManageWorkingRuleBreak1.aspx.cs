/*
 * Edits one working-rule break inside a page hosted by a parent window, using a two-table DataSet
 * kept in session. Table 0 holds break rows keyed by an in-memory RowIndex, and table 1 holds
 * per-break detail rows linked to them through ParentRowIndex. On first load the "Data" query
 * string chooses edit or add mode, and the chosen row and its detail rows are copied into view
 * state. Grid edits and changes to the break count act on those view-state tables. Submit
 * validates them, writes them back into a rebuilt session set, and asks the parent window to
 * refresh.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using TA.AuthenticationLibrary;
using TA.BusinessLogicLayer;
using TA.ClientData;
using TAClientCommon;

public partial class Common_ManageWorkingRuleBreak1 : AdminBaseClass
{
    #region Properties

    /// <summary>
    /// When session holds nothing, a new empty two-table set is returned without being stored, so
    /// every get builds a fresh set until the setter runs.
    /// </summary>
    private DataSet dsBreakDetails
    {
        get
        {
            if (SessionUtility.tmpWorkingRuleBreakDetailsTable == null)
                return CreateWorkingRuleBreakDetailSet();
            else
                return SessionUtility.tmpWorkingRuleBreakDetailsTable;

        }
        set
        {
            SessionUtility.tmpWorkingRuleBreakDetailsTable = value;
        }
    }

    private string BreakGridMode
    {
        get { return clsCheckDBNull.ToStr(ViewState["BreakGridMode"]); }
        set { ViewState["BreakGridMode"] = value; }
    }

    /// <summary>
    /// The first read caches table 0 of the session set in view state, and after a postback the
    /// table is restored from view state. Edits here reach session only when btnSubmit_Click
    /// rebuilds the set.
    /// </summary>
    private DataTable dtBreak
    {
        get
        {
            if (ViewState["dtBreak"] == null)
                ViewState["dtBreak"] = dsBreakDetails.Tables[0];

            return (DataTable)ViewState["dtBreak"];
        }
        set
        {
            ViewState["dtBreak"] = value;
        }
    }

    /// <summary>
    /// Holds only the detail rows of the break being edited; starts as an empty table with the
    /// detail schema.
    /// </summary>
    private DataTable dtBreakDetails
    {
        get
        {
            if (ViewState["dtBreakDetails"] == null)
                ViewState["dtBreakDetails"] = CreateWorkingRuleBreakDetailTable();

            return (DataTable)ViewState["dtBreakDetails"];
        }
        set
        {
            ViewState["dtBreakDetails"] = value;
        }
    }

    /// <summary>
    /// Read from the "ID" value packed in the "Data" query string; a positive value marks a break
    /// that already has a stored ID.
    /// </summary>
    private decimal WorkingRuleBreakID
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "ID")); }
    }

    /// <summary>
    /// The in-memory key of the edited break, matched against RowIndex in table 0 and
    /// ParentRowIndex in table 1.
    /// </summary>
    private int RowIndex
    {
        get { return clsCheckDBNull.ToInt(ViewState["RowIndex"]); }
        set { ViewState["RowIndex"] = value; }
    }

    /// <summary>
    /// The position of the edited row in dtBreak.Rows, which is not the same thing as its RowIndex
    /// key.
    /// </summary>
    private int TableRowIndex
    {
        get { return clsCheckDBNull.ToInt(ViewState["TableRowIndex"]); }
        set { ViewState["TableRowIndex"] = value; }
    }
    #endregion

    #region UserDefinedFunctions
    /// <summary>
    /// Inserting at index a while the list already holds a items appends, so both lists end up
    /// ordered 0 to 60.
    /// </summary>
    private void BindRoundingDropdown()
    {
        for (int a = 0; a <= 60; a++)
        {
            drpBreakClockingRounding.Items.Insert(a, new ListItem(a.ToString(), a.ToString()));
            drpBreakGraceMinutes.Items.Insert(a, new ListItem(a.ToString(), a.ToString()));
        }
    }
    /// <summary>
    /// The checks run in order and only the first failure is shown in lblErrorMsg.
    /// </summary>
    private bool IsDataValid()
    {
        string strErrMsg = "";


        // Single quotes are doubled for the filter expression (O'Neil becomes 'O''Neil'), and the
        // current row is excluded by its RowIndex so re-saving an unchanged name passes.
        if (dtBreak.Select("WorkingRuleBreakName = '" + txtBreakName.Text.Replace("'", "''") + "' AND RowIndex <> " + RowIndex.ToString()).Length > 0)
        {
            strErrMsg = "Working rule break name already exist.";
        }
        else if (dtBreakDetails.Select("BreakDuration = 0").Length > 0)
        {
            strErrMsg = "Break duration can not be zero.";
        }
        else if (clsCheckDBNull.ToInt(drpBreakGraceMinutes.SelectedValue) > clsCheckDBNull.ToInt(drpBreakClockingRounding.SelectedValue))
        {
            // For example, grace 10 with rounding 5 fails, while grace 5 with rounding 5 passes.
            strErrMsg = "Grace minutes must be less than or equal to rounding minutes.";
        }

        if (strErrMsg != "")
        {
            lblErrorMsg.Text = strErrMsg;
            return false;
        }
        return true;

    }
    private void RefreshParentPage()
    {
        // The script runs after a 500 ms delay and calls Refresh on the parent window.
        ClientScript.RegisterStartupScript(this.GetType(), "SetView", "setTimeout('window.parent.Refresh();', 500);", true);

    }

    /// <summary>
    /// Finds the row by stored break ID first and by RowIndex otherwise, and expects Select to
    /// return at least one match. Page_Load calls this only when one of the two values is positive.
    /// </summary>
    private void FillControlsForEditMode()
    {
        dtBreak = dsBreakDetails.Tables[0];

        if (WorkingRuleBreakID > 0)
            TableRowIndex = dtBreak.Rows.IndexOf(dtBreak.Select("WorkingRuleBreakID = " + WorkingRuleBreakID.ToString())[0]);
        else if (RowIndex > 0)
            TableRowIndex = dtBreak.Rows.IndexOf(dtBreak.Select("RowIndex = " + RowIndex.ToString())[0]);

        DataRow dr = dtBreak.Rows[TableRowIndex];

        txtBreakName.Text = clsCheckDBNull.ToStr(dr["WorkingRuleBreakName"]);
        drpNoOfBreaks.SelectedValue = clsCheckDBNull.ToStr(dr["NoOfBreaks"]);
        // Only the time of day in HoursAfterBreaks is shown, formatted by the system hour setting.
        txtNoOfBreakHours.Text = clsCommon.DisplayHoursBasedOnSystemSettings(clsCheckDBNull.ToDateTime(dr["HoursAfterBreaks"]).ToShortTimeString(), true, true);
        drpBreakClockingRounding.SelectedValue = clsCheckDBNull.ToStr(dr["RoundingMinutes"]);
        drpBreakGraceMinutes.SelectedValue = clsCheckDBNull.ToStr(dr["GraceMinutes"]);
        chkIsScheduled.Checked = clsCheckDBNull.ToBool(dr["IsScheduled"]);
        // Scheduled breaks show no count or hours, matching what chkIsScheduled_CheckedChanged
        // does when the box is ticked.
        if (chkIsScheduled.Checked == true)
        {
            drpNoOfBreaks.SelectedValue = "0";
            drpNoOfBreaks.Enabled = false;
            txtNoOfBreakHours.Text = "__:__";
            txtNoOfBreakHours.Enabled = false;
        }

        chkMon.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Monday"]);
        chkTue.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Tuesday"]);
        chkWed.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Wednesday"]);
        chkThu.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Thursday"]);
        chkFri.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Friday"]);
        chkSat.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Saturday"]);
        chkSun.Checked = clsCheckDBNull.ToBool(dr["IsBreakApplied_Sunday"]);

        // Copies this break's detail rows from the session set into the view-state detail table
        // that the grid binds to.
        DataRow[] drMultipleBreakDetailRow = dsBreakDetails.Tables[1].Select("ParentRowIndex = " + RowIndex);
    
        foreach (DataRow dr1 in drMultipleBreakDetailRow)
        {
            dtBreakDetails.ImportRow(dr1);
        }

        BindBreakGrid();
    }

    /// <summary>
    /// An empty table is bound as null so the grid renders no data rows; cell spacing is set to 1
    /// only when rows exist.
    /// </summary>
    private void BindBreakGrid()
    {
        if (dtBreakDetails != null && dtBreakDetails.Rows.Count > 0)
        {
            gvBreaks.DataSource = dtBreakDetails;
            gvBreaks.DataBind();
            gvBreaks.CellSpacing = 1;
        }
        else
        {
            gvBreaks.DataSource = null;
            gvBreaks.DataBind();
            gvBreaks.CellSpacing = 0;
        }

    }

    /// <summary>
    /// Works on a copy of table 0 so the new placeholder row reaches session only on submit.
    /// </summary>
    private void FillControlsForAddMode()
    {
        txtBreakName.Text = "";
        drpNoOfBreaks.SelectedValue = "0";
        txtNoOfBreakHours.Text = "";
        dtBreak = dsBreakDetails.Tables[0].Copy();
        BindBreakGrid();
        DataRow dr = dtBreak.NewRow();
        dr["WorkingRuleBreakID"] = 0;
        dr["WorkingRuleIDref"] = 0;
        // A temporary 0 fills the key so that MAX below sees a number. For example, with existing
        // keys 1, 2 and 3, MAX is 3 and the new row gets 4; with no earlier rows it gets 1.
        dr["RowIndex"] = 0;

        dtBreak.Rows.Add(dr);
        dtBreak.AcceptChanges();

        RowIndex = clsCheckDBNull.ToInt(dtBreak.Compute("MAX(RowIndex)", "")) + 1;
        TableRowIndex = dtBreak.Rows.IndexOf(dr);
        dtBreak.Rows[TableRowIndex]["RowIndex"] = RowIndex;
        dtBreak.AcceptChanges();
    }
    /// <summary>
    /// Binds the number of breaks items.
    /// </summary>
    private void BindIN_OUTClockingMinutes()
    {
        // Only values 0 to 12 pass the condition, so the break count is limited to twelve.
        for (int a = 0; a <= 60; a++)
        {
            if (a < 13)
                drpNoOfBreaks.Items.Insert(a, new ListItem(a.ToString(), a.ToString()));
        }
    }

    /// <summary>
    /// Copies grid inputs into dtBreakDetails by position, which relies on grid row i having been
    /// bound from table row i. ParentRowIndex is stamped so every row links to the edited break.
    /// </summary>
    private void SaveGridValues()
    {
        for (int i = 0; i < gvBreaks.Rows.Count; i++)
        {
            dtBreakDetails.Rows[i]["ParentRowIndex"] = RowIndex;
            dtBreakDetails.Rows[i]["IsPaidBreak"] = clsCheckDBNull.ToBool(((CheckBox)gvBreaks.Rows[i].FindControl("chkIsPaidBreak")).Checked);
            dtBreakDetails.Rows[i]["BreakDuration"] = ((DropDownList)gvBreaks.Rows[i].FindControl("drpBreakDuration")).SelectedValue;
        }
    }


    /// <summary>
    /// Method to Add/Delete Rows to DataTable based on No Of breaks dropdown value
    /// </summary>
    private DataTable BindMultipleBreaksTable()
    {
        // Grows or shrinks dtBreakDetails to the selected count. For example, with 2 rows,
        // choosing 5 adds 3 blank rows and choosing 1 removes the last row, so the earlier rows
        // keep their entries.
        int intAddableRow = 0, intInitialRows = dtBreakDetails.Rows.Count;

        if (clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) >= dtBreakDetails.Rows.Count)
        {
            intAddableRow = clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) - dtBreakDetails.Rows.Count;
            for (int count = 0; count < intAddableRow; count++)
            {
                DataRow dr = dtBreakDetails.NewRow();
                // A position beyond the end of the collection makes InsertAt append the row.
                dtBreakDetails.Rows.InsertAt(dr, intInitialRows + 1);
            }
        }
        else
        {
            intAddableRow = dtBreakDetails.Rows.Count - clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue);

            for (int count = 0; count < intAddableRow; count++)
            {
                dtBreakDetails.Rows.RemoveAt((dtBreakDetails.Rows.Count - 1));
            }
        }

        dtBreakDetails.AcceptChanges();

        return dtBreakDetails;
    }

    /// <summary>
    /// Creating the structure of working time table
    /// </summary>
    /// <remarks>
    /// This function creates the set and table with structures with empty data.
    /// </remarks> 
    /// <returns>WorkingRuleBreakDetailTable the DataSet contains WorkingRule Break Data Structure</returns>
    private DataSet CreateWorkingRuleBreakDetailSet()
    {
        // Table 0 holds break rows and table 1 reuses the detail schema, so rows can move between
        // tables by ItemArray with the same column order.
        DataSet dsWorkingRuleBreakDetail = new DataSet();
        DataTable dtWorkingRuleBreak = new DataTable();
        dtWorkingRuleBreak.TableName = "dtBreak";
        dtWorkingRuleBreak.Columns.Add("RowIndex", typeof(System.Int32));
        dtWorkingRuleBreak.Columns.Add("WorkingRuleBreakID", typeof(System.Decimal));
        dtWorkingRuleBreak.Columns.Add("WorkingRuleIDref", typeof(System.Decimal));
        dtWorkingRuleBreak.Columns.Add("WorkingRuleBreakName", typeof(System.String));
        dtWorkingRuleBreak.Columns.Add("HoursAfterBreaks", typeof(System.DateTime));
        dtWorkingRuleBreak.Columns.Add("NoOfBreaks", typeof(System.Int32));
        dtWorkingRuleBreak.Columns.Add("RoundingMinutes", typeof(Int32));
        dtWorkingRuleBreak.Columns.Add("GraceMinutes", typeof(Int32));
        dtWorkingRuleBreak.Columns.Add("IsScheduled", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Monday", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Tuesday", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Wednesday", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Thursday", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Friday", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Saturday", typeof(System.Boolean));
        dtWorkingRuleBreak.Columns.Add("IsBreakApplied_Sunday", typeof(System.Boolean));
        
        dsWorkingRuleBreakDetail.Tables.Add(dtWorkingRuleBreak);

        dsWorkingRuleBreakDetail.Tables.Add(CreateWorkingRuleBreakDetailTable());

        return dsWorkingRuleBreakDetail;

    }

    /// <summary>
    /// Creates working rule break details
    /// </summary>
    private DataTable CreateWorkingRuleBreakDetailTable()
    {
        // This column order must match table 1 of the session set, because submit copies rows by
        // ItemArray.
        DataTable dtWorkingRuleBreakDetails = new DataTable
        {
                                                                TableName = "dtBreakDetails",
                                                                Columns =
                                                                    {
                                                                        {"ParentRowIndex", typeof (Int32)},
                                                                        {"WorkingRuleBreakDetailID", typeof (decimal)},
                                                                        {"WorkingRuleBreakIDref", typeof(decimal)},
                                                                        {"BreakDuration", typeof (int)},
                                                                        {"IsPaidBreak", typeof(bool)}
                                                                    }
                                                            }.Copy();
        return dtWorkingRuleBreakDetails;
    }

    #endregion

    #region EventHandler
    /// <summary>
    /// For binding drop downs with data
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        /* Load All the static values*/
        if (!this.IsPostBack)
        {
            // The "IND" value carries the RowIndex of a break that exists only in memory and has
            // no stored ID yet.
            RowIndex = clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "IND"));

            BindRoundingDropdown();
            // This is the starting position; edit mode recomputes it from the matched row, and add
            // mode from the new row.
            TableRowIndex = RowIndex;
            // Bind number of breaks
            BindIN_OUTClockingMinutes();
            // Applies the hour input mask to the hours-after-breaks text box.
            clsCommon.SetHourMasking(meeNoOfBreakHours, null, true);
            // Bind If Edit Mode else Throws the default values for Add Mode
            if (this.WorkingRuleBreakID > 0 || RowIndex > 0)
            {
                FillControlsForEditMode();
            }
            else
            {
                FillControlsForAddMode();
            }
            BindBreakGrid();
            txtBreakName.Focus();
        }
    }
    #endregion

    /// <summary>
    /// Grid values are saved before resizing so typed durations and paid flags survive the rebind.
    /// More than six breaks gives the container a fixed 200px height.
    /// </summary>
    protected void drpNoOfBreaks_SelectedIndexChanged(object sender, EventArgs e)
    {
        SaveGridValues();
        BindMultipleBreaksTable();
        BindBreakGrid();
        txtNoOfBreakHours.Focus();
        if (clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue) > 6)
        {
            divBreak.Style.Add("height", "200px");
        }
        else { divBreak.Style.Add("height", "100%"); }
    }
    /// <summary>
    /// Each row gets its own 0–60 duration list, then the row's stored duration and paid flag are
    /// selected.
    /// </summary>
    protected void gvBreaks_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            DropDownList drpBreakDuration = (DropDownList)e.Row.FindControl("drpBreakDuration");
            DataRowView drv = (DataRowView)e.Row.DataItem;

            for (int a = 0; a <= 60; a++)
            {
                drpBreakDuration.Items.Insert(a, new ListItem(a.ToString(), a.ToString()));
            }
            drpBreakDuration.SelectedValue = clsCheckDBNull.ToStr(drv["BreakDuration"]);
            ((CheckBox)e.Row.FindControl("chkIsPaidBreak")).Checked = clsCheckDBNull.ToBool(drv["IsPaidBreak"]);
        }
    }
    /// <summary>
    /// Ticking the box sets the count to 0 and runs the count handler directly to clear the detail
    /// rows. That handler does not read its sender or arguments, so passing null is accepted.
    /// </summary>
    protected void chkIsScheduled_CheckedChanged(object sender, EventArgs e)
    {
        if (chkIsScheduled.Checked == true)
        {

            txtNoOfBreakHours.Text = "__:__";
            drpNoOfBreaks.SelectedValue = "0";
            drpNoOfBreaks_SelectedIndexChanged(null, null);
            drpNoOfBreaks.Enabled = false;
            txtNoOfBreakHours.Enabled = false;
        }
        else
        {
            drpNoOfBreaks.Enabled = true;
            txtNoOfBreakHours.Enabled = true;
        }

    }
    /// <summary>
    /// Grid values are saved first so the zero-duration check sees what the user entered.
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        SaveGridValues();
        if (IsDataValid())
        {
            //Copy the Values to the 1st table on the click of the Working Rule ManageBreak Submit Button

            dtBreak.Rows[TableRowIndex]["RowIndex"] = RowIndex;
            // The form values overwrite the edited row in place at TableRowIndex.
            dtBreak.Rows[TableRowIndex]["WorkingRuleBreakName"] = txtBreakName.Text;
            dtBreak.Rows[TableRowIndex]["NoOfBreaks"] = clsCheckDBNull.ToInt(drpNoOfBreaks.SelectedValue);
            // Today's date is joined with the entered time so the value fits a DateTime column;
            // only the time part is read back in edit mode.
            dtBreak.Rows[TableRowIndex]["HoursAfterBreaks"] = clsCheckDBNull.ToDateTime(DateTime.Now.ToShortDateString() + " " + clsCommon.ConvertToTime24Fix_Hours_and_Minutes(txtNoOfBreakHours.Text));
            dtBreak.Rows[TableRowIndex]["RoundingMinutes"] = clsCheckDBNull.ToInt(drpBreakClockingRounding.SelectedValue);
            dtBreak.Rows[TableRowIndex]["GraceMinutes"] = clsCheckDBNull.ToInt(drpBreakGraceMinutes.SelectedValue);
            dtBreak.Rows[TableRowIndex]["IsScheduled"] = chkIsScheduled.Checked;

            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Monday"] = chkMon.Checked;
            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Tuesday"] =chkTue.Checked;
            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Wednesday"] =chkWed.Checked;
            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Thursday"] =chkThu.Checked;
            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Friday"] =chkFri.Checked;
            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Saturday"] =chkSat.Checked;
            dtBreak.Rows[TableRowIndex]["IsBreakApplied_Sunday"] = chkSun.Checked;    

            dtBreak.AcceptChanges();

            // Works on a copy of the session details, drops this break's old rows and appends the
            // current ones, leaving other breaks' rows as they were.
            DataTable dtCopyMultipleBreak = dsBreakDetails.Tables[1].Copy();

            DataRow[] drRowsToDelete = dtCopyMultipleBreak.Select("ParentRowIndex = " + RowIndex.ToString());

            foreach (DataRow dr in drRowsToDelete)
            {
                dtCopyMultipleBreak.Rows.Remove(dr);
            }

            for (int i = 0; i < dtBreakDetails.Rows.Count; i++)
            {
                // Rows are added by value array, which depends on both tables sharing the column
                // order from CreateWorkingRuleBreakDetailTable.
                dtCopyMultipleBreak.Rows.Add(dtBreakDetails.Rows[i].ItemArray);
            }
            dtCopyMultipleBreak.AcceptChanges();
            DataSet dsBreakDetailsSet = new DataSet();
            dsBreakDetailsSet.Tables.Add(dtBreak.Copy());
            dsBreakDetailsSet.Tables.Add(dtCopyMultipleBreak);
            dsBreakDetailsSet.AcceptChanges();
            // The rebuilt set replaces the session set, so the parent page and later edits see the
            // saved break.
            dsBreakDetails = dsBreakDetailsSet;

            // Clearing both caches makes the next reads reload from the new session set. The
            // detail getter then starts empty and is refilled with this break's rows, keeping the
            // page consistent for further edits.
            dtBreak = null;
            dtBreakDetails = null;
            foreach (DataRow drDetail in dsBreakDetails.Tables[1].Select("ParentRowIndex = " + RowIndex.ToString()))
                dtBreakDetails.ImportRow(drDetail);

            clsCommon.DisposeOf(dsBreakDetailsSet);
            clsCommon.DisposeOf(dtCopyMultipleBreak);
            // The parent refresh is queued only after a successful save; a failed validation
            // leaves the error message on this page.
            RefreshParentPage();
        }
    }
}
