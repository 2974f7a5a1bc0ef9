<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Reports_EmployeeWarning" Title="Employee Warnings" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The employee warnings report. Search posts back once; the code then registers a script that shows
         divLoading, writes its message into the element named by lblLoadingMessageId and posts back again
         with the target "DoPostManuallyForMaster", on which the report is loaded (and its table kept in
         Session["dtEmployeeWarning"]). "E-mail report" opens Reports/PopupEmailReport.aspx in a new
         window; that popup keeps the address and format in session (EmailAddress, Report_Format) and calls
         refreshParentDocument(Session["lnkRefreshData"]), which ends in RefreshParentPage here: it posts
         back lnkRefreshData, whose handler renders the kept table and mails it. The warning code list's
         values are AbsenceCodeId, its texts AbsenceCode. --%>
    <script type="text/javascript">
        var lblLoadingMessageId = 'lblLoadingMessage';

        // The warning code "combo": the text box shows the ticked codes, the hidden field holds
        // their values, and the "all" box is ticked when every code is.
        function GetComboItems(listId) {
            var list = document.getElementById(listId);
            return list ? list.getElementsByTagName('input') : [];
        }
        function UpdateComboText(listId, txtId, hidId) {
            var items = GetComboItems(listId), texts = [], values = [], all = items.length > 0;
            for (var i = 0; i < items.length; i++) {
                if (items[i].checked) {
                    var label = document.querySelector('label[for="' + items[i].id + '"]');
                    texts.push(label ? label.innerHTML : '');
                    values.push(items[i].value);
                } else {
                    all = false;
                }
            }
            document.getElementById(txtId).value = texts.join(', ');
            document.getElementById(hidId).value = values.join(',');
            return all;
        }
        function CheckItem(allId, listId, txtId, hidId) {
            document.getElementById(allId).checked = UpdateComboText(listId, txtId, hidId);
        }
        function CheckAllItem(allId, listId, txtId, hidId) {
            var checkAll = document.getElementById(allId).checked, items = GetComboItems(listId);
            for (var i = 0; i < items.length; i++) {
                items[i].checked = checkAll;
            }
            UpdateComboText(listId, txtId, hidId);
        }
        function ToggleComboList(divId) {
            var div = document.getElementById(divId);
            div.style.display = div.style.display == 'none' ? 'block' : 'none';
            return false;
        }

        // The e-mail popup, in its own window (PopupEmailReport.aspx, no query values).
        var emailReportPopup = null;
        function ShowEmailReportPopup() {
            emailReportPopup = window.open('<%= ResolveUrl("~/Reports/PopupEmailReport.aspx") %>', 'EmailReportPopup',
                'width=520,height=280,resizable=yes,scrollbars=yes');
            if (emailReportPopup) {
                emailReportPopup.focus();
            }
            return false;
        }
        // Called by the popup (refreshParentDocument) with the ClientID of lnkRefreshData, kept in
        // Session["lnkRefreshData"]: closes the popup and posts lnkRefreshData back, which mails the report.
        function RefreshParentPage(btnId) {
            setTimeout(function () {
                if (emailReportPopup && !emailReportPopup.closed) {
                    emailReportPopup.close();
                }
            }, 0);
            __doPostBack('<%= lnkRefreshData.UniqueID %>', '');
        }
    </script>
    <h2>Employee warnings</h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
        <asp:Label ID="lblEmailSendOrErrMsg" runat="server" />
    </p>
    <div id="divLoading" style="display: none">
        <span id="lblLoadingMessage">Please wait, report is loading...</span>
    </div>
    <div class="search">
        <asp:ValidationSummary ID="vsSummary" runat="server" CssClass="error" ValidationGroup="vgSearch" />
        <asp:Label ID="lblFromDate" runat="server" AssociatedControlID="txtFromDate" Text="From date" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceFromDate" runat="server" TargetControlID="txtFromDate" />
        <asp:RequiredFieldValidator ID="rfvFromDate" runat="server" ControlToValidate="txtFromDate"
            ErrorMessage="Enter the from date." Text="*" Display="Dynamic" ValidationGroup="vgSearch" />
        <asp:Label ID="lblDays" runat="server" AssociatedControlID="txtDays" Text="Days" />
        <asp:TextBox ID="txtDays" runat="server" MaxLength="4" Width="40" />
        <asp:Label ID="lblToDate" runat="server" AssociatedControlID="txtToDate" Text="To date" />
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceToDate" runat="server" TargetControlID="txtToDate" />
        <br />
        <asp:Label ID="lblEmployee" runat="server" AssociatedControlID="txtEmployee" Text="Employee (code or name)" />
        <asp:TextBox ID="txtEmployee" runat="server" MaxLength="100" />
        <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <br />
        <asp:Label ID="lblWarning" runat="server" AssociatedControlID="txtWarningCombo" Text="Warning codes" />
        <asp:TextBox ID="txtWarningCombo" runat="server" Width="300" onclick="return ToggleComboList('divWarningList');" />
        <asp:HiddenField ID="hidWarning" runat="server" />
        <div id="divWarningList" style="display: none">
            <asp:CheckBox ID="chkWarningAll" runat="server" Text="All" />
            <asp:CheckBoxList ID="chkWarning" runat="server" RepeatLayout="Table" />
        </div>
        <br />
        <asp:Button ID="btnSearch" runat="server" Text="Search" ValidationGroup="vgSearch" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <%-- Offered once a report was loaded in this session: the mail is made of the table kept then. --%>
        <% if (Session["dtEmployeeWarning"] is System.Data.DataTable) { %>
        <input type="button" id="btnSendEmail" value="E-mail report" onclick="return ShowEmailReportPopup();" />
        <% } %>
        <asp:LinkButton ID="lnkRefreshData" runat="server" Text="Refresh" CausesValidation="false"
            OnClick="lnkRefreshData_Click" style="display: none" />
    </div>
    <rsweb:ReportViewer ID="rvReport" runat="server" Width="100%" OnReportRefresh="rvReport_ReportRefresh" />
</asp:Content>
