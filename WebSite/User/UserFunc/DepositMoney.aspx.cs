/*
 * Sends the logged-in user to the default payment platform's order page to top up the amount in
 * the Money query value. It reads the first ZL_PayPlat row with IsDefault=1. It packs the amount,
 * current time, user name and password into one AES-encrypted P parameter. That row's PayClass
 * then picks the target page.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.SQLDAL;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;

public partial class User_UserFunc_DepositMoney : System.Web.UI.Page
{
    B_User buser = new B_User();
    public int Money { get { return DataConvert.CLng(Request.QueryString["Money"]); } }
    protected void Page_Load(object sender, EventArgs e)
    {
        M_UserInfo mu = buser.GetLogin();
        //获取默认支付平台
        DataTable dt = SqlHelper.ExecuteTable(CommandType.Text, "SELECT TOP 1 * FROM ZL_PayPlat WHERE IsDefault=1");
        byte[] key = { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 };//不可修改，不可多
        string P;
        P = EncryptHelper.AESEncrypt("Money=" + Money + ",timestamp=" + DateTime.Now + ",uname=" + mu.UserName + ",upwd=" + mu.UserPwd, key);
        string url = "";
        // Only PayClass 24 (an absolute external URL) and 22 (the site's own
        // /PayOnline/OrderPay.aspx) lead to a redirect; any other value throws before
        // Response.Redirect.
        switch (Convert.ToInt32(dt.Rows[0]["PayClass"]))
        {
            case 24://中鸿信支付
                url = "http://pay.example/PayOnline/Orderpay.aspx?P=" + P;
                break;
            case 22://智付
                url = "/PayOnline/OrderPay.aspx?P=" + P;
                break;
            default:
                throw new Exception("默认支付平台不正确");
        }
        Response.Redirect(url);
    }
}
