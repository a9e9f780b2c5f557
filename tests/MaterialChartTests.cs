using System.Security.Cryptography;
using System.Text;
using Microsoft.Data.SqlClient;

// Material centre, works and charts. Each test signs in as its own administrator, so its
// folders (UploadFiles/ADImageCenter/<name> and <name>Work) hold only its files.
public class MaterialChartTests : IDisposable
{
    static readonly string Root = Path.GetFullPath(AppContext.BaseDirectory + "../../../../WebSite/");
    readonly string name = "mct" + Guid.NewGuid().ToString("N")[..8];
    string Dir => Root + "UploadFiles/ADImageCenter/" + name;

    public MaterialChartTests()
    {
        var pwd = Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes("pw")));
        Site.Exec("INSERT INTO ZL_Role (RoleName, model, adManage, adzone) VALUES (@n, '', '', '')", ("@n", name));
        Site.Exec("INSERT INTO ZL_Manager (AdminName, AdminPassword, AdminRole) VALUES (@n, @p, 1)", ("@n", name), ("@p", pwd));
        Site.Exec("INSERT INTO ZL_Manager (AdminName, AdminPassword, AdminRole) SELECT @n, @p, RoleID FROM ZL_Role WHERE RoleName=@r",
            ("@n", name + "n"), ("@p", pwd), ("@r", name));
    }

    public void Dispose()
    {
        foreach (var d in new[] { Dir, Dir + "Work" })
            if (Directory.Exists(d))
                Directory.Delete(d, true);
        Site.Exec("DELETE FROM ZL_Manager WHERE AdminName=@n OR AdminName=@m", ("@n", name), ("@m", name + "n"));
        Site.Exec("DELETE FROM ZL_Role WHERE RoleName=@n", ("@n", name));
        Site.Exec("DELETE FROM zl_chart WHERE ChartTitle=@n OR ChartTitle=@x", ("@n", name), ("@x", name + "x"));
    }

    async Task<Browser> SignIn(string admin)
    {
        var b = new Browser();
        await b.Post(await b.Get("/manage/Login.aspx"), "BtnLogin", ("TxtUserName", admin), ("TxtPassword", "pw"));
        return b;
    }

    // A 5×3 BMP in each file.
    static void Put(string dir, params string[] files)
    {
        var bmp = new byte[54 + 48];
        foreach (var (at, v) in new[] { (0, 0x4D42), (2, bmp.Length), (10, 54), (14, 40), (18, 5), (22, 3), (26, 1), (28, 24) })
            BitConverter.GetBytes(v).CopyTo(bmp, at);
        Directory.CreateDirectory(dir);
        foreach (var f in files)
            File.WriteAllBytes(Path.Combine(dir, f), bmp);
    }

    // A label's text or a text box's value.
    static string Label(Page p, string id) => p.Doc.QuerySelector($"[id$={id}]") is { } e ? e.GetAttribute("value") ?? e.TextContent : null;

    static string[] Checks(Page p) => p.Doc.QuerySelectorAll("input[name=chkImg]").Select(e => e.GetAttribute("value")).ToArray();

    [Fact]
    public async Task MaterialCentre_ListsPagesAndDeletes()
    {
        var b = await SignIn(name);
        Assert.Empty(Checks(await b.Get("/manage/Flex/MyMaterial.aspx")));
        Put(Dir, "a.bmp", "b.bmp", "c.bmp");
        var all = await b.Get("/manage/Flex/MyMaterial.aspx");
        Assert.Equal(new[] { "a.bmp", "b.bmp", "c.bmp" }, Checks(all).Order());
        Assert.Equal(("3", "1", "40"), (Label(all, "Allnum"), Label(all, "PageSize"), Label(all, "txtPage")));

        var p2 = await b.Get("/manage/Flex/MyMaterial.aspx?txtPage=2&CurrentPage=2");
        Assert.Single(Checks(p2));
        Assert.Equal(("2", "2"), (Label(p2, "Nowpage"), Label(p2, "PageSize")));
        Assert.EndsWith("txtPage=2&Currentpage=1", p2.Doc.QuerySelector("[id$=Nextpage] a").GetAttribute("href"));
        Assert.Equal(new[] { "1", "2" }, p2.Doc.QuerySelectorAll("select option").Select(o => o.TextContent));

        var box = await b.Post(all, null, ("txtPage", "1"));
        Assert.Equal(("3", 1), (Label(box, "PageSize"), Checks(box).Length));

        var left = await b.Post(all, "btnDel", ("chkImg", "a.bmp,b.bmp"));
        Assert.Equal(new[] { "c.bmp" }, Checks(left));
        Assert.Equal(new[] { "c.bmp" }, Directory.GetFiles(Dir).Select(Path.GetFileName));
        var xml = File.ReadAllText(Root + "Plugins/Flex/GetADImageCenter.xml");
        Assert.Contains(name + "/c.bmp\"", xml);
        Assert.DoesNotContain(name + "/a.bmp", xml);
    }

    [Fact]
    public async Task MyWork_ListsDeletesAndShowsSizes()
    {
        Put(Dir + "Work", "w0.bmp", "w1.bmp", "w2.bmp", "w3.bmp", "w4.bmp");
        var b = await SignIn(name);
        var work = await b.Get("/manage/Flex/MyWork.aspx?txtPage=2");
        Assert.Equal(("5", "3", 2), (Label(work, "Allnum"), Label(work, "PageSize"), Checks(work).Length));
        Assert.Equal(2, Checks(await b.Post(work, null, ("txtPage", "x"))).Length);

        var list = await b.Get("/manage/Flex/MyWorkList.aspx");
        Assert.Equal(4, list.Doc.QuerySelectorAll(".work").Length);
        Assert.All(list.Doc.QuerySelectorAll(".size"), s => Assert.Equal("5×3", s.TextContent));
        Assert.Contains("CPage=2", list.Doc.QuerySelector(".pagination").InnerHtml);
        Assert.Single((await b.Get("/manage/Flex/MyWorkList.aspx?CPage=2")).Doc.QuerySelectorAll(".work"));

        var left = await b.Post(await b.Get("/manage/Flex/MyWork.aspx"), "btnDel", ("chkImg", "w0.bmp,w1.bmp"));
        Assert.Equal(3, Checks(left).Length);
        Assert.False(File.Exists(Dir + "Work/w0.bmp") || File.Exists(Dir + "Work/w1.bmp"));
    }

    [Fact]
    public async Task Paging_StaysWithinThePages()
    {
        Put(Dir, "a.bmp", "b.bmp", "c.bmp");
        Put(Dir + "Work", "w0.bmp", "w1.bmp", "w2.bmp", "w3.bmp", "w4.bmp");
        var b = await SignIn(name);
        var first = await b.Get("/manage/Flex/MyMaterial.aspx?txtPage=2&CurrentPage=0");
        Assert.Equal(("1", 2), (Label(first, "Nowpage"), Checks(first).Length));
        var past = await b.Get("/manage/Flex/MyMaterial.aspx?txtPage=2&CurrentPage=9");
        Assert.Equal(("2", 1), (Label(past, "Nowpage"), Checks(past).Length));
        Assert.EndsWith("Currentpage=2", past.Doc.QuerySelector("[id$=Downpage] a").GetAttribute("href"));

        var last = await b.Get("/manage/Flex/MyWorkList.aspx?CPage=9");
        Assert.Single(last.Doc.QuerySelectorAll(".work"));
        Assert.Equal("2", last.Doc.QuerySelector(".pagination .active").TextContent);
    }

    [Fact]
    public async Task Deletion_StaysInsideTheFolder()
    {
        Put(Dir, "keep.bmp");
        Put(Dir + "Work", "keep.bmp");
        var b = await SignIn(name);
        await b.Post(await b.Get("/manage/Flex/MyMaterial.aspx"), "btnDel", ("chkImg", $"../{name}Work/keep.bmp,..\\{name}Work\\keep.bmp,..,."));
        await b.Post(await b.Get("/manage/Flex/MyWork.aspx"), "btnDel", ("chkImg", $"../{name}/keep.bmp,..\\{name}\\keep.bmp,../../../web.config"));
        Assert.True(File.Exists(Dir + "/keep.bmp") && File.Exists(Dir + "Work/keep.bmp") && File.Exists(Root + "web.config"));
    }

    // type|unit|width|height|data of the chart with this title, or null.
    static string Chart(string title)
    {
        using var c = Site.Db();
        using var r = new SqlCommand("SELECT ChartType, ChartUnit, ChartWidth, ChartHeight, CharData FROM zl_chart WHERE ChartTitle=@t", c) { Parameters = { new("@t", title) } }.ExecuteReader();
        return r.Read() ? string.Join("|", Enumerable.Range(0, 5).Select(r.GetValue)) : null;
    }

    static string Checked(Page p) => p.Doc.QuerySelectorAll("input[type=radio][checked]").Single().Id;

    static int ChartId(string title) => Convert.ToInt32(Site.Scalar("SELECT ChartID FROM zl_chart WHERE ChartTitle=@t", ("@t", title)));

    [Fact]
    public async Task ChartPopup_AddsAnswersNewestAndEdits()
    {
        var b = await SignIn(name);
        var add = await b.Get("/manage/Flex/Chart.aspx");
        Assert.Contains("添加图表", add.Text);
        await b.Post(add, "Get", ("TxtChartTitle", name), ("zhuhid", "线状图"), ("TxtChartUnit", "元"), ("TxtChartWidth", "300"), ("TxtChartHeight", "200"), ("TbBase", "a,1"));
        Assert.Equal("线状图|元|300|200|a,1", Chart(name));
        var id = ChartId(name);
        Assert.Equal($"{id}|线状图|{name}|300|200", (await b.Get("/manage/Flex/Chart.aspx?addw=1")).Html);

        var edit = await b.Get($"/manage/Flex/Chart.aspx?ChartID={id}");
        Assert.Equal((name, "Xzhuang", "a,1"), (Label(edit, "TxtChartTitle"), Checked(edit), edit.Doc.QuerySelector("textarea").TextContent));
        var done = await b.Post(edit, "Get", ("TxtChartTitle", name + "x"), ("zhuhid", "饼状图"), ("TxtChartWidth", "320"));
        Assert.Contains("修改成功", done.Html);
        Assert.Equal("饼状图|元|320|200|a,1", Chart(name + "x"));
    }

    [Fact]
    public async Task ChartPage_AddsAndEditsThroughProcedures()
    {
        var b = await SignIn(name);
        var done = await b.Post(await b.Get("/manage/Flex/AddChart.aspx"), "Get", ("TxtChartTitle", name), ("zhuhid", "饼状图"), ("TxtChartUnit", "个"),
            ("TxtChartWidth", "400"), ("TxtChartHeight", "250"), ("TbBase", "b,2"));
        Assert.Contains("location='../Plus/ChartManage.aspx'", done.Html);
        Assert.Equal("饼状图|个|400|250|b,2", Chart(name));

        var edit = await b.Get($"/manage/Flex/AddChart.aspx?ChartID={ChartId(name)}");
        Assert.Equal(("修改图表", "个", "ctl00_Content_Bzhuang"), (Label(edit, "Label1"), Label(edit, "TxtChartUnit"), Checked(edit)));
        done = await b.Post(edit, "Get", ("TxtChartTitle", name + "x"), ("zhuhid", "柱状图"), ("TxtChartHeight", "260"));
        Assert.Contains("修改成功", done.Html);
        Assert.Equal("柱状图|个|400|260|b,2", Chart(name + "x"));
    }

    [Fact]
    public async Task Charts_RefuseNonNumericSizesAndAdminsWithoutTheRight()
    {
        var b = await SignIn(name);
        foreach (var page in new[] { "Chart.aspx", "AddChart.aspx" })
        {
            var p = await b.Post(await b.Get("/manage/Flex/" + page), "Get", ("TxtChartTitle", name), ("TxtChartWidth", "3x"), ("TxtChartHeight", "200"));
            Assert.Contains("长度和宽度只能够由数字组成", p.Text);
            Assert.Null(Chart(name));
            Assert.Contains("没有权限", (await (await SignIn(name + "n")).Get("/manage/Flex/" + page)).Text);
        }
    }
}
