<%@ Page Language="C#" Inherits="manage_Flex_span" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>预览</title></head>
<body>
    <form id="form1" runat="server">
        <asp:Image ID="Image1" runat="server" />
    </form>
</body>
</html>
