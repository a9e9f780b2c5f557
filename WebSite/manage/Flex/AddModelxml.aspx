<%@ Page Language="C#" Inherits="manage_Flex_AddModelxml" MasterPageFile="~/Common/Commenu.master" Title="编辑模板" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <asp:Image ID="Image1" runat="server" />
    <div>
        <input type="button" value="图片区" onclick="addItem('blue')" />
        <input type="button" value="文字区" onclick="addItem('red')" />
        <input type="button" value="模板区" onclick="addItem('yellow')" />
    </div>
    <iframe id="mapIframe" name="mapIframe" src="about:blank"></iframe>
    <input type="hidden" id="HiddenField1" name="HiddenField1" />
    <asp:Button ID="Button3" runat="server" Text="保存" OnClick="Button3_Click" OnClientClick="$('HiddenField1').value = mapIframe.document.body.innerHTML;" />
    <asp:Button ID="Button5" runat="server" Text="返回" OnClick="Button5_Click" />
    <asp:Label ID="Label1" runat="server" />
</asp:Content>
<asp:Content ContentPlaceHolderID="ScriptContent" runat="server">
    <script>
        function $(id) { return document.getElementById(id); }
        // an element: its position and size, then its kind as the colour of its bottom border (blue img, red text, yellow model)
        function addItem(color) {
            mapIframe.document.body.innerHTML += '<img id="e' + new Date().getTime() + '" style="position: absolute; top: 10px; left: 10px; width: 100px; height: 60px; border-bottom-style: solid; border-bottom-color: ' + color + ';" />';
        }
        window.addEventListener('load', function () {
            mapIframe.document.designMode = 'on';
            mapIframe.document.body.style.backgroundImage = 'url(' + $('<%= Image1.ClientID %>').src + ')';
        });
    </script>
</asp:Content>
