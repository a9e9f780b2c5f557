<%@ Page Language="C#" Inherits="MIS_Target" Title="我的目标" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的目标</title>
<script>
function loadPage(id, url) { var x = new XMLHttpRequest(); x.onload = function () { if (x.status == 200) document.getElementById(id).innerHTML = x.responseText; }; x.open('GET', url); x.send(); }
</script>
</head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="TxtTitle" runat="server" /> <asp:Label ID="TxtTitleEdt" runat="server" /></h3>
<p>编辑者：<asp:Label ID="TxtInputer" runat="server" /> 负责人：<asp:Label ID="TxtJoiner" runat="server" /></p>
<p><asp:Image ID="TxtPic" runat="server" AlternateText="附件" /></p>
<p>开始时间：<asp:Label ID="lblStartTime" runat="server" /> 结束时间：<asp:Label ID="lblEndTime" runat="server" /></p>
<div><asp:Label ID="TxtCotent" runat="server" /></div>
<p>完成进度：<asp:Label ID="Schedule" runat="server" /> <asp:Label ID="NewBar" runat="server" /></p>
<h4>子目标</h4>
<table id="children">
<asp:Repeater ID="Repeater1" runat="server"><ItemTemplate>
<tr><td><a href='Default.aspx?ID=<%# Eval("ID") %>'><%# Eval("Title") %></a></td><td><%# Eval("Rate") %>%</td><td><%# Eval("Status").ToString() == "2" ? "已完成" : "进行中" %></td></tr>
<tr><td colspan="3"><div id='Z_type0<%# Eval("ID") %>' style="display:none">
项目文件<div id='ProP<%# Eval("ID") %>'></div>备忘<div id='ProM<%# Eval("ID") %>'></div>计划<div id='ProC<%# Eval("ID") %>'></div>邮件<div id='ProE<%# Eval("ID") %>'></div>
<a href='memoQuote.aspx?types=4&ID=<%# Eval("ID") %>'>引用备忘</a> <a href='approvalList.aspx?id=<%# Eval("ID") %>'>审批记录</a>
</div></td></tr>
</ItemTemplate></asp:Repeater>
</table>
<h4>我的目标</h4>
<p><asp:DropDownList ID="drType" runat="server">
<asp:ListItem Value="">全部类型</asp:ListItem><asp:ListItem Value="1">个人目标</asp:ListItem><asp:ListItem Value="2">团队目标</asp:ListItem>
</asp:DropDownList> <asp:TextBox ID="TxtKey" runat="server" /> <asp:Button ID="BtnSearch" runat="server" Text="搜索" OnClick="Button_Click" /></p>
<table id="goals">
<asp:Repeater ID="Repeater2" runat="server"><ItemTemplate>
<tr><td><img src='<%# GetPic(Eval("Pic").ToString()) %>' alt="" width="40" /></td><td><a href='Default.aspx?ID=<%# Eval("ID") %>'><%# Eval("Title") %></a></td><td class="rate"><%# GetLong(Eval("ID").ToString()) %></td></tr>
</ItemTemplate></asp:Repeater>
</table>
</form>
</body>
</html>
