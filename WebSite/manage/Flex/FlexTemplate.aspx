<%@ Page Language="C#" Inherits="manage_Flex_FlexTemplate" MasterPageFile="~/Common/Commenu.master" Title="Flex礼品管理" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <ZL:ExGridView ID="Egv" runat="server" AutoGenerateColumns="false" DataKeyNames="Mu_ID" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="Egv_PageIndexChanging" OnRowCommand="Egv_RowCommand" EmptyDataText="暂无礼品">
        <Columns>
            <asp:TemplateField>
                <ItemTemplate><input type="checkbox" name="chkSel" value="<%# Eval("Mu_ID") %>" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="Mu_ID" HeaderText="ID" />
            <asp:BoundField DataField="Mu_Title" HeaderText="礼品名称" />
            <asp:TemplateField HeaderText="分类">
                <ItemTemplate><%# GetClass(Eval("Mu_Class")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="产品">
                <ItemTemplate><%# GetPClass(Eval("Mu_PClass")) %></ItemTemplate>
            </asp:TemplateField>
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <%# Getaction(Eval("Mu_ID")) %>
                    <asp:LinkButton runat="server" CommandName="del1" CommandArgument='<%# Eval("Mu_ID") %>' Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </ZL:ExGridView>
    <asp:Button ID="Button3" runat="server" Text="批量删除" OnClick="Button3_Click" />
</asp:Content>
