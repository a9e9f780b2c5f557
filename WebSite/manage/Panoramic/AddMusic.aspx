<%@ Page Language="C#" Inherits="manage_Panoramic_AddMusic" MasterPageFile="~/Common/Commenu.master" Title="音乐" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h3><asp:Label ID="TitleLabel" runat="server" Text="添加音乐" /></h3>
    <p>名称：<asp:TextBox ID="musicname" runat="server" /></p>
    <p>地址：<asp:TextBox ID="musicurl" runat="server" /></p>
    <p><asp:CheckBox ID="IsTrue" runat="server" Text="启用" Checked="true" /></p>
    <asp:HiddenField ID="mid" runat="server" />
    <p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
        <asp:Button ID="Button2" runat="server" Text="返回" OnClick="Button2_Click" CausesValidation="false" /></p>
</asp:Content>
