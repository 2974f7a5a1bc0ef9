<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_Company" Title="Company" %>
<%@ Register Src="~/UserControl/ucCompany.ascx" TagPrefix="uc" TagName="ucCompany" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:ucCompany ID="ucCompany1" runat="server" />
    <asp:Panel ID="pnlCompany" runat="server">
        <h2>Company</h2>
        <asp:Label ID="lblMessage" runat="server" CssClass="error" />
        <table>
            <tr>
                <td>Company code</td>
                <td><asp:TextBox ID="txtCompanyCode" runat="server" MaxLength="50" />
                    <asp:RequiredFieldValidator ID="rfvCompanyCode" runat="server" ControlToValidate="txtCompanyCode" ErrorMessage="Enter the company code." ValidationGroup="Company" /></td>
            </tr>
            <tr>
                <td>Company name</td>
                <td><asp:TextBox ID="txtCompanyName" runat="server" MaxLength="200" />
                    <asp:RequiredFieldValidator ID="rfvCompanyName" runat="server" ControlToValidate="txtCompanyName" ErrorMessage="Enter the company name." ValidationGroup="Company" /></td>
            </tr>
        </table>
        <asp:Button ID="btnSave" runat="server" Text="Save" ValidationGroup="Company" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
    </asp:Panel>
</asp:Content>
