<%@ Page Language="C#" Inherits="User_GroupPurchase" MasterPageFile="~/Common/Master-Empty.master" Title="会员组升级" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:HiddenField ID="Name_Hid" runat="server" Value="购物币|资金|文币" />
    <p><a href="?PMethod=1"><%=SIconName %>升级</a> <a href="?PMethod=2"><%=PurseName %>升级</a> <a href="?PMethod=3"><%=PointName %>升级</a></p>
    <h3 id="title_h" runat="server"></h3>
    <p>你目前所在的会员组：<span id="gpname_now" runat="server"></span></p>
    <div id="emptydiv" runat="server" visible="false">没有比<span id="gpname_now2" runat="server"></span>更高的会员组可供升级</div>
    <div id="datadiv" runat="server" visible="false">
        <table>
            <tr><th></th><th>会员组</th><th>价格(<%=CurName %>)</th></tr>
            <asp:Repeater ID="RPT" runat="server">
                <ItemTemplate>
                    <tr><td><input type="radio" name="id_rad" value="<%#Eval("GroupID") %>" /></td><td><%#Eval("GroupName") %></td><td><%#GetPrice() %></td></tr>
                </ItemTemplate>
            </asp:Repeater>
        </table>
        <asp:Button ID="Save_Btn" runat="server" Text="升级" OnClick="Save_Btn_Click" />
    </div>
</asp:Content>
