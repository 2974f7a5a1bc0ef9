<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Common_ManageTimeBandsForEachDay" Title="Time Bands" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Time bands for <asp:Label ID="lblWeekday" runat="server" /></h2>
    <asp:GridView ID="gvTimeBands" runat="server" AutoGenerateColumns="false" OnRowDeleting="gvTimeBands_RowDeleting">
        <Columns>
            <asp:TemplateField HeaderText="Start">
                <ItemTemplate><%# GetTimeFormat(Eval("StartTime")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="End">
                <ItemTemplate><%# GetTimeFormat(Eval("EndTime")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField HeaderText="Category" DataField="TimeCategoryCode" />
            <asp:ButtonField ButtonType="Button" CommandName="Delete" Text="Delete" />
        </Columns>
        <EmptyDataTemplate>No time bands.</EmptyDataTemplate>
    </asp:GridView>
    <table>
        <tr>
            <td>Start (hh:mm)</td>
            <td><asp:TextBox ID="txtStartTime" runat="server" MaxLength="5" Width="60" />
                <asp:RequiredFieldValidator ID="rfvStartTime" runat="server" ControlToValidate="txtStartTime" ErrorMessage="Enter the start." Display="Dynamic" ValidationGroup="vgBand" /></td>
        </tr>
        <tr>
            <td>End (hh:mm)</td>
            <td><asp:TextBox ID="txtEndTime" runat="server" MaxLength="5" Width="60" />
                <asp:RequiredFieldValidator ID="rfvEndTime" runat="server" ControlToValidate="txtEndTime" ErrorMessage="Enter the end." Display="Dynamic" ValidationGroup="vgBand" /></td>
        </tr>
        <tr>
            <td>Category</td>
            <td><asp:DropDownList ID="ddlCategory" runat="server" />
                <asp:RequiredFieldValidator ID="rfvCategory" runat="server" ControlToValidate="ddlCategory" InitialValue="" ErrorMessage="Select the category." Display="Dynamic" ValidationGroup="vgBand" /></td>
        </tr>
    </table>
    <asp:Button ID="btnAdd" runat="server" Text="Add band" ValidationGroup="vgBand" OnClick="btnAdd_Click" />
    <asp:Button ID="btnSave" runat="server" Text="Save" CausesValidation="false" OnClick="btnSave_Click" />
</asp:Content>
