<%@ Page Language="C#" Inherits="manage_Mail" MasterPageFile="~/Common/Commenu.master" Title="邮箱列表" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <div id="importDiv" style="display:none">
        <ZL:FileUpload ID="fileImps" runat="server" />
        <asp:Button ID="btnImport" runat="server" Text="导入" OnClick="btnImport_Click" />
        <asp:LinkButton ID="LinkButton1" runat="server" Text="下载导入模板" OnClick="lbtnSaveTempter_Click" />
    </div>
    <p><a href="Mail.aspx">全部</a> | <asp:Label ID="lblLabel" runat="server" /></p>
    <table>
        <tr><th></th><th>ID</th><th>别名</th><th>邮箱</th><th>类别</th><th>操作</th></tr>
        <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Lnk_Click">
            <ItemTemplate>
                <tr>
                    <td><input type="checkbox" name="Item" value="<%# Eval("ID") %>" /></td>
                    <td><%# Eval("ID") %></td>
                    <td><%# Server.HtmlEncode(Eval("FromName") + "") %></td>
                    <td><%# Server.HtmlEncode(Eval("ReEmail") + "") %></td>
                    <td><%# Server.HtmlEncode(Eval("TypeName") + "") %></td>
                    <td><a href="MailSet.aspx?ID=<%# Eval("ID") %>">修改</a>
                        <asp:LinkButton ID="LnkDel" runat="server" CommandName="DeleteAdmin" CommandArgument='<%# Eval("ID") %>' Text="删除" /></td>
                </tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>共<asp:Label ID="Allnum" runat="server" />条
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        第<asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" />页
        每页<asp:TextBox ID="txtPage" runat="server" Columns="3" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" />条
        转到<asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" />页</p>
    <p><asp:Button ID="Button2" runat="server" Text="删除选中" OnClick="btnDeleteAll_Click" />
        移动到<asp:DropDownList ID="drtype" runat="server" />
        <asp:Button ID="Button1" runat="server" Text="移动选中" OnClick="btnMove_Click" /></p>
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptContent" runat="server">
    <script>function dialogOpen() { document.getElementById("importDiv").style.display = ""; }</script>
</asp:Content>
