<%@ Page Language="C#" Inherits="manage_Flex_MyWorkList" MasterPageFile="~/Common/Master-Empty.master" Title="我的作品" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <div class="work"><img src="<%# Server.HtmlEncode((string)Eval("VPath")) %>" width="160" alt="" />
            <span class="name"><%# Server.HtmlEncode((string)Eval("Name")) %></span>
            <span class="size"><%# string.Join("×", GetImageWH(new System.IO.FileInfo(Server.MapPath((string)Eval("VPath"))))) %></span></div>
        </ItemTemplate>
    </asp:Repeater>
    <asp:Literal ID="Page_Lit" runat="server" />
</asp:Content>
