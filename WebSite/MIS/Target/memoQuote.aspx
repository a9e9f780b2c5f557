<%@ Page Language="C#" Inherits="MIS_Target_memoQuote" Title="引用备忘" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>引用备忘</title></head>
<body>
<form id="form1" runat="server">
<h3>引用<asp:Label ID="QTitle" runat="server" /></h3>
<table>
<asp:Repeater ID="RPT" runat="server"><ItemTemplate>
<tr><td><input type="radio" name="memo" value='<%# Eval("ID") %>' onclick="document.getElementById('ProID').value=this.value" /></td><td><%# Eval("Title") %></td><td><%# Eval("CreateTime") %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<asp:HiddenField ID="HiddenField1" runat="server" />
<asp:HiddenField ID="ProID" runat="server" />
<asp:Button ID="Button1" runat="server" Text="确定" OnClick="Button1_Click" />
</form>
</body>
</html>
