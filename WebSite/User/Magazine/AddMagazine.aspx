<%@ Page Language="C#" Inherits="User_Magazine_AddMagazine" Title="我的电子杂志" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的电子杂志</title></head>
<body>
<form id="form1" runat="server">
<h3>我的电子杂志</h3>
<p><a href="AddMagazPic.aspx">新建杂志</a> <%= con %></p>
<asp:DataList ID="DL_MagaPic" runat="server" RepeatColumns="4" OnItemCommand="DL_MagaPic_ItemCommand"><ItemTemplate>
<div class="magazine">
<img src='<%# GetPic(Eval("MagPic").ToString()) %>' alt="" width="120" /><br />
<%# Eval("MagName") %><br />
<a href='AddMagazPic.aspx?id=<%# Eval("ID") %>'>修改</a> <a href='MagazContent.aspx?id=<%# Eval("ID") %>'>管理图片</a>
<asp:LinkButton ID="LbScan" runat="server" CommandName="Scan" CommandArgument='<%# Eval("ID") %>' Text='<%# GetScan(Eval("ID").ToString()) %>' />
<span class="warn"><%# GetScans(Eval("ID").ToString()) %></span>
</div>
</ItemTemplate></asp:DataList>
</form>
</body>
</html>
