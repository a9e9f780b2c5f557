<%@ Page Language="C#" Inherits="manage_Panoramic_AddPanoramic" MasterPageFile="~/Common/Commenu.master" Title="全景" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <h3><asp:Label ID="Title_L" runat="server" Text="添加全景" /></h3>
    <p>名称：<asp:TextBox ID="PanoramicName" runat="server" AutoPostBack="true" OnTextChanged="PanoramicName_TextChanged" /></p>
    <p>音乐：<asp:ListBox ID="PanoramicViewList_music" ClientIDMode="Static" runat="server" SelectionMode="Multiple" />
        <input type="button" value="选择音乐" onclick="window.open('SelectMusic.aspx');" />
        <input type="button" value="移除" onclick="removeItems('PanoramicViewList_music');" /></p>
    <p>全景项：<asp:ListBox ID="PanoramicViewList_View" ClientIDMode="Static" runat="server" SelectionMode="Multiple" />
        <input type="button" value="添加全景项" onclick="window.open('SetPanoramic.aspx');" />
        <input type="button" value="移除" onclick="removeItems('PanoramicViewList_View');" /></p>
    <p><asp:CheckBox ID="AutoPlayMusic" runat="server" Text="自动播放音乐" /></p>
    <p id="callrow">调用标签：<asp:Label ID="calllabel" runat="server" /></p>
    <asp:HiddenField ID="pid" runat="server" />
    <input type="hidden" name="PanoramicViewList_music" id="music_items" /><input type="hidden" name="PanoramicViewList_View" id="view_items" />
    <p><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" /></p>
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptContent" runat="server">
    <script>
        function hiddenlabel() { document.getElementById("callrow").style.display = "none"; }
        function removeItems(id) {
            var list = document.getElementById(id);
            for (var i = list.options.length - 1; i >= 0; i--) { if (list.options[i].selected) list.remove(i); }
        }
        // the items of both lists are posted as the comma-joined fields PanoramicViewList_music and PanoramicViewList_View
        document.forms[0].addEventListener("submit", function () {
            var ids = ["PanoramicViewList_music", "music_items", "PanoramicViewList_View", "view_items"];
            for (var i = 0; i < ids.length; i += 2) {
                var list = document.getElementById(ids[i]), values = [];
                for (var j = 0; j < list.options.length; j++) { values.push(list.options[j].value); list.options[j].selected = false; }
                document.getElementById(ids[i + 1]).value = values.join(",");
            }
        });
    </script>
</asp:Content>
