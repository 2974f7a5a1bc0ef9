// Designer partial of UserControl_ucEmployee (site/UserControl/ucEmployee.ascx):
// the controls of the markup that the code-behind uses.
public partial class UserControl_ucEmployee
{
    protected global::System.Web.UI.WebControls.Label lblErrorMsg;
    protected global::System.Web.UI.WebControls.HiddenField hdnIsLeaveChanged;
    protected global::System.Web.UI.WebControls.HiddenField hdnIsWorkingRuleChanged;
    protected global::System.Web.UI.WebControls.HiddenField hdnIsAppliedpatternChanged;

    // Employee details tab
    protected global::System.Web.UI.WebControls.TextBox txtEmployeeCode;
    protected global::System.Web.UI.WebControls.DropDownList ddlTitle;
    protected global::System.Web.UI.WebControls.TextBox txtFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtMiddleInitial;
    protected global::System.Web.UI.WebControls.TextBox txtLastName;
    protected global::System.Web.UI.WebControls.TextBox txtClockingNumber;
    protected global::System.Web.UI.WebControls.DropDownList ddlCompany;
    protected global::System.Web.UI.WebControls.DropDownList ddlBranch;
    protected global::System.Web.UI.WebControls.DropDownList ddlDepartment;
    protected global::System.Web.UI.WebControls.DropDownList ddlDesignation;
    protected global::System.Web.UI.WebControls.DropDownList ddlGrade;
    protected global::System.Web.UI.WebControls.TextBox txtBirthDate;
    protected global::System.Web.UI.WebControls.CompareValidator cvBirthDate;
    protected global::System.Web.UI.WebControls.TextBox txtStartDate;
    protected global::AjaxControlToolkit.CalendarExtender ceStartDate;
    protected global::System.Web.UI.WebControls.DropDownList ddlGender;
    protected global::System.Web.UI.WebControls.DropDownList ddlMaritalStatus;
    protected global::System.Web.UI.WebControls.TextBox txtChildren;
    protected global::System.Web.UI.WebControls.TextBox txtReligion;
    protected global::System.Web.UI.WebControls.TextBox txtNationality;
    protected global::System.Web.UI.WebControls.TextBox txtPayrollNumber;
    protected global::System.Web.UI.WebControls.DropDownList ddlEmploymentType;
    protected global::System.Web.UI.WebControls.DropDownList ddlSignedContract;
    protected global::System.Web.UI.WebControls.CheckBox chkWorkingTimeDirectiveWaiver;
    protected global::System.Web.UI.WebControls.TextBox txtEmail;
    protected global::System.Web.UI.WebControls.TextBox txtMobile;
    protected global::System.Web.UI.WebControls.TextBox txtTelephone1;
    protected global::System.Web.UI.WebControls.TextBox txtTelephone2;
    protected global::System.Web.UI.WebControls.TextBox txtAddress;
    protected global::System.Web.UI.WebControls.TextBox txtPostalCode;
    protected global::System.Web.UI.WebControls.DropDownList ddlStatus;
    protected global::System.Web.UI.WebControls.TextBox txtResignedDate;
    protected global::System.Web.UI.WebControls.TextBox txtLeavingReason;
    protected global::System.Web.UI.WebControls.Panel pnlClockingEmployee;
    protected global::System.Web.UI.WebControls.CheckBox chkIsAllowEmployeeClocking;
    protected global::System.Web.UI.WebControls.CheckBox chkIsAllowEmployeeInformation;
    protected global::System.Web.UI.WebControls.TextBox txtUsername;
    protected global::System.Web.UI.WebControls.TextBox txtPassword;
    protected global::System.Web.UI.WebControls.TextBox txtconfirmPassword;

    // Next of kin tab
    protected global::System.Web.UI.WebControls.TextBox txtNKFirstName;
    protected global::System.Web.UI.WebControls.TextBox txtNKFirstName2;
    protected global::System.Web.UI.WebControls.TextBox txtNKLastName;
    protected global::System.Web.UI.WebControls.TextBox txtNKLastName2;
    protected global::System.Web.UI.WebControls.TextBox txtNKTelephone;
    protected global::System.Web.UI.WebControls.TextBox txtNKTelephone2;
    protected global::System.Web.UI.WebControls.TextBox txtNKMobile;
    protected global::System.Web.UI.WebControls.TextBox txtNKMobile2;
    protected global::System.Web.UI.WebControls.TextBox txtNKAddress;
    protected global::System.Web.UI.WebControls.TextBox txtNKAddress2;
    protected global::System.Web.UI.WebControls.TextBox txtNKPostalCode;
    protected global::System.Web.UI.WebControls.TextBox txtNKPostalCode2;

    // Leave entitlements tab
    protected global::System.Web.UI.WebControls.Label lblErrmsg;
    protected global::System.Web.UI.WebControls.Button btnAddNew;
    protected global::System.Web.UI.WebControls.GridView gvLeaveDetailList;

    // Working rules tab
    protected global::System.Web.UI.WebControls.Label lblWorkingRuleErrMsg;
    protected global::System.Web.UI.WebControls.Button btnAddWorkingRule;
    protected global::System.Web.UI.WebControls.GridView gvWorkingRules;

    // Applied patterns tab
    protected global::AjaxControlToolkit.TabPanel tpAppliedPatterns;
    protected global::System.Web.UI.WebControls.Label lblAppliedPatternErrMsg;
    protected global::System.Web.UI.WebControls.Button btnAppliedPattern;
    protected global::System.Web.UI.WebControls.GridView gvAppliedPatterns;

    // Face scanners tab
    protected global::System.Web.UI.WebControls.GridView gvEmployeeDeviceConfig;

    protected global::System.Web.UI.WebControls.Button btnSave;
}
