using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.WebControls;
using AjaxControlToolkit;
using DAL;
using EAL;
using TAClientCommon;

/// <summary>
/// Description : To manage Clocking Data
/// </summary>
public partial class Common_manageclockingdata : AdminBaseClass
{
    #region Properties
    /// <summary>
    /// Get employee id.
    /// </summary>
    private decimal EmployeeID
    {
        get { return clsCheckDBNull.ToDecimal(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "EId")); }
    }

    /// <summary>
    /// Get Clocking Date.
    /// </summary>
    private DateTime ClockingDate
    {
        get
        {
            return clsCheckDBNull.ToDateTime(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "Date"));
        }
    }


    /// <summary>
    /// Get Clocking Number
    /// </summary>
    private string ClockingNumber
    {
        get
        {
            return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "CardNumber"));
        }
    }


    /// <summary>
    /// Get the Actual Clocking Data from datatable stored in view state.
    /// </summary>
    public DataTable dtClockingData
    {
        get { return (DataTable)ViewState["dtClockingData"]; }
        set { ViewState["dtClockingData"] = value; }
    }

    /// <summary>
    /// Get function name from URL to call after saving data.
    /// </summary>
    private string Refreshbtn
    {
        get { return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "btn")); }
    }
    private string Refreshbtn2
    {
        get { return clsCheckDBNull.ToStr(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "btn2")); }
    }


    /// <summary>
    /// Get Clocking Version Type from URL
    /// </summary>
    private int ClockingVersionType
    {
        get
        {
            return clsCheckDBNull.ToInt(clsQueryString.GetValueFromQueryString(Request.QueryString["Data"], "cType"));
        }
    }

    /// <summary>
    /// Store page mode.
    /// </summary>
    public string PageMode
    {
        get { return (string)ViewState["strMode"]; }
        set { ViewState["strMode"] = value; }
    }
    #endregion

    #region Events
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ((IMasterPage)Page.Master).SetUserRights();
            SetPageAccessRights();
   
            dtClockingData = BindDefaultClockingData();
            
            
            BindOriginalClockingDataGrid();
            BindClockingDataGrid();
            btnAddClockingData.Focus();
        }
    }

    /// <summary>
    /// Set rights for various GUI objects on this page.
    /// </summary>
    private void SetPageAccessRights()
    {

        if (!((IMasterPage)Page.Master).HasInsertRights)
        {
            btnAddClockingData.Enabled = false;
            btnAddClockingData.ToolTip = "You do not have sufficient rights to insert clocking data.";
        }
    }

    #endregion

    #region GridView Event

    /// <summary>
    /// Get clocking data of the clocking version given in the URL.
    /// </summary>
    /// <returns></returns>
    private DataTable BindDefaultClockingData()
    {
        DataTable dtSource = null;
        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();
        objEmployeeEAL.EmployeeId = EmployeeID;
        objEmployeeEAL.ClockingDate = ClockingDate;
        objEmployeeEAL.ClockingVersion = ClockingVersionType;
        objEmployeeEAL.ClockingNumber = ClockingNumber;
        dtSource = objEmployeeDAL.SelectClockingData(objEmployeeEAL);
        clsCommon.DisposeOf(objEmployeeEAL);
        clsCommon.DisposeOf(objEmployeeDAL);
        return dtSource;
    }

    /// <summary>
    /// Bind original clocking.
    /// </summary>
    private void BindOriginalClockingDataGrid()
    {
        DataTable dtSource = null;
        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();
        objEmployeeEAL.EmployeeId = EmployeeID;
        objEmployeeEAL.ClockingDate = ClockingDate;
        objEmployeeEAL.ClockingVersion = TAClientCommon.clsCheckDBNull.ToInt(clsEnum.ClockingVersion.OriginalClocking);
        objEmployeeEAL.ClockingNumber = ClockingNumber;
        dtSource = objEmployeeDAL.SelectClockingData(objEmployeeEAL);
        clsCommon.DisposeOf(objEmployeeEAL);
        clsCommon.DisposeOf(objEmployeeDAL);
        if (dtSource != null && dtSource.Rows.Count > 0)
        {
            gvOriginalClocking.DataSource = dtSource;
            gvOriginalClocking.DataBind();
            gvOriginalClocking.CellSpacing = 1;
        }
        else
        {
            gvOriginalClocking.DataSource = null;
            gvOriginalClocking.DataBind();
            gvOriginalClocking.CellSpacing = 0;
        }
    }

    /// <summary>
    /// Bind actual clocking data grid.
    /// </summary>
    private void BindClockingDataGrid()
    {
        /* 
         * Here default PageMode is view and we are using a common datatable 
         * to handle all type of operation viz : Add/Update/Delete.
         */

        if (dtClockingData != null)
        {
            DataRow[] drAffectedRows = null;
            /* Updating data in case new or deleted data is added. */
            for (int i = 0; i < gvClockingData.Rows.Count; i++)
            {
                string strID = gvClockingData.Rows[i].Cells[2].Text;
                TextBox txtClocking = (TextBox)gvClockingData.Rows[i].FindControl("txtClocking");
                HiddenField hdnIsChange = (HiddenField)gvClockingData.Rows[i].FindControl("hdnIsChanged");
                drAffectedRows = dtClockingData.Select("ActualClockingID='" + strID + "'");
                if (drAffectedRows != null && drAffectedRows.Length > 0)
                {
                    drAffectedRows[0]["ClockingDateTime"] = ClockingDate.ToString("yyyy-MM-dd") + " " + clsCommon.ConvertToTime24(txtClocking.Text);
                    //while updating record  make IsChanged status also.
                    drAffectedRows[0]["IsChanged"] = TAClientCommon.clsCheckDBNull.ToBool(hdnIsChange.Value);
                }
                dtClockingData.AcceptChanges();
            }

            /*Adding Empty Row To Insert data.*/
            if (PageMode == "Add")
            {
                DataRow dr = dtClockingData.NewRow();
                dr["ActualClockingID"] = Guid.NewGuid().ToString("B");
                dr["ClockingDateTime"] = DateTime.MinValue;
                dr["EmployeeIDref"] = EmployeeID;
                dr["IsNewAdded"] = 1;
                dr["IsChanged"] = TAClientCommon.clsCheckDBNull.ToBool(1);
                if (hfLocationLat.Value != "")
                {
                    dr["Location_Lat"] = Convert.ToDecimal(hfLocationLat.Value);

                }
                if (hfLocationLong.Value != "")
                {
                    dr["Location_Long"] = Convert.ToDecimal(hfLocationLong.Value);
                }
                dr["ClockingType"] = (int)clsEnum.ClockingType.ManualAdded;
                dtClockingData.Rows.InsertAt(dr, dtClockingData.Rows.Count);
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
    /// Refresh parent page on save button click.
    /// </summary>
    private void RefreshParentPage()
    {
        ClientScript.RegisterStartupScript(this.GetType(), "SetView", "setTimeout('refreshParentDocument(\\'" + Refreshbtn + "\\');', 500);", true);
    }

    private void Calculate_RefreshParentPage()
    {
        ClientScript.RegisterStartupScript(this.GetType(), "SetView", "setTimeout('refreshParentDocument(\\'" + Refreshbtn2 + "\\');', 500);", true);
    }
    /// <summary>
    /// Add empty row when addnew button is clicked and make row editable.
    /// </summary>
    protected void btnAddClockingData_Click(object sender, EventArgs e)
    {
        PageMode = "Add";
        BindClockingDataGrid();

        /*
         * Find the newly added row and set focus to the textbox.
         */
        if (gvClockingData.Rows.Count > 0)
        {
            TextBox txtClocking = ((TextBox)gvClockingData.Rows[gvClockingData.Rows.Count - 1].FindControl("txtClocking"));
            if (txtClocking != null)
            {
                txtClocking.Focus();
            }
        }
    }

    /// <summary>
    /// Row Data Bound Event of Original Clocking Grid.
    /// </summary>
    protected void gvOriginalClocking_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        /* If user does not has rights to view page then display appropriate message. */
        if (e.Row.RowType == DataControlRowType.EmptyDataRow)
        {
            if (!((IMasterPage)Page.Master).HasViewRights)
            {
                Label lblNoRecordsFound = ((Label)e.Row.FindControl("lblNoRecordsFound"));
                lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
            }
        }
    }

    /// <summary>
    /// Delete record from gridview and the entire record is deleted after the save button is clicked.
    /// </summary>
    protected void gvClockingData_RowDeleting(object sender, GridViewDeleteEventArgs e)
    {
        PageMode = string.Empty;
        string strClockingDataId = clsCheckDBNull.ToStr(gvClockingData.DataKeys[e.RowIndex].Values["ActualClockingID"]);
        dtClockingData.Rows.RemoveAt(e.RowIndex);
        int isNewAdded = clsCheckDBNull.ToInt(gvClockingData.DataKeys[e.RowIndex].Values["IsNewAdded"]);
        try
        {
            //if item is already stored in database then delete it from database.
            if (isNewAdded == 0)
            {
                clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
                objEmployeeDAL.DeleteClockingData(strClockingDataId);
                clsCommon.DisposeOf(objEmployeeDAL);
                hdnIsDataChanged.Value = "1";
            }
        }
        catch (Exception ex)
        {
            lblErrmsg.Text = ex.Message;
        }

        BindClockingDataGrid();
    }

    /// <summary>
    /// Row Data Bound Event of Clocking Data Grid.
    /// </summary>
    protected void gvClockingData_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        /* If user does not has rights to view page then display appropriate message. */
        if (e.Row.RowType == DataControlRowType.EmptyDataRow && !((IMasterPage)Page.Master).HasViewRights)
        {
            Label lblNoRecordsFound = ((Label)e.Row.FindControl("lblNoRecordsFound"));
            lblNoRecordsFound.Text = "You do not have sufficient rights to view records.";
        }
        else if (e.Row.RowType == DataControlRowType.DataRow)
        {
            /*Ask for confirmation before deleting.*/
            ((ImageButton)e.Row.FindControl("ibDelete")).Attributes.Add("onclick", "javascript:return ConfirmDeleteMessage()");

            /*Apply appropriate masking according to time format in system setting*/
            MaskedEditExtender mexClocking = (MaskedEditExtender)e.Row.FindControl("meeClocking");
            RequiredFieldValidator rfvClocking = (RequiredFieldValidator)e.Row.FindControl("rfvClocking");
            TextBox txtClocking = (TextBox)e.Row.FindControl("txtClocking");
            HiddenField hdnIsChange = (HiddenField)e.Row.FindControl("hdnIsChanged");
            txtClocking.Attributes.Add("onchange", "javascript:SetIsChanged('" + hdnIsChange.ClientID + "')");
            
            clsCommon.SetHourMasking(mexClocking, rfvClocking, true);

            //If User have no sufficient rights to delete records then Display Appropriate Message on ImageButton.
            if (!((IMasterPage)Page.Master).HasDeleteRights && PageMode != "Add")
            {
                ImageButton ibDelete = (ImageButton)e.Row.FindControl("ibDelete");
                ibDelete.ImageUrl = "~/Images/disable_delete.png";
                ibDelete.Enabled = false;
                ibDelete.ToolTip = "You do not have sufficient rights to delete this record.";
                clsCommon.DisposeOf(ibDelete);
            }
        }
    }

    /// <summary>
    /// Save/update/delete clocking data.
    /// </summary>
    protected void btnSaveClockingData_Click(object sender, EventArgs e)
    {
        lblErrmsg.Text = "";
        /*Apply server side checks for invalid clocking data.*/
        if (!IsAnyInvalidClocking())
        {
            lblErrmsg.Text = "Clocking list contains invalid clocking time entry.";
            return;
        }
        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();
        objEmployeeEAL.EmployeeId = EmployeeID;
        objEmployeeEAL.ClockingDate = ClockingDate;
        objEmployeeEAL.ClockingNumber = ClockingNumber;

        //InserBulk useing Data Table
        DataTable dTable = new DataTable();
        dTable.Columns.Add("ActualClockingID", Type.GetType("System.String"));
        dTable.Columns.Add("ClockingDateTime", Type.GetType("System.DateTime"));
        dTable.Columns.Add("IsChanged", Type.GetType("System.Boolean"));
        dTable.Columns.Add("Location_Lat", Type.GetType("System.Double"));
        dTable.Columns.Add("Location_Long", Type.GetType("System.Double"));        
        dTable.Columns.Add("ClockingType", Type.GetType("System.Int16"));

        for (int Cnt = 0; Cnt < gvClockingData.Rows.Count; Cnt++)
        {

            string ActualClockingID = gvClockingData.Rows[Cnt].Cells[2].Text;
            TextBox txtClocking = (TextBox)gvClockingData.Rows[Cnt].FindControl("txtClocking");
            HiddenField hdnIsChange = (HiddenField)gvClockingData.Rows[Cnt].FindControl("hdnIsChanged");
            DataRow dRow = dTable.NewRow();

            dRow["ActualClockingID"] = ActualClockingID;
            dRow["ClockingDateTime"] = ClockingDate.ToString("yyyy-MM-dd") + " " + clsCommon.ConvertToTime24(txtClocking.Text);
            dRow["IsChanged"] = clsCheckDBNull.ToBool(hdnIsChange.Value);
            dRow["Location_Lat"] = clsCheckDBNull.ToDbl(gvClockingData.DataKeys[Cnt]["Location_Lat"].ToString());
            dRow["Location_Long"] = clsCheckDBNull.ToDbl(gvClockingData.DataKeys[Cnt]["Location_Long"].ToString());
            dRow["ClockingType"] = clsCheckDBNull.ToInt(gvClockingData.DataKeys[Cnt]["ClockingType"].ToString());
            
            dTable.Rows.Add(dRow);
        }
        //Accept the Changes.
        dTable.AcceptChanges();
        //Set the Data table for End Data App Layer with paramter.
        objEmployeeEAL.dtClockingData = dTable;
        //Pass the Collection in Bulk Insert which will save the changed records in database.
        objEmployeeDAL.InsertClockingDataBulk(objEmployeeEAL);

        //If the data is not updated and only one clocking is added first.
        //Automatically make these as updated records.
        if (!TAClientCommon.clsCheckDBNull.ToBool(hdnIsDataChanged.Value)
            && dTable.Rows.Count == 1)
        {
            if(TAClientCommon.clsCheckDBNull.ToDateTime(dTable.Rows[0]["ClockingDateTime"]).ToString("HH:mm")=="00:00")
            {
                hdnIsDataChanged.Value="1";   
            }
        }

        if (TAClientCommon.clsCheckDBNull.ToBool(hdnIsDataChanged.Value))
        {
            Calculate_RefreshParentPage();
        }
        else
        {
            RefreshParentPage();
        }
    }

    /// <summary>
    /// Check for invalid clocking time in the clocking list.
    /// </summary>
    /// <returns></returns>
    private bool IsAnyInvalidClocking()
    {
        bool isOk = true;
        for (int i = 0; i < gvClockingData.Rows.Count; i++)
        {
            TextBox txtClocking = (TextBox)gvClockingData.Rows[i].FindControl("txtClocking");
            if (!clsCommon.ValidateTime24BySystemSettings(txtClocking.Text.Trim(), true))
            {
                isOk = false;
                break;
            }
        }
        return isOk;
    }
    #endregion

    #region Button Events

    /// <summary>
    /// Retrieve data of new calculated clocking and set it as actual data.
    /// </summary>
    protected void btnUseAsActual_Click(object sender, EventArgs e)
    {
        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
        objEmployeeDAL.UpdteActualClockings(EmployeeID, ClockingDate);

        /*Re-bind data for Manage clocking datagrid - existing actual clockings, which creates confusion to user.*/
        dtClockingData = BindDefaultClockingData();
        gvClockingData.DataSource = dtClockingData;
        gvClockingData.DataBind();
        gvClockingData.CellSpacing = 1;

        /*Do not refresh parent page - User may need to go and check with Account rules before using 
         * the data as he cannot come back to this page to check data.
        */
    }


    #endregion

}
