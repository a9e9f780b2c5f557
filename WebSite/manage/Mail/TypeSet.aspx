<%@ Page Language="C#" Inherits="manage_Mail_TypeSet" MasterPageFile="~/Common/Commenu.master" Title="类别列表" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table>
        <tr><th>ID</th><th>类别名称</th><th>操作</th></tr>
        <asp:Repeater ID="Repeater1" runat="server" OnItemCommand="Lnk_Click">
            <ItemTemplate>
                <tr>
                    <td><%# Eval("ID") %></td>
                    <td><a href="TypeInfo.aspx?Type=<%# Eval("ID") %>"><%# Server.HtmlEncode(Eval("TypeName") + "") %></a></td>
                    <td><a href="MailType.aspx?Type=<%# Eval("ID") %>">修改</a>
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
</asp:Content>
