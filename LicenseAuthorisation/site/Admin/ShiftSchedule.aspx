<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ShiftSchedule" Title="Shift Schedule" %>
<%@ Register Src="~/UserControl/ucShiftSchedule.ascx" TagPrefix="uc" TagName="ucShiftSchedule" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <uc:ucShiftSchedule ID="ucShiftSchedule1" runat="server" />
</asp:Content>
