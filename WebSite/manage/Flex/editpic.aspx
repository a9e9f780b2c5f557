<%@ Page Language="C#" Inherits="manage_Flex_editpic" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>元素图片</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="LblTitle" runat="server" Text="设置元素图片" /></h3>
        <p>图片1：<asp:TextBox ID="Mu_BackImg1" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator5" runat="server" ControlToValidate="Mu_BackImg1" ErrorMessage="请填写图片1" Display="Dynamic" /></p>
        <p>图片2：<asp:TextBox ID="Mu_BackImg2" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="Mu_BackImg2" ErrorMessage="请填写图片2" Display="Dynamic" /></p>
        <p><asp:Button ID="Button2" runat="server" Text="保存" OnClick="Button2_Click" /></p>
    </form>
</body>
</html>
