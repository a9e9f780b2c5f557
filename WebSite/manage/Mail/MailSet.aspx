<%@ Page Language="C#" Inherits="manage_Mail_MailSet" MasterPageFile="~/Common/Commenu.master" Title="设置邮箱" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p>别名：<asp:TextBox ID="tbxUserName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbxUserName" ErrorMessage="请输入别名" /></p>
    <p>邮箱：<asp:TextBox ID="tbxUserMail" runat="server" />
        <asp:RequiredFieldValidator ID="ReqTxtEmail" runat="server" ControlToValidate="tbxUserMail" ErrorMessage="请输入邮箱" Display="Dynamic" />
        <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tbxUserMail" ErrorMessage="邮箱格式不正确" ValidationExpression="[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+" Display="Dynamic" /></p>
    <p>类别：<asp:DropDownList ID="Type" runat="server" /></p>
    <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</asp:Content>
