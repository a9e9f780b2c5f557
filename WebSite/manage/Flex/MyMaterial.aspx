<%@ Page Language="C#" Inherits="manage_Flex_MyMaterial" MasterPageFile="~/Common/Commenu.master" Title="素材中心" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <div class="material"><label><input type="checkbox" name="chkImg" value="<%# Server.HtmlEncode((string)Eval("Name")) %>" />
            <img src="<%# Server.HtmlEncode("/" + userUrl + "/" + myName + "/" + Eval("Name")) %>" width="120" alt="" /> <%# Server.HtmlEncode((string)Eval("Name")) %></label></div>
        </ItemTemplate>
    </asp:Repeater>
    <p>共 <asp:Label ID="Allnum" runat="server" /> 个文件
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        第 <asp:Label ID="Nowpage" runat="server" /> 页 / 共 <asp:Label ID="PageSize" runat="server" /> 页
        每页 <asp:TextBox ID="txtPage" runat="server" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" /> 个
        转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnTextChanged="DropDownList1_TextChanged" /> 页</p>
    <asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btnDel_Click" />
</asp:Content>
