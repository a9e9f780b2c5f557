<%@ Page Language="C#" Inherits="manage_Flex_Chart" Title="图表" %>
<%-- A popup without master page: the code reads its fields from the form by their own names (Request["TxtChartTitle"]). --%>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>图表</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="Label1" runat="server" /></h3>
        <p>图表标题：<asp:TextBox ID="TxtChartTitle" runat="server" /></p>
        <p>图表类型：
            <label><input type="radio" id="Bzhuang" name="zhuang" value="饼状图" runat="server" onclick="document.getElementById('zhuhid').value=this.value;" />饼状图</label>
            <label><input type="radio" id="Xzhuang" name="zhuang" value="线状图" runat="server" onclick="document.getElementById('zhuhid').value=this.value;" />线状图</label>
            <label><input type="radio" id="Zzhuang" name="zhuang" value="柱状图" runat="server" onclick="document.getElementById('zhuhid').value=this.value;" />柱状图</label>
            <input type="hidden" id="zhuhid" runat="server" /></p>
        <p>单位：<asp:TextBox ID="TxtChartUnit" runat="server" /></p>
        <p>宽度：<asp:TextBox ID="TxtChartWidth" runat="server" /> 高度：<asp:TextBox ID="TxtChartHeight" runat="server" /></p>
        <p>数据：<textarea id="TbBase" runat="server" rows="8" cols="60"></textarea></p>
        <asp:HiddenField ID="HdnChartId" runat="server" />
        <asp:Button ID="Get" runat="server" Text="保存" OnClick="Get_Click" />
    </form>
</body>
</html>
