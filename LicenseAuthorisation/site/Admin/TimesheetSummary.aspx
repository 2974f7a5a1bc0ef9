<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_TimesheetSummary" Title="InfoTime :: Timesheet Summary" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Each employee's calculated hours for a working rule's period, one column per time category.
         May be opened with Data = encoded "IsPopup=true&WID=..&Period=..&ClassificationID=..&ClassificationValueIdRef=.."
         (the code then takes PopupMaster.master, which also has ContentPlaceHolder1).
         gvTimesheetSummary has no declared columns: the code clears them and builds one TemplateField per
         column of the data (GridViewTemplate), then Total Hours, Edit (ibView) and Status (ibApprove /
         ibUnApprove), on every load. View (ibView, onclick set by the code) opens the employee's timesheet
         (Maintenance/viewamenddata.aspx as a popup) in the frame below; closing it searches again, since the
         hours may have been amended. --%>
    <script type="text/javascript">
        function ShowViewAmendDataPopup(queryString) {
            document.getElementById('ifrViewAmendData').src = '../Maintenance/viewamenddata.aspx?Data=' + queryString;
            document.getElementById('divViewAmendData').style.display = 'block';
            return false;
        }
        function CloseViewAmendDataPopup() {
            document.getElementById('divViewAmendData').style.display = 'none';
            document.getElementById('ifrViewAmendData').src = 'about:blank';
            document.getElementById('spnSearch').getElementsByTagName('input')[0].click();
            return false;
        }
    </script>
    <h2>Timesheet summary</h2>
    <p>
        <asp:Label ID="lblErrmsg" runat="server" CssClass="error" />
        <asp:Label ID="lblsuccessMail" runat="server" CssClass="message" />
    </p>
    <div class="search">
        <asp:Label ID="lblSearchWorkingRule" runat="server" AssociatedControlID="drpWorkingRules" Text="Working rule" />
        <asp:DropDownList ID="drpWorkingRules" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpWorkingRules_SelectedIndexChanged" />
        <asp:Label ID="lblSearchWorkingPeriod" runat="server" AssociatedControlID="drpWorkingPeriod" Text="Period" />
        <asp:DropDownList ID="drpWorkingPeriod" runat="server" />
        <br />
        <asp:Label ID="lblSearchCompany" runat="server" AssociatedControlID="ddlCompany" Text="Company" />
        <asp:DropDownList ID="ddlCompany" runat="server" />
        <asp:Label ID="lblSearchDepartment" runat="server" AssociatedControlID="ddlDepartment" Text="Department" />
        <asp:DropDownList ID="ddlDepartment" runat="server" />
        <asp:Label ID="lblSearchEmployee" runat="server" AssociatedControlID="txtEmployee" Text="Employee" />
        <asp:TextBox ID="txtEmployee" runat="server" MaxLength="100" ToolTip="Employee code, name or card number" />
        <br />
        <span id="spnSearch">
            <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
        </span>
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
            ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExport_Click" />
    </div>
    <asp:GridView ID="gvTimesheetSummary" runat="server" AutoGenerateColumns="false"
        OnRowDataBound="gvTimesheetSummary_RowDataBound" OnRowCommand="gvTimesheetSummary_RowCommand">
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No records found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <uc:ucPager ID="ucPager" runat="server" OnOnPageIndexChange="ucPager_OnPageIndexChange" />
    <div id="divViewAmendData" style="display: none">
        <iframe id="ifrViewAmendData" src="about:blank" width="950" height="550" frameborder="0"></iframe>
        <br />
        <a href="#" onclick="return CloseViewAmendDataPopup();">Close</a>
    </div>
</asp:Content>
