<%@ Page Language="C#" Inherits="manage_Flex_AddItempage" MasterPageFile="~/Common/Commenu.master" Title="添加页面" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table>
        <tr><td>礼品：</td><td><asp:DropDownList ID="U_Tid" runat="server" AutoPostBack="true" OnSelectedIndexChanged="U_Tid_SelectedIndexChanged" /></td></tr>
        <tr><td>产品：</td><td><asp:DropDownList ID="U_PClass" runat="server" OnSelectedIndexChanged="U_PClass_SelectedIndexChanged" /></td></tr>
        <tr><td>分类：</td><td><asp:DropDownList ID="U_Class" runat="server" /></td></tr>
        <tr><td>页码：</td><td><asp:TextBox ID="U_Pagenum" runat="server" /></td></tr>
        <tr><td>页面图片：</td><td><asp:TextBox ID="U_PageUrl" runat="server" /></td></tr>
        <tr><td>页面图片2：</td><td><asp:TextBox ID="U_PageUrl2" runat="server" /></td></tr>
        <tr><td colspan="2"><asp:HiddenField ID="pageid_Hid" runat="server" />
            <%-- the code reads the edited page's id as Request.Form["pageid"] --%>
            <input type="hidden" name="pageid" value="<%= pageid_Hid.Value %>" />
            <asp:Button ID="EBtnSubmit" runat="server" Text="下一步" OnClick="EBtnSubmit_Click" /></td></tr>
    </table>
</asp:Content>
