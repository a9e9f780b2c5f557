/*
 * Code-behind for a bulk-mail page that sends one composed message to a list of recipient
 * addresses. On first load it fills the mail-type and template drop-downs and loads the selected
 * template's content; picking a type fills the recipient list, and sending builds one MailInfo
 * that is reused for every recipient. The body's {$.../} labels are expanded before sending. While
 * sending to every recipient, progress is streamed to the browser as inline script calls.
 */
using System;
using System.Web;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using System.Net.Mail;
using System.Data;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using System.IO;
using EvreTix.Model;
using System.Text.RegularExpressions;

public partial class manage_Mail_MailMorSend : CustomerPageAction
{
    B_MailHtml bm = new B_MailHtml();
    B_CreateShopHtml bc = new B_CreateShopHtml();
    B_CreateHtml bch = new B_CreateHtml();
    B_Admin badmin = new B_Admin();
    B_MailSet bll = new B_MailSet();
    /// <summary>
    /// Filled by bindreceive with the recipient rows for the chosen type; bindList uses its own
    /// local table of the same name instead.
    /// </summary>
    DataTable dt = new DataTable();
    /// <summary>
    /// Template rows set by bindtemp; Page_Load reads its row count, so bindtemp must run first.
    /// </summary>
    DataTable dts = new DataTable();

    protected void Page_Load(object sender, EventArgs e)
    {
        function.AccessRule();
        if (!Page.IsPostBack)
        {

            if (!EvreTix.BLL.B_ARoleAuth.Check(ZLEnum.Auth.model, "EmailManage"))
            {
                function.WriteErrMsg("没有权限进行此项操作");
            }
            txtSendFrom.Text = SiteConfig.SiteInfo.Webmaster;
            TxtSenderEmail.Text = SiteConfig.SiteInfo.WebmasterEmail;
            bindList();
            bindtemp();
            // The first template row's content is copied only when the second list item is
            // selected; GetTempCon below then loads the selected template anyway.
            if (dts.Rows.Count > 0)
            {
                if (MailTemp.SelectedIndex == 1)
                {
                    TxtContent.Text = dts.Rows[0]["Content"].ToString();
                }
            }
            else
            {
                // With no templates, a placeholder with value "0" is put first, ahead of the item
                // bindtemp already inserted.
                MailTemp.Items.Insert(0, "");
                MailTemp.Items[0].Value = "0";
                MailTemp.Items[0].Text = "暂无邮件模板";
            }
            // Runs on first load only, so later postbacks keep whatever content the user has
            // edited.
            GetTempCon(this, e);
        }
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "User/UserManage.aspx'>用户管理</a><li><a href='SendMailList.aspx'>发送邮件列表</a></li><li class='active'>邮件群发</li>");
    }

    protected void bindList()
    {
        B_MailType btype = new B_MailType();
        DataTable dt = new DataTable();
        dt = btype.Sel();
        Type.DataSource = dt;
        Type.DataTextField = "TypeName";
        Type.DataValueField = "ID";
        Type.DataBind();
        Type.Items.Insert(0, new ListItem("请选择", "0"));
    }

    protected void bindtemp()
    {
        B_MailTemp btemp = new B_MailTemp();
        dts = btemp.Sel("", "ID desc");
        MailTemp.DataSource = dts;
        MailTemp.DataTextField = "TempName";
        MailTemp.DataValueField = "ID";
        MailTemp.DataBind();
        if (dts.Rows.Count < 1)
        {
            MailTemp.Items.Insert(0, new ListItem("请选择", "0"));
        }
    }

    protected void bindreceive()
    {
        // The type's value is joined straight into the filter text, so the "0" placeholder asks
        // for receivers of type 0.
        int tid = Convert.ToInt32(Type.SelectedValue);
        B_MailReceive b_MailReceive = new B_MailReceive();
        dt = b_MailReceive.Sel("Type=" + tid + "", "");
        txtSendTo.DataSource = dt;
        txtSendTo.DataTextField = "ReEmail";
        txtSendTo.DataValueField = "ID";
        txtSendTo.DataBind();
    }

    protected void GetTempCon(object sender, EventArgs e)
    {
        try
        {
            B_MailTemp btemp = new B_MailTemp();
            // Any failure is swallowed, e.g. the "0" placeholder finds no row and Rows[0] throws,
            // leaving TxtContent unchanged.
            int tempid = Convert.ToInt32(MailTemp.SelectedValue);
            DataTable dtb = btemp.Sel("ID=" + tempid + "", "ID desc");
            TxtContent.Text = dtb.Rows[0]["Content"].ToString();
        }
        catch { }
    }

    protected void BtnSend_Click(object sender, EventArgs e)
    {
        int i = 0;
        int n = 0;
        if (txtSendTo.Items.Count < 1)
        {
            function.WriteErrMsg("没有获得会员邮件地址信息");
        }
        MailInfo mailObj = GetMailInfo();
        // With nothing selected, every listed address is mailed and progress is reported;
        // otherwise only the selected items are mailed and no progress is written.
        if (txtSendTo.SelectedIndex == -1)
        {

            for (int j = 0; j < txtSendTo.Items.Count; j++)
            {
                double ii = 0;
                ii = j + 1;
                // Percent after each item, e.g. with 4 items j=0 gives 1/4*100 = 25 and the last
                // gives 100.
                int progress = Convert.ToInt32(((ii / txtSendTo.Items.Count) * 100));
                setProgress(progress);
                // Text that is not a valid address is skipped and counted neither as sent nor as
                // failed.
                if (DataValidator.IsEmail(txtSendTo.Items[j].Text.ToString()))
                {
                    MailAddress ado = new MailAddress(txtSendTo.Items[j].Text.ToString());
                    // The same MailInfo is reused, so only the recipient changes between sends.
                    mailObj.ToAddress = ado;
                    if (SendMail.Send(mailObj) == SendMail.MailState.success) i++; else n++;
                }

            }
            finishProgress();
        }
        else
        {
            foreach (ListItem it in txtSendTo.Items)
            {
                if (it.Selected)
                {
                    if (DataValidator.IsEmail(it.Text.ToString()))
                    {
                        MailAddress ado = new MailAddress(it.Text.ToString());
                        mailObj.ToAddress = ado;
                        if (SendMail.Send(mailObj) == SendMail.MailState.success) i++; else n++;
                    }
                }
            }
        }
        function.WriteSuccessMsg("发送成功" + i.ToString() + "封邮件，发送失败" + n.ToString() + "封邮件");
    }
    private MailInfo GetMailInfo()
    {
        MailInfo mailObj = new MailInfo();
        mailObj.Subject = TxtSubject.Text;
        mailObj.MailBody = GetContent(TxtContent.Text);
        // Maps "0" to Normal, "1" to Low and "2" to High; any other value leaves Priority at its
        // default.
        string s = RadlPriority.SelectedValue;
        switch (s)
        {
            case "0":
                mailObj.Priority = MailPriority.Normal;
                break;
            case "1":
                mailObj.Priority = MailPriority.Low;
                break;
            case "2":
                mailObj.Priority = MailPriority.High;
                break;
        }

        if (!string.IsNullOrEmpty(txtSendFrom.Text))
        {
            mailObj.FromName = txtSendFrom.Text;
        }
        // An empty sender field falls back to the configured mail server list value as the
        // reply-to address.
        if (string.IsNullOrEmpty(TxtSenderEmail.Text))
        {
            mailObj.ReplyTo = new MailAddress(SiteConfig.MailConfig.MailServerList);//MailServerList
        }
        else
        {
            mailObj.ReplyTo = new MailAddress(TxtSenderEmail.Text);
        }
        return mailObj;
    }

    public string GetContent(string Result)
    {
        string label = "";
        bool found = false;
        // Matches the shortest text from "{$" to the next "/}", e.g. "{$Name/}", ignoring case.
        string pattern = "{\\$([\\s\\S])*?\\/}";
        string title = TxtSubject.Text;
        // Passes repeat until no label is left, so labels produced by an expansion are expanded on
        // a later pass.
        do
        {
            found = false;
            MatchCollection matchs = Regex.Matches(Result, pattern, RegexOptions.IgnoreCase);
            if (matchs.Count > 0)
            {
                foreach (Match match in matchs)
                {
                    // The shop-HTML step runs over the whole text before each label is replaced,
                    // and once more after the loop ends.
                    Result = bc.CreateShopHtml(Result);
                    label = match.Value;
                    // The subject is passed as the title for label processing, so TxtSubject must
                    // be filled before GetContent is called.
                    Result = Result.Replace(label, bm.SysLabelProc(label, title));
                    found = true;
                }
            }
        }
        while (found);
        Result = bc.CreateShopHtml(Result);
        return Result;
    }

    protected void BtnClear_Click(object sender, EventArgs e)
    {
        MailTemp.SelectedIndex = 0;
        TxtSenderEmail.Text = "";
        TxtSubject.Text = "";
        TxtContent.Text = "";
        txtSendFrom.Text = "";
        Type.SelectedIndex = 0;
        // The recipient list is emptied, so sending after a clear stops at the "no member email"
        // error until a type is picked again.
        txtSendTo.Items.Clear();
    }

    protected void Type_SelectedIndexChanged(object sender, EventArgs e)
    {
        bindreceive();
    }   
    #region 发送等待属性
    private void beginProgress()
    {
        // Reads 1.html from the page's own folder as GB2312 and writes it to the response at once.
        String path = System.IO.Path.Combine(Server.MapPath("."), "1.html");
        StreamReader aspx = new StreamReader(path, Encoding.GetEncoding("GB2312"));
        string Pg = aspx.ReadToEnd();
        aspx.Close();
        Response.Write(Pg);
        Response.Flush();
    }

    ///   <summary>   
    ///   每向客户端输出一次进度条当前的状态   
    ///   </summary>   
    ///   <param   name="percent">执行任务的百分比</param>   
    private void setProgress(int percent)
    {
        // Calls a client function that the page written to the browser must define; Flush pushes
        // each update out before the next mail is sent.
        string jsString = "<script>SetPorgressBar('" + percent.ToString() + "'); </script>";
        Response.Write(jsString);
        Response.Flush();
    }

    ///   <summary>   
    ///   任务完成时执行的过程   
    ///   </summary>   
    private void finishProgress()
    {
        // Tells the client page that sending has finished; it is called only after the send-to-all
        // loop.
        string jsString = "<script>SetCompleted();</script>";
        Response.Write(jsString);
        Response.Flush();
    }
    #endregion   
}
