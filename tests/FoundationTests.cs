// Signing in, the admin gate, the Design redirects.
public class FoundationTests
{
    static string NewMember()
    {
        var name = "fm" + Guid.NewGuid().ToString("N")[..10];
        Site.NewMember(name, "pw-" + name);
        return name;
    }

    [Fact]
    public async Task Member_sign_in_returns_to_the_page_that_asked()
    {
        var name = NewMember();
        var b = new Browser();
        var login = await b.Get("/user/login.aspx?ReturnUrl=" + Uri.EscapeDataString("/Design/Diag/Video/Edit.aspx?x=1"));
        var p = await b.Post(login, "BtnLogin", ("TxtUserName", name), ("TxtPassword", "pw-" + name));
        Assert.Equal("/Design/Diag/Video/Edit.aspx", p.Url.AbsolutePath);
        Assert.Equal("?x=1", p.Url.Query);
    }

    [Theory]
    [InlineData("/user/login.aspx", false)]
    [InlineData("/manage/Login.aspx", true)]
    public async Task Wrong_password_or_empty_name_stays_on_the_sign_in_page(string path, bool admin)
    {
        var name = admin ? "admin" : NewMember();
        foreach (var (n, pw) in new[] { (name, "wrong"), ("", admin ? "EvreTix@2026" : "pw-" + name), (name + "x", admin ? "EvreTix@2026" : "pw-" + name) })
        {
            var b = new Browser();
            var p = await b.Post(await b.Get(path), "BtnLogin", ("TxtUserName", n), ("TxtPassword", pw));
            Assert.EndsWith(path, p.Url.AbsolutePath, StringComparison.OrdinalIgnoreCase);
            Assert.Contains("用户名或密码错误", p.Text);
        }
    }

    [Fact]
    public async Task Admin_page_sends_a_visitor_to_the_admin_sign_in_and_back()
    {
        var b = new Browser();
        var gate = await b.Get("/manage/Animation/Default.aspx");
        Assert.Equal("/manage/Login.aspx", gate.Url.AbsolutePath);
        var p = await b.Post(gate, "BtnLogin", ("TxtUserName", "admin"), ("TxtPassword", "EvreTix@2026"));
        Assert.Equal("/manage/Animation/Default.aspx", p.Url.AbsolutePath);
        Assert.Contains("动画管理", p.Text);
    }

    [Fact]
    public async Task A_member_is_not_an_administrator()
    {
        var name = NewMember();
        var b = await Site.Member(name, "pw-" + name);
        Assert.Equal("/manage/Login.aspx", (await b.Get("/manage/Animation/Default.aspx")).Url.AbsolutePath);
    }

    [Fact]
    public async Task Design_pages_redirect_and_open()
    {
        var b = new Browser();
        var p = await b.Get("/Design/Diag/GalleryGrid/edit.aspx?id=5");
        Assert.Equal("/Design/Diag/Gallery/Edit.aspx", p.Url.AbsolutePath);
        Assert.Equal("?id=5", p.Url.Query);
        var v = await b.Get("/design/diag/video/edit.aspx");
        Assert.Equal(200, v.Status);
        Assert.Contains("视频", v.Text);
    }
}
