/*
 * Lets a user add several clocking times for one employee on one date. A working table of entries
 * is kept in view state, and the grid is rebuilt from it each time a row is added or deleted.
 * Before each rebuild, BindClockingDataGrid copies the times typed into the grid back into that
 * table, so entries survive the rebind. Saving validates rights, row count, time format and the
 * lock date. It then builds a separate table from the grid's text boxes and sends it to the bulk
 * insert, and finally asks the parent window to refresh.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using TAClientCommon;

public partial class Common_addaclocking : AdminBaseClass
{
    #region Declarations

    /// <summary>
    /// Kept in view state so it survives postbacks: AddNewClockingData sets "Add" and row deletion
    /// clears it. RowDataBound reads it to decide whether delete buttons stay enabled.
    /// </summary>
    public string PageMode
    {
        get { return (string)ViewState["strMode"]; }
        set { ViewState["strMode"] = value; }
    }

    /// <summary>
    /// Created empty on first access, so callers never get null. Because it is stored in view
    /// state, the rows persist between postbacks.
    /// </summary>
    public DataTable dtClockingData
    {
        get
        {
            if (ViewState["dtClockingData"] == null)
            {
                ViewState["dtClockingData"] = CreateClockingDataTableStructure();
            }
            return (DataTable)ViewState["dtClockingData"];
        }
        set { ViewState["dtClockingData"] = value; }
    }

    #endregion

    #region Page Events

    /// <summary>
    /// ActualClockingID is the key that BindClockingDataGrid uses to match grid rows back to table
    /// rows.
    /// </summary>
    private DataTable CreateClockingDataTableStructure()
    {
        DataTable dt = new DataTable();
        DataColumn dc;
        dt.TableName = "dt";

        dc = new DataColumn("ActualClockingID", Type.GetType("System.String"));
        dt.Columns.Add(dc);

        dc = new DataColumn("ClockingDateTime", Type.GetType("System.DateTime"));
        dt.Columns.Add(dc);

        return dt;
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // Marks the date box read-only in the browser so it cannot be typed into, while its value
        // is still posted back and read on the server.
        txtClockingDate.Attributes.Add("readOnly", "readOnly");
        if (!IsPostBack)
        {
            // The first request fills the dropdown and starts the grid with one blank entry;
            // postbacks keep these controls through their own state.
            clsCommon.FillEmployeeDropdown(ddlEmployee, "Select Employee", "", true);

            SetPageAccessRights();
            AddNewClockingData();
            ddlEmployee.Focus();
        }
    }

    #endregion

    #region Events

    protected void btnAddClockingData_Click(object sender, EventArgs e)
    {
        AddNewClockingData();
    }

    protected void btnSaveClockingData_Click(object sender, EventArgs e)
    {
        lblErrmsg.Text = "";

        // SetPageAccessRights only disables the add button, so rights are checked again here
        // before anything is written.
        if ((((IMasterPage)this.Page.Master).HasInsertRights) == false)
        {
            lblErrmsg.Text = "You do not have sufficient rights to insert clocking data.";
            return;
        }

        if (gvClockingData.Rows.Count == 0)
        {
            lblErrmsg.Text = "There must exists atleast one clocking entry.";
            return;
        }

        // Returns true only when every row's time passes validation, so a false result means at
        // least one entry is invalid.
        if (IsAnyClockingRowEmpty() == false)
        {
            lblErrmsg.Text = "Clocking list contains invalid clocking time entry.";
            return;
        }

        // check shift & leave lock 
        if (clsCommon.IsShiftOrLeaveDateValidForCurrentLockDate(clsCheckDBNull.ToDateTime(txtClockingDate.Text)) == false)
        {
            lblErrmsg.Text = "You can not add clocking for date before current lock date.";
            return;
        }

        DAL.clsEmployeeDAL employeeDAL = new DAL.clsEmployeeDAL();
        EAL.clsEmployeeEAL employeeEAL = new EAL.clsEmployeeEAL();
        employeeEAL.EmployeeId = clsCheckDBNull.ToDecimal(ddlEmployee.SelectedValue);
        employeeEAL.ClockingDate = clsCheckDBNull.ToDateTime(txtClockingDate.Text);

        // This local table hides the view-state property of the same name. It is built only from
        // the grid and adds the IsChanged column, leaving the stored table untouched.
        DataTable dtClockingData = new DataTable();
        dtClockingData.Columns.Add("ActualClockingID", Type.GetType("System.String"));
        dtClockingData.Columns.Add("ClockingDateTime", Type.GetType("System.DateTime"));
        dtClockingData.Columns.Add("IsChanged", Type.GetType("System.Boolean"));

        for (int i = 0; i < gvClockingData.Rows.Count; i++)
        {
            // The third cell must render the row's ActualClockingID as plain text;
            // BindClockingDataGrid reads the same cell.
            string strActualClockingID = gvClockingData.Rows[i].Cells[2].Text;
            TextBox txtClocking = (TextBox)gvClockingData.Rows[i].FindControl("txtClocking");

            DataRow drnew = dtClockingData.NewRow();
            drnew["ActualClockingID"] = strActualClockingID;
            // Each row's date comes from the single date box, and only the time differs: the date
            // is formatted as yyyy-MM-dd, followed by a space and the entry converted to 24-hour
            // time.
            drnew["ClockingDateTime"] = 
                clsCheckDBNull.ToDateTime(txtClockingDate.Text).ToString("yyyy-MM-dd") + " " +
                clsCommon.ConvertToTime24(txtClocking.Text);
            // Every row is flagged as changed, because all of them are new entries.
            drnew["IsChanged"] = 1;

            dtClockingData.Rows.Add(drnew);
        }

        dtClockingData.AcceptChanges();
        employeeEAL.dtClockingData = dtClockingData;
        employeeDAL.InsertClockingDataBulkQuickAdd(employeeEAL);

        // Nothing is re-bound here; the parent page is refreshed instead.
        RefreshParentPage();
    }

    #endregion

    #region Set Page Control Properties

    /// <summary>
    /// Only the add button is affected; save and delete are checked elsewhere.
    /// </summary>
    private void SetPageAccessRights()
    {
        if ((((IMasterPage)this.Page.Master).HasInsertRights) == false)
        {
            btnAddClockingData.Enabled = false;
            btnAddClockingData.ToolTip = "You do not have sufficient rights to insert clocking data.";
        }
    }
    
    #endregion

    #region Functions

    /// <summary>
    /// Each new row gets a unique braced GUID string as its key. DateTime.MinValue is a placeholder
    /// until the user types a time.
    /// </summary>
    private void AddNewClockingData()
    {
        PageMode = "Add";
        DataRow dr = dtClockingData.NewRow();
        dr["ActualClockingID"] = Guid.NewGuid().ToString("B");
        dr["ClockingDateTime"] = DateTime.MinValue;
        dtClockingData.Rows.InsertAt(dr, dtClockingData.Rows.Count);
        gvClockingData.EditIndex = dtClockingData.Rows.Count;
        // Binding first harvests the times already typed, so adding a row does not wipe earlier
        // entries.
        BindClockingDataGrid();
        // The new row is appended last, so focus goes to the time box in the grid's final row.
        if (gvClockingData.Rows.Count > 0)
        {
            TextBox txtFocus = (TextBox)gvClockingData.Rows[gvClockingData.Rows.Count - 1].FindControl("txtClocking");
            if (txtFocus != null)
            {
                txtFocus.Focus();
            }
        }
    }
    
    /// <summary>
    /// Works in two passes. First it copies each grid row's typed time into the table row with the
    /// same key. Then it binds the table, or binds null when the table is empty, so the empty-data
    /// template shows with no cell spacing.
    /// </summary>
    private void BindClockingDataGrid()
    {
        if (dtClockingData != null)
        {
            DataRow[] selectedRows = null;

            for (int i = 0; i < gvClockingData.Rows.Count; i++)
            {
                String strID = gvClockingData.Rows[i].Cells[2].Text;
                TextBox txtClocking = (TextBox)gvClockingData.Rows[i].FindControl("txtClocking");
                
                // Matches on the ID text taken from the third cell; rows with no match are left as
                // they are.
                selectedRows = dtClockingData.Select("ActualClockingID='" + strID + "'");

                if (selectedRows != null && selectedRows.Length > 0)
                {
                    selectedRows[0]["ClockingDateTime"] =
                        clsCheckDBNull.ToDateTime(txtClockingDate.Text).ToString("yyyy-MM-dd") + " " +
                        clsCommon.ConvertToTime24(txtClocking.Text);
                }
                // Commits the copied values, so the table holds the typed times before it is bound
                // again.
                dtClockingData.AcceptChanges();
            }

            if (dtClockingData != null && dtClockingData.Rows.Count > 0)
            {
                gvClockingData.DataSource = dtClockingData;
                gvClockingData.DataBind();
                gvClockingData.CellSpacing = 1;
            }
            else
            {
                gvClockingData.DataSource = null;
                gvClockingData.DataBind();
                gvClockingData.CellSpacing = 0;
            }
        }
        else
        {
            gvClockingData.DataSource = null;
            gvClockingData.DataBind();
            gvClockingData.CellSpacing = 0;
        }
    }

    /// <summary>
    /// Stops at the first time that fails validation; an empty grid passes.
    /// </summary>
    private bool IsAnyClockingRowEmpty()
    {
        bool isValid = true;

        for (int i = 0; i < gvClockingData.Rows.Count; i++)
        {
            TextBox txtClocking = (TextBox)gvClockingData.Rows[i].FindControl("txtClocking");

            if (clsCommon.ValidateTime24BySystemSettings(txtClocking.Text.Trim(), true) == false)
            {
                isValid = false;
                break;
            }
        }

        return isValid;
    }

    private void RefreshParentPage()
    {
        // Registered as a startup script, so it runs once the response loads. It waits 500 ms and
        // then calls Refresh on the parent window, which must define that function.
        ClientScript.RegisterStartupScript(this.GetType(), "SetView",
           "setTimeout('window.parent.Refresh();', 500);", true);
    }

    protected void gvClockingData_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        // Clearing the mode means that after a delete, users without delete rights see disabled
        // delete buttons on the rebound rows.
        PageMode = String.Empty;
        // The key is read from the grid's DataKeys before the table row is removed, and both use
        // the same row index.
        String strActualClockingID = clsCheckDBNull.ToStr(gvClockingData.DataKeys[e.RowIndex].Values["ActualClockingID"]);

        dtClockingData.Rows.RemoveAt(e.RowIndex);

        int isNewAdded = clsCheckDBNull.ToInt(gvClockingData.DataKeys[e.RowIndex].Values["IsNewAdded"]);

        try
        {
            // The entry is also deleted from the database only when IsNewAdded converts to zero.
            // Any error text goes to the label, and the grid is still rebound.
            if (isNewAdded == 0)
            {
                DAL.clsEmployeeDAL employeeDAL = new DAL.clsEmployeeDAL();
                employeeDAL.DeleteClockingData(strActualClockingID);
                clsCommon.DisposeOf(employeeDAL);
            }
        }
        catch (Exception ex)
        {
            lblErrmsg.Text = ex.Message;
        }

        BindClockingDataGrid();
    }

    protected void gvClockingData_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        // This row type appears only when the grid is bound with no rows.
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (((IMasterPage)this.Page.Master).HasViewRights == false)
            {
                Label lblNoRecordsFound = (Label)e.Row.FindControl("lblNoRecordsFound");
                lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            }
        }

        if (e.Row.RowType == DataControlRowType.DataRow)
        {
            ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
            // Returning false from the confirm dialog cancels the postback, so no delete happens.
            ibDelete.Attributes.Add("onclick", "javascript:return ConfirmDeleteMessage()");

            AjaxControlToolkit.MaskedEditExtender meeClocking = (AjaxControlToolkit.MaskedEditExtender)e.Row.FindControl("meeClocking");
            RequiredFieldValidator rfvClocking = (RequiredFieldValidator)e.Row.FindControl("rfvClocking");
            TextBox txtClocking = (TextBox)e.Row.FindControl("txtClocking");

            // set hour masking for 12 & 24 hour format 
            clsCommon.SetHourMasking(meeClocking, rfvClocking, true);

            // The delete button stays enabled while the page is in Add mode, even for users
            // without delete rights.
            if (((IMasterPage)this.Page.Master).HasDeleteRights == false &&
                PageMode != "Add")
            {
                ibDelete.ImageUrl = "~/Images/disable_delete.png";
                ibDelete.Enabled = false;
                ibDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibDelete);
            }
        }
    }
    #endregion
}
