using System.Text.RegularExpressions;
using System.Xml.Linq;

// Members' e-magazines: create/edit, list, pictures.
public class MagazineTests
{
    static readonly string Tag = "mag" + Guid.NewGuid().ToString("N")[..8];
    static int seq;
    const string M = "/User/Magazine/";
    static readonly string Root = Path.GetFullPath(AppContext.BaseDirectory + "../../../../WebSite/");
    static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAP///wAAACH5BAEAAAAALAAAAAABAAEAAAICRAEAOw==");

    static int Id(string sql, params (string, object)[] a) => Convert.ToInt32(Site.Scalar(sql, a) ?? 0);

    static async Task<(int id, Browser b)> Member()
    {
        string name = Tag + "u" + Interlocked.Increment(ref seq);
        return (Site.NewMember(name), await Site.Member(name, "pw"));
    }

    static async Task<(Page, int)> Create(Browser b, int uid, string name)
    {
        var r = await b.Post(await b.Get(M + "AddMagazPic.aspx"), "butEnter", ("txtCategName", name), ("TB_Introduction", "intro"), ("musicurl", "/m.mp3"));
        return (r, Id("SELECT ID FROM ZL_UserMagazine WHERE UserID=@u AND MagName=@n", ("@u", uid), ("@n", name)));
    }

    static string Col(string col, int id) => Site.Scalar($"SELECT {col} FROM ZL_UserMagazine WHERE ID=@id", ("@id", id))?.ToString();

    static string[] Xml(string dir) => XDocument.Load(dir + "/FileName.xml").Root.Elements("project").Select(e => (string)e.Attribute("name")).ToArray();

    [Fact]
    public async Task CreateWithFolderAndXml_EmptyNameRefused_Edit()
    {
        var (uid, b) = await Member();
        var p = await b.Get(M + "AddMagazPic.aspx");
        Assert.NotNull(p.Doc.QuerySelector("select option[value='/ClientBin/mediaBG/blank.gif']"));
        var (r, id) = await Create(b, uid, "A");
        Assert.Contains("创建成功", r.Html);
        Assert.Equal($"ClientBin/Magazine/{uid}/A", Col("Url", id));
        Assert.Equal("projects", XDocument.Load($"{Root}ClientBin/Magazine/{uid}/A/FileName.xml").Root.Name.LocalName);

        Assert.Contains("杂志名不能为空", (await b.Post(p, "butEnter", ("txtCategName", ""))).Html);
        Assert.Contains("杂志名不能含有路径", (await b.Post(p, "butEnter", ("txtCategName", "1/2"))).Html);
        Assert.Equal(1, Id("SELECT COUNT(*) FROM ZL_UserMagazine WHERE UserID=@u", ("@u", uid)));

        var e = await b.Get(M + "AddMagazPic.aspx?id=" + id);
        Assert.Equal("A", e.Doc.QuerySelector("#txtCategName").GetAttribute("value"));
        var u = await b.Post(e, "butEnter", ("txtCategName", "B"), ("TB_Introduction", "intro2"), ("musicurl", "/n.mp3"), ("magazineclass", "c2"), ("isOpen", "0"), ("isRepeat", "1"));
        Assert.Contains("修改成功", u.Html);
        Assert.Equal("B|intro2|/n.mp3|c2|0|1", string.Join("|", "MagName Synopsis MusicUrl Magclass IsOpen IsRepeat".Split(' ').Select(c => Col(c, id))));
    }

    [Fact]
    public async Task List_BrowseTextOnlyForOddPictureCount()
    {
        var (uid, b) = await Member();
        Assert.Contains("你还没有电子杂志", (await b.Get(M + "AddMagazine.aspx")).Text);
        foreach (var (name, pics) in new[] { ("odd", 1), ("even", 2) })
        {
            string url = $"ClientBin/Magazine/{uid}/{name}";
            Directory.CreateDirectory(Root + url);
            for (int i = 0; i < pics; i++)
                File.WriteAllBytes($"{Root}{url}/{i}.gif", Gif);
            Site.Exec("INSERT INTO ZL_UserMagazine (UserID, MagName, Url) VALUES (@u, @n, @url)", ("@u", uid), ("@n", Tag + name), ("@url", url));
        }
        var items = (await b.Get(M + "AddMagazine.aspx")).Doc.QuerySelectorAll(".magazine");
        var odd = items.Single(d => d.TextContent.Contains(Tag + "odd"));
        var even = items.Single(d => d.TextContent.Contains(Tag + "even"));
        Assert.Equal("浏览", odd.QuerySelector("a[href*=LbScan]").TextContent);
        Assert.DoesNotContain("不能正常浏览", odd.TextContent);
        Assert.Equal("", even.QuerySelector("a[href*=LbScan]").TextContent);
        Assert.Contains("不能正常浏览", even.TextContent);
    }

    [Fact]
    public async Task Pictures_PageListGoesToPage()
    {
        var (uid, b) = await Member();
        var (_, id) = await Create(b, uid, "L");
        for (int i = 0; i < 21; i++)
            File.WriteAllBytes($"{Root}ClientBin/Magazine/{uid}/L/{i:00}.gif", Gif);
        var c = await b.Get(M + "MagazContent.aspx?id=" + id);
        var p = await b.Post(c, null, ("__EVENTTARGET", c.Doc.QuerySelector("select[id$=DropDownList1]").GetAttribute("name")), ("DropDownList1", "2"));
        Assert.Equal($"{M}MagazContent.aspx?Currentpage=2&id={id}", p.Url.PathAndQuery);
        Assert.Single(p.Doc.QuerySelectorAll("a[id*=LbDel]"));
    }

    // the pictures stay in the magazine's folder when it is renamed
    [Fact]
    public async Task Pictures_Upload_List_DeleteOne_DeleteMagazine()
    {
        var (uid, b) = await Member();
        var (_, id) = await Create(b, uid, "P");
        string dir = $"{Root}ClientBin/Magazine/{uid}/P";
        await b.Post(await b.Get(M + "AddMagazPic.aspx?id=" + id), "butEnter", ("txtCategName", "Bob's mag"));
        var up = await b.Get(M + "UpPic.aspx?id=" + id);
        foreach (var f in new[] { "p1.gif", "p2.gif", "p3.gif" })
            await b.PostFile(up, "Button1", "UpPic1", f, Gif);
        Assert.Equal(["p1.gif", "p2.gif", "p3.gif"], Xml(dir));
        var list = await b.Get(M + "AddMagazine.aspx");
        Assert.Contains("MagazineName=Bob%27s%20mag&id=", (await b.Post(list, null, ("__EVENTTARGET", Regex.Match(list.Doc.QuerySelector("a[id*=LbScan]").GetAttribute("href"), "'([^']*)'").Groups[1].Value))).Html);

        var c = await b.Get(M + "MagazContent.aspx?id=" + id);
        Assert.Contains("当前背景音乐：/m.mp3", c.Text);
        Assert.Contains("MagazineName=Bob%27s%20mag&id=", c.Doc.QuerySelector("#View_btn").GetAttribute("onclick"));
        var del = c.Doc.QuerySelectorAll("a[id*=LbDel]").Select(a => Regex.Match(a.GetAttribute("href"), "'([^']*)'").Groups[1].Value).ToArray();
        Assert.Equal(3, del.Length);
        c = await b.Post(c, null, ("__EVENTTARGET", del[1]));
        Assert.Equal(["p1.gif", "p3.gif"], Directory.GetFiles(dir, "*.gif").Select(Path.GetFileName).Order());
        Assert.Equal(["p1.gif", "p3.gif"], Xml(dir));
        Assert.NotNull(c.Doc.QuerySelector("#View_btn").GetAttribute("disabled"));

        Assert.Contains("删除成功", (await b.Post(c, "delet")).Html);
        Assert.False(Directory.Exists(dir));
        Assert.Equal(0, Id("SELECT COUNT(*) FROM ZL_UserMagazine WHERE ID=@id", ("@id", id)));
    }
}
