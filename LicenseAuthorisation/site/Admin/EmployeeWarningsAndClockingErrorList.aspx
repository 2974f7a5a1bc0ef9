<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_EmployeeWarningsAndClockingErrorList" Title="Employee Warnings" %>
<%@ Register Src="~/UserControl/ucPager.ascx" TagPrefix="uc" TagName="ucPager" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Linked from the menu (View then takes each row's rule and pay period) and from the timesheet
         (ucViewAmendData: its rule and period); opened with Data = encoded "IsPopup=true&DisplayErrors=..&EID=..&WID=..
         &Period=..&ClassificationID=..&ClassificationValueIdRef=.." (the code then takes PopupMaster.master).
         View opens the employee's timesheet (Maintenance/viewamenddata.aspx as a popup) in the frame below;
         closing it posts lnkBtnRefreshPage back, which reloads the list and says when a row was fixed. --%>
    <script type="text/javascript">
        function ShowViewAmendDataPopup(queryString) {
            document.getElementById('ifrViewAmendData').src = '../Maintenance/viewamenddata.aspx?Data=' + queryString;
            document.getElementById('divViewAmendData').style.display = 'block';
            return false;
        }
        function CloseViewAmendDataPopup() {
            document.getElementById('divViewAmendData').style.display = 'none';
            document.getElementById('ifrViewAmendData').src = 'about:blank';
            document.getElementById('spnRefreshPage').getElementsByTagName('a')[0].click();
            return false;
        }
    </script>
    <h2><asp:Label ID="lblHeader" runat="server" /></h2>
    <p>
        <asp:Label ID="lblSuccess" runat="server" CssClass="message" />
    </p>
    <div class="search">
        <asp:ImageButton ID="imgBtnExport" runat="server" ImageUrl="~/images/blank.png" AlternateText="Export to Excel"
            ToolTip="Export to Excel" CausesValidation="false" OnClick="imgBtnExport_Click" />
        <span id="spnRefreshPage">
            <asp:LinkButton ID="lnkBtnRefreshPage" runat="server" Text="Refresh" ToolTip="Refresh the list" CausesValidation="false"
                OnClick="lnkBtnRefreshPage_Click" />
        </span>
    </div>
    <asp:GridView ID="gvEmployeeList" runat="server" AutoGenerateColumns="false" AllowSorting="true"
        OnRowDataBound="gvEmployeeList_RowDataBound" OnSorting="gvEmployeeList_Sorting">
        <Columns>
            <asp:BoundField DataField="EmployeeCode" HeaderText="Employee code" SortExpression="EmployeeCode" />
            <asp:BoundField DataField="FirstName" HeaderText="First name" SortExpression="FirstName" />
            <asp:BoundField DataField="LastName" HeaderText="Last name" SortExpression="LastName" />
            <asp:BoundField DataField="ClockingDate" HeaderText="Date" SortExpression="ClockingDate" DataFormatString="{0:d}" />
            <asp:BoundField DataField="WarningDescription" HeaderText="Warning / error" SortExpression="WarningDescription" />
            <asp:TemplateField HeaderText="View">
                <ItemTemplate>
                    <asp:LinkButton ID="lbView" runat="server" Text="View" ToolTip="View / amend the timesheet" CausesValidation="false" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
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
