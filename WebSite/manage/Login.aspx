<%@ Page Language="C#" Inherits="manage_Login" Title="管理员登录" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>管理员登录</title></head>
<body>
    <form id="form1" runat="server">
        <h3>管理员登录</h3>
        <p>用户名：<asp:TextBox ID="TxtUserName" runat="server" /></p>
        <p>密码：<asp:TextBox ID="TxtPassword" runat="server" TextMode="Password" /></p>
        <p><asp:Button ID="BtnLogin" runat="server" Text="登录" OnClick="BtnLogin_Click" /></p>
        <asp:Label ID="LblMessage" runat="server" CssClass="text-danger" />
    </form>
</body>
</html>
