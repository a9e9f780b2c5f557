// Goals (MIS) of a member: goal page, memo/mail/approval lists, quoting a memo.
public class MisTests
{
    static readonly string Tag = "mis" + Guid.NewGuid().ToString("N")[..8];
    static int seq;
    const string T = "/MIS/Target/";

    static int Id(string sql, params (string, object)[] a) => Convert.ToInt32(Site.Scalar(sql, a) ?? 0);

    // A member (password "pw"): his ID and name.
    static (int id, string name) User()
    {
        string name = Tag + "u" + Interlocked.Increment(ref seq);
        return (Site.NewMember(name), name);
    }

    static int Goal(string inputer, string title, int parent = 0, int rate = 0, int status = 0, int type = 1)
    {
        Site.Exec("INSERT INTO ZL_Mis (Title, Rate, ParentID, Inputer, Status, Type, Content) VALUES (@t, @r, @p, @i, @s, @ty, @t)",
            ("@t", title), ("@r", rate), ("@p", parent), ("@i", inputer), ("@s", status), ("@ty", type));
        return Id("SELECT MAX(ID) FROM ZL_Mis WHERE Title=@t", ("@t", title));
    }

    static string Rate(Page p, string title) =>
        p.Doc.QuerySelectorAll("#goals tr").First(r => r.TextContent.Contains(title)).QuerySelector(".rate").TextContent.Trim();

    [Fact]
    public async Task Goals_NewestTopGoal_Children_Progress_Search()
    {
        var (_, name) = User();
        int a = Goal(name, Tag + "Alpha road", type: 1);
        int b = Goal(name, Tag + "Beta road", type: 2);
        Goal(name, Tag + "child1", b, 30, 2);
        Goal(name, Tag + "child2", b, 40, 2);
        Goal(name, Tag + "child3", b, 50, 1);
        var br = await Site.Member(name, "pw");

        var p = await br.Get(T + "Default.aspx");
        Assert.Contains(Tag + "Beta road", p.Doc.QuerySelector("h3").TextContent);
        Assert.Contains(Tag + "child3", p.Doc.QuerySelector("#children").TextContent);
        Assert.Equal("70%", Rate(p, "Beta road"));       // finished children only
        Assert.Equal("0%", Rate(p, "Alpha road"));
        Assert.Contains("/UploadFiles/nopic.gif", p.Html);

        var pa = await br.Get(T + "Default.aspx?ID=" + a);
        Assert.Contains(Tag + "Alpha road", pa.Doc.QuerySelector("h3").TextContent);
        Assert.DoesNotContain(Tag + "child", pa.Doc.QuerySelector("#children").TextContent);

        var s = await br.Post(p, "BtnSearch", ("drType", "1"), ("TxtKey", "Alpha road"));
        Assert.Contains(Tag + "Alpha road", s.Doc.QuerySelector("#goals").TextContent);
        Assert.DoesNotContain(Tag + "Beta", s.Doc.QuerySelector("#goals").TextContent);
        s = await br.Post(p, "BtnSearch", ("drType", "1"), ("TxtKey", "Beta"));
        Assert.DoesNotContain(Tag, s.Doc.QuerySelector("#goals").TextContent);
    }

    [Fact]
    public async Task Rules_OwnGoalsOnly_ProgressCapped_NoGoalsRedirect()
    {
        var (_, name) = User();
        var (_, other) = User();
        int g = Goal(name, Tag + "mine");
        Goal(name, Tag + "c1", g, 80, 2);
        Goal(name, Tag + "c2", g, 60, 2);
        int og = Goal(other, Tag + "theirs");
        Goal(other, Tag + "theirchild", og);
        var br = await Site.Member(name, "pw");

        var p = await br.Get(T + "Default.aspx?ID=" + og);
        Assert.DoesNotContain(Tag + "their", p.Text);
        Assert.Equal("100%", Rate(p, Tag + "mine"));

        var none = await (await Site.Member(User().name, "pw")).Get(T + "Default.aspx");
        Assert.EndsWith("/page.aspx", none.Url.AbsolutePath);
    }

    [Fact]
    public async Task MemoMailApprovalLists()
    {
        var (uid, name) = User();
        int g = Goal(name, Tag + "lists");
        foreach (var (mid, type, title, by) in new[] { (g, 4, "memoA", name), (g, 5, "planA", name), (g + 1000, 4, "memoB", name), (g, 4, "memoC", "someone") })
            Site.Exec("INSERT INTO ZL_MisInfo (MID, Type, Title, Inputer) VALUES (@m, @t, @ti, @i)", ("@m", mid), ("@t", type), ("@ti", Tag + title), ("@i", by));
        foreach (var (u, title) in new[] { (uid, "mailA"), (uid + 1000, "mailB") })
            Site.Exec("INSERT INTO ZL_MisMail (MID, UserID, Title) VALUES (@m, @u, @t)", ("@m", g), ("@u", u), ("@t", Tag + title));
        foreach (var (mid, i, res) in new[] { (g, name, "okA"), (g, "someone", "okB"), (g + 1000, name, "okC") })
            Site.Exec("INSERT INTO ZL_MisApproval (MID, Inputer, Result) VALUES (@m, @i, @r)", ("@m", mid), ("@i", i), ("@r", Tag + res));
        var br = await Site.Member(name, "pw");

        foreach (var (page, shown, hidden) in new[] { ($"MemoList.aspx?id={g}&types=4", "memoA", "planA memoB memoC"), ("mailList.aspx?id=" + g, "mailA", "mailB"), ("approvalList.aspx?id=" + g, "okA", "okB okC") })
        {
            var text = (await br.Get(T + page)).Text;
            Assert.Contains(Tag + shown, text);
            Assert.All(hidden.Split(' '), h => Assert.DoesNotContain(Tag + h, text));
        }
    }

    [Fact]
    public async Task QuoteMemo_AttachesToGoal_AndReturns()
    {
        var (_, name) = User();
        int g = Goal(name, Tag + "quote");
        Site.Exec("INSERT INTO ZL_MisInfo (MID, Type, Title, Inputer) VALUES (0, 4, @t, @i)", ("@t", Tag + "note"), ("@i", name));
        int memo = Id("SELECT ID FROM ZL_MisInfo WHERE Title=@t", ("@t", Tag + "note"));
        var br = await Site.Member(name, "pw");

        var p = await br.Get(T + $"memoQuote.aspx?types=4&ID={g}");
        Assert.Contains(Tag + "note", p.Text);
        var r = await br.Post(p, "Button1", ("ProID", memo.ToString()));
        Assert.Contains($"location.href='Default.aspx?ID={g}'", r.Html);
        Assert.Equal(g, Id("SELECT MID FROM ZL_MisInfo WHERE ID=@id", ("@id", memo)));
    }
}
