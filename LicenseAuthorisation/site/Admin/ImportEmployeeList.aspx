<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ImportEmployeeList" Title="Import Employee List" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Import Employee List</h2>
    <p><asp:Label ID="lblErrorMessage" runat="server" CssClass="error" EnableViewState="false" /></p>
    <asp:Wizard ID="wzImportExcel" runat="server" ActiveStepIndex="0" DisplayCancelButton="false"
        OnNextButtonClick="wzImportExcel_NextButtonClick"
        OnPreviousButtonClick="wzImportExcel_PreviousButtonClick"
        OnFinishButtonClick="wzImportExcel_FinishButtonClick">
        <WizardSteps>
            <asp:WizardStep ID="wsUploadFile" runat="server" StepType="Start" Title="Upload file">
                <h3>Upload file</h3>
                <p>
                    Choose a comma-separated (.csv) file. Every line is one employee (no header line), with the
                    fields in this order: Employee Number, Card Number, First Name, Surname, Company, Branch,
                    Department, Working Rule Id, Employee Start Date, Working Rule Start Date.
                    Every line holds all ten fields. Company, Branch and Department may be left empty; a Working
                    Rule Id or Working Rule Start Date that is left empty is taken as invalid unless its field is
                    set to "Select Field" in the next step. Dates are best written as yyyy-mm-dd.
                </p>
                <p>
                    <asp:LinkButton ID="lbDownloadSampleFile" runat="server" Text="Download sample file"
                        CausesValidation="false" OnClick="lbDownloadSampleFile_Click" />
                </p>
                <table>
                    <tr>
                        <td>File</td>
                        <td>
                            <asp:FileUpload ID="uplExcelFile" runat="server" />
                            <asp:LinkButton ID="lbImportedFile" runat="server" Visible="false"
                                CausesValidation="false" OnClick="lbImportedFile_Click" />
                            <asp:LinkButton ID="lbUploadNew" runat="server" Text="Upload new file" Visible="false"
                                CausesValidation="false" OnClick="lbUploadNew_Click" />
                            <asp:Label ID="lblUploadedFilePath" runat="server" Visible="false" />
                        </td>
                    </tr>
                </table>
            </asp:WizardStep>
            <asp:WizardStep ID="wsSelectFields" runat="server" StepType="Step" Title="Select fields">
                <h3>Select fields</h3>
                <p>Choose the file field that holds each employee field. Fields marked * are required.</p>
                <p><asp:Label ID="lblErrorMsgSelectFields" runat="server" CssClass="error" EnableViewState="false" /></p>
                <asp:ValidationSummary ID="vsSelectFields" runat="server" CssClass="error" />
                <asp:GridView ID="gvFields" runat="server" AutoGenerateColumns="false"
                    OnRowDataBound="gvFields_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Employee field">
                            <ItemTemplate>
                                <%# Eval("DisplayName") %>
                                <asp:Label ID="lblRequiredFieldMark" runat="server" Text="*" CssClass="error" />
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:TemplateField HeaderText="File field">
                            <ItemTemplate>
                                <asp:DropDownList ID="ddlFieldList" runat="server" />
                                <asp:RequiredFieldValidator ID="rfvFieldList" runat="server" ControlToValidate="ddlFieldList"
                                    Text="*" Display="Dynamic" />
                                <asp:HiddenField ID="hdnColumnNumber" runat="server" />
                            </ItemTemplate>
                        </asp:TemplateField>
                    </Columns>
                </asp:GridView>
            </asp:WizardStep>
            <asp:WizardStep ID="wsImportResult" runat="server" StepType="Finish" Title="Import">
                <h3>Import result</h3>
                <table>
                    <tr>
                        <td>Total records</td>
                        <td><asp:Label ID="lblTotalRecords" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Valid records</td>
                        <td><asp:Label ID="lblValidRecords" runat="server" /></td>
                    </tr>
                    <tr>
                        <td>Invalid records</td>
                        <td><asp:Label ID="lblInvalidRecords" runat="server" /></td>
                    </tr>
                </table>
                <asp:GridView ID="gvInvalidRecord" runat="server" AutoGenerateColumns="false"
                    EmptyDataText="No invalid records." OnRowDataBound="gvInvalidRecord_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="RowIndex" HeaderText="Line" />
                        <asp:BoundField DataField="EmpNumber" HeaderText="Employee Number" />
                        <asp:BoundField DataField="CardNumber" HeaderText="Card Number" />
                        <asp:BoundField DataField="FirstName" HeaderText="First Name" />
                        <asp:BoundField DataField="Surname" HeaderText="Surname" />
                        <asp:BoundField DataField="Company" HeaderText="Company" />
                        <asp:BoundField DataField="Branch" HeaderText="Branch" />
                        <asp:BoundField DataField="Department" HeaderText="Department" />
                        <asp:BoundField DataField="WorkingRuleId" HeaderText="Working Rule Id" />
                        <asp:BoundField DataField="StartDate" HeaderText="Employee Start Date" DataFormatString="{0:yyyy-MM-dd}" />
                        <asp:BoundField DataField="WorkingRuleStartDate" HeaderText="Working Rule Start Date" DataFormatString="{0:yyyy-MM-dd}" />
                        <asp:BoundField DataField="ErrorMessage" HeaderText="Reason" />
                    </Columns>
                </asp:GridView>
            </asp:WizardStep>
        </WizardSteps>
    </asp:Wizard>
</asp:Content>
