/*
 * Handles withdrawal of one deposit record, selected by the ID query value, for the logged-in
 * user. MoneyCheck runs both on first load and on confirm. It reports an error unless the record
 * exists, has MyState 0, belongs to the user and holds at least 1. It also needs enough bonus
 * payouts for the record's type. Confirming zeroes and voids the deposit and files a cash request
 * with the entered bank details.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;
using EvreTix.Model;
using EvreTix.Common;
using EvreTix.SQLDAL;

public partial class User_UserFunc_WithDraw : System.Web.UI.Page
{
    B_Cash cashBll = new B_Cash();
    B_Deposit depBll = new B_Deposit();
    B_User buser = new B_User();

    public int Mid { get { return DataConvert.CLng(Request.QueryString["ID"]); } }
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            M_UserInfo mu = buser.GetLogin(false);
            M_Deposit depMod = depBll.U_SelModel(Mid, mu.UserID);
            MoneyCheck(depMod, mu);
            Money_L.Text = depMod.Money.ToString("f2");
            CDate_L.Text = DateTime.Now.ToString("yyyy-MM-dd HH:mm");
        }
    }
    //提现验证
    private void MoneyCheck(M_Deposit depMod, M_UserInfo mu)
    {
        if (depMod == null) { function.WriteErrMsg("记录不存在"); }
        if (depMod.MyState != 0) { function.WriteErrMsg("该笔金额已提现或已作废"); }
        if (depMod.UserID != mu.UserID) { function.WriteErrMsg("申请人与存入人不匹配"); }
        if (depMod.Money < 1) { function.WriteErrMsg("金额过小,无法提现"); }
        // Type 1 needs 20 payouts and type 2 needs 40; any other MyType throws instead of showing
        // a message.
        switch (depMod.MyType)
        {
            case 1://分红满20次
                BalanceCheck(depMod, mu);
                break;
            case 2://分红满40次
                PresentCheck(depMod, mu);
                break;
            default:
                throw new Exception("金额记录异常,请联系管理员");
        }
    }
    private void BalanceCheck(M_Deposit depMod, M_UserInfo mu)
    {
        // The count is looked up by Mid from the query string, not by a field of depMod.
        int count = depBll.SelBonusCount(Mid);
        if (count < 20) { function.WriteErrMsg("分红必须满20次才可提现"); }
    }
    private void PresentCheck(M_Deposit depMod, M_UserInfo mu)
    {
        int count = depBll.SelBonusCount(Mid);
        if (count < 40) { function.WriteErrMsg("赠金分红必须满40次才可提现"); }
    }
    protected void Sure_Btn_Click(object sender, EventArgs e)
    {
        M_UserInfo mu = buser.GetLogin(false);
        M_Deposit depMod = depBll.U_SelModel(Mid, mu.UserID);
        // The checks repeat on the postback, so a record already withdrawn (MyState no longer 0)
        // is rejected here too.
        MoneyCheck(depMod, mu);
        //可以提现了
        M_Cash cashMod = new M_Cash()
        {
            UserID = depMod.UserID,
            money = depMod.Money,
            YName = mu.UserName,
            Account = Account_T.Text,
            Bank = Bank_T.Text,
            PeopleName = PName_T.Text,
            Remark = mu.UserName + "发起提现,来源:" + (depMod.MyType == 1 ? "余额账户" : "赠金提现") + ",金额:" + depMod.Money.ToString("f2")
        };
        // The cash request has already copied Money above, so zeroing it and setting MyState -1
        // only affects the deposit record.
        depMod.Money = 0;
        depMod.MyState = -1;
        //格式化工资存入金额
        if (depMod.MyType == 1)
        {
            int count = depBll.SelBonusCount(Mid);
            // For type 1 with fewer than 40 payouts, the first ZL_Deposit row whose BindID is this
            // ID is also set to MyState -1. With 40 or more payouts, that row is left unchanged.
            if (count < 40)//只要有一次不满40,就全部归为赠金
            {
                DataTable dt = SqlHelper.ExecuteTable("SELECT * FROM ZL_Deposit WHERE BindID=" + Mid);
                if (dt.Rows.Count > 0)
                {
                    SqlHelper.ExecuteSql("UPDATE ZL_Deposit Set MyState=-1 WHERE [ID]=" + dt.Rows[0]["ID"].ToString());
                }
            }
        }
        // The deposit update and the cash insert are separate calls, made in this order.
        depBll.UpdateByID(depMod);
        cashBll.insert(cashMod);
        function.WriteSuccessMsg("提现申请成功,请等待管理员审核", "Deposit.aspx", 3000);
    }
}
