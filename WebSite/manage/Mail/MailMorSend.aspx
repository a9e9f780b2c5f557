<%@ Page Language="C#" Inherits="manage_Mail_MailMorSend" MasterPageFile="~/Common/Commenu.master" Title="邮件群发" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <p>发件人：<asp:TextBox ID="txtSendFrom" runat="server" /></p>
    <p>回复邮箱：<asp:TextBox ID="TxtSenderEmail" runat="server" /></p>
    <p>收件类别：<asp:DropDownList ID="Type" runat="server" AutoPostBack="true" OnSelectedIndexChanged="Type_SelectedIndexChanged" /></p>
    <p>收件人(不选则发给全部)：<asp:ListBox ID="txtSendTo" runat="server" SelectionMode="Multiple" Rows="8" /></p>
    <p>主题：<asp:TextBox ID="TxtSubject" runat="server" /></p>
    <p>邮件模板：<asp:DropDownList ID="MailTemp" runat="server" AutoPostBack="true" OnSelectedIndexChanged="GetTempCon" /></p>
    <p>内容：<asp:TextBox ID="TxtContent" runat="server" TextMode="MultiLine" Rows="10" Columns="80" /></p>
    <p>优先级：<asp:RadioButtonList ID="RadlPriority" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow">
            <asp:ListItem Value="0" Selected="True">普通</asp:ListItem>
            <asp:ListItem Value="1">低</asp:ListItem>
            <asp:ListItem Value="2">高</asp:ListItem>
        </asp:RadioButtonList></p>
    <p><asp:Button ID="BtnSend" runat="server" Text="发送" OnClick="BtnSend_Click" />
        <asp:Button ID="BtnClear" runat="server" Text="清除" OnClick="BtnClear_Click" /></p>
</asp:Content>
