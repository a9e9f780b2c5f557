<%@ Page Language="C#" Inherits="manage_Mail_MailType" MasterPageFile="~/Common/Commenu.master" Title="类别设置" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p>类别名称：<asp:TextBox ID="tbxTypeName" runat="server" />
        <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tbxTypeName" ErrorMessage="请输入类别名称" /></p>
    <p><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" /></p>
</asp:Content>
