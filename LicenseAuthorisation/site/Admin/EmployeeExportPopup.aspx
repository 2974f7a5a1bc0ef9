<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Admin_EmployeeExportPopup" Title="Employee Export" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Opened by ManageEmployee.aspx in a frame (no query string): the export uses the search that
         the list saved in session and, when done, calls the list's DownloadCSVData and Refresh. --%>
    <h2>Employee export</h2>
    <table>
        <tr>
            <td><asp:Label ID="lblFilePath" runat="server" AssociatedControlID="txtFilePath" Text="Export folder" /></td>
            <td><asp:TextBox ID="txtFilePath" runat="server" ReadOnly="true" Width="300" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="lblNoOfTerminals" runat="server" AssociatedControlID="txtNoOfTerminals" Text="No. of terminals" /></td>
            <td><asp:TextBox ID="txtNoOfTerminals" runat="server" MaxLength="5" /></td>
        </tr>
    </table>
    <asp:Button ID="btnExport" runat="server" Text="Export" OnClick="btnExport_Click" />
</asp:Content>
