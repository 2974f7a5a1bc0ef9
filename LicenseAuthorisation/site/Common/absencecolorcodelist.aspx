<%@ Page Language="C#" MasterPageFile="~/MasterPage/PopupMaster.master" Inherits="Common_absencecolorcodelist" Title="Absence Colour Codes" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Colour key of the absence codes (menu id -1 in clsCommon.GetMenuIdByPageURL: no rights needed,
         only a signed-in session, which PopupMaster checks). --%>
    <h2>Absence colour codes</h2>
    <asp:GridView ID="gvAbsenceCodeList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnSorting="gvAbsenceCodeList_Sorting">
        <Columns>
            <asp:TemplateField HeaderText="Colour">
                <ItemTemplate>
                    <span style='display: inline-block; width: 30px; height: 14px; border: 1px solid #999; background-color: <%# Eval("DisplayColor") %>'>&nbsp;</span>
                </ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="AbsenceCode" HeaderText="Absence code" SortExpression="AbsenceCode" />
            <asp:BoundField DataField="Description" HeaderText="Description" SortExpression="Description" />
        </Columns>
        <EmptyDataTemplate>No records found.</EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
</asp:Content>
