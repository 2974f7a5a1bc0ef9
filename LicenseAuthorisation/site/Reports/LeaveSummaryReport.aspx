<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Reports_LeaveSummaryReport" Title="InfoTime :: Leave Summary Report" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- One employee's leave for one entitlement period, or (quarter box ticked) every employee's leave
         in the current quarter: the employee and period are then not used, so they and their
         validators are switched off here (the code calls chkShowQuarterDataClientCheckedChange() on
         every load).
         E-mail: btnSendEmail opens PopupEmailReport.aspx in the frame below; that page keeps the address
         and format in Session["EmailAddress"] / Session["Report_Format"] (1 Excel, 2 PDF, 3 Word) and
         calls refreshParentDocument(Session["lnkRefreshData"]), which ends in RefreshParentPage here:
         it posts lnkRefreshData back, which renders the report table kept in session and mails it.
         "Send e-mail" is shown once a report was loaded in this session (the mail is made of that table). --%>
    <script type="text/javascript">
        // Works with both validation scripts: ValidatorEnable where it exists, else Mono's flags.
        function SetValidatorEnabled(id, enabled) {
            var validator = document.getElementById(id);
            if (!validator) { return; }
            if (typeof ValidatorEnable == 'function') {
                ValidatorEnable(validator, enabled);
                return;
            }
            validator.enabled = enabled;
            validator._enabled = enabled;
            if (!enabled) { validator.style.display = 'none'; }
        }
        function chkShowQuarterDataClientCheckedChange() {
            var quarter = document.getElementById('<%= chkShowQuarterData.ClientID %>').checked;
            document.getElementById('<%= ddlEmployee.ClientID %>').disabled = quarter;
            document.getElementById('<%= ddlLeaveEntitlement.ClientID %>').disabled = quarter;
            SetValidatorEnabled('<%= rfvEmployee.ClientID %>', !quarter);
            SetValidatorEnabled('<%= rfvLeaveEntitlement.ClientID %>', !quarter);
        }

        function ShowEmailReportPopup() {
            document.getElementById('ifrEmailReportPopup').src = '<%= ResolveUrl("~/Reports/PopupEmailReport.aspx") %>';
            document.getElementById('divEmailReportPopup').style.display = 'block';
            return false;
        }
        function CloseEmailReportPopup() {
            document.getElementById('divEmailReportPopup').style.display = 'none';
            document.getElementById('ifrEmailReportPopup').src = 'about:blank';
            return false;
        }
        // Called by the popup (its refreshParentDocument) with the ClientID of lnkRefreshData, kept in
        // Session["lnkRefreshData"]: hides the popup and posts lnkRefreshData back, which mails the report.
        function RefreshParentPage(btnId) {
            CloseEmailReportPopup();
            __doPostBack('<%= lnkRefreshData.UniqueID %>', '');
        }
    </script>
    <h2>Leave summary report</h2>
    <p>
        <asp:Label ID="lblEmailSendOrErrMsg" runat="server" />
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
    </p>
    <asp:Panel ID="pnlFilter" runat="server" CssClass="search">
        <asp:Label ID="lblEmployee" runat="server" AssociatedControlID="ddlEmployee" Text="Employee" />
        <asp:DropDownList ID="ddlEmployee" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlEmployee_SelectedIndexChanged" />
        <asp:RequiredFieldValidator ID="rfvEmployee" runat="server" ControlToValidate="ddlEmployee"
            ErrorMessage="Select an employee." Text="*" Display="Dynamic" ValidationGroup="vgSearch" />
        <asp:Label ID="lblLeaveEntitlement" runat="server" AssociatedControlID="ddlLeaveEntitlement" Text="Leave entitlement period" />
        <asp:DropDownList ID="ddlLeaveEntitlement" runat="server" />
        <asp:RequiredFieldValidator ID="rfvLeaveEntitlement" runat="server" ControlToValidate="ddlLeaveEntitlement"
            ErrorMessage="Select a leave entitlement period." Text="*" Display="Dynamic" ValidationGroup="vgSearch" />
        <br />
        <asp:CheckBox ID="chkShowQuarterData" runat="server" Text="Show the current quarter's leave of all employees"
            onclick="chkShowQuarterDataClientCheckedChange();" />
        <br />
        <asp:Button ID="btnSearch" runat="server" Text="Search" ValidationGroup="vgSearch" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <span style="display: <%= Session["dtLeaveSummary"] is System.Data.DataTable ? "inline" : "none" %>">
            <asp:Button ID="btnSendEmail" runat="server" Text="Send e-mail" CausesValidation="false" OnClientClick="return ShowEmailReportPopup();" />
        </span>
        <span style="display: none">
            <asp:LinkButton ID="lnkRefreshData" runat="server" Text="Send" CausesValidation="false" OnClick="lnkRefreshData_Click" />
        </span>
    </asp:Panel>
    <div id="divEmailReportPopup" style="display: none">
        <iframe id="ifrEmailReportPopup" src="about:blank" width="500" height="250" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="return CloseEmailReportPopup();">Close</a>
    </div>
    <rsweb:ReportViewer ID="rvReport" runat="server" OnReportRefresh="rvReport_ReportRefresh" />
</asp:Content>
