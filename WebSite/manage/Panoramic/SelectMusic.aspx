<%@ Page Language="C#" Inherits="manage_Panoramic_SelectMusic" MasterPageFile="~/Common/Master-Empty.master" Title="选择音乐" %>
<asp:Content ContentPlaceHolderID="Content" runat="server">
    <table>
        <asp:Repeater ID="RPT" runat="server">
            <ItemTemplate>
                <tr><td><input type="checkbox" name="Item" value="<%# Eval("MusicName") + "||" + Eval("MusicUrl") %>" /></td>
                    <td><%# Eval("MusicName") %></td><td><%# Eval("MusicUrl") %></td></tr>
            </ItemTemplate>
        </asp:Repeater>
    </table>
    <asp:Button ID="Button2" runat="server" Text="确定" OnClick="Button2_Click" OnClientClick="pick();" />
    <script>
        // hands the chosen items to the panorama page that opened this one
        function pick() {
            var list = window.opener && window.opener.document.getElementById("PanoramicViewList_music");
            var boxes = document.getElementsByName("Item");
            for (var i = 0; list && i < boxes.length; i++) {
                if (boxes[i].checked) {
                    var o = new window.opener.Option(boxes[i].value.split("||")[0], boxes[i].value);
                    list.add(o);
                }
            }
        }
    </script>
</asp:Content>
