<%@ Page Language="C#" Inherits="MIS_Target_mailList" Title="邮件" %>
<table>
<asp:Repeater ID="Repeater3" runat="server"><ItemTemplate>
<tr><td><%# Eval("Title") %></td><td><%# Eval("Content") %></td><td><%# Eval("SendTime") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
