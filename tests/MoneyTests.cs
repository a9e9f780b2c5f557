using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;

// Member money (deposits, transfers, withdrawals, bonuses, exchange, group upgrade).
public class MoneyTests
{
    static readonly string Tag = "mon" + Guid.NewGuid().ToString("N")[..8];
    static int seq;
    const string F = "/User/UserFunc/";

    static int N(string sql, params (string, object)[] a) => Convert.ToInt32(Site.Scalar(sql, a) ?? 0);
    static void Has(string table, string where, params (string, object)[] a) => Assert.Equal(1, N($"SELECT COUNT(*) FROM {table} WHERE {where}", a));
    static double U(string col, int id) => Convert.ToDouble(Site.Scalar($"SELECT {col} FROM ZL_User WHERE UserID=@id", ("@id", id)));
    static string Target(AngleSharp.Dom.IParentNode n, string id) => Regex.Match(n.QuerySelector($"a[id*={id}]").GetAttribute("href"), "'([^']+)'").Groups[1].Value;
    static async Task<string> Say(Browser b, Page p, string button, params (string, string)[] f) => (await b.Post(p, button, f)).Text;

    // A member (password "pw") with ("Column", value) settings.
    static (int id, string name) User(int parent = 0, params (string col, object v)[] set)
    {
        string name = Tag + "u" + Interlocked.Increment(ref seq);
        int id = Site.NewMember(name, parentUserID: parent.ToString());
        foreach (var (c, v) in set)
            Site.Exec($"UPDATE ZL_User SET {c}=@v WHERE UserID=@id", ("@v", v), ("@id", id));
        return (id, name);
    }

    static async Task<(int id, string name, Browser b)> Member(int parent = 0, params (string, object)[] set)
    {
        var (id, name) = User(parent, set);
        return (id, name, await Site.Member(name, "pw"));
    }

    static void Bonuses(int uid, int dep, int count)
    {
        for (int i = 0; i < count; i++)
            Site.Exec("INSERT INTO ZL_C_fhmx (UserID, DepID, Money, MyStatus) VALUES (@u, @d, 1, 1)", ("@u", uid), ("@d", dep));
    }

    static int Deposit(int uid, int type, double money, int bonuses, int state = 0, int bind = 0)
    {
        Site.Exec("INSERT INTO ZL_Deposit (MyType, Money, UserID, BindID, MyState) VALUES (@t, @m, @u, @b, @s)", ("@t", type), ("@m", money), ("@u", uid), ("@b", bind), ("@s", state));
        int id = N("SELECT MAX(ID) FROM ZL_Deposit WHERE UserID=@u", ("@u", uid));
        Bonuses(uid, id, bonuses);
        return id;
    }

    [Fact]
    public async Task Deposit_ManagedFunds_PartToPoints_Transfer_Recharge()
    {
        var parent = User();
        var to = User();
        var (uid, name, b) = await Member(parent.id, ("Purse", 25000), ("BonusLine", 10));
        var page = await b.Get(F + "Deposit.aspx");
        Assert.Contains("25000", page.Text);
        foreach (var (v, err) in new[] { ("500", "大于1000"), ("1500", "1000的倍数"), ("26000", "过大") })
            Assert.Contains(err, await Say(b, page, "PurseToPoint_Btn", ("PurseT2", v)));
        Assert.Contains("成功", await Say(b, page, "PurseToPoint_Btn", ("PurseT2", "1000")));
        Assert.Equal(0, U("Purse", parent.id));   // no active deposit nor spread unit: no bonus for the parent
        Site.Exec("INSERT INTO ZL_Ex_UnitWhere (UserID, IsSpread) VALUES (@u, 1)", ("@u", parent.id));
        Assert.Contains("成功", await Say(b, page, "PurseToPoint_Btn", ("PurseT2", "20000")));
        Assert.Equal(new double[] { 2000.0, 4000, 2100, 220 }, new[] { (parent.id, "Purse"), (uid, "Purse"), (uid, "UserPoint"), (uid, "BonusLine") }.Select(x => U(x.Item2, x.Item1)));
        int dep = N("SELECT ID FROM ZL_Deposit WHERE UserID=@u AND MyType=1 AND Money=20000 AND BonusPer=0.04", ("@u", uid));
        Has("ZL_Deposit", "MyType=2 AND BindID=@d AND Money=10000", ("@d", dep));
        Has("ZL_User_Consume", "UserID=@u AND PUserID=@p AND AMount=20000 AND BindID=@d", ("@u", uid), ("@p", parent.id), ("@d", dep));
        Has("ZL_User_ExpHis", "UserID=@u AND ScoreType=3 AND score=20000", ("@u", uid));

        page = await b.Get(F + "Deposit.aspx");
        Assert.Matches("21000.00.*10500.00", page.Text);
        Assert.Equal(4, page.Doc.QuerySelectorAll("a[id*=withdraw_btn]:not([href])").Length);
        Bonuses(uid, dep, 20);
        page = await b.Get(F + "Deposit.aspx");
        Assert.Equal(3, page.Doc.QuerySelectorAll("a[id*=withdraw_btn]:not([href])").Length);

        var row = page.Doc.QuerySelectorAll("tr").First(r => r.TextContent.Contains("20000.00"));
        var box = row.QuerySelector("input[name$=bamoney_t]").GetAttribute("name");
        Assert.Contains("过大", await Say(b, page, null, ("__EVENTTARGET", Target(row, "tosicon_btn")), (box, "20001")));
        Assert.Contains("成功", await Say(b, page, null, ("__EVENTTARGET", Target(row, "tosicon_btn")), (box, "3000")));
        Has("ZL_Deposit", "ID=@d AND Money=17000", ("@d", dep));
        Assert.Equal(5100, U("UserPoint", uid));

        foreach (var (mail, v, answer) in new[] { ("no" + to.name, "10", "不存在"), (to.name, "4001", "过大"), (to.name, "200", "成功") })
            Assert.Contains(answer, await Say(b, page, "Deposit_Btn", ("UserEmail_T", mail + "@x.test"), ("DepositMoney_T", v)));
        Assert.Equal(new double[] { 3800.0, 200 }, new[] { U("Purse", uid), U("Purse", to.id) });
        Assert.Contains("最少100", await Say(b, page, "Mone_Btn", ("Money_T", "99")));
        Assert.EndsWith("/Payonline/OrderPay.aspx?Money=150", (await b.Post(page, "Mone_Btn", ("Money_T", "150"))).Url.ToString());
    }

    [Fact]
    public async Task DepositMoney_RedirectsWithAesOfTheMember()
    {
        var (uid, name, b) = await Member();
        var p = await b.Get(F + "DepositMoney.aspx?Money=300");
        Assert.Equal("/PayOnline/OrderPay.aspx", p.Url.AbsolutePath);
        var aes = Aes.Create();
        aes.Key = new byte[16];
        var text = Encoding.UTF8.GetString(aes.DecryptCbc(Convert.FromBase64String(Uri.UnescapeDataString(p.Url.Query[3..])), new byte[16]));
        Assert.Matches($"^Money=300,timestamp=.+,uname={name},upwd={Site.Scalar("SELECT UserPwd FROM ZL_User WHERE UserID=@u", ("@u", uid))}$", text);

        Site.Exec("UPDATE ZL_PayPlat SET PayClass=99 WHERE IsDefault=1");
        try { Assert.Contains("默认支付平台不正确", (await b.Get(F + "DepositMoney.aspx?Money=300")).Text); }
        finally { Site.Exec("UPDATE ZL_PayPlat SET PayClass=22 WHERE IsDefault=1"); }
    }

    [Fact]
    public async Task WithDraw_RefusesThenFilesRequestAndVoidsPresent()
    {
        var other = User();
        var (uid, name, b) = await Member();
        int bal = Deposit(uid, 1, 1000, 25), present = Deposit(uid, 2, 500, 10, 0, bal);
        foreach (var (id, err) in new[] { (Deposit(uid, 1, 900, 19), "满20次"), (present, "满40次"), (Deposit(uid, 1, 900, 30, -1), "已提现"),
            (Deposit(other.id, 1, 900, 30), "不存在"), (Deposit(uid, 1, 0.5, 30), "过小"), (0, "不存在") })
            Assert.Contains(err, (await b.Get(F + "WithDraw.aspx?ID=" + id)).Text);

        var page = await b.Get(F + "WithDraw.aspx?ID=" + bal);
        Assert.Contains("1000.00", page.Text);
        Assert.Contains("提现申请成功", await Say(b, page, "Sure_Btn", ("Bank_T", Tag + "bank"), ("Account_T", "6222"), ("PName_T", "Li")));
        Has("ZL_Cash", "UserID=@u AND Money=1000 AND Bank=@b AND Account='6222'", ("@u", uid), ("@b", Tag + "bank"));
        Has("ZL_Deposit", "ID=@d AND Money=0 AND MyState=-1", ("@d", bal));
        Has("ZL_Deposit", "ID=@d AND MyState=-1", ("@d", present));
    }

    [Fact]
    public async Task Lists_OwnBonusesPromotionsAndUnits()
    {
        var other = User();
        var (uid, name, b) = await Member(0, ("GroupID", 2));
        foreach (var (u, remark, ago, status) in new[] { (uid, "older", 3, 1), (uid, "newer", 1, 1), (uid, "aged", 40, 1), (uid, "unpaid", 1, 0), (other.id, "foreign", 1, 1) })
            Site.Exec("INSERT INTO ZL_C_fhmx (UserID, Money, MyStatus, Remark, CDate) VALUES (@u, 1, @s, @r, DATEADD(day, @d, GETDATE()))", ("@u", u), ("@s", status), ("@r", Tag + remark), ("@d", -ago));
        foreach (var (u, child) in new[] { (uid, "mine"), (other.id, "theirs") })
            Site.Exec("INSERT INTO ZL_User_PromoBonus (UserID, ChildName, Money) VALUES (@u, @n, 7)", ("@u", u), ("@n", Tag + child));
        Site.Exec("INSERT INTO ZL_User_UnitWeek (UserID, AMount, ChildAMount) VALUES (@u, 100, 50.5)", ("@u", uid));

        var text = (await b.Get(F + "BonusList.aspx")).Text;
        Assert.Matches(Tag + "newer.*" + Tag + "older", text);
        Assert.DoesNotMatch(Tag + "(aged|unpaid|foreign)", text);
        Assert.Matches($"^(?!.*{Tag}theirs).*{Tag}mine", (await b.Get(F + "PromoList.aspx")).Text);
        Assert.Matches("经理.*150.50", (await b.Get(F + "UnitList.aspx")).Text);
    }

    [Fact]
    public async Task MoneyConver_WithdrawAndExchanges()
    {
        var (uid, name, b) = await Member(0, ("Purse", 1000), ("UserExp", 50), ("UserPoint", 30));
        var page = await b.Get(F + "MoneyConver.aspx");
        foreach (var step in "Money 150 100的倍数|Money 1000 过大|Money 500 成功|PurseToPoint 0 正确的值|PurseToSicon 451 过大|PurseToPoint 100 成功|PurseToSicon 50 成功|Point 151 过大|Point 150 成功|UserPoint 31 过大|UserPoint 30 成功".Split('|'))
        {
            var (x, v) = (step.Split(' ')[0], step.Split(' ')[1]);
            var field = (x.StartsWith("PurseTo") ? "Purse" : x) + "Num_T";
            Assert.Contains(step.Split(' ')[2], x.StartsWith("PurseTo") ? await Say(b, page, null, ("__EVENTTARGET", Target(page.Doc, x + "_Btn")), (field, v)) : await Say(b, page, x + "_Btn", (field, v)));
        }
        Assert.Equal(new double[] { 300.0, 0, 230, 0 }, new[] { "Purse", "UserExp", "SilverCoin", "UserPoint" }.Select(c => U(c, uid)));
        Has("ZL_Temp", "UserID=@u AND UseType=5 AND Str1='500'", ("@u", uid));
    }

    [Fact]
    public async Task GroupPurchase_ListsDearerGroupsAndUpgrades()
    {
        Site.Exec("INSERT INTO ZL_Group (GroupName, UpSIcon, UpGradeMoney, UpPoint) VALUES (@a, 10, 500, 0), (@b, 20, 5000, 30)", ("@a", Tag + "ga"), ("@b", Tag + "gb"));
        int ga = N("SELECT GroupID FROM ZL_Group WHERE GroupName=@n", ("@n", Tag + "ga")), gb = N("SELECT GroupID FROM ZL_Group WHERE GroupName=@n", ("@n", Tag + "gb"));
        var parent = User(0, ("GroupID", 3));
        var (uid, name, b) = await Member(parent.id, ("Purse", 1000));
        Assert.DoesNotContain(Tag + "ga", (await b.Get("/User/GroupPurchase.aspx?PMethod=3")).Text);

        var page = await b.Get("/User/GroupPurchase.aspx?PMethod=2");
        Assert.Contains(Tag + "gb", page.Text);
        Assert.Contains("请选择", await Say(b, page, "Save_Btn"));
        Assert.Contains("不足", await Say(b, page, "Save_Btn", ("id_rad", gb.ToString())));
        Assert.Contains("升级成功", await Say(b, page, "Save_Btn", ("id_rad", ga.ToString())));
        Assert.Equal(new double[] { ga, 500.0, 50 }, new[] { U("GroupID", uid), U("Purse", uid), U("Purse", parent.id) });
        Has("ZL_User_Consume", "UserID=@u AND MType=1 AND Detail=@g AND AMount=500", ("@u", uid), ("@g", ga.ToString()));
        Has("ZL_Ex_UnitWhere", "UserID=@p AND ChildID=@u AND GroupID=3 AND IsSpread=1", ("@p", parent.id), ("@u", uid));
        Has("ZL_User_PromoBonus", "UserID=@p AND ChildID=@u AND Money=50", ("@p", parent.id), ("@u", uid));
    }
}
