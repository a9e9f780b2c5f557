<%@ Page Language="C#" Inherits="manage_Animation_Default" MasterPageFile="~/Common/Commenu.master" Title="动画管理" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <div class="animation">动画管理</div>
</asp:Content>
