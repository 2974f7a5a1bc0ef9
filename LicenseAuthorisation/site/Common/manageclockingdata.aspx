<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Common_manageclockingdata" Title="Manage Clocking Data" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- The clockings of one employee on one day. Opened by the timesheet (UserControl ucViewAmendData,
         its ShowClockingDataPage) in a frame, with Data = encoded "Date=..&EId=..&cType=<ClockingVersion>
         &btn=<ClientID of lnkRefreshData>&btn2=<ClientID of lnkCalculation_Refresh>" (CardNumber may follow);
         also linked from the menu, where Data is missing. Saving calls refreshParentDocument(btn or btn2),
         which clicks that link of the parent page, or reloads this page when it is not in a frame. --%>
    <style type="text/css">
        .gvHide { display: none; }
    </style>
    <script type="text/javascript">
        function ConfirmDeleteMessage() {
            return confirm('Are you sure you want to delete this clocking?');
        }
        // Marks a row's clocking as changed by the user (its hidden IsChanged value).
        function SetIsChanged(hiddenFieldId) {
            document.getElementById(hiddenFieldId).value = '1';
        }
        function refreshParentDocument(buttonId) {
            if (window.parent && window.parent !== window && buttonId) {
                var button = window.parent.document.getElementById(buttonId);
                if (button) {
                    button.click();
                    return;
                }
            }
            window.location.href = window.location.href;
        }
    </script>
    <h2>Clocking data</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
    </p>
    <%-- Set in Add mode to the location of a new clocking; nothing here fills them. --%>
    <asp:HiddenField ID="hfLocationLat" runat="server" />
    <asp:HiddenField ID="hfLocationLong" runat="server" />
    <%-- "1" once a stored clocking was deleted: Save then calls btn2 (recalculate) instead of btn. --%>
    <asp:HiddenField ID="hdnIsDataChanged" runat="server" />
    <h3>Original clockings</h3>
    <asp:GridView ID="gvOriginalClocking" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvOriginalClocking_RowDataBound">
        <Columns>
            <asp:BoundField DataField="ClockingDateTime" HeaderText="Clocking" DataFormatString="{0:HH:mm}" />
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No original clockings." />
        </EmptyDataTemplate>
    </asp:GridView>
    <h3>Clockings</h3>
    <%-- Cells[2] must stay the ActualClockingID (hidden by CSS, not Visible=false, so its text is kept on postback). --%>
    <asp:GridView ID="gvClockingData" runat="server" AutoGenerateColumns="false"
        DataKeyNames="ActualClockingID,IsNewAdded,Location_Lat,Location_Long,ClockingType"
        OnRowDataBound="gvClockingData_RowDataBound" OnRowDeleting="gvClockingData_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Clocking (hh:mm)">
                <ItemTemplate>
                    <asp:TextBox ID="txtClocking" runat="server" MaxLength="5" Width="60"
                        Text='<%# Eval("ClockingDateTime", "{0:HH:mm}") %>' />
                    <ajaxToolkit:MaskedEditExtender ID="meeClocking" runat="server" TargetControlID="txtClocking" />
                    <asp:RequiredFieldValidator ID="rfvClocking" runat="server" ControlToValidate="txtClocking"
                        ErrorMessage="Enter the clocking time." Text="*" Display="Dynamic" ValidationGroup="vgClocking" />
                    <asp:HiddenField ID="hdnIsChanged" runat="server" Value='<%# Eval("IsChanged") %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="Delete">
                <ItemTemplate>
                    <asp:ImageButton ID="ibDelete" runat="server" ImageUrl="~/images/blank.png" AlternateText="Delete"
                        ToolTip="Delete" CommandName="Delete" CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="ActualClockingID" HeaderText="ID">
                <HeaderStyle CssClass="gvHide" />
                <ItemStyle CssClass="gvHide" />
            </asp:BoundField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No clockings." />
        </EmptyDataTemplate>
    </asp:GridView>
    <asp:ValidationSummary ID="vsClocking" runat="server" ValidationGroup="vgClocking" CssClass="error" />
    <asp:Button ID="btnAddClockingData" runat="server" Text="Add clocking" CausesValidation="false" OnClick="btnAddClockingData_Click" />
    <asp:Button ID="btnSaveClockingData" runat="server" Text="Save" ValidationGroup="vgClocking" OnClick="btnSaveClockingData_Click" />
    <asp:Button ID="btnUseAsActual" runat="server" Text="Use calculated clockings as actual" CausesValidation="false"
        OnClick="btnUseAsActual_Click" OnClientClick="return confirm('Replace the actual clockings of this day with the calculated ones?');" />
</asp:Content>
