<%@ Page Language="C#" Inherits="User_UserFunc_PromoList" MasterPageFile="~/Common/Master-Empty.master" Title="推广奖" %>
<%@ Register TagPrefix="ZL" Namespace="Controls" Assembly="EvreTix" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <ZL:ExGridView ID="EGV" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="20" EmptyDataText="没有推广奖记录"
        OnPageIndexChanging="EGV_PageIndexChanging">
        <Columns>
            <asp:BoundField HeaderText="ID" DataField="ID" />
            <asp:BoundField HeaderText="推广会员" DataField="ChildName" />
            <asp:BoundField HeaderText="奖金" DataField="Money" DataFormatString="{0:f2}" />
            <asp:BoundField HeaderText="时间" DataField="CDate" />
        </Columns>
    </ZL:ExGridView>
</asp:Content>
