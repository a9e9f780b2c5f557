/*
 * Lets a logged-in user upgrade to a higher member group by paying with one of three virtual
 * balances, chosen by the PMethod query value. On first load MyBind renames the price column for
 * that balance to Price, keeps only groups priced above the user's current group, and binds them
 * to the repeater. Save_Btn_Click checks the chosen group against the same price rule, deducts its
 * price from the matching balance, stores the new GroupID, may run two referral stored procedures,
 * and writes a consumption record. The three currency names are parsed from a hidden field on
 * every load, so Page_Load fills them before any message uses them.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;
using EvreTix.BLL;
using EvreTix.BLL.User;
using EvreTix.SQLDAL;
using EvreTix.Model;
using EvreTix.Model.User;
using EvreTix.BLL.Helper;
using EvreTix.Common;


public partial class User_GroupPurchase : System.Web.UI.Page
{
    B_Group gpBll=new B_Group();
    B_User buser = new B_User();
    //如果限制升级的支付方式,则在此处进行编辑
    public string Method = ",1,2,3,";//留心使用,其它分隔
    /// <summary>
    /// Slots: {0} currency name, {1} current balance, {2} target group's price.
    /// </summary>
    private string errTlp = "你的{0}不足,现有{1},购买需要{2}";
    /// <summary>
    /// Ledger text slots: old group name, new group name, amount deducted.
    /// </summary>
    private string logTlp = "升级会员组从{0}到{1}扣减:{2}";
    public string SIconName;//节操币
    public string PurseName;//财富币
    public string PointName;//经验值
    public string CurName;//用来做余额提示的
    #region 系统属性
    protected void Page_Load(object sender, EventArgs e)
    {
        // Name_Hid holds three names separated by '|', in the order coin, purse, point; a value
        // with fewer than three parts makes this indexing throw.
        SIconName = Name_Hid.Value.Split('|')[0];
        PurseName = Name_Hid.Value.Split('|')[1];
        PointName = Name_Hid.Value.Split('|')[2];
        if (!IsPostBack)
        {
            MyBind();
        }
    }
    #endregion
    /// <summary>
    /// Any query value that does not convert to 1, 2 or 3, including a missing one, yields 1, so
    /// the result is always 1, 2 or 3.
    /// </summary>
    public int PMethod
    {
        get
        {
            int pm = DataConvert.CLng(Request.QueryString["PMethod"]);
            if (pm >= 1 && pm <= 3) { return pm; }
            return 1;
        }
    }
    protected void MyBind()
    {
        PayMethodCheck();
        M_UserInfo mu = buser.GetLogin(false);
        M_Group gp = gpBll.GetByID(mu.GroupID);
        // The current group's price under the chosen method; only groups costing more than this
        // are listed.
        double gcharge = 0;//折扣后价格
        DataTable dt = gpBll.Select_All();
        gpname_now.InnerText = gp.GroupName;
        gpname_now2.InnerText = gp.GroupName;
        // Renaming the chosen column to Price lets the repeater template and GetPrice bind one
        // column name, whichever balance is used.
        switch (PMethod)
        {
            case 1:
                dt.Columns["UpSIcon"].ColumnName = "Price";
                title_h.InnerText = SIconName + "升级";
                CurName = SIconName;
                gcharge = gp.UpSIcon;
                break;
            case 2:
                dt.Columns["UpGradeMoney"].ColumnName = "Price";
                title_h.InnerText = PurseName + "升级";
                CurName = PurseName;
                gcharge = gp.UpGradeMoney;
                break;
            case 3:
                dt.Columns["UpPoint"].ColumnName = "Price";
                title_h.InnerText = PointName + "升级";
                CurName = PointName;
                gcharge = gp.UpPoint;
                break;
            default:
                break;
        }
        // Example: if the current group costs 100, a group priced 0 or 100 is hidden and one
        // priced 150 is shown; gcharge is added to the filter in its default string form.
        dt.DefaultView.RowFilter = "Price > 0 And Price >"+gcharge;
        dt = dt.DefaultView.ToTable();
        RPT.DataSource = dt; RPT.DataBind();
        // Shows the empty notice when no higher paid group exists, otherwise the list panel.
        if (dt.Rows.Count < 1)
        {
            emptydiv.Visible = true;
        }
        else
        {
            datadiv.Visible = true;
        }

    }
    protected void Save_Btn_Click(object sender, EventArgs e)
    {
        //---------Check                                
        PayMethodCheck();
        M_UserInfo mu = buser.GetLogin(false);
        // The target id comes from the posted radio value id_rad; Convert.ToInt32 returns 0 when
        // the field is absent and throws on non-numeric text.
        int choosedGid = Convert.ToInt32(Request.Form["id_rad"]);
        M_Group ChooseG = gpBll.GetByID(choosedGid);//要升级到的会员组
        M_Group OldG = gpBll.GetByID(mu.GroupID);//自身目前所属的会员组
        // This is the same rule the listing uses: the target must exist, have a positive price and
        // cost more than the current group under the chosen method.
        if (choosedGid > 0 && ChooseG != null && Price(ChooseG) > 0 && Price(ChooseG) > Price(OldG))
        {
            switch (PMethod)
            {
                case 1:
                    // The balance is compared with the target group's full price, not the
                    // difference from the current group, and that full price is deducted as
                    // ScoreType 2; purse uses type 1 and points type 3.
                    if (mu.SilverCoin < ChooseG.UpSIcon)
                    {
                        function.WriteErrMsg(string.Format(errTlp, SIconName, mu.SilverCoin, ChooseG.UpSIcon));
                    } 
                    // The (int) cast drops any fraction, e.g. a price of 99.5 is deducted as 99.
                    buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = (int)-ChooseG.UpSIcon, detail = string.Format(logTlp, OldG.GroupName, ChooseG.GroupName, ChooseG.UpSIcon), ScoreType = 2 });
                    break;
                case 2:
                    if (mu.Purse < ChooseG.UpGradeMoney)
                    {
                        function.WriteErrMsg(string.Format(errTlp, PurseName, mu.Purse, ChooseG.UpGradeMoney));
                    } 
                    buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = (int)-ChooseG.UpGradeMoney, detail = string.Format(logTlp, OldG.GroupName, ChooseG.GroupName, ChooseG.UpGradeMoney), ScoreType = 1 });
                    break;
                case 3:
                    if (mu.UserExp < ChooseG.UpPoint)
                    {
                        function.WriteErrMsg(string.Format(errTlp, PointName, mu.UserExp, ChooseG.UpPoint));
                    } 
                    buser.ChangeVirtualMoney(mu.UserID, new M_UserExpHis() { score = (int)-ChooseG.UpPoint, detail = string.Format(logTlp, OldG.GroupName, ChooseG.GroupName, ChooseG.UpPoint), ScoreType = 3 });                    
                    break;
                default:
                    function.WriteErrMsg("错误,参数异常");
                    break;
            }
        }
        else
        {
            function.WriteErrMsg("请选择要升级的会员组");
        }
        // The user is reloaded after the balance change, before GroupID is overwritten, so
        // UpDateUser receives the current record rather than the copy read at the top.
        mu = buser.GetLogin(false);       
        int oldGroupID = mu.GroupID;
        mu.GroupID = choosedGid;
       
        buser.UpDateUser(mu);
        M_UserInfo uinfo = buser.GetSelect(EvreTix.Common.DataConverter.CLng(mu.ParentUserID));
        // The referral procedures run only when the user was in group 1 before this upgrade and
        // the parent lookup returns a positive UserID.
        if (uinfo.UserID > 0  && oldGroupID == 1)
        {          
            SqlHelper.ExecuteProc("[P_NewManage]", new SqlParameter("uid", mu.UserID), new SqlParameter("gid", uinfo.GroupID));
            SqlHelper.ExecuteProc("[P_UserRecommend]", new SqlParameter("uid", mu.UserID));
        }
        #region //购买等级关系表
        B_User_Consume bc = new B_User_Consume();
        M_User_Consume modelc = new M_User_Consume();
        modelc.MType = 1;
        modelc.UserID = mu.UserID;
        modelc.PUserID = DataConvert.CLng(mu.ParentUserID);//推广人id
        // The amount is the price under the current method; Detail stores the new group id as
        // text.
        modelc.AMount = Price(ChooseG);
        modelc.Detail=mu.GroupID.ToString();
        bc.Insert(modelc);
        #endregion
        function.WriteSuccessMsg("升级成功,你已经是" + ChooseG.GroupName, Request.RawUrl, 3000);
    }
    /// <summary>
    /// 当前支付方式下会员组的升级价格
    /// </summary>
    private double Price(M_Group g)
    {
        // Maps PMethod to a price field: 2 is purse, 3 is point, anything else is coin, matching
        // the column MyBind renames.
        return PMethod == 2 ? g.UpGradeMoney : PMethod == 3 ? g.UpPoint : g.UpSIcon;
    }
    /// <summary>
    /// Called from the repeater template while binding, since Eval needs a current data item; purse
    /// prices show two decimals, e.g. 12.5 as 12.50, and the others are rounded to whole numbers,
    /// e.g. 12.5 as 13.
    /// </summary>
    public string GetPrice()
    {
        switch (PMethod)
        {
            case 2://财富余额保留2位小数
              return  Eval("Price", "{0:f2}");
            default:
              return Eval("Price", "{0:0}");
        }
    }
    /// <summary>
    /// 根据参数的值来判断目前所操作是否可用
    /// </summary>
    public void PayMethodCheck()
    {
        // Called from both MyBind and Save_Btn_Click, so the enabled-method check applies to the
        // listing and to the purchase.
        switch (PMethod)
        {
            case 1:
                if (!Method.Contains(",1,"))
                {
                    function.WriteErrMsg("未开启" + SIconName + "升级功能,请联系管理员");
                }
                break;
            case 2:
                if (!Method.Contains(",2,"))
                {
                    function.WriteErrMsg("未开启" + PurseName + "升级功能,请联系管理员");
                }
                break;
            case 3:
                if (!Method.Contains(",3,"))
                {
                    function.WriteErrMsg("未开启" + PointName + "升级功能,请联系管理员");
                }
                break;
            default:
                break;
        }
    }
}
