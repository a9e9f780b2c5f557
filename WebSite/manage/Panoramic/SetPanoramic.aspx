<%@ Page Language="C#" Inherits="manage_Panoramic_SetPanoramic" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>全景项设置</title></head>
<body>
    <form id="form1" runat="server">
        <p>名称：<input type="text" name="musicname" /></p>
        <p>二维码图片：<input type="text" name="ScanPic" /></p>
        <p>平面图：<input type="text" name="MapPic" /></p>
        <p>上部LOGO图片：<input type="text" name="TopLogo" /> 默认：<input type="text" name="defaultTopLogo" /></p>
        <p>上部LOGO链接：<input type="text" name="LoGoLink" /> 默认：<input type="text" name="defaultlink" /></p>
        <p>下部LOGO图片：<input type="text" name="BottomLogo" /> 默认：<input type="text" name="DefaultBottomLogo" /></p>
        <p>下部LOGO链接：<input type="text" name="BottomLogoLink" /> 默认：<input type="text" name="DefaultBottomLogoLink" /></p>
        <p>入口按钮：<input type="text" name="InputButtonPic" /></p>
        <p>返回按钮：<input type="text" name="ReturnButtonPic" /></p>
        <p>其他按钮：<input type="text" name="OtherButtonPic" /></p>
        <p>自动漫游：<select name="AutoMarquee"><option value="1">是</option><option value="0">否</option></select></p>
        <p>显示地图：<select name="ShowMap"><option value="1">是</option><option value="0">否</option></select></p>
        <asp:HiddenField ID="xmlcontent" runat="server" />
        <input type="submit" name="BtnSave" value="生成" />
    </form>
    <script>
        // a posted view goes to the panorama page that opened this one
        var xml = document.getElementById("xmlcontent").value;
        var m = /<ScanName>(.*)<\/ScanName>/.exec(xml);
        if (m && m[1] && window.opener) {
            var o = new window.opener.Option(m[1], xml);
            window.opener.document.getElementById("PanoramicViewList_View").add(o);
            window.close();
        }
    </script>
</body>
</html>
