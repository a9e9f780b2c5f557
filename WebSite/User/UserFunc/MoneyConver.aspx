<%@ Page Language="C#" Inherits="User_UserFunc_MoneyConver" MasterPageFile="~/Common/Master-Empty.master" Title="资金兑换" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h4>奖金申请提现(100的倍数,手续费10%)</h4>
    <p>奖金：<asp:Label ID="Purse_L" runat="server" /> 提现：<asp:TextBox ID="MoneyNum_T" runat="server" /> <asp:Button ID="Money_Btn" runat="server" Text="申请提现" OnClick="Money_Click" /></p>
    <h4>奖金兑换文币或购物币</h4>
    <p>奖金：<asp:Label ID="Purse_L2" runat="server" /> 兑换：<asp:TextBox ID="PurseNum_T" runat="server" />
        <asp:LinkButton ID="PurseToPoint_Btn" runat="server" CommandName="point" Text="兑换为文币" OnClick="Purse_Click" />
        <asp:LinkButton ID="PurseToSicon_Btn" runat="server" CommandName="sicon" Text="兑换为购物币" OnClick="Purse_Click" /></p>
    <h4>文币兑换购物币</h4>
    <p>文币：<asp:Label ID="Point_L" runat="server" /> 购物币：<asp:Label ID="Sicon_L" runat="server" /> 兑换：<asp:TextBox ID="PointNum_T" runat="server" /> <asp:Button ID="Point_Btn" runat="server" Text="兑换" OnClick="Point_Click" /></p>
    <h4>学分兑换购物币</h4>
    <p>学分：<asp:Label ID="UserPoint_L" runat="server" /> 兑换：<asp:TextBox ID="UserPointNum_T" runat="server" /> <asp:Button ID="UserPoint_Btn" runat="server" Text="兑换" OnClick="UserPoint_Click" /></p>
</asp:Content>
