<%@ Page Language="C#" Inherits="User_UserFunc_UnitList" MasterPageFile="~/Common/Master-Empty.master" Title="周业绩" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p>会员组：<asp:Label ID="Group_L" runat="server" /></p>
    <ZL:ExGridView ID="EGV" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有业绩记录"
        OnPageIndexChanging="EGV_PageIndexChanging">
        <Columns>
            <asp:BoundField HeaderText="会员" DataField="UserName" />
            <asp:BoundField HeaderText="自身消费" DataField="AMount" DataFormatString="{0:f2}" />
            <asp:BoundField HeaderText="下级消费" DataField="ChildAMount" DataFormatString="{0:f2}" />
            <asp:TemplateField HeaderText="消费合计"><ItemTemplate><%#GetConsume() %></ItemTemplate></asp:TemplateField>
            <asp:BoundField HeaderText="时间" DataField="CDate" />
        </Columns>
    </ZL:ExGridView>
</asp:Content>
