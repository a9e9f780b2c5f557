<%@ Page Language="C#" Inherits="User_UserFunc_BonusList" MasterPageFile="~/Common/Master-Empty.master" Title="分红明细" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <ZL:ExGridView ID="EGV" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="近31天没有分红记录"
        OnPageIndexChanging="EGV_PageIndexChanging" OnRowCommand="EGV_RowCommand">
        <Columns>
            <asp:BoundField HeaderText="ID" DataField="ID" />
            <asp:BoundField HeaderText="分红金额" DataField="Money" DataFormatString="{0:f2}" />
            <asp:BoundField HeaderText="说明" DataField="Remark" />
            <asp:BoundField HeaderText="时间" DataField="CDate" />
        </Columns>
    </ZL:ExGridView>
</asp:Content>
