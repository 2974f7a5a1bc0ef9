<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_Classifications" Title="Classifications" %>
<%@ Register Src="~/UserControl/ucCompany.ascx" TagPrefix="uc" TagName="ucCompany" %>
<%@ Register Src="~/UserControl/ucBranch.ascx" TagPrefix="uc" TagName="ucBranch" %>
<%@ Register Src="~/UserControl/ucDepartment.ascx" TagPrefix="uc" TagName="ucDepartment" %>
<%@ Register Src="~/UserControl/ucDesignation.ascx" TagPrefix="uc" TagName="ucDesignation" %>
<%@ Register Src="~/UserControl/ucGrade.ascx" TagPrefix="uc" TagName="ucGrade" %>
<%@ Register Src="~/UserControl/ucRole.ascx" TagPrefix="uc" TagName="ucRole" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // Called by the lists' startup scripts to put the cursor in the row being added or edited.
        function SetControlFocus(id) {
            var element = document.getElementById(id);
            if (element) { element.focus(); }
        }
    </script>
    <h2>Classifications</h2>
    <%-- The order is the one the code expects: index 3 is the designation tab. --%>
    <ajaxToolkit:TabContainer ID="tcClassification" runat="server" AutoPostBack="true"
        OnActiveTabChanged="tcClassification_ActiveTabChanged">
        <ajaxToolkit:TabPanel ID="tbCompany" runat="server" HeaderText="Company">
            <ContentTemplate>
                <uc:ucCompany ID="Company1" runat="server" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tbBranch" runat="server" HeaderText="Branch">
            <ContentTemplate>
                <uc:ucBranch ID="Branch1" runat="server" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tbDepartment" runat="server" HeaderText="Department">
            <ContentTemplate>
                <uc:ucDepartment ID="Department1" runat="server" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tbDesignation" runat="server" HeaderText="Designation">
            <ContentTemplate>
                <uc:ucDesignation ID="Designation1" runat="server" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tbGrade" runat="server" HeaderText="Grade">
            <ContentTemplate>
                <uc:ucGrade ID="Grade1" runat="server" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tbRole" runat="server" HeaderText="Role">
            <ContentTemplate>
                <uc:ucRole ID="Role1" runat="server" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
</asp:Content>
