<%@ Page Language="C#" Inherits="manage_Mail_TypeInfo" MasterPageFile="~/Common/Commenu.master" Title="邮箱类型" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table>
        <tr><th>ID</th><th>别名</th><th>邮箱</th><th>添加时间</th></tr>
        <asp:Repeater ID="Repeater1" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("ID") %></td><td><%# Server.HtmlEncode(Eval("FromName") + "") %></td><td><%# Server.HtmlEncode(Eval("ReEmail") + "") %></td><td><%# Eval("CreateTime") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
</asp:Content>
