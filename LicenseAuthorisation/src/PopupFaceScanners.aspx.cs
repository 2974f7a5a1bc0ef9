/*
 * Lists active face scanners for a source clocking device and records a request to send templates
 * from that device to the scanners the user checks. The source device id arrives in the query
 * string and is kept in Session, so the Send postback still has it. The first load binds the grid.
 * btnSend_Click reads each row's checkbox, joins the checked scanner ids into a comma-separated
 * list and inserts one template-management record. On success, client scripts show a message and
 * refresh the parent page.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using EAL;
using DAL;
using TAClientCommon;
using System.Data;
using System.Collections.Generic;


public partial class Admin_PopupFaceScanners :AdminBaseClass
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Session is overwritten only when the query string carries an id, so postbacks without it
        // keep the earlier value.
        if (!string.IsNullOrEmpty(Request.QueryString["ClockingDeviceConfigurationID"]))
        {
            string clockingDeviceID = Request.QueryString["ClockingDeviceConfigurationID"];
            Session["ClockingDeviceConfigurationID"] = clockingDeviceID;
        }
        if (!IsPostBack)
        {
            BindFaceScanners();
        }
    }
    private void BindFaceScanners()
    {
        clsClockingDeviceConfigurationDAL objFaceScanner=  new clsClockingDeviceConfigurationDAL();
        clsClockingDeviceConfigurationEAL objFaceScannerEAL =  new clsClockingDeviceConfigurationEAL();
        objFaceScannerEAL.ClockingDeviceIDref = 2;
        objFaceScannerEAL.IsActive =true;
        objFaceScannerEAL.ClockingDeviceConfigurationID = Convert.ToDecimal(Session["ClockingDeviceConfigurationID"]);
        DataTable dtFaceScanner = objFaceScanner.SelectAllFaceScanners(objFaceScannerEAL);
        // The Send button is shown only when at least one scanner is listed. Otherwise the grid is
        // bound empty and disabled.
        if (dtFaceScanner != null && dtFaceScanner.Rows.Count > 0)
        {
            btnSend.Visible = true;
            gvDisplayFaceScanners.DataSource = dtFaceScanner;
            gvDisplayFaceScanners.DataBind();
            gvDisplayFaceScanners.CellSpacing = 1;
            clsCommon.DisposeOf(dtFaceScanner);
        }
        else
        {
            btnSend.Visible = false;
            BindEmptyGrid();
        }

    }
    /// <summary>
    /// Binding null clears any earlier rows, and disabling the grid stops interaction with the
    /// empty grid.
    /// </summary>
    private void BindEmptyGrid()
    {
            gvDisplayFaceScanners.DataSource = null;
            gvDisplayFaceScanners.DataBind();
            gvDisplayFaceScanners.CellSpacing = 0;
            gvDisplayFaceScanners.Enabled = false;

    }
    protected void btnSend_Click(object sender, EventArgs e)
    {
        clsEmployeeDAL objEmployeeDAL = new clsEmployeeDAL();
        clsEmployeeEAL objEmployeeEAL = new clsEmployeeEAL();

        clsClockingDeviceTemplateManagementEAL objClockingDeviceTemplateManagementEAL = new clsClockingDeviceTemplateManagementEAL();
        clsClockingDeviceTemplateManagementDAL objClockingDeviceTemplateManagementDAL = new clsClockingDeviceTemplateManagementDAL();

        objClockingDeviceTemplateManagementEAL.ModifiedBy = SessionUtility.UserID;
        objClockingDeviceTemplateManagementEAL.ModifiedDate = System.DateTime.Now;
        objClockingDeviceTemplateManagementEAL.CreatedBy = SessionUtility.UserID;
        objClockingDeviceTemplateManagementEAL.CreatedDate = System.DateTime.Now;

        clsClockingDeviceConfigurationDAL objClockingDeviceConfigurationDAL = new clsClockingDeviceConfigurationDAL();
     
        clsClockingDeviceConfigurationEAL objClockingDeviceConfigurationEAL = new clsClockingDeviceConfigurationEAL();
        const int PAGEINDEX = 1;

        objClockingDeviceConfigurationEAL.ClockingDeviceConfigurationID = Convert.ToDecimal(Session["ClockingDeviceConfigurationID"]);
        objClockingDeviceConfigurationDAL.SelectCustomRecords(objClockingDeviceConfigurationEAL, PAGEINDEX);

        List<decimal> faceScanners= new List<decimal>();
        Boolean flag = false;
        if (gvDisplayFaceScanners.Rows.Count == 0)
        {
            BindEmptyGrid();
         
        }
        // DataKeys[i] and Rows[i] share an index, so each checkbox is matched to its scanner id.
        // The checkbox is looked up in the third cell.
        for (int i = 0; i < gvDisplayFaceScanners.Rows.Count; i++)
        {
            objClockingDeviceTemplateManagementEAL.FromMachineID = Convert.ToDecimal(Session["ClockingDeviceConfigurationID"]);
            decimal id = (decimal)(gvDisplayFaceScanners.DataKeys[i].Value);
            CheckBox chkBox = (CheckBox)gvDisplayFaceScanners.Rows[i].Cells[2].FindControl("chkFaceScanner");
            if (chkBox.Checked == true)
            {
                flag = true;
                objClockingDeviceTemplateManagementEAL.IsSent = false;
                faceScanners.Add(id);

            }
           

        }
        string faceScanner = string.Empty;
        // For example, ids 5 and 9 build "5,9,", and TrimEnd turns that into "5,9" for
        // ToMachineID.
        foreach (decimal name in faceScanners)
        {
            faceScanner = faceScanner + name.ToString() + ",";
        }
        // flag is set only when at least one box is checked. With none checked, the prompt label
        // shows, nothing is inserted and the popup stays open.
        if (flag == true)
        {

            lblSelectCheckBox.Visible = false;
            string faceScanners1 = faceScanner.TrimEnd(new Char[] { ',' }).ToString();
            objClockingDeviceTemplateManagementEAL.ToMachineID = faceScanners1;
            objClockingDeviceTemplateManagementDAL.Insert(objClockingDeviceTemplateManagementEAL); 
        }

        else
        {
            lblSelectCheckBox.Visible = true;
        }

        if (lblSelectCheckBox.Visible == false)
        {
            CloseCurrentPopup();
        }
    }
    /// <summary>
    /// Registers two startup scripts: the page's TemplateSentMessage call, then
    /// window.parent.Refresh after a 500 ms delay.
    /// </summary>
    private void CloseCurrentPopup()
    {
        ClientScript.RegisterStartupScript(GetType(), "Key_TemplateSentMessage", "TemplateSentMessage();", true);
        ClientScript.RegisterStartupScript(GetType(), "SetView", "setTimeout('window.parent.Refresh();', 500);", true);
    }
}
