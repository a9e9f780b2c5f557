<%@ Page Language="C#" Inherits="manage_Flex_MyWork" MasterPageFile="~/Common/Commenu.master" Title="我的作品" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Repeater ID="Repeater1" runat="server">
        <ItemTemplate>
            <div class="work"><label><input type="checkbox" name="chkImg" value="<%# Server.HtmlEncode((string)Eval("Name")) %>" />
            <img src="<%# Server.HtmlEncode("/" + userUrl + "/" + myName + myWork + "/" + Eval("Name")) %>" width="120" alt="" /> <%# Server.HtmlEncode((string)Eval("Name")) %></label></div>
        </ItemTemplate>
    </asp:Repeater>
    <p>共 <asp:Label ID="Allnum" runat="server" /> 个作品
        <asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" />
        <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
        第 <asp:Label ID="Nowpage" runat="server" /> 页 / 共 <asp:Label ID="PageSize" runat="server" /> 页
        每页 <asp:TextBox ID="txtPage" runat="server" AutoPostBack="true" OnTextChanged="txtPage_TextChanged" /> 个
        <asp:RangeValidator ID="RangeValidator1" runat="server" ControlToValidate="txtPage" Type="Integer" MinimumValue="1" MaximumValue="1000" EnableClientScript="false" Display="Dynamic" ErrorMessage="每页个数须为 1 到 1000 的整数" />
        转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnTextChanged="DropDownList1_TextChanged" /> 页</p>
    <asp:Button ID="btnDel" runat="server" Text="删除选中" OnClick="btnDel_Click" />
</asp:Content>
