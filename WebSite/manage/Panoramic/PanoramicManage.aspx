<%@ Page Language="C#" Inherits="manage_Panoramic_PanoramicManage" MasterPageFile="~/Common/Commenu.master" Title="全景管理" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <ZL:ExGridView ID="Egv" runat="server" AutoGenerateColumns="false" DataKeyNames="id" AllowPaging="true" PageSize="10"
        OnPageIndexChanging="Egv_PageIndexChanging" OnRowDataBound="Egv_RowDataBound" OnRowCommand="Egv_RowCommand" EmptyDataText="暂无全景">
        <Columns>
            <asp:BoundField DataField="id" HeaderText="ID" />
            <asp:BoundField DataField="PanoramicName" HeaderText="名称" />
            <asp:BoundField DataField="Addtime" HeaderText="添加时间" />
            <asp:TemplateField HeaderText="操作">
                <ItemTemplate>
                    <a href="AddPanoramic.aspx?menu=edit&id=<%# Eval("id") %>">修改</a>
                    <a href="PanoramicShow.aspx?id=<%# Eval("id") %>" target="_blank">预览</a>
                    <asp:LinkButton runat="server" CommandName="del" CommandArgument='<%# Eval("id") %>' OnClientClick="return confirm('确定删除?');" Text="删除" />
                </ItemTemplate>
            </asp:TemplateField>
        </Columns>
    </ZL:ExGridView>
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptContent" runat="server">
    <script>
        function Open_Select(id) { location.href = "AddPanoramic.aspx?menu=edit&id=" + id; }
    </script>
</asp:Content>
