<%@ Page Language="C#" Inherits="User_Magazine_MagazContent" Title="杂志图片" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>杂志图片</title></head>
<body>
<form id="form1" runat="server">
<h3><%= name %></h3>
<p><asp:Label ID="L_Name" runat="server" /></p>
<p><span id="ViewLab" runat="server"></span>
<asp:Button ID="BT_Upload" runat="server" Text="上传图片" OnClick="BT_Upload_Click" />
<asp:Button ID="delet" runat="server" Text="删除杂志" OnClick="delet_Click" />
<a href="AddMagazine.aspx">返回</a></p>
<asp:DataList ID="DL_ShowMaga" runat="server" RepeatColumns="5" OnItemCommand="DL_ShowMaga_ItemCommand"><ItemTemplate>
<div class="pic">
<img src='<%# GetPic(Eval("name").ToString()) %>' alt="" width="100" /><br />
<%# Eval("name") %>
<%# ShowDivStr(Eval("fullname").ToString()) %>
<asp:LinkButton ID="LbDel" runat="server" CommandName="Del" CommandArgument='<%# "/" + Eval("name") %>' Text="删除" />
</div>
</ItemTemplate></asp:DataList>
<p>本页 <asp:Label ID="Allnum" runat="server" /> 张，每页 <asp:Label ID="pagess" runat="server" /> 张，
第 <asp:Label ID="Nowpage" runat="server" />/<asp:Label ID="PageSize" runat="server" /> 页
<asp:Label ID="Toppage" runat="server" /> <asp:Label ID="Nextpage" runat="server" /> <asp:Label ID="Downpage" runat="server" /> <asp:Label ID="Endpage" runat="server" />
转到 <asp:DropDownList ID="DropDownList1" runat="server" AutoPostBack="true" OnSelectedIndexChanged="DropDownList1_SelectedIndexChanged" /> 页</p>
</form>
</body>
</html>
