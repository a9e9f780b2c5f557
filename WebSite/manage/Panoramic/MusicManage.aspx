<%@ Page Language="C#" Inherits="manage_Panoramic_MusicManage" MasterPageFile="~/Common/Commenu.master" Title="音乐库管理" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table class="table">
        <tr><th>ID</th><th>名称</th><th>地址</th><th>启用</th><th>添加时间</th><th>操作</th></tr>
        <asp:Repeater ID="RPT" runat="server">
            <ItemTemplate>
                <tr><td><%# Eval("id") %></td><td><%# Eval("MusicName") %></td><td><%# Eval("MusicUrl") %></td>
                    <td><%# Eval("IsTrue").ToString() == "1" ? "√" : "×" %></td><td><%# Eval("AddTime") %></td>
                    <td><a href="AddMusic.aspx?menu=edit&id=<%# Eval("id") %>">修改</a>
                        <a href="MusicManage.aspx?menu=delete&id=<%# Eval("id") %>&token=<%# DelToken %>" onclick="return confirm('确定删除?');">删除</a></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>页码：<asp:TextBox ID="txtPage" runat="server" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" /></p>
</asp:Content>
