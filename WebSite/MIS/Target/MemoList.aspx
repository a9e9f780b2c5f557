<%@ Page Language="C#" Inherits="MIS_Target_memoList" Title="备忘" %>
<table>
<asp:Repeater ID="Repeater3" runat="server"><ItemTemplate>
<tr><td><%# Eval("Title") %></td><td><%# Eval("Content") %></td><td><%# Eval("CreateTime") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
