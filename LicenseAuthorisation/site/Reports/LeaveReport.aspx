<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Reports_LeaveReport" Title="InfoTime :: Employee Leave Report" %>
<%@ Register Assembly="Microsoft.ReportViewer.WebForms" Namespace="Microsoft.Reporting.WebForms" TagPrefix="rsweb" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Search posts back once; the code then registers a script that shows divLoading, writes its
         message into the element named by lblLoadingMessageId and posts back again with the target
         "DoPostManuallyForMaster", on which the report is loaded (its table kept in Session["dtLeaveReport"]).
         E-mail: btnSendEmail opens PopupEmailReport.aspx in the frame below; that page keeps the address
         and format in Session["EmailAddress"] / Session["Report_Format"] (1 Excel, 2 PDF, 3 Word) and
         calls refreshParentDocument(Session["lnkRefreshData"]), which ends in RefreshParentPage here:
         it posts lnkRefreshData back, which renders the report table kept in session and mails it.
         "Send e-mail" is shown once a report was loaded in this session (the mail is made of that table). --%>
    <script type="text/javascript">
        var lblLoadingMessageId = 'lblLoadingMessage';

        // The absence code "combo": the text box shows the ticked codes, the hidden field holds
        // their values, and the "all" box is ticked when every code is.
        function GetAbsenceCodeItems(listId) {
            var list = document.getElementById(listId);
            return list ? list.getElementsByTagName('input') : [];
        }
        function UpdateAbsenceCodeText(listId, txtId, hidId) {
            var items = GetAbsenceCodeItems(listId), texts = [], values = [], all = items.length > 0;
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
            document.getElementById(allId).checked = UpdateAbsenceCodeText(listId, txtId, hidId);
        }
        function CheckAllItem(allId, listId, txtId, hidId) {
            var checkAll = document.getElementById(allId).checked, items = GetAbsenceCodeItems(listId);
            for (var i = 0; i < items.length; i++) {
                items[i].checked = checkAll;
            }
            UpdateAbsenceCodeText(listId, txtId, hidId);
        }
        function ToggleAbsenceCodeList() {
            var div = document.getElementById('divAbsenceCodeList');
            div.style.display = div.style.display == 'none' ? 'block' : 'none';
            return false;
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
    <h2>Employee leave report</h2>
    <p>
        <asp:Label ID="lblErrorMsg" runat="server" CssClass="error" />
        <asp:Label ID="lblEmailSendOrErrMsg" runat="server" />
    </p>
    <div id="divLoading" style="display: none">
        <span id="lblLoadingMessage">Please wait, report is loading...</span>
    </div>
    <asp:Panel ID="pnlFilter" runat="server" CssClass="search">
        <%-- The to date follows from the days when they are given (SetToDateAndDays), else from the two dates. --%>
        <asp:Label ID="lblFromDate" runat="server" AssociatedControlID="txtFromDate" Text="From date" />
        <asp:TextBox ID="txtFromDate" runat="server" MaxLength="10" Width="90" />
        <asp:ImageButton ID="ibFromDate" runat="server" ImageUrl="~/images/blank.png" AlternateText="From date"
            CausesValidation="false" OnClientClick="return false;" />
        <ajaxToolkit:CalendarExtender ID="ceFromDate" runat="server" TargetControlID="txtFromDate" />
        <asp:Label ID="lblDays" runat="server" AssociatedControlID="txtDays" Text="Days" />
        <asp:TextBox ID="txtDays" runat="server" MaxLength="4" Width="40" />
        <asp:Label ID="lblToDate" runat="server" AssociatedControlID="txtToDate" Text="To date" />
        <asp:TextBox ID="txtToDate" runat="server" MaxLength="10" Width="90" />
        <ajaxToolkit:CalendarExtender ID="ceToDate" runat="server" TargetControlID="txtToDate" />
        <br />
        <asp:Label ID="lblEmployee" runat="server" AssociatedControlID="txtEmployee" Text="Employee (code, name or clocking number)" />
        <asp:TextBox ID="txtEmployee" runat="server" MaxLength="100" />
        <asp:Label ID="lblCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <br />
        <asp:Label ID="lblAbsenceCode" runat="server" AssociatedControlID="txtCreatorCombo" Text="Absence codes" />
        <asp:TextBox ID="txtCreatorCombo" runat="server" Width="300" onclick="return ToggleAbsenceCodeList();" />
        <asp:HiddenField ID="hidCreatorVal" runat="server" />
        <div id="divAbsenceCodeList" style="display: none">
            <asp:CheckBox ID="chkCreatorAll" runat="server" Text="All" />
            <asp:CheckBoxList ID="chkAbsenceCode" runat="server" RepeatLayout="Table" />
        </div>
        <br />
        <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <span style="display: <%= Session["dtLeaveReport"] is System.Data.DataTable ? "inline" : "none" %>">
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
