using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using AngleSharp.Html.Dom;
using AngleSharp.Html.Parser;
using Microsoft.Data.SqlClient;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The running site (scripts/start.sh), its database and its mail, as the tests see them.
public static class Site
{
    public static readonly string Url = (Environment.GetEnvironmentVariable("SITE_URL") ?? "http://127.0.0.1:8080").TrimEnd('/');

    static Site() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

    public static SqlConnection Db()
    {
        var c = new SqlConnection("Data Source=127.0.0.1,1433;Initial Catalog=EvreTix;User ID=sa;Password=EvreTix2026;Encrypt=false");
        c.Open();
        return c;
    }

    static T Run<T>(string sql, (string, object)[] args, Func<SqlCommand, T> run)
    {
        using var c = Db();
        var cmd = new SqlCommand(sql, c);
        foreach (var (n, v) in args)
            cmd.Parameters.AddWithValue(n.StartsWith('@') ? n : "@" + n, v ?? DBNull.Value);
        return run(cmd);
    }

    // SQL with ("@name", value) parameters.
    public static int Exec(string sql, params (string, object)[] args) => Run(sql, args, c => c.ExecuteNonQuery());

    public static object Scalar(string sql, params (string, object)[] args) => Run(sql, args, c => c.ExecuteScalar() is var v && v is DBNull ? null : v);

    // A member with this name and password (kept, as the site keeps it, as lower-case hex MD5): his UserID.
    public static int NewMember(string name, string password = "pw", string email = null, string parentUserID = "0")
    {
        Exec("INSERT INTO ZL_User (UserName, UserPwd, Email, ParentUserID) VALUES (@n, @p, @e, @par)", ("n", name),
            ("p", Convert.ToHexStringLower(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(password)))), ("e", email ?? name + "@x.test"), ("par", parentUserID));
        return Convert.ToInt32(Scalar("SELECT UserID FROM ZL_User WHERE UserName=@n", ("n", name)));
    }

    // Raw mails the SMTP stand-in stored in run/Maildir/new (or env MAILDIR).
    public static string[] Mails()
    {
        var dir = (Environment.GetEnvironmentVariable("MAILDIR") ?? AppContext.BaseDirectory + "../../../../run/Maildir") + "/new";
        return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(File.ReadAllText).ToArray() : [];
    }

    public static Task<Browser> Admin() => SignIn("/manage/Login.aspx", "admin", "EvreTix@2026");

    public static Task<Browser> Member(string name, string password) => SignIn("/user/login.aspx", name, password);

    static async Task<Browser> SignIn(string path, string name, string password)
    {
        var b = new Browser();
        var p = await b.Post(await b.Get(path), "BtnLogin", ("TxtUserName", name), ("TxtPassword", password));
        if (p.Status >= 500 || p.Doc.QuerySelector("input[type=password]") != null && p.Url.AbsolutePath.EndsWith(path, StringComparison.OrdinalIgnoreCase))
            throw new InvalidOperationException($"sign-in as {name} failed: {p}");
        return b;
    }
}

// One visitor with its own cookies. Redirects are followed (after a POST with a GET, as browsers do):
// Page.Url is where the last one ended.
public class Browser
{
    readonly HttpClient http = new(new HttpClientHandler { CookieContainer = new() }) { Timeout = TimeSpan.FromMinutes(5) };

    public Task<Page> Get(string pathOrUrl) => Send(HttpMethod.Get, new Uri(new Uri(Site.Url + "/"), pathOrUrl), null);

    // Posts back the page's first form as a browser would. A field or button name matches the element of that
    // name or one whose name ends with "$" + name (ASP.NET naming containers: ctl00$Main$TxtName).
    // button: the submit button's name; null for a LinkButton's postback (pass __EVENTTARGET in fields).
    public Task<Page> Post(Page page, string button, params (string name, string value)[] fields)
    {
        var (url, data) = Form(page, button, fields);
        return Send(HttpMethod.Post, url, new FormUrlEncodedContent(data.Select(f => KeyValuePair.Create(f.Item1, f.Item2))));
    }

    // As Post, as multipart/form-data with one file in the file input fileField.
    public Task<Page> PostFile(Page page, string button, string fileField, string fileName, byte[] content, params (string name, string value)[] fields)
    {
        var (url, data) = Form(page, button, fields);
        var body = new MultipartFormDataContent();
        foreach (var (n, v) in data)
            body.Add(new ByteArrayContent(Encoding.UTF8.GetBytes(v)), n);
        var file = new ByteArrayContent(content);
        file.Headers.ContentType = new("application/octet-stream");
        body.Add(file, Name(page.Doc.Forms[0], fileField), fileName);
        return Send(HttpMethod.Post, url, body);
    }

    async Task<Page> Send(HttpMethod method, Uri url, HttpContent body)
    {
        using var r = await http.SendAsync(new HttpRequestMessage(method, url) { Content = body });
        return new Page(r.RequestMessage.RequestUri, (int)r.StatusCode, await r.Content.ReadAsStringAsync());
    }

    static string Name(IHtmlFormElement form, string name)
    {
        var names = form.Elements.Select(e => e.GetAttribute("name") ?? "").ToList();
        return names.Contains(name) ? name : names.FirstOrDefault(n => n.EndsWith("$" + name)) ?? name;
    }

    static (Uri, List<(string, string)>) Form(Page page, string button, (string name, string value)[] fields)
    {
        var form = page.Doc.Forms[0] ?? throw new InvalidOperationException("no form on " + page);
        var data = new List<(string, string)>();
        foreach (var e in form.Elements.Where(e => e.HasAttribute("name") && !e.HasAttribute("disabled")))
        {
            var name = e.GetAttribute("name");
            if (e is IHtmlInputElement i && (i.Type is "checkbox" or "radio" ? i.HasAttribute("checked") : i.Type is not ("submit" or "button" or "image" or "reset" or "file")))
                data.Add((name, i.GetAttribute("value") ?? (i.Type is "checkbox" or "radio" ? "on" : "")));
            else if (e is IHtmlTextAreaElement t)
                data.Add((name, t.TextContent));
            else if (e is IHtmlSelectElement s)
                foreach (var o in s.IsMultiple ? s.Options.Where(o => o.HasAttribute("selected")) : s.Options.Where(o => o.HasAttribute("selected")).Concat(s.Options).Take(1))
                    data.Add((name, o.GetAttribute("value") ?? o.TextContent));
        }
        foreach (var (n, v) in fields)
        {
            var name = Name(form, n);
            var at = data.FindIndex(f => f.Item1 == name);
            data.RemoveAll(f => f.Item1 == name);
            data.Insert(at < 0 ? data.Count : at, (name, v));
        }
        if (button != null)
        {
            var name = Name(form, button);
            data.Add((name, form.Elements.FirstOrDefault(e => e.GetAttribute("name") == name)?.GetAttribute("value") ?? ""));
        }
        return (new Uri(page.Url, form.GetAttribute("action") ?? ""), data);
    }
}

// Text: what a reader sees (no tags, scripts or styles; entities decoded; whitespace collapsed).
public record Page(Uri Url, int Status, string Html)
{
    public IHtmlDocument Doc { get; } = new HtmlParser().ParseDocument(Html);
    public string Text { get; } = Regex.Replace(WebUtility.HtmlDecode(Regex.Replace(Html, @"<(script|style)\b.*?</\1\s*>|<!--.*?-->|<[^>]*>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase)), @"\s+", " ").Trim();

    public override string ToString() => $"{Status} {Url}\n{Text}";
}
