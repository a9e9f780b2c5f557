<%@ Page Language="C#" Inherits="User_UserFunc_WithDraw" MasterPageFile="~/Common/Master-Empty.master" Title="申请提现" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p>提现金额：<asp:Label ID="Money_L" runat="server" /></p>
    <p>申请时间：<asp:Label ID="CDate_L" runat="server" /></p>
    <p>开户银行：<asp:TextBox ID="Bank_T" runat="server" /></p>
    <p>银行帐号：<asp:TextBox ID="Account_T" runat="server" /></p>
    <p>开户人：<asp:TextBox ID="PName_T" runat="server" /></p>
    <p><asp:Button ID="Sure_Btn" runat="server" Text="确认提现" OnClick="Sure_Btn_Click" /></p>
</asp:Content>
