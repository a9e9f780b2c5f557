/*
 * Runs a user's funds page: it shows purse and point balances and two lists of deposit records
 * (balance and present), and handles top-up, transfers and withdrawals. PurseToPoint_Btn_Click
 * moves purse money in steps of 1000 into a managed account. It raises the bonus line, debits the
 * purse, credits 10% to balance type 4, inserts a balance deposit with a tiered bonus rate and a
 * linked present deposit of half the amount, may pay the parent user a referral award, and writes
 * history and consumption rows. Repeater commands move money from a balance deposit into balance
 * type 4 or redirect to WithDraw.aspx. Deposit_Btn_Click moves purse money to another user found
 * by email.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EvreTix.BLL;
using EvreTix.BLL.CreateJS;
using EvreTix.BLL.User;
using EvreTix.SQLDAL;
using EvreTix.Model;
using EvreTix.Model.User;
using EvreTix.BLL.Helper;
using EvreTix.Common;

public partial class User_UserFunc_Deposit : System.Web.UI.Page
{
    B_User buser = new B_User();
    B_CodeModel modelBll = new B_CodeModel("ZL_C_fhmx");
    B_Deposit depBll = new B_Deposit();
    B_Cash cashBll = new B_Cash();
    #region 系统属性
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            MyBind();
        }
    }
    #endregion
    public void MyBind()
    {
        M_UserInfo mu = buser.GetLogin(false);
        // The f0 format rounds away any fraction in the displayed balances.
        Purse_L.Text = mu.Purse.ToString("f0");
        UserPoint_L.Text = mu.UserPoint.ToString("f0");
        upoint_sp.InnerText = "理财账户中至少需要(" + mu.BonusLine + ")才可继续参与分红";
        DataTable dt = depBll.U_SelBalance(mu.UserID);
        Balance_RPT.DataSource = dt;
        Balance_RPT.DataBind();

        DataTable dt2 = depBll.U_SelPresent(mu.UserID);
        Present_RPT.DataSource = dt2;
        Present_RPT.DataBind();

        // Compute with the filter "true" sums Money over all rows; on an empty table it returns
        // DBNull, and the result passes through DataConvert.CDouble before two-decimal formatting.
        balance_total_sp.InnerHtml = DataConvert.CDouble(dt.Compute("sum(Money)", "true")).ToString("f2");
        present_total_sp.InnerHtml = DataConvert.CDouble(dt2.Compute("sum(Money)", "true")).ToString("f2");
    }
    protected void Mone_Btn_Click(object sender, EventArgs e)
    {
        // Amounts below 100 are rejected; an accepted amount is passed to the online payment page
        // as the Money query value.
        int Money = DataConvert.CLng(Money_T.Text);
        if (Money < 100) { function.WriteErrMsg("充值金额不正确,最少100美元"); }
        Response.Redirect("/Payonline/OrderPay.aspx?Money=" + Money);
    }
    protected void PurseToSicon_Btn_Click(object sender, EventArgs e)
    {
    }
    protected void PurseToPoint_Btn_Click(object sender, EventArgs e)
    {
        M_UserInfo mu = buser.GetLogin(false);
        int Money = DataConvert.CLng(PurseT2.Text);
        // Example: 2500 fails the multiple-of-1000 rule, while 3000 passes if the purse holds at
        // least 3000.
        if (Money < 1000) { function.WriteErrMsg("转入数值必须大于1000"); }
        if (Money % 1000 > 0) { function.WriteErrMsg("转入金额必须是1000的倍数"); }
        if (mu.Purse < Money) { function.WriteErrMsg("输入的值过大,你只有" + mu.Purse); }
        //增加分红线
        mu.BonusLine += DataConvert.CLng(Money * 0.01);//每转入1000,增加10分红线
        // The raised bonus line is saved from the user read at the top, before either balance
        // change runs.
        buser.UpDateUser(mu);
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = -Money, detail = "资金转入帐户余额,扣减" + Money, ScoreType = 1 });
        // The bonus credit is 10% of the amount as ScoreType 4, e.g. 3000 gives 300.
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = (int)(Money * 0.1), detail = "资金转入帐户余额,赠送10%入理财帐户", ScoreType = 4 });//根据用户的转入金额赠送给用户理财帐户余额
        #region 增加理财赠送金
        // The returned id of the type 1 record is kept so the half-amount present record and the
        // consumption row can refer to it through BindID.
        int DID = depBll.Insert(new M_Deposit
        {
            MyType = 1,
            Money = Money,
            UserID = mu.UserID,
            UserName = mu.UserName,
            BonusPer = GetBonusPercent(Money),
            Remark = "资金转入帐户余额,增加" + Money,
        });
        depBll.Insert(new M_Deposit
        {
            MyType = 2,
            Money = Money * 0.5,
            UserID = mu.UserID,
            UserName = mu.UserName,
            BindID=DID,
            Remark = "资金转入帐户余额,赠送50%入赠金帐户",
        });
        #endregion
        #region 增加推广资金
        // The award goes only to a parent who is not the user, and only if the parent has a type 1
        // deposit with positive Money and MyState 0, or a ZL_Ex_UnitWhere row with IsSpread=1; the
        // parent's purse (type 1) then gets 10% of the amount.
        if (DataConvert.CLng(mu.ParentUserID) > 0 && DataConvert.CLng(mu.ParentUserID) != mu.UserID)
        {
            int PUserID = Convert.ToInt32(mu.ParentUserID);
          DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "SELECT TOP 1 * FROM ZL_Deposit WHERE MyType=1 and Money>0 and MyState=0 AND UserID=" + PUserID);//托管理财
          DataTable dt2 = SqlHelper.ExecuteTable(CommandType.Text, "SELECT TOP 1 * FROM ZL_Ex_UnitWhere Where UserID=" + PUserID + " AND IsSpread=1");//大盘
            //有上级，并且上级托管理财金额不为0，则计算推广奖
        if (dt.Rows.Count > 0 || dt2.Rows.Count > 0)
            { 
      buser.ChangeVirtualMoney(Convert.ToInt32(mu.ParentUserID), new M_UserExpHis { score = (int)(Money * 0.1), ScoreType = 1, detail = "推广奖:[" + mu.UserName + "]转入[" + Money.ToString("f2") + "]进入托管理财[" + (Money * 0.1).ToString() + "]" });
        }
        }
        #endregion
        #region 增加会员明细
        // History row of type 3 recording the full amount as a positive score.
        B_History.Insert(new M_UserExpHis
        {
            UserID = mu.UserID,
            score = Money,
            detail = "资金转入帐户余额,增加" + Money,
            ScoreType = 3
        });
        #endregion
        #region 增加消费表明细
        B_User_Consume bc = new B_User_Consume();
        M_User_Consume modelc = new M_User_Consume();
        modelc.AMount = Money;
        modelc.UserID = mu.UserID;
        modelc.PUserID = DataConvert.CLng(mu.ParentUserID);// 推广人id
        modelc.Detail = "资金转入托管理财";
        modelc.BindID = DID;
        bc.Insert(modelc);
        function.WriteSuccessMsg("转入托管理财成功");
        #endregion
    }
    protected void Balance_RPT_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        M_UserInfo mu = buser.GetLogin(false);
        switch (e.CommandName)
        {
            case "tosicon":
                int ID = Convert.ToInt32(e.CommandArgument);
                // The amount is read from the textbox in the same repeater row as the clicked
                // button; it must be at least 1 and no more than that deposit's remaining Money.
                int Money = DataConvert.CLng(((TextBox)e.Item.FindControl("bamoney_t")).Text);
                // The lookup receives the logged-in user's id along with the record id.
                M_Deposit model = depBll.U_SelModel(ID, mu.UserID);
                if (Money < 1) { function.WriteErrMsg("转账金额不正确,必须大于0"); }
                if (model == null) { function.WriteErrMsg("传参错误,指定的帐户不存在"); }
                if (model.Money < Money)
                { function.WriteErrMsg("输入的值过大,你只有" + model.Money); }
                // The deposit is reduced and saved before the history row and the type 4 credit of
                // the same amount are written, e.g. moving 200 from a record of 500 leaves 300.
                model.Money -= Money;
                depBll.UpdateByID(model);
                B_History.Insert(new M_UserExpHis() { UserID = mu.UserID, detail = "帐户余额转出至理财账户", Operator = 0, score = Money, ScoreType = 3 });
                buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis { score = Money, detail = "帐户余额转入理财账户", ScoreType = 4 });
                function.WriteSuccessMsg("帐户余额转理财账户成功");
                break;
            case "withdraw":
                Response.Redirect("WithDraw.aspx?ID=" + e.CommandArgument);
                break;
        }
    }
    protected void Present_RPT_ItemCommand(object source, RepeaterCommandEventArgs e)
    {
        switch (e.CommandName)
        {
            case "withdraw":
                Response.Redirect("WithDraw.aspx?ID=" + e.CommandArgument);
                break;

        }
    }
    public string GetPerStr()
    {
        // BonusPer is a fraction, as GetBonusPercent returns, so 0.04 displays as 4.00%.
        return (Convert.ToDouble(Eval("BonusPer")) * 100).ToString("f2") + "%";
    }
    /// <summary>
    /// Tiers: 50000 and above earns 0.05, 10000 to 49999 earns 0.04, and lower amounts earn 0.03;
    /// since transfers are multiples of 1000, 9000 gets 0.03 and 10000 gets 0.04.
    /// </summary>
    private double GetBonusPercent(double money)
    {
      if(money>=50000)
      return 0.05;
      else if(money>=10000)
      return 0.04;
      else return 0.03;
    }
    protected void Balance_RPT_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header and footer items have no data row, so only item rows are checked.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            LinkButton withdraw_btn = e.Item.FindControl("withdraw_btn") as LinkButton;
            DataRowView ItemRow = e.Item.DataItem as DataRowView;
            // A balance record unlocks withdrawal after 20 bonus payouts (BonusCount); below that
            // the link is styled as disabled and cannot post back.
            if (Convert.ToInt32(ItemRow["BonusCount"]) < 20)
            {
                withdraw_btn.CssClass += " disabled";
                withdraw_btn.Enabled = false; 
            }
        }
 
    }
    protected void Present_RPT_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            LinkButton withdraw_btn = e.Item.FindControl("withdraw_btn") as LinkButton;
            DataRowView ItemRow = e.Item.DataItem as DataRowView;
            // Present records need 40 payouts, twice the balance threshold.
            if (Convert.ToInt32(ItemRow["BonusCount"]) < 40) {
                withdraw_btn.CssClass += " disabled";
                withdraw_btn.Enabled = false; 
            }
        }
    }
    protected void Deposit_Btn_Click(object sender, EventArgs e)
    {
        M_UserInfo LoginU = buser.GetLogin(false);
        // The recipient is found by trimmed email, and a UserID below 1 counts as no match.
        M_UserInfo mu = buser.GetSelectByEmail(UserEmail_T.Text.Trim());
        int Money = DataConvert.CLng(DepositMoney_T.Text.Trim());
        if (mu.UserID < 1) { function.WriteErrMsg("转账用户不存在!"); }
        if (Money < 1) { function.WriteErrMsg("转账资金必须大于1!"); }
        if (LoginU.Purse < Money) { function.WriteErrMsg("输入的值过大,你只有" + LoginU.Purse); }
        // The sender's purse is debited before the recipient's is credited, both as ScoreType 1,
        // and each detail names the other party's email.
        buser.ChangeVirtualMoney(LoginU.UserID, new M_UserExpHis() { score = -Money, detail = "用户转账,转给:" + mu.Email + ",扣减" + Money, ScoreType = 1 });
        buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = Money, detail = "用户转账,来自:" + LoginU.Email + ",增加" + Money, ScoreType = 1 });
        function.WriteSuccessMsg("转账成功!");
    }
}
