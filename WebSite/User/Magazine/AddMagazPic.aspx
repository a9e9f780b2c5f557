<%@ Page Language="C#" Inherits="User_Magazine_AddMagazPic" Title="电子杂志" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>电子杂志</title></head>
<body>
<form id="form1" runat="server">
<h3>电子杂志</h3>
<p>杂志名称：<asp:TextBox ID="txtCategName" runat="server" /></p>
<p>杂志简介：<asp:TextBox ID="TB_Introduction" runat="server" TextMode="MultiLine" /></p>
<p>杂志分类：<asp:TextBox ID="magazineclass" runat="server" /></p>
<p>背景音乐：<asp:TextBox ID="musicurl" runat="server" /></p>
<p>是否公开：<asp:RadioButtonList ID="isOpen" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1" Selected="True">公开</asp:ListItem><asp:ListItem Value="0">不公开</asp:ListItem></asp:RadioButtonList></p>
<p>音乐循环：<asp:RadioButtonList ID="isRepeat" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
<asp:ListItem Value="1">循环</asp:ListItem><asp:ListItem Value="0" Selected="True">不循环</asp:ListItem></asp:RadioButtonList></p>
<p>背景图片：<asp:DropDownList ID="DrpItemIcon" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DrpItemIcon_SelectedIndexChanged" />
<asp:Label ID="bgTip" runat="server" Visible="false" Text="没有可选的背景图片" /><br />
<img id="bgImg" runat="server" alt="背景" width="200" /></p>
<p><asp:Button ID="butEnter" runat="server" Text="保存" OnClick="butEnter_Click" /> <asp:Button ID="Button1" runat="server" Text="返回" OnClick="Button1_Click" /></p>
</form>
</body>
</html>
