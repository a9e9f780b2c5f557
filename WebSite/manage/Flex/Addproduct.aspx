<%@ Page Language="C#" Inherits="manage_Flex_Addproduct" MasterPageFile="~/Common/Commenu.master" Title="添加产品" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table>
        <tr><th colspan="2"><asp:Label ID="LblTitle" runat="server" Text="添加产品" /></th></tr>
        <tr><td>产品名称：</td><td><asp:TextBox ID="productname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="productname" ErrorMessage="产品名称不能为空" Display="Dynamic" /></td></tr>
        <tr><td>产品类型：</td><td><asp:DropDownList ID="p_Type" runat="server">
            <asp:ListItem Value="1" Text="像册类" /><asp:ListItem Value="2" Text="礼品类" /><asp:ListItem Value="3" Text="其他类" />
        </asp:DropDownList></td></tr>
        <tr><td>页面：</td><td><asp:DropDownList ID="p_DoublePage" runat="server">
            <asp:ListItem Value="1" Text="单页" /><asp:ListItem Value="2" Text="双页" /><asp:ListItem Value="3" Text="多页" />
        </asp:DropDownList></td></tr>
        <tr><td>页面模板：</td><td><asp:DropDownList ID="p_IspageTemplate" runat="server">
            <asp:ListItem Value="0" Text="否" /><asp:ListItem Value="1" Text="是" />
        </asp:DropDownList></td></tr>
        <tr><td>排序：</td><td><asp:TextBox ID="p_num" runat="server" Text="0" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="p_num" ErrorMessage="排序不能为空" Display="Dynamic" /></td></tr>
        <tr><td>产品说明：</td><td><asp:TextBox ID="p_info" runat="server" TextMode="MultiLine" Rows="5" /></td></tr>
        <tr><td colspan="2"><asp:HiddenField ID="hiddenid" runat="server" />
            <asp:Button ID="EBtnSubmit" runat="server" Text="保存" OnClick="EBtnSubmit_Click" /></td></tr>
    </table>
</asp:Content>
