<%@ Page Language="C#" Inherits="manage_Flex_Addclass" MasterPageFile="~/Common/Commenu.master" Title="添加分类" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table>
        <tr><th colspan="2"><asp:Label ID="LblTitle" runat="server" Text="添加像册模板分类" /></th></tr>
        <tr><td>分类名称：</td><td><asp:TextBox ID="classname" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="classname" ErrorMessage="分类名称不能为空" Display="Dynamic" /></td></tr>
        <tr><td>排序：</td><td><asp:TextBox ID="classnum" runat="server" Text="0" /></td></tr>
        <tr><td>所属产品：</td><td><asp:DropDownList ID="cl_PClass" runat="server" />
            <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="cl_PClass" ErrorMessage="请选择产品" Display="Dynamic" /></td></tr>
        <tr><td>规格：</td><td><asp:TextBox ID="G1" runat="server" /> × <asp:TextBox ID="G2" runat="server" /></td></tr>
        <tr><td>排版：</td><td><asp:DropDownList ID="paiban" runat="server">
            <asp:ListItem Value="0" Text="横版" /><asp:ListItem Value="1" Text="竖版" />
        </asp:DropDownList></td></tr>
        <tr id="Encrypt" runat="server"><td colspan="2"><asp:HiddenField ID="cl_Class" runat="server" /><asp:HiddenField ID="hiddenid" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:Button ID="EBtnSubmit" runat="server" Text="保存" OnClick="EBtnSubmit_Click" /></td></tr>
    </table>
</asp:Content>
