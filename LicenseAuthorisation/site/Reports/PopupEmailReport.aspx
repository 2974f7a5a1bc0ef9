<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Reports_PopupEmailReport" Title="E-mail Report" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened, with no query values, by the report pages (Reports/EmployeeWarning.aspx,
         Reports/RoleTrackingAnalysis.aspx and the other report pages that keep Session["lnkRefreshData"]),
         in a window of its own (window.open) or in a frame. Send keeps the recipients in
         Session["EmailAddress"] and the format (1 Excel, 2 PDF, 3 Word) in Session["Report_Format"], then
         its start-up script calls refreshParentDocument with Session["lnkRefreshData"] (the ClientID of the
         report page's lnkRefreshData): the report page posts that link back, renders the report it last
         loaded in that format and mails it, attached, to the recipients. --%>
    <script type="text/javascript">
        // The report page (the opener, or the parent when framed) posts its lnkRefreshData back:
        // through its RefreshParentPage when it has one, else by the link's own __doPostBack (a
        // LinkButton's href) or a click. A popup window then closes itself.
        function refreshParentDocument(buttonId) {
            var framed = window.parent && window.parent !== window;
            var host = framed ? window.parent : window.opener;
            if (host && !host.closed) {
                if (typeof host.RefreshParentPage == 'function') {
                    host.RefreshParentPage(buttonId);
                } else {
                    var button = buttonId ? host.document.getElementById(buttonId) : null;
                    if (button) {
                        var target = /__doPostBack\('([^']*)'/.exec(button.getAttribute('href') || '');
                        if (target && typeof host.__doPostBack == 'function') {
                            host.__doPostBack(target[1], '');
                        } else {
                            button.click();
                        }
                    }
                }
            }
            if (!framed) {
                setTimeout(function () { window.close(); }, 100);
            }
        }
    </script>
    <h2>E-mail report</h2>
    <asp:ValidationSummary ID="vsEmail" runat="server" CssClass="error" ValidationGroup="vgEmail" />
    <table>
        <tr>
            <td><asp:Label ID="lblEmail" runat="server" AssociatedControlID="txtEmail" Text="Recipients (separate with ; or ,)" /></td>
            <td>
                <asp:TextBox ID="txtEmail" runat="server" MaxLength="1000" Width="300" />
                <asp:RequiredFieldValidator ID="rfvEmail" runat="server" ControlToValidate="txtEmail"
                    ErrorMessage="Enter the e-mail address." Text="*" Display="Dynamic" ValidationGroup="vgEmail" />
                <asp:RegularExpressionValidator ID="revEmail" runat="server" ControlToValidate="txtEmail"
                    ValidationExpression="\s*[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+\s*([;,]\s*[^@\s;,]+@[^@\s;,]+\.[^@\s;,]+\s*)*[;,]?\s*"
                    ErrorMessage="Enter valid e-mail addresses." Text="*" Display="Dynamic" ValidationGroup="vgEmail" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="lblFormat" runat="server" AssociatedControlID="drpFormat" Text="Report format" /></td>
            <td>
                <asp:DropDownList ID="drpFormat" runat="server" />
                <asp:RequiredFieldValidator ID="rfvFormat" runat="server" ControlToValidate="drpFormat" InitialValue="-1"
                    ErrorMessage="Select the report format." Text="*" Display="Dynamic" ValidationGroup="vgEmail" />
            </td>
        </tr>
    </table>
    <asp:Button ID="btnSendMail" runat="server" Text="Send" ValidationGroup="vgEmail" OnClick="btnSendMail_Click" />
</asp:Content>
