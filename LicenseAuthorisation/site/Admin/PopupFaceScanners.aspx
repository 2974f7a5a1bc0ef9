<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_PopupFaceScanners" Title="Send Templates to Face Scanners" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened as PopupFaceScanners.aspx?ClockingDeviceConfigurationID=<source device> (kept in session).
         Lists the active face scanners; Send stores one device-template record from the source device
         to the ticked ones (no device is called), then says so and calls window.parent.Refresh(). --%>
    <script type="text/javascript">
        // Called by the start-up script once the templates have been stored.
        function TemplateSentMessage() {
            document.getElementById('spnTemplateSent').style.display = 'inline';
        }
        // The opener's Refresh closes this popup; opened on its own, the popup is its own parent
        // and this one does nothing.
        function Refresh() {
        }
    </script>
    <h2>Send templates to face scanners</h2>
    <p>
        <asp:Label ID="lblSelectCheckBox" runat="server" CssClass="error" Visible="false"
            Text="Please select at least one face scanner." />
        <span id="spnTemplateSent" class="message" style="display: none">The templates will be sent to the selected face scanners.</span>
    </p>
    <%-- The code reads each row's check box from the third cell (Cells[2]) and its key as a decimal:
         keep the check box column third. --%>
    <asp:GridView ID="gvDisplayFaceScanners" runat="server" AutoGenerateColumns="false"
        DataKeyNames="ClockingDeviceConfigurationID">
        <Columns>
            <asp:TemplateField HeaderText="No.">
                <ItemTemplate>
                    <asp:Label ID="lblRowNumber" runat="server" Text='<%# Container.DataItemIndex + 1 %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="TerminalName" HeaderText="Face scanner" />
            <asp:TemplateField HeaderText="Send">
                <ItemTemplate>
                    <asp:CheckBox ID="chkFaceScanner" runat="server" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No active face scanner found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <asp:Button ID="btnSend" runat="server" Text="Send" CausesValidation="false" OnClick="btnSend_Click" />
</asp:Content>
