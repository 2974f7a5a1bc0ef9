<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Maintenance_viewamenddata" Title="View Employee Timesheet" %>
<%@ Register Src="~/UserControl/ucViewAmendData.ascx" TagPrefix="uc" TagName="ucViewAmendData" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- From the menu; or as a popup (PopupMaster, set by the code) with Data = encoded
         "IsPopup=true&EID=<employee>&ECODE=<employee code>&WID=<working rule>&Period=<period start>",
         which the control reads. The control's "Calculate all rules" posts JSON to this page's
         [WebMethod] CalculateClocking. --%>
    <h2>View employee timesheet</h2>
    <uc:ucViewAmendData ID="ucViewAmendData1" runat="server" />
</asp:Content>
