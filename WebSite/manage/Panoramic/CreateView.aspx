<%@ Page Language="C#" Inherits="manage_Panoramic_CreateView" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>代码预览</title></head>
<body>
    <h3>代码预览</h3>
</body>
</html>
