<%@ Page Language="C#" Inherits="User_UserFunc_Deposit" MasterPageFile="~/Common/Master-Empty.master" Title="托管理财" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p>资金：<asp:Label ID="Purse_L" runat="server" /> 理财账户：<asp:Label ID="UserPoint_L" runat="server" /></p>
    <p><span id="upoint_sp" runat="server"></span></p>
    <h4>帐户余额 合计：<span id="balance_total_sp" runat="server"></span></h4>
    <table>
        <tr><th>ID</th><th>金额</th><th>分红比例</th><th>分红次数</th><th>转入理财账户</th><th>提现</th></tr>
        <asp:Repeater ID="Balance_RPT" runat="server" OnItemCommand="Balance_RPT_ItemCommand" OnItemDataBound="Balance_RPT_ItemDataBound">
            <ItemTemplate>
                <tr><td><%#Eval("ID") %></td><td><%#Eval("Money", "{0:f2}") %></td><td><%#GetPerStr() %></td><td><%#Eval("BonusCount") %></td>
                    <td><asp:TextBox ID="bamoney_t" runat="server" /><asp:LinkButton ID="tosicon_btn" runat="server" CommandName="tosicon" CommandArgument='<%#Eval("ID") %>' Text="转入" /></td>
                    <td><asp:LinkButton ID="withdraw_btn" runat="server" CommandName="withdraw" CommandArgument='<%#Eval("ID") %>' Text="提现" /></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <h4>赠金帐户 合计：<span id="present_total_sp" runat="server"></span></h4>
    <table>
        <tr><th>ID</th><th>金额</th><th>分红次数</th><th>提现</th></tr>
        <asp:Repeater ID="Present_RPT" runat="server" OnItemCommand="Present_RPT_ItemCommand" OnItemDataBound="Present_RPT_ItemDataBound">
            <ItemTemplate>
                <tr><td><%#Eval("ID") %></td><td><%#Eval("Money", "{0:f2}") %></td><td><%#Eval("BonusCount") %></td>
                    <td><asp:LinkButton ID="withdraw_btn" runat="server" CommandName="withdraw" CommandArgument='<%#Eval("ID") %>' Text="提现" /></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <p>资金转入托管理财(1000的倍数)：<asp:TextBox ID="PurseT2" runat="server" /> <asp:Button ID="PurseToPoint_Btn" runat="server" Text="转入" OnClick="PurseToPoint_Btn_Click" /></p>
    <p>转账给会员(邮箱)：<asp:TextBox ID="UserEmail_T" runat="server" /> 金额：<asp:TextBox ID="DepositMoney_T" runat="server" /> <asp:Button ID="Deposit_Btn" runat="server" Text="转账" OnClick="Deposit_Btn_Click" /></p>
    <p>充值(最少100)：<asp:TextBox ID="Money_T" runat="server" /> <asp:Button ID="Mone_Btn" runat="server" Text="充值" OnClick="Mone_Btn_Click" /></p>
</asp:Content>
