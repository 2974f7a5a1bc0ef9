/*
 * Enables or disables the quick-add buttons for clockings, employees and absences from the current
 * user's insert rights. On first load only, SetPageAccessRights either grants all three to a
 * system admin or reads the user's rights for the three menus in one query. Each flag is stored in
 * ViewState through the properties, so later postbacks see the same values without a new query. A
 * button without its right is disabled and also given an onclick that returns false.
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
using DAL;
using EAL;
using TAClientCommon;
public partial class UserControl_ucQuickAdd : System.Web.UI.UserControl
{

    #region "Events"

    /// <summary>
    /// Event occurs on Page Load.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack == false)
        {
            //#Check Access Rights
            SetPageAccessRights();
        }
    }

    #endregion

    /// <summary>
    /// Method to Check Access Rights
    /// </summary>
    private void SetPageAccessRights()
    {
        if (SessionUtility.IsSystemAdmin == false)
        {
            //#Check Access Right
            string strCurrentMenuID = clsEnum.Menu.Manage_Employee.GetHashCode().ToString() + "," + clsEnum.Menu.Book_UnBook_Absence.GetHashCode().ToString() + "," + clsEnum.Menu.Add_a_Clocking.GetHashCode().ToString();
            clsUserRightsDetailDAL objUserRightsDetailDAL = new clsUserRightsDetailDAL();
            DataTable dt = objUserRightsDetailDAL.GetQuickMenuRightsByUserIdAndMenuIdList(SessionUtility.UserID, strCurrentMenuID);

            // An empty result skips all three lookups, leaving each right at whatever its getter
            // yields for an unset ViewState key.
            if (dt.Rows.Count > 0)
            {
                // Select filters the in-memory table by menu id; only the first matching row's
                // IsInsert counts, and no match leaves that right unassigned.
                DataRow[] drArrUserRightByLogIn = dt.Select("MenuIdRef = " + clsEnum.Menu.Manage_Employee.GetHashCode().ToString());

                if (drArrUserRightByLogIn.Length > 0)
                {
                    HasEmployeeInsertRights = clsCheckDBNull.ToBool(drArrUserRightByLogIn[0]["IsInsert"]);
                }
                drArrUserRightByLogIn = null;
                //#Other Right
                drArrUserRightByLogIn = dt.Select("MenuIdRef = " + clsEnum.Menu.Book_UnBook_Absence.GetHashCode().ToString());

                if (drArrUserRightByLogIn.Length > 0)
                {
                    HasHolidayInsertRights = clsCheckDBNull.ToBool(drArrUserRightByLogIn[0]["IsInsert"]);
                }
                drArrUserRightByLogIn = null;

                drArrUserRightByLogIn = dt.Select("MenuIdRef = " + clsEnum.Menu.Add_a_Clocking.GetHashCode().ToString());

                if (drArrUserRightByLogIn.Length > 0)
                {
                    HasClockingInsertRights = clsCheckDBNull.ToBool(drArrUserRightByLogIn[0]["IsInsert"]);
                }
            }

        }
        else
        {
            HasClockingInsertRights = true;
            HasEmployeeInsertRights = true;
            HasHolidayInsertRights = true;
        }

        //#Set Rights Of Buttons
        btnAddClocking.Enabled = HasClockingInsertRights;
        // The added onclick returns false, cancelling the click on the client on top of the
        // disabled state.
        if (HasClockingInsertRights == false)
        {
            btnAddClocking.Attributes.Add("onclick", "javascript:return false;");
        }

        btnAddEmployee.Enabled = HasEmployeeInsertRights;
        if (HasEmployeeInsertRights == false)
        {
            btnAddEmployee.Attributes.Add("onclick", "javascript:return false;");
        }

        btnAddHoliday.Enabled = HasHolidayInsertRights;
        if (HasHolidayInsertRights == false)
        {
            btnAddHoliday.Attributes.Add("onclick", "javascript:return false;");
        }
    }


    #region Properties
    /// <summary>
    /// Gets and sets HasEmployeeInsertRights
    /// </summary>
    public bool HasEmployeeInsertRights
    {
        // Kept in ViewState so the value worked out on first load survives postbacks; the getter
        // converts the stored object through clsCheckDBNull.ToBool.
        get { return clsCheckDBNull.ToBool(this.ViewState["HasEmployeeInsertRights"]); }
        set { this.ViewState["HasEmployeeInsertRights"] = value; }
    }

    /// <summary>
    /// Gets and sets HasClockingInsertRights
    /// </summary>
    public bool HasClockingInsertRights
    {
        get { return clsCheckDBNull.ToBool(this.ViewState["HasClockingInsertRights"]); }
        set { this.ViewState["HasClockingInsertRights"] = value; }
    }
    /// <summary>
    /// Gets and sets HasHolidayInsertRights
    /// </summary>
    public bool HasHolidayInsertRights
    {
        get { return clsCheckDBNull.ToBool(this.ViewState["HasHolidayInsertRights"]); }
        set { this.ViewState["HasHolidayInsertRights"] = value; }
    }
    #endregion
}
