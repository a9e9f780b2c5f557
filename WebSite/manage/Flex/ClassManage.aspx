<%@ Page Language="C#" Inherits="manage_Flex_ClassManage" MasterPageFile="~/Common/Commenu.master" Title="Flex模板分类列表" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <ZL:ExGridView ID="Egv" runat="server" AutoGenerateColumns="false" DataKeyNames="cl_ID" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="Egv_PageIndexChanging" OnRowCommand="Egv_RowCommand" EmptyDataText="暂无分类">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><input type="checkbox" name="chkSel" value="<%# Eval("cl_ID") %>" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="cl_ID" HeaderText="ID" />
            <asp:BoundField DataField="cl_Name" HeaderText="分类名称" />
            <asp:TemplateField HeaderText="所属产品">
                <ItemTemplate><%# GetPname(Eval("cl_PClass")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="cl_GuiGe" HeaderText="规格" />
            <asp:BoundField DataField="cl_Num" HeaderText="排序" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <a href="Addclass.aspx?menu=edit&id=<%# Eval("cl_ID") %>">修改</a>
                    <asp:LinkButton runat="server" CommandName="del1" CommandArgument='<%# Eval("cl_ID") %>' Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </ZL:ExGridView>
    <asp:Button ID="Button3" runat="server" Text="批量删除" OnClick="Button3_Click" />
</asp:Content>
