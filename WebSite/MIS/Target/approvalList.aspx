<%@ Page Language="C#" Inherits="MIS_Target_ApprovalList" Title="审批记录" %>
<table>
<asp:Repeater ID="Repeater3" runat="server"><ItemTemplate>
<tr><td><%# Eval("Result") %></td><td><%# Eval("Content") %></td><td><%# Eval("ApprovalTime") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
