<%@ Page Language="C#" Inherits="manage_Panoramic_PanoramicShow" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>全景</title></head>
<body>
    <div id="site"><asp:Literal ID="Literal1" runat="server" /></div>
    <div id="show"><asp:Literal ID="show3d" runat="server" /></div>
</body>
</html>
