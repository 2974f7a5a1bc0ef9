<%@ Page Language="C#" MasterPageFile="~/MasterPage/AdminMaster.master" Inherits="Admin_UserMenuRights" Title="User Role Management" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <script type="text/javascript">
        // The rights columns. The page declares one array of check box ids per column
        // (chkAllowIDs, chkViewIDs, ...), index i of each being the same grid row.
        var rightColumns = ['Allow', 'View', 'Insert', 'Update', 'Delete', 'All'];
        var editColumns = ['View', 'Insert', 'Update', 'Delete'];

        function rightBox(column, row) {
            var ids = window['chk' + column + 'IDs'];
            return ids && row < ids.length ? document.getElementById(ids[row]) : null;
        }

        function rowCount() {
            var ids = window['chkAllIDs'];
            return ids ? ids.length : 0;
        }

        function rowOf(box) {
            for (var c = 0; c < rightColumns.length; c++) {
                var ids = window['chk' + rightColumns[c] + 'IDs'] || [];
                for (var i = 0; i < ids.length; i++) {
                    if (ids[i] === box.id) { return i; }
                }
            }
            return -1;
        }

        // Allow and All of a row follow its four rights.
        function syncRow(row) {
            var any = false, all = true;
            for (var c = 0; c < editColumns.length; c++) {
                var box = rightBox(editColumns[c], row);
                if (box && box.checked) { any = true; } else { all = false; }
            }
            var allow = rightBox('Allow', row), rowAll = rightBox('All', row);
            if (allow) { allow.checked = any; }
            if (rowAll) { rowAll.checked = all; }
        }

        // Ticks or clears every right of a row.
        function setRow(row, on) {
            for (var c = 0; c < editColumns.length; c++) {
                var box = rightBox(editColumns[c], row);
                if (box && !box.disabled) { box.checked = on; }
            }
            syncRow(row);
        }

        // A box of a row was clicked (the handler may sit on the span around the box).
        function rightClicked(element) {
            var box = element.tagName === 'INPUT' ? element : element.getElementsByTagName('input')[0];
            if (!box) { return; }
            var row = rowOf(box);
            if (row < 0) { return; }
            if (box.id === (rightBox('All', row) || {}).id || box.id === (rightBox('Allow', row) || {}).id) {
                setRow(row, box.checked);
            } else {
                syncRow(row);
            }
            resetHeaderCheckBoxes(null);
        }

        // A header box was clicked: the whole column follows it.
        function headerClicked(column, box) {
            for (var row = 0; row < rowCount(); row++) {
                if (column === 'All' || column === 'Allow') {
                    setRow(row, box.checked);
                } else {
                    var cell = rightBox(column, row);
                    if (cell && !cell.disabled) { cell.checked = box.checked; }
                    syncRow(row);
                }
            }
            resetHeaderCheckBoxes(null);
        }

        // Each header box is ticked when every row of its column is.
        function resetHeaderCheckBoxes(source) {
            for (var c = 0; c < rightColumns.length; c++) {
                var header = document.getElementById('chkHeader' + rightColumns[c]);
                if (!header) { continue; }
                var all = rowCount() > 0;
                for (var row = 0; row < rowCount(); row++) {
                    var box = rightBox(rightColumns[c], row);
                    if (!box || !box.checked) { all = false; break; }
                }
                header.checked = all;
            }
        }
    </script>
    <h2>User menu rights</h2>
    <p>
        <asp:Label ID="lblSuccessMsg" runat="server" CssClass="message" />
    </p>
    <div class="search">
        <asp:Label ID="lblUser" runat="server" AssociatedControlID="ddlUser" Text="User" />
        <asp:DropDownList ID="ddlUser" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUser_SelectedIndexChanged" />
        <asp:RequiredFieldValidator ID="rfvUser" runat="server" ControlToValidate="ddlUser" InitialValue=""
            ErrorMessage="Select a user." Display="Dynamic" />
    </div>
    <asp:GridView ID="gvRights" runat="server" AutoGenerateColumns="false" OnRowDataBound="gvRights_RowDataBound">
        <Columns>
            <asp:TemplateField HeaderText="Menu">
                <ItemTemplate>
                    <asp:Label ID="lblMenuName" runat="server" Text='<%# Eval("MenuName") %>' />
                    <asp:Label ID="lblMenuId" runat="server" Text='<%# Eval("MenuId") %>' Visible="false" />
                    <asp:Label ID="lblUserRightsDetailId" runat="server" Text='<%# Eval("UserRightsDetailId") %>' Visible="false" />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <HeaderTemplate>
                    <input type="checkbox" id="chkHeaderAllow" onclick="headerClicked('Allow', this);" />
                    <label for="chkHeaderAllow">Allow</label>
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkAllow" runat="server" onclick="rightClicked(this);"
                        Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsAllow")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <HeaderTemplate>
                    <input type="checkbox" id="chkHeaderView" onclick="headerClicked('View', this);" />
                    <label for="chkHeaderView">View</label>
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkView" runat="server" onclick="rightClicked(this);"
                        Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsView")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <HeaderTemplate>
                    <input type="checkbox" id="chkHeaderInsert" onclick="headerClicked('Insert', this);" />
                    <label for="chkHeaderInsert">Insert</label>
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkInsert" runat="server" onclick="rightClicked(this);"
                        Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsInsert")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <HeaderTemplate>
                    <input type="checkbox" id="chkHeaderUpdate" onclick="headerClicked('Update', this);" />
                    <label for="chkHeaderUpdate">Update</label>
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkUpdate" runat="server" onclick="rightClicked(this);"
                        Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsUpdate")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <HeaderTemplate>
                    <input type="checkbox" id="chkHeaderDelete" onclick="headerClicked('Delete', this);" />
                    <label for="chkHeaderDelete">Delete</label>
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkDelete" runat="server" onclick="rightClicked(this);"
                        Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsDelete")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField>
                <HeaderTemplate>
                    <input type="checkbox" id="chkHeaderAll" onclick="headerClicked('All', this);" />
                    <label for="chkHeaderAll">All</label>
                </HeaderTemplate>
                <ItemTemplate>
                    <asp:CheckBox ID="chkAll" runat="server" onclick="rightClicked(this);"
                        Checked='<%# TAClientCommon.clsCheckDBNull.ToBool(Eval("IsView")) && TAClientCommon.clsCheckDBNull.ToBool(Eval("IsInsert")) && TAClientCommon.clsCheckDBNull.ToBool(Eval("IsUpdate")) && TAClientCommon.clsCheckDBNull.ToBool(Eval("IsDelete")) %>' />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
        <EmptyDataTemplate>
            <asp:Label ID="lblNoRecordsFound" runat="server" Text="No menus found." />
        </EmptyDataTemplate>
    </asp:GridView>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
    </p>
</asp:Content>
