using System.Text.RegularExpressions;
using AngleSharp.Dom;

// The Flex designer.
public class FlexTests
{
    static readonly string Tag = "fx" + Guid.NewGuid().ToString("N")[..8];
    const string F = "/manage/Flex/";

    static int Ins(string sql, params (string, object)[] a) => Convert.ToInt32(Site.Scalar(sql + "; SELECT SCOPE_IDENTITY()", a));
    static int N(string from, params (string, object)[] a) => Convert.ToInt32(Site.Scalar("SELECT COUNT(*) FROM " + from, a));
    static int Product(string n, int type = 2, int num = 0, int dbl = 1) =>
        Ins("INSERT INTO ZL_MuProduct (p_Name,p_num,p_Type,p_DoublePage) VALUES (@n,@m,@t,@d)", ("@n", Tag + n), ("@m", num), ("@t", type), ("@d", dbl));
    static int Class(string n, int p) => Ins("INSERT INTO ZL_MuClass (cl_Name,cl_PClass) VALUES (@n,@p)", ("@n", Tag + n), ("@p", p));
    static int Temp(string n, int c, int p) =>
        Ins("INSERT INTO ZL_MuTemp (Mu_Title,Mu_Class,Mu_PClass,Mu_Guige) VALUES (@n,@c,@p,'1160|800')", ("@n", Tag + n), ("@c", c), ("@p", p));
    static int PageRow(int t) => Ins("INSERT INTO ZL_MuPage (U_Tid,U_PageUrl) VALUES (@t,'x1.jpg|nopic.gif')", ("@t", t));
    static IElement Row(Page p, string text) => p.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(Tag + text));
    // deletes the row showing Tag + text by its del1 link, then the rows x and y by their checkboxes (Button3)
    static async Task Deletes(Browser b, Page list, string text, string idIn, int id, int x, int y)
    {
        list = await b.Post(list, null, ("__EVENTTARGET", Regex.Match(Row(list, text).InnerHtml, @"__doPostBack\('([^']+)'").Groups[1].Value));
        Assert.DoesNotContain(Tag + text, list.Text);
        await b.Post(list, "Button3", ("chkSel", $"{x},{y}"));
        Assert.Equal(0, N($"{idIn} IN ({id},{x},{y})"));
    }

    static string Sel(Page p, string name) => p.Doc.QuerySelector($"select[name$={name}] option[selected]")?.GetAttribute("value");

    [Fact]
    public async Task Products_AddEditPageDelete()
    {
        var b = await Site.Admin();
        Assert.Contains("添加成功", (await b.Post(await b.Get(F + "Addproduct.aspx"), "EBtnSubmit", ("productname", Tag + "p"), ("p_Type", "2"), ("p_num", "7"), ("p_info", "d"))).Text);
        int id = Convert.ToInt32(Site.Scalar("SELECT p_ID FROM ZL_MuProduct WHERE p_Name=@n AND p_Type=2 AND p_num=7", ("@n", Tag + "p")));
        var edit = await b.Get(F + $"Addproduct.aspx?menu=edit&id={id}");
        Assert.Equal("2", Sel(edit, "p_Type"));
        Assert.Contains("修改成功", (await b.Post(edit, "EBtnSubmit", ("productname", Tag + "q"), ("p_Type", "3"))).Text);
        Assert.Equal(1, N("ZL_MuProduct WHERE p_ID=@id AND p_Name=@n AND p_Type=3 AND p_info='d'", ("@id", id), ("@n", Tag + "q")));

        var more = Enumerable.Range(0, 11).Select(i => Product("n" + i)).ToArray();
        var list = await b.Get(F + "ProductManage.aspx");
        Assert.DoesNotContain(Tag + "q", list.Text);
        var pager = Regex.Match(list.Doc.Body.InnerHtml, @"__doPostBack\('([^']+)','Page\$2'\)").Groups[1].Value;
        Assert.Contains(Tag + "q", (await b.Post(list, null, ("__EVENTTARGET", pager), ("__EVENTARGUMENT", "Page$2"))).Text);
        list = await b.Post(list, null, ("txtPageSize", "1000"));
        Assert.Contains("其他类", Row(list, "q").TextContent);
        await Deletes(b, list, "q", "ZL_MuProduct WHERE p_ID", id, more[0], more[1]);
    }

    [Fact]
    public async Task Product_EmptyNameRefused()
    {
        var b = await Site.Admin();
        var p = await b.Post(await b.Get(F + "Addproduct.aspx"), "EBtnSubmit", ("productname", ""), ("p_num", "1"), ("p_info", Tag + "e"));
        Assert.DoesNotContain("添加成功", p.Text);
        Assert.DoesNotContain("none", p.Doc.QuerySelector("span[id$=RequiredFieldValidator1]").GetAttribute("style") ?? "");
        Assert.Equal(0, N("ZL_MuProduct WHERE p_info=@i", ("@i", Tag + "e")));
    }

    [Fact]
    public async Task Classes_AddEditListDelete()
    {
        int p = Product("cp");
        var b = await Site.Admin();
        var add = await b.Get(F + "Addclass.aspx");
        Assert.Contains("添加成功", (await b.Post(add, "EBtnSubmit", ("classname", Tag + "ca"), ("cl_PClass", p + ""), ("G1", "210"), ("G2", "297"))).Text);
        int id = Convert.ToInt32(Site.Scalar("SELECT cl_ID FROM ZL_MuClass WHERE cl_Name=@n AND cl_PClass=@p AND cl_GuiGe='210|297'", ("@n", Tag + "ca"), ("@p", p)));
        var edit = await b.Get(F + $"Addclass.aspx?menu=edit&id={id}");
        Assert.Equal("297", edit.Doc.QuerySelector("input[name$=G2]").GetAttribute("value"));
        Assert.Contains("修改成功", (await b.Post(edit, "EBtnSubmit", ("G2", "300"))).Text);
        Assert.Equal(1, N("ZL_MuClass WHERE cl_ID=@id AND cl_GuiGe='210|300'", ("@id", id)));

        int c2 = Class("cb", p), c3 = Class("cd", p);
        var list = await b.Get(F + "ClassManage.aspx");
        Assert.Contains(Tag + "cp", Row(list, "ca").TextContent);
        await Deletes(b, list, "cb", "ZL_MuClass WHERE cl_ID", c2, id, c3);
    }

    [Fact]
    public async Task Templates_ListWithNamesAndDelete()
    {
        int p = Product("tp"), c = Class("tc", p);
        int t1 = Temp("t1", c, p), t2 = Temp("t2", c, p), t3 = Temp("t3", c, p);
        var b = await Site.Admin();
        var list = await b.Get(F + "FlexTemplate.aspx");
        Assert.Matches($"{Tag}tc.*{Tag}tp", Row(list, "t1").TextContent);
        await Deletes(b, list, "t1", "ZL_MuTemp WHERE Mu_ID", t1, t2, t3);
    }

    [Fact]
    public async Task Templates_AddPageLinkRule()
    {
        int gift = Product("lg"), album = Product("la", type: 1), multi = Product("lm", dbl: 3), c = Class("lc", gift);
        int tg = Temp("lg", c, gift), ta = Temp("la", c, album), tm = Temp("lm", c, multi);
        var list = await (await Site.Admin()).Get(F + "FlexTemplate.aspx");
        Assert.DoesNotContain("添加页面", Row(list, "lg").TextContent);
        Assert.Contains($"AddItempage.aspx?id={ta}\">添加页面", Row(list, "la").InnerHtml);
        Assert.Contains($"AddItempage.aspx?id={tm}\">添加页面", Row(list, "lm").InnerHtml);
    }

    [Fact]
    public async Task TemplatePage_PreselectsFollowsInsertsUpdates()
    {
        int hi = Product("ihi", num: 5), lo = Product("ilo", num: 1), c1 = Class("ic1", hi), c2 = Class("ic2", lo);
        int t1 = Temp("it1", c1, hi), t2 = Temp("it2", c2, lo);
        var b = await Site.Admin();
        var p = await b.Get(F + $"AddItempage.aspx?ID={t1}");
        var ps = p.Doc.QuerySelectorAll("select[name$=U_PClass] option").Select(o => o.GetAttribute("value")).ToList();
        Assert.True(ps.IndexOf(hi + "") < ps.IndexOf(lo + ""));
        Assert.Equal((hi, c1, t1).ToString(), (Sel(p, "U_PClass"), Sel(p, "U_Class"), Sel(p, "U_Tid")).ToString());

        p = await b.Post(p, null, ("__EVENTTARGET", p.Doc.QuerySelector("select[name$=U_Tid]").GetAttribute("name")), ("U_Tid", t2.ToString()));
        Assert.Equal((lo, c2).ToString(), (Sel(p, "U_PClass"), Sel(p, "U_Class")).ToString());
        p = await b.Post(p, "EBtnSubmit", ("U_Pagenum", "2"), ("U_PageUrl", "a.jpg"), ("U_PageUrl2", "b.jpg"));
        int id = Convert.ToInt32(Regex.Match(p.Url.PathAndQuery, @"AddModelxml\.aspx\?id=(\d+)$").Groups[1].Value);
        Assert.Equal(1, N("ZL_MuPage WHERE U_PageID=@id AND U_Tid=@t AND U_Class=@c AND U_PClass=@p AND U_Pagenum=2 AND U_PageUrl='a.jpg|b.jpg'",
            ("@id", id), ("@t", t2), ("@c", c2), ("@p", lo)));

        p = await b.Post(await b.Get(F + $"AddItempage.aspx?ID={t2}&editid={id}"), "EBtnSubmit", ("U_Pagenum", "5"));
        Assert.Equal($"?id={id}", p.Url.Query);
        Assert.Equal(1, N("ZL_MuPage WHERE U_Tid=@t AND U_PageID=@id AND U_Pagenum=5 AND U_PageUrl='a.jpg|b.jpg'", ("@t", t2), ("@id", id)));
        Assert.Equal(1, N("ZL_MuPage WHERE U_Tid=@t", ("@t", t2)));
    }

    [Fact]
    public async Task LayoutXml_ScalesParsesShowsReturns()
    {
        int p = Product("xp"), t = Temp("xt", Class("xc", p), p), id = PageRow(t);
        var b = await Site.Admin();
        var page = await b.Get(F + $"AddModelxml.aspx?id={id}");
        var img = page.Doc.QuerySelector("img[src$='UploadFiles/nopic.gif']");
        Assert.Matches("height: ?580px.*width: ?400px", img.GetAttribute("style"));
        Assert.Equal(200, (await b.Get(new Uri(page.Url, img.GetAttribute("src")).ToString())).Status);

        string El(string n, string color) => $"<IMG id=\"{n}\" style=\"top: 20px; left: 30px; width: 100px; height: 50px;{color}\">";
        string html = "<P>x</P>\n" + El("a", " border-bottom-color: blue;") + El("b", " border-bottom-color: red;") + El("c", " border-bottom-color: yellow;") + El("d", "");
        Assert.Contains("操作成功", (await b.Post(page, "Button3", ("HiddenField1", html))).Text);
        string item = "<x>20</x><y>30</y><width>100</width><height>50</height></item>";
        Assert.Equal($"<item type=\"img\">{item}<item type=\"text\">{item}<item type=\"model\">{item}{{xml_content}}{html}",
            Site.Scalar("SELECT U_Xml FROM ZL_MuPage WHERE U_PageID=@id", ("@id", id)));

        page = await b.Get(F + $"AddModelxml.aspx?id={id}");
        var js = Regex.Match(page.Html, @"innerHTML\+=""(.*?)"";}</script>").Groups[1].Value;
        Assert.Equal(html.Replace("\"", "'"), System.Text.Json.JsonSerializer.Deserialize<string>('"' + js + '"'));
        Assert.EndsWith($"AddItempage.aspx?id={t}", (await b.Post(page, "Button5")).Url.PathAndQuery);
    }

    [Fact]
    public async Task ElementPictures_AndSpanPreview()
    {
        int p = Product("ep"), t = Temp("et", Class("ec", p), p), id = PageRow(t);
        var b = await Site.Admin();
        var done = await b.Post(await b.Get(F + $"editpic.aspx?id={t}&editid=e{id}"), "Button2", ("Mu_BackImg1", "u/Bob's.jpg"), ("Mu_BackImg2", "u/2.jpg"));
        Assert.Contains($"opener.mapIframe['e{id}'].src='../../u/Bob\\u0027s.jpg';window.close();", done.Html);
        Assert.Equal(1, N("ZL_MuPic WHERE p_tempid=@t AND p_picid=@e AND p_pic1=@p AND p_pic2='u/2.jpg'", ("@t", t), ("@e", "e" + id), ("@p", "u/Bob's.jpg")));
        var span = await b.Get(F + $"span.aspx?id={id}");
        Assert.Equal(200, (await b.Get(new Uri(span.Url, span.Doc.QuerySelector("img[src$='UploadFiles/nopic.gif']").GetAttribute("src")).ToString())).Status);
    }

    [Fact]
    public async Task ProductManage_BreadcrumbInMaster()
    {
        var p = await (await Site.Admin()).Get(F + "ProductManage.aspx");
        Assert.Contains("Flex产品管理[添加产品]", p.Doc.QuerySelector("ol#BreadDiv").TextContent);
    }
}
