using System.Text;
using System.Text.RegularExpressions;

// Mailing list, address types and bulk mail (/manage/Mail/).
public class MailTests
{
    static readonly string U = Guid.NewGuid().ToString("N")[..8];

    static int Id(string sql, params (string, object)[] args) => Convert.ToInt32(Site.Scalar(sql, args));

    static int NewType(string name)
    {
        Site.Exec("INSERT INTO ZL_MailType (TypeName) VALUES (@n)", ("n", name));
        return Id("SELECT MAX(ID) FROM ZL_MailType WHERE TypeName=@n", ("n", name));
    }

    static int NewAddress(string mail, int type)
    {
        Site.Exec("INSERT INTO ZL_MailReceive (ReEmail, Type, FromName) VALUES (@m, @t, 'n')", ("m", mail), ("t", type));
        return Id("SELECT MAX(ID) FROM ZL_MailReceive WHERE ReEmail=@m", ("m", mail));
    }

    static int Count(string mail) => Id("SELECT COUNT(*) FROM ZL_MailReceive WHERE ReEmail=@m", ("m", mail));

    // The postback target of the LinkButton in the table row that shows text.
    static string RowLink(Page p, string text) => Target(p.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(text)).QuerySelector("a[href^=javascript]"));

    static string Target(AngleSharp.Dom.IElement link) => Regex.Match(link.GetAttribute("href"), "'([^']+)'").Groups[1].Value;

    static string Value(Page p, string id) => p.Doc.QuerySelector($"[id$={id}]").GetAttribute("value");

    static string Name(Page p, string id) => p.Doc.QuerySelector($"[id$={id}]").GetAttribute("name");

    // A stored mail with its RFC 2047 words and base64 body decoded.
    static string Decode(string mail) => Regex.Replace(mail, @"=\?utf-8\?B\?(.*?)\?=", m => Encoding.UTF8.GetString(Convert.FromBase64String(m.Groups[1].Value)), RegexOptions.IgnoreCase)
        + (Regex.IsMatch(mail, "(?im)^Content-Transfer-Encoding: base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(Regex.Split(mail, @"\r?\n\r?\n")[1].Trim())) : "");

    [Fact]
    public async Task MailingListPagesDeletesAndMoves()
    {
        var b = await Site.Admin();
        int list = NewType("L" + U), other = NewType("M" + U);
        var ids = Enumerable.Range(0, 21).Select(i => NewAddress($"a{i}.{U}@x.test", list)).ToArray();
        var p = await b.Get("/manage/Mail/Mail.aspx?TypeName=L" + U);
        Assert.Contains("M" + U, p.Doc.QuerySelector("[id$=lblLabel]").TextContent);
        Assert.Equal(20, p.Doc.QuerySelectorAll("input[name=Item]").Length);
        var p2 = await b.Post(p, null, ("__EVENTTARGET", Name(p, "DropDownList1")), ("DropDownList1", "2"));
        Assert.Single(p2.Doc.QuerySelectorAll("input[name=Item]"));
        Assert.Contains($"a0.{U}@x.test", p2.Text);

        await b.Post(p, null, ("__EVENTTARGET", RowLink(p, $"a20.{U}@x.test")));
        Assert.Equal(0, Count($"a20.{U}@x.test"));
        await b.Post(p, "Button2", ("Item", ids[19].ToString()));
        Assert.Equal(0, Count($"a19.{U}@x.test"));
        await b.Post(p, "Button1", ("Item", ids[18].ToString()), ("drtype", other.ToString()));
        Assert.Equal(other, Id("SELECT Type FROM ZL_MailReceive WHERE ID=@i", ("i", ids[18])));
    }

    [Fact]
    public async Task TemplateDownloadAndImportCountsDuplicatesAndInvalid()
    {
        var b = await Site.Admin();
        NewAddress($"old.{U}@x.test", 1);
        var p = await b.Get("/manage/Mail/Mail.aspx");
        var t = await b.Post(p, null, ("__EVENTTARGET", Target(p.Doc.QuerySelector("[id$=LinkButton1]"))));
        // GB2312 bytes, sent without a charset: the page text is their UTF-8 reading
        var gb = Encoding.GetEncoding("GB2312");
        Assert.Equal(Encoding.UTF8.GetString(gb.GetBytes("别名,邮箱,\n")), t.Html.Replace("\r", ""));

        var csv = $"别名,邮箱\r\n甲,new.{U}@x.test\r\n乙,old.{U}@x.test\r\n丙,not-an-address\r\n丁,new.{U}@x.test\r\n";
        var r = await b.PostFile(p, "btnImport", "fileImps", "list.csv", gb.GetBytes(csv));
        Assert.Contains("导入1封邮箱！3封邮箱重复或不符合邮箱地址规则", r.Text);
        Assert.Equal(1, Count($"new.{U}@x.test"));
        Assert.Equal("甲", Site.Scalar("SELECT FromName FROM ZL_MailReceive WHERE ReEmail=@m", ("m", $"new.{U}@x.test")));
        Assert.Equal(1, Count($"old.{U}@x.test"));
        // the import files every address under type 2: keep it out of the other tests' types
        Site.Exec("DELETE FROM ZL_MailReceive WHERE ReEmail=@m", ("m", $"new.{U}@x.test"));
    }

    [Fact]
    public async Task MailSetAddsAndEditsAddressWithTypeRequired()
    {
        var b = await Site.Admin();
        int type = NewType("S" + U);
        var p = await b.Get("/manage/Mail/MailSet.aspx");
        var r = await b.Post(p, "Button1", ("tbxUserName", "n"), ("tbxUserMail", $"s.{U}@x.test"), ("Type", "0"));
        Assert.Contains("请选择分类", r.Text);
        r = await b.Post(p, "Button1", ("tbxUserName", "n"), ("tbxUserMail", "bad@"), ("Type", type.ToString()));
        Assert.Contains("您输入的邮箱不合法", r.Text);
        Assert.Equal(0, Count($"s.{U}@x.test"));
        r = await b.Post(p, "Button1", ("tbxUserName", "n"), ("tbxUserMail", $"s.{U}@x.test"), ("Type", type.ToString()));
        Assert.Contains("添加成功", r.Text);
        int id = Id("SELECT ID FROM ZL_MailReceive WHERE ReEmail=@m AND Type=@t", ("m", $"s.{U}@x.test"), ("t", type));

        p = await b.Get("/manage/Mail/MailSet.aspx?ID=" + id);
        Assert.Equal($"s.{U}@x.test", Value(p, "tbxUserMail"));
        r = await b.Post(p, "Button1", ("tbxUserMail", $"e.{U}@x.test"), ("Type", type.ToString()));
        Assert.Contains("修改成功", r.Text);
        Assert.Equal($"e.{U}@x.test", Site.Scalar("SELECT ReEmail FROM ZL_MailReceive WHERE ID=@i", ("i", id)));
    }

    [Fact]
    public async Task TypesAddRenameListAndDeleteWithAddresses()
    {
        var b = await Site.Admin();
        var r = await b.Post(await b.Get("/manage/Mail/MailType.aspx"), "Button1", ("tbxTypeName", "T" + U));
        Assert.Contains("添加成功", r.Text);
        int type = Id("SELECT ID FROM ZL_MailType WHERE TypeName=@n", ("n", "T" + U));
        var p = await b.Get("/manage/Mail/MailType.aspx?Type=" + type);
        Assert.Equal("T" + U, Value(p, "tbxTypeName"));
        Assert.Contains("修改成功", (await b.Post(p, "Button1", ("tbxTypeName", "R" + U))).Text);
        NewAddress($"t.{U}@x.test", type);

        Assert.Contains($"t.{U}@x.test", (await b.Get("/manage/Mail/TypeInfo.aspx?Type=" + type)).Text);
        var list = await b.Get("/manage/Mail/TypeSet.aspx?txtPage=1000");
        Assert.Contains("R" + U, list.Text);
        await b.Post(list, null, ("__EVENTTARGET", RowLink(list, "R" + U)));
        Assert.Equal(0, Id("SELECT COUNT(*) FROM ZL_MailType WHERE ID=@i", ("i", type)));
        Assert.Equal(0, Count($"t.{U}@x.test"));
    }

    [Fact]
    public async Task BulkMailSendsToAllOrSelectedWithLabelsReplaced()
    {
        var b = await Site.Admin();
        int type = NewType("B" + U);
        int one = NewAddress($"b1.{U}@x.test", type);
        NewAddress($"b2.{U}@x.test", type);
        Site.Exec("INSERT INTO ZL_MailTemp (TempName, Content) VALUES (@n, @c)", ("n", "P" + U),
            ("c", "<p>{$Title/} from {$SiteName/}{$NoSuchLabel/} at {$InstallDir/}x</p>"));
        int temp = Id("SELECT MAX(ID) FROM ZL_MailTemp WHERE TempName=@n", ("n", "P" + U));

        var p = await b.Get("/manage/Mail/MailMorSend.aspx");
        Assert.Equal("EvreTix", Value(p, "txtSendFrom"));
        Assert.Equal("webmaster@evretix.local", Value(p, "TxtSenderEmail"));
        p = await b.Post(p, null, ("__EVENTTARGET", Name(p, "MailTemp")), ("MailTemp", temp.ToString()));
        Assert.Contains("{$Title/} from", p.Doc.QuerySelector("textarea").TextContent);
        p = await b.Post(p, null, ("__EVENTTARGET", Name(p, "_Type")), ("Type", type.ToString()));
        Assert.Equal(2, p.Doc.QuerySelectorAll("select[multiple] option").Length);

        // none selected: the list posts no value
        var r = await b.Post(p, "BtnSend", ("TxtSubject", "All" + U), ("RadlPriority", "2"));
        Assert.Contains("发送成功2封邮件，发送失败0封邮件", r.Text);
        r = await b.Post(p, "BtnSend", ("TxtSubject", "Sel" + U), ("txtSendTo", one.ToString()));
        Assert.Contains("发送成功1封邮件，发送失败0封邮件", r.Text);

        var all = Site.Mails().Select(Decode).Where(m => m.Contains("All" + U)).ToArray();
        Assert.Equal(2, all.Length);
        Assert.Contains(all, m => m.Contains($"b2.{U}@x.test"));
        Assert.All(all, m => Assert.Matches(@"(?im)^X-Priority: 1", m));
        Assert.All(all, m => Assert.Contains($"All{U} from EvreTix at http://127.0.0.1:8080/x", m));
        var sel = Assert.Single(Site.Mails().Select(Decode), m => m.Contains("Sel" + U));
        Assert.Contains($"b1.{U}@x.test", sel);
    }
}
