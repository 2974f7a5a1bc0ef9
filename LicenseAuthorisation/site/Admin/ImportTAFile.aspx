<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_ImportTAFile" Title="Import Clocking Data" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <h2>Import Clocking Data</h2>
    <p><asp:Label ID="lblErrorMessage" runat="server" CssClass="error" EnableViewState="false" /></p>
    <asp:Wizard ID="wzImportExcel" runat="server" ActiveStepIndex="0" DisplayCancelButton="false" DisplaySideBar="false"
        OnNextButtonClick="wzImportExcel_NextButtonClick"
        OnPreviousButtonClick="wzImportExcel_PreviousButtonClick"
        OnFinishButtonClick="wzImportExcel_FinishButtonClick">
        <FinishNavigationTemplate>
            <asp:Button ID="FinishButton" runat="server" CommandName="MoveComplete" Text="Finish" CausesValidation="false" />
        </FinishNavigationTemplate>
        <WizardSteps>
            <asp:WizardStep ID="wsUploadFile" runat="server" StepType="Start" Title="Upload file">
                <h3><asp:Literal ID="lblUploadExcelFileTitle" runat="server" Text="Step 1 of 3: upload file" /></h3>
                <p>
                    <asp:Label ID="lblUploadExcelFileNotes" runat="server"
                        Text="Choose the clocking device and the kind of file it wrote, then the file. Each line (or sheet row, or device record) is one clocking: a clocking number and a clocking date and time, written as yyyy-mm-dd hh:mm:ss." />
                </p>
                <asp:ValidationSummary ID="vsStep1" runat="server" CssClass="error" />
                <table>
                    <tr>
                        <td><asp:Label ID="lblDevice" runat="server" AssociatedControlID="ddlDevice" Text="Device" /></td>
                        <td>
                            <asp:DropDownList ID="ddlDevice" runat="server" AutoPostBack="true"
                                OnSelectedIndexChanged="ddlDevice_SelectedIndexChanged" />
                            <asp:RequiredFieldValidator ID="rfvDevice" runat="server" ControlToValidate="ddlDevice"
                                ErrorMessage="Please select a device." Text="*" Display="Dynamic" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblImportFileType" runat="server" AssociatedControlID="ddlImportFileType" Text="File type" /></td>
                        <td>
                            <asp:DropDownList ID="ddlImportFileType" runat="server" AutoPostBack="true"
                                OnSelectedIndexChanged="ddlImportFileType_SelectedIndexChanged" />
                            <asp:RequiredFieldValidator ID="rfvImportFileType" runat="server" ControlToValidate="ddlImportFileType"
                                ErrorMessage="Please select a file type." Text="*" Display="Dynamic" />
                            <asp:LinkButton ID="lbDownloadSampleFile" runat="server" Text="Download sample file"
                                CausesValidation="false" OnClick="lbDownloadSampleFile_Click" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblDelimeter" runat="server" AssociatedControlID="ddlDelimeter" Text="Delimiter" /></td>
                        <td>
                            <asp:DropDownList ID="ddlDelimeter" runat="server" Enabled="false">
                                <asp:ListItem Text="Select Delimiter" Value="" />
                                <asp:ListItem Text="Tab" Value="TAB" />
                                <asp:ListItem Text="Comma (,)" Value="," />
                                <asp:ListItem Text="Semicolon (;)" Value=";" />
                                <asp:ListItem Text="Pipe (|)" Value="|" />
                            </asp:DropDownList>
                            <asp:RequiredFieldValidator ID="rfvDelimeter" runat="server" ControlToValidate="ddlDelimeter"
                                ErrorMessage="Please select a delimiter." Text="*" Display="Dynamic" Enabled="false" />
                        </td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblSelectFile" runat="server" AssociatedControlID="uplExcelFile" Text="File" /></td>
                        <td>
                            <asp:FileUpload ID="uplExcelFile" runat="server" />
                            <asp:LinkButton ID="lbImportedFile" runat="server" Visible="false"
                                CausesValidation="false" OnClick="lbImportedFile_Click" />
                            <asp:LinkButton ID="lbUploadNew" runat="server" Text="Upload new file" Visible="false"
                                CausesValidation="false" OnClick="lbUploadNew_Click" />
                            <asp:CustomValidator ID="cvExcelFile" runat="server" OnServerValidate="cvExcelFile_ServerValidate"
                                ErrorMessage="Please upload a file of the selected file type." Text="*" Display="Dynamic" />
                            <asp:Label ID="lblUploadedFilePath" runat="server" Visible="false" />
                            <br />
                            Allowed file types: <asp:Label ID="lblRegularExpression" runat="server" />
                        </td>
                    </tr>
                    <tr>
                        <td></td>
                        <td><asp:CheckBox ID="chkFirstLineHeader" runat="server" Text="First line holds the field names" /></td>
                    </tr>
                </table>
            </asp:WizardStep>
            <asp:WizardStep ID="ws" runat="server" StepType="Step" Title="Select fields">
                <h3><asp:Literal ID="lblSelectFieldTitle" runat="server" Text="Step 2 of 3: select fields" /></h3>
                <p>
                    <asp:Label ID="lblSelectFieldNotes" runat="server"
                        Text="Choose the file field that holds each clocking field." />
                    <asp:Label ID="lblNote" runat="server" Text="Fields marked * are required." />
                </p>
                <p><asp:Label ID="lblErrorMsgSelectFields" runat="server" CssClass="error" EnableViewState="false" /></p>
                <asp:ValidationSummary ID="vsStep2rgFields" runat="server" CssClass="error" />
                <asp:GridView ID="gvFields" runat="server" AutoGenerateColumns="false"
                    EmptyDataText="No fields to map." OnRowDataBound="gvFields_RowDataBound">
                    <Columns>
                        <asp:TemplateField HeaderText="Clocking field">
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
            <asp:WizardStep ID="WizardStep1" runat="server" StepType="Finish" Title="Import">
                <h3><asp:Literal ID="lblCompleteImportTitle" runat="server" Text="Step 3 of 3: import result" /></h3>
                <p>
                    <asp:Label ID="lblCompletedImportNotes" runat="server"
                        Text="Rows whose fields are missing or not valid stop the whole import; rows refused when stored are listed below, and the others are imported." />
                </p>
                <table>
                    <tr>
                        <td><asp:Label ID="lblTotalRecordsTitle" runat="server" Text="Total records" /></td>
                        <td><asp:Label ID="lblTotalRecords" runat="server" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblValidRecordsTitle" runat="server" Text="Valid records" /></td>
                        <td><asp:Label ID="lblValidRecords" runat="server" /></td>
                    </tr>
                    <tr>
                        <td><asp:Label ID="lblInvalidRecordsTitle" runat="server" Text="Invalid records" /></td>
                        <td><asp:Label ID="lblInvalidRecords" runat="server" /></td>
                    </tr>
                </table>
                <asp:GridView ID="gvInvalidRecord" runat="server" AutoGenerateColumns="false"
                    EmptyDataText="No invalid records." OnRowDataBound="gvInvalidRecord_RowDataBound">
                    <Columns>
                        <asp:BoundField DataField="RowIndex" HeaderText="Row" />
                        <asp:BoundField DataField="ClockingNumber" HeaderText="Clocking Number" />
                        <asp:BoundField DataField="ClockingDateTime" HeaderText="Clocking Date Time" DataFormatString="{0:yyyy-MM-dd HH:mm:ss}" />
                        <asp:BoundField DataField="ErrorMessage" HeaderText="Reason" />
                    </Columns>
                </asp:GridView>
            </asp:WizardStep>
        </WizardSteps>
    </asp:Wizard>
</asp:Content>
