/*
 * Lets the logged-in user request a cash withdrawal from Purse or convert one balance into
 * another: Purse into ScoreType 3 or 2, UserExp into ScoreType 2, and UserPoint into ScoreType 2.
 * Each handler reloads the user, reports an error for amounts below 1 or above the source balance,
 * and then calls ChangeVirtualMoney. The source type always gets a negative entry; conversions add
 * an equal positive entry on the target type, one unit for one. MyBind only fills the balance
 * labels on first load.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.SQLDAL;
using EvreTix.BLL.User;
using EvreTix.Common;
using EvreTix.Model.User;

public partial class User_UserFunc_MoneyConver : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_Temp tempBll = new B_Temp();
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            MyBind();
        }
    }
    public void MyBind()
    {
        M_UserInfo mu = buser.GetLogin(false);
        // f0 shows each balance without decimals; the stored values are not changed.
        Purse_L.Text = mu.Purse.ToString("f0");
        Purse_L2.Text = mu.Purse.ToString("f0");
        Point_L.Text = mu.UserExp.ToString("f0");
        Sicon_L.Text = mu.SilverCoin.ToString("f0");
        UserPoint_L.Text = mu.UserPoint.ToString("f0");
    }
    #region 奖金申请提现
    protected void Money_Click(object sender, EventArgs e)
    {
        M_UserInfo mu = buser.GetLogin(false);
        int score = DataConverter.CLng(MoneyNum_T.Text);
        if (score < 1) { function.WriteErrMsg("请输入正确的值"); }
        // Whole hundreds keep the 10% fee exact.
        if (score % 100 > 0) { function.WriteErrMsg("必须是100的倍数"); }
        // The int cast truncates the fee. For 300 the fee is 30, so Purse must hold at least 330,
        // and 330 is debited under ScoreType 1.
        int cost = (int)(score * 0.1);
        if ((mu.Purse) < (score + cost)) { function.WriteErrMsg("输入的值过大,你只有" + mu.Purse); }
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = -(score + cost), detail = "奖金申请提现,并扣除手续费10%", ScoreType = 1 });
        // The withdrawal request is stored as an M_Temp row with UseType 5. Str1 holds the amount
        // without the fee, and Str2 holds Purse from the user loaded at the start of this handler.
        M_Temp tempMod = new M_Temp()
        {
            UserID = mu.UserID,
            UseType = 5,
            Str1 = score.ToString(),
            Str2 = mu.Purse.ToString(),
            Str3 = "1",
            Describe = "奖金申请提现"
        };
        tempBll.Insert(tempMod);
        function.WriteSuccessMsg("提现申请成功,请等待管理员处理");
    }
    #endregion

    #region 奖金兑换文币或购物币
    protected void Purse_Click(object sender, EventArgs e)
    {
        // The clicked LinkButton's CommandName chooses the target balance, so both buttons share
        // this handler.
        LinkButton lb = sender as LinkButton;
        M_UserInfo mu = buser.GetLogin(false);
        int score = DataConverter.CLng(PurseNum_T.Text);
        if (score < 1) { function.WriteErrMsg("请输入正确的值"); }
        if (mu.Purse < score) { function.WriteErrMsg("输入的值过大,你只有" + mu.Purse); }
        // "point" credits ScoreType 3 and "sicon" credits ScoreType 2; any other CommandName
        // changes no balance.
        switch (lb.CommandName)
        {
            case "point":
                buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = -score, detail = "奖金兑换为文币", ScoreType = 1 });
                buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = score, detail = "奖金兑换为文币", ScoreType = 3 });
                break;
            case "sicon":
                buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = -score, detail = "奖金兑换为购物币", ScoreType = 1 });
                buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = score, detail = "奖金兑换为购物币", ScoreType = 2 });
                break;
        }
        function.WriteSuccessMsg("兑换成功");
    }
    #endregion

    #region 文币兑换购物币
    protected void Point_Click(object sender, EventArgs e)
    {
        M_UserInfo mu = buser.GetLogin(false);
        int score = DataConverter.CLng(PointNum_T.Text);
        if (score < 1) { function.WriteErrMsg("请输入正确的值"); }
        if (mu.UserExp < score) { function.WriteErrMsg("输入的值过大,你只有" + mu.UserExp); }

        // UserExp is debited as ScoreType 3 and the same amount is credited as ScoreType 2, in two
        // separate calls.
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = -score, detail = "文币兑换为购物币", ScoreType = 3 });
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = score, detail = "文币兑换为购物币", ScoreType = 2 });

        function.WriteSuccessMsg("兑换成功");
    }
    #endregion

    #region 学分兑换购物币
    protected void UserPoint_Click(object sender, EventArgs e)
    {
        M_UserInfo mu = buser.GetLogin(false);
        int score = DataConverter.CLng(UserPointNum_T.Text);
        if (score < 1) { function.WriteErrMsg("请输入正确的值"); }
        if (mu.UserPoint < score) { function.WriteErrMsg("输入的值过大,你只有" + mu.UserPoint); }

        // UserPoint is debited as ScoreType 4, matching the balance checked above, and credited
        // one to one as ScoreType 2.
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = -score, detail = "学分兑换为购物币", ScoreType = 4 });
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = score, detail = "学分兑换为购物币", ScoreType = 2 });
        
        function.WriteSuccessMsg("兑换成功");
    }
    #endregion
}
