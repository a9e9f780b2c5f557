using System;
using System.Data;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.Common;
using EvreTix.BLL;

public class manage_Mail_MailSet : CustomerPageAction
{
    protected TextBox tbxUserName;
    protected RequiredFieldValidator RequiredFieldValidator1;
    protected TextBox tbxUserMail;
    protected RequiredFieldValidator ReqTxtEmail;
    protected RegularExpressionValidator RegularExpressionValidator1;
    protected DropDownList Type;
    protected Button Button1;

    DataTable dt = new DataTable();
    B_Admin badmin = new B_Admin();
    EvreTix.BLL.B_MailReceive br = new EvreTix.BLL.B_MailReceive();
    EvreTix.Model.M_MailReceive mm = new EvreTix.Model.M_MailReceive();
    protected void Page_Load(object sender, EventArgs e)
    {
        badmin.CheckIsLogin("");
        if (!Page.IsPostBack)
        {
            bindtemp();
            
            Call.SetBreadCrumb(Master, "<li><a href='" + customPath2 + "Main.aspx'>工作台</a></li>" + "<li><a href='" + customPath2 + "User/UserManage.aspx'>用户管理</a>" + "<li><a href='Mail.aspx'>邮箱列表</a></li>" + "<li class='active'>设置邮箱</li>");
            if (!string.IsNullOrEmpty(Request["ID"]))
            {
                mm = br.SelReturnModel(System.Convert.ToInt32(Request["ID"]));
                if (mm != null)
                {
                    tbxUserName.Text = mm.FromName;
                    tbxUserMail.Text = mm.Remail;
                }
            }
        }
    }
    protected void bindtemp()
    {
        EvreTix.BLL.B_MailType btype = new EvreTix.BLL.B_MailType();
        DataTable dt = new DataTable();
        dt = btype.Sel();
        Type.DataSource = dt;
        Type.DataTextField = "TypeName";
        Type.DataValueField = "ID";
        Type.SelectedIndex = 0;
        Type.DataBind();
        Type.Items.Insert(0, new ListItem("请选择", "0"));
    }
    private bool RegexMailValid(string str)
    {
        string pattern = @"^[\w-]+(\.[\w-]+)*@[\w-]+(\.[\w-]+)+$";
        Regex reg = new Regex(pattern);
        if (reg.IsMatch(str))
        { return true; }
        else
        { return false; }
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        if (Type.SelectedIndex == 0)
        {
            function.WriteErrMsg("请选择分类!");
            return;
        }

        if (!RegexMailValid(tbxUserMail.Text.Trim()))
        {
            function.WriteErrMsg("您输入的邮箱不合法!");
            tbxUserMail.Focus();
            return;
        }
        mm = br.SelReturnModel(System.Convert.ToInt32(Request["ID"]));
        bool istrue = true;
        if (mm == null)
        {
            istrue = false;
            mm = new EvreTix.Model.M_MailReceive();
        }
        mm.ID = System.Convert.ToInt32(Request["ID"]);
        mm.FromName = tbxUserName.Text;
        mm.Remail = tbxUserMail.Text;
        mm.Type = System.Convert.ToInt32(Type.SelectedValue);
        mm.CreateTime = System.DateTime.Now;
        if (istrue)
        {
            if (br.UpdateReceive(mm))
            {
                function.WriteSuccessMsg("修改成功!", "Mail.aspx", 3000);
                return;
            }
            else
            {
                function.WriteErrMsg("修改失败!", "Mail.aspx");
            }
            return;
        }

        if (br.insertEmail(mm) == 1)
        {
            function.WriteSuccessMsg("添加成功!", "Mail.aspx", 3000);
        }
    }
}
