<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Reports_ErrorReport" Title="InfoTime :: Error Report" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Search posts back once; the code then registers a script that shows divLoading, writes its
         message into the element named by lblLoadingMessageId and posts back again with the target
         "DoPostManuallyForMaster", on which the report is loaded.
         E-mail: btnSendEmail opens PopupEmailReport.aspx in the frame below; that page keeps the address
         and format in Session["EmailAddress"] / Session["Report_Format"] (1 Excel, 2 PDF, 3 Word) and
         calls refreshParentDocument(Session["lnkRefreshData"]), which ends in RefreshParentPage here:
         it posts lnkRefreshData back, which renders the report table kept in session and mails it.
         "Send e-mail" is shown once a report was loaded in this session (the mail is made of that table). --%>
    <script type="text/javascript">
        var lblLoadingMessageId = '<%= lblLoadingMessage.ClientID %>';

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
    <h2>Error report</h2>
    <div id="divLoading" style="display: none">
        <asp:Label ID="lblLoadingMessage" runat="server" Text="Please wait, report is loading..." />
    </div>
    <p>
        <asp:Label ID="lblEmailSendOrErrMsg" runat="server" />
    </p>
    <asp:ValidationSummary ID="vsSummary" runat="server" CssClass="error" ValidationGroup="vgSearch" />
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
    </p>
    <asp:Panel ID="pnlFilter" runat="server" CssClass="search">
        <asp:Label ID="lblFromDate" runat="server" AssociatedControlID="txtFromDate" Text="From date" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Width="90" />
        <asp:ImageButton ID="ibFromDate" runat="server" ImageUrl="~/images/blank.png" AlternateText="From date"
            CausesValidation="false" OnClientClick="return false;" />
        <asp:RequiredFieldValidator ID="rfvFromDate" runat="server" ControlToValidate="txtFromDate"
            ErrorMessage="Enter the from date." Text="*" Display="Dynamic" ValidationGroup="vgSearch" />
        <ajaxToolkit:CalendarExtender ID="ceFromDate" runat="server" TargetControlID="txtFromDate" />
        <asp:Label ID="Label2" runat="server" AssociatedControlID="txtDays" Text="Days" />
        <asp:TextBox ID="txtDays" runat="server" MaxLength="4" Width="40" />
        <asp:Label ID="lblToDate" runat="server" AssociatedControlID="txtToDate" Text="To date" />
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Width="90" />
        <asp:ImageButton ID="ibToDate" runat="server" ImageUrl="~/images/blank.png" AlternateText="To date"
            CausesValidation="false" OnClientClick="return false;" />
        <asp:RequiredFieldValidator ID="rfvToDate" runat="server" ControlToValidate="txtToDate"
            ErrorMessage="Enter the to date." Text="*" Display="Dynamic" ValidationGroup="vgSearch" />
        <ajaxToolkit:CalendarExtender ID="ceToDate" runat="server" TargetControlID="txtToDate" />
        <asp:CompareValidator ID="cmDate" runat="server" ControlToValidate="txtToDate" ControlToCompare="txtFromDate"
            Operator="GreaterThanEqual" Type="Date" ErrorMessage="The to date must not be before the from date."
            Text="*" Display="Dynamic" ValidationGroup="vgSearch" />
        <br />
        <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <br />
        <asp:Button ID="btnSearch" runat="server" Text="Search" ValidationGroup="vgSearch" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <span style="display: <%= Session["dtEmployeeError"] is System.Data.DataTable ? "inline" : "none" %>">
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
