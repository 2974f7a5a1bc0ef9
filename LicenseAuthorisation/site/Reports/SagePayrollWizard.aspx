<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Reports_SagePayrollWizard" Title="InfoTime :: Payroll Export" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Payroll (Sage) export wizard. The hours come from Session["dtSagePayroll"] (columns TimeCategoryID
         (decimal), CategoryName, PayElementNumber, EmployeeCode, PayrollNumber, Total_Hours "h:mm"), which
         the page that opens this one must fill. Step 1 asks a pay element number per time category; Next
         saves them and shows the rows to export (step 2); Back returns to step 1; Export keeps the CSV text
         in Session["CSVFileData"] and calls window.parent.DownloadCSVData(), then window.parent.Refresh().
         Opened in a frame, the parent page's functions run; opened on its own (window.parent is this
         window), the two functions below do: the CSV text is written into the hidden box on post backs.
         Keep the columns' order: the code reads the text box in cell 1 of gvSagePayrollWizard, and hides
         column 3 (employee code mode) or column 2 of gvSagePayrollWizardDisplay. --%>
    <script type="text/javascript">
        function DownloadCSVData() {
            var text = document.getElementById('txtCSVFileData').value;
            var link = document.createElement('a');
            link.href = URL.createObjectURL(new Blob([text], { type: 'text/csv' }));
            link.download = 'PayrollExport.csv';
            document.body.appendChild(link);
            link.click();
            document.body.removeChild(link);
        }
        // Closes the popup when this page is one; on its own there is nothing to close.
        function Refresh() {
        }
    </script>
    <h2>Payroll export</h2>
    <textarea id="txtCSVFileData" style="display: none" rows="1" cols="1"><%= IsPostBack ? Server.HtmlEncode(Convert.ToString(Session["CSVFileData"])) : "" %></textarea>
    <ajaxToolkit:TabContainer ID="tcExportPayrollDetails" runat="server">
        <ajaxToolkit:TabPanel ID="tpPayElements" runat="server" HeaderText="1. Pay element numbers">
            <ContentTemplate>
                <p>Enter the payroll pay element number of each time category.</p>
                <asp:GridView ID="gvSagePayrollWizard" runat="server" AutoGenerateColumns="false" DataKeyNames="TimeCategoryID">
                    <Columns>
                        <asp:BoundField DataField="CategoryName" HeaderText="Time category" />
                        <asp:TemplateField HeaderText="Pay element number">
                            <ItemTemplate>
                                <asp:TextBox ID="txtPayElementNumber" runat="server" MaxLength="50" Text='<%# Eval("PayElementNumber") %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoRecordsFound" runat="server" Text="No hours found to export." />
                    </EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnNext" runat="server" Text="Next" CausesValidation="false" OnClick="btnNext_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
        <ajaxToolkit:TabPanel ID="tpExport" runat="server" HeaderText="2. Export">
            <ContentTemplate>
                <p>The rows below are written to the CSV file.</p>
                <%-- The table bound has EmployeeCode or PayrollNumber, not both: columns 2 and 3 read theirs only when present. --%>
                <asp:GridView ID="gvSagePayrollWizardDisplay" runat="server" AutoGenerateColumns="false">
                    <Columns>
                        <asp:BoundField DataField="TimeCategoryID" HeaderText="Time category" />
                        <asp:BoundField DataField="PayElementNumber" HeaderText="Pay element number" />
                        <asp:TemplateField HeaderText="Employee code">
                            <ItemTemplate>
                                <asp:Label ID="lblEmployeeCode" runat="server"
                                    Text='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("EmployeeCode") ? Eval("EmployeeCode") : "" %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="Payroll number">
                            <ItemTemplate>
                                <asp:Label ID="lblPayrollNumber" runat="server"
                                    Text='<%# ((System.Data.DataRowView)Container.DataItem).Row.Table.Columns.Contains("PayrollNumber") ? Eval("PayrollNumber") : "" %>' />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="Total_Hours" HeaderText="Total hours" />
                    </Columns>
                    <EmptyDataTemplate>
                        <asp:Label ID="lblNoRecordsFound" runat="server" Text="No hours found to export." />
                    </EmptyDataTemplate>
                </asp:GridView>
                <asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" />
                <asp:Button ID="btnExport" runat="server" Text="Export" CausesValidation="false" OnClick="btnExport_Click" />
            </ContentTemplate>
        </ajaxToolkit:TabPanel>
    </ajaxToolkit:TabContainer>
</asp:Content>
