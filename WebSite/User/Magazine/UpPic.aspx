<%@ Page Language="C#" Inherits="EvreTix.WebSite.User.UserZone.Pic.UpPic" Title="上传杂志图片" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传杂志图片</title></head>
<body>
<form id="form1" runat="server">
<h3>上传图片：<%= name %></h3>
<p><asp:FileUpload ID="UpPic1" runat="server" /></p>
<p><asp:FileUpload ID="UpPic2" runat="server" /></p>
<p><asp:FileUpload ID="UpPic3" runat="server" /></p>
<p><asp:FileUpload ID="UpPic4" runat="server" /></p>
<p><asp:FileUpload ID="UpPic5" runat="server" /></p>
<p><asp:Button ID="Button1" runat="server" Text="上传" OnClick="Button1_Click" /> <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" /></p>
</form>
</body>
</html>
