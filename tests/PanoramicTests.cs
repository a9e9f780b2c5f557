using System.Text.RegularExpressions;

// Panoramas and their music library.
public class PanoramicTests
{
    static readonly string Tag = "pano" + Guid.NewGuid().ToString("N")[..8];

    static int Id(string table, string field, string name) => Convert.ToInt32(Site.Scalar($"SELECT id FROM {table} WHERE {field}=@n", ("@n", name)) ?? 0);

    [Fact]
    public async Task MusicLibrary_AddEditSelectDelete()
    {
        var b = await Site.Admin();
        var done = await b.Post(await b.Get("/manage/Panoramic/AddMusic.aspx"), "Button1", ("musicname", Tag + "m1"), ("musicurl", "/m/1.mp3"));
        Assert.Contains("MusicManage.aspx", done.Html);
        await b.Post(await b.Get("/manage/Panoramic/AddMusic.aspx"), "Button1", ("musicname", Tag + "m2"), ("musicurl", "/m/2.mp3"));
        int id = Id("ZL_DMusic", "MusicName", Tag + "m1");
        var list = await b.Get("/manage/Panoramic/MusicManage.aspx");
        Assert.Contains(Tag + "m1", list.Text);

        var edit = await b.Get($"/manage/Panoramic/AddMusic.aspx?menu=edit&id={id}");
        Assert.Equal("/m/1.mp3", edit.Doc.QuerySelector("input[name$=musicurl]").GetAttribute("value"));
        edit.Doc.QuerySelector("input[name$=IsTrue]").RemoveAttribute("checked");
        done = await b.Post(edit, "Button1", ("musicname", Tag + "m1x"), ("musicurl", "/m/1x.mp3"));
        Assert.Contains("MusicManage.aspx", done.Html);
        Assert.Equal(0L, Convert.ToInt64(Site.Scalar("SELECT IsTrue FROM ZL_DMusic WHERE id=@id AND MusicName=@n AND MusicUrl='/m/1x.mp3'", ("@id", id), ("@n", Tag + "m1x"))));

        var select = await b.Get("/manage/Panoramic/SelectMusic.aspx");
        Assert.DoesNotContain(Tag + "m1x", select.Html);
        Assert.Contains(Tag + "m2||/m/2.mp3", select.Html);
        var picked = await b.Post(select, "Button2", ("Item", Tag + "m2||/m/2.mp3"));
        Assert.Contains("alert('" + Tag + "m2||/m/2.mp3');", picked.Html);

        await b.Get($"/manage/Panoramic/MusicManage.aspx?menu=delete&id={id}");
        Assert.Equal(id, Id("ZL_DMusic", "id", id.ToString()));   // not from a link of the list
        await b.Get(new Uri(list.Url, list.Doc.QuerySelector($"a[href*='menu=delete&id={id}&']").GetAttribute("href")).ToString());
        Assert.Equal(0, Id("ZL_DMusic", "id", id.ToString()));
    }

    [Fact]
    public async Task PanoramicList_PagesSizesAndDeletes()
    {
        for (int i = 0; i < 11; i++)
            Site.Exec("INSERT INTO ZL_DPanoramic (PanoramicName, PanoramicViewList, Istrue, OrderBy) VALUES (@n, '', 1, 0)", ("@n", Tag + "p" + i));
        int id = Id("ZL_DPanoramic", "PanoramicName", Tag + "p0");
        var b = await Site.Admin();
        var list = await b.Get("/manage/Panoramic/PanoramicManage.aspx");
        Assert.NotNull(list.Doc.QuerySelector("input[name$=txtPageSize]"));
        Assert.DoesNotContain(Tag + "p0<", list.Html);

        list = await b.Post(list, null, ("txtPageSize", "1000"));
        var row = list.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains(Tag + "p0"));
        Assert.Equal($"javascript:Open_Select('{id}');", row.GetAttribute("ondblclick"));

        var target = Regex.Match(row.InnerHtml, @"__doPostBack\('([^']+)'").Groups[1].Value;
        list = await b.Post(list, null, ("__EVENTTARGET", target));
        Assert.Equal(0, Id("ZL_DPanoramic", "id", id.ToString()));
        Assert.Contains(Tag + "p1", list.Text);
    }

    [Fact]
    public async Task SetPanoramic_BuildsViewFragment()
    {
        var b = await Site.Admin();
        var p = await b.Post(await b.Get("/manage/Panoramic/SetPanoramic.aspx"), "BtnSave", ("musicname", "hall & garden"), ("TopLogo", "up/t.png"),
            ("BottomLogo", "up/b.png"), ("InputButtonPic", "in.png"), ("ShowMap", "0"));
        var xml = p.Doc.QuerySelector("input[name=xmlcontent]").GetAttribute("value").Replace("\r", "");
        Assert.StartsWith("<ScanName>hall &amp; garden</ScanName>", xml);
        Assert.Contains("<TopLogo>/up/t.png</TopLogo>", xml);
        Assert.Contains("<BottomLogo>/up/b.png</BottomLogo>", xml);
        Assert.Contains("<InputButtonPic>/in.png</InputButtonPic>", xml);
        Assert.EndsWith("<AutoMarquee>1</AutoMarquee>\n<ShowMap>0</ShowMap>", xml.TrimEnd());
    }

    [Fact]
    public async Task ShowAndLoad_FlashOnlyForKnownId_CreateViewAdminOnly()
    {
        Site.Exec("INSERT INTO ZL_DPanoramic (PanoramicName, PanoramicViewList, Istrue, OrderBy) VALUES (@n, '', 1, 0)", ("@n", Tag + "s"));
        int id = Id("ZL_DPanoramic", "PanoramicName", Tag + "s");
        var anon = new Browser();
        foreach (var page in new[] { "/manage/Panoramic/PanoramicShow.aspx", "/Panoramic3D/LoadPanoramic.aspx" })
        {
            Assert.Contains($"Flex3d.swf?id={id}\"", (await anon.Get($"{page}?id={id}")).Html);
            Assert.DoesNotContain("<object", (await anon.Get($"{page}?id=99999999")).Html);
        }
        Assert.Contains("/manage/Login.aspx", (await anon.Get("/manage/Panoramic/CreateView.aspx")).Url.AbsolutePath);
        Assert.Contains("代码预览", (await (await Site.Admin()).Get("/manage/Panoramic/CreateView.aspx")).Text);
    }

    [Fact]
    public async Task AddPanoramic_EditShowsWhatWasSaved()
    {
        var b = await Site.Admin();
        string view1 = "<ScanName>v1</ScanName>\n<TopLogo>/a.png</TopLogo>", view2 = "<ScanName>v2, east</ScanName>\n<ShowMap>1</ShowMap>";
        var done = await b.Post(await b.Get("/manage/Panoramic/AddPanoramic.aspx"), "Button1", ("PanoramicName", Tag + "r"),
            ("PanoramicViewList_music", "s1||/m/s1.mp3,s2||/m/s2.mp3"), ("PanoramicViewList_View", view1 + "," + view2), ("AutoPlayMusic", "on"));
        Assert.Contains("PanoramicManage.aspx", done.Html);
        int id = Id("ZL_DPanoramic", "PanoramicName", Tag + "r");
        var xml = (string)Site.Scalar("SELECT PanoramicViewList FROM ZL_DPanoramic WHERE id=@id", ("@id", id));
        Assert.Matches(@"<musiclist>\s*<music_url name=""s1"">/m/s1.mp3</music_url>\s*<music_url name=""s2"">/m/s2.mp3</music_url>\s*</musiclist>", xml);
        Assert.Matches(@"<Panoramic>\s*<Panoramic_name>v2, east</Panoramic_name>\s*<Panoramic_option>" + view2 + "</Panoramic_option>", xml);
        Assert.Contains("<autoplay>1</autoplay>", xml);

        var edit = await b.Get($"/manage/Panoramic/AddPanoramic.aspx?menu=edit&id={id}");
        string[] Selected(string list) => edit.Doc.QuerySelectorAll($"select[name$={list}] option[selected]").Select(o => o.GetAttribute("value")).ToArray();
        Assert.Equal(new[] { "s1||/m/s1.mp3", "s2||/m/s2.mp3" }, Selected("PanoramicViewList_music"));
        Assert.Equal(new[] { view1, view2 }, Selected("PanoramicViewList_View"));
        Assert.NotNull(edit.Doc.QuerySelector("input[name$=AutoPlayMusic][checked]"));
        Assert.Contains($"{{ZL:Panoramic({id},600,500)/}}", edit.Text);

        await b.Post(edit, "Button1", ("PanoramicName", Tag + "r2"), ("PanoramicViewList_music", string.Join(",", Selected("PanoramicViewList_music"))),
            ("PanoramicViewList_View", string.Join(",", Selected("PanoramicViewList_View"))));
        Assert.Equal(xml, (string)Site.Scalar("SELECT PanoramicViewList FROM ZL_DPanoramic WHERE id=@id AND PanoramicName=@n", ("@id", id), ("@n", Tag + "r2")));

        done = await b.Post(await b.Get("/manage/Panoramic/AddPanoramic.aspx"), "Button1", ("PanoramicName", Tag + "m"), ("PanoramicViewList_music", "s1||/m/s1.mp3"));
        Assert.Contains("PanoramicManage.aspx", done.Html);
    }
}
