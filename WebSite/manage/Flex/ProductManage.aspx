<%@ Page Language="C#" Inherits="manage_Flex_ProductManage" MasterPageFile="~/Common/Commenu.master" Title="Flex产品管理" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <ZL:ExGridView ID="Egv" runat="server" AutoGenerateColumns="false" DataKeyNames="p_ID" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="Egv_PageIndexChanging" OnRowCommand="Egv_RowCommand" EmptyDataText="暂无产品">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><input type="checkbox" name="chkSel" value="<%# Eval("p_ID") %>" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="p_ID" HeaderText="ID" />
            <asp:BoundField DataField="p_Name" HeaderText="产品名称" />
            <asp:TemplateField HeaderText="类型">
                <ItemTemplate><%# Getclass(Eval("p_Type")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="p_num" HeaderText="排序" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <a href="Addproduct.aspx?menu=edit&id=<%# Eval("p_ID") %>">修改</a>
                    <asp:LinkButton runat="server" CommandName="del1" CommandArgument='<%# Eval("p_ID") %>' Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </ZL:ExGridView>
    <asp:Button ID="Button3" runat="server" Text="批量删除" OnClick="Button3_Click" />
</asp:Content>
