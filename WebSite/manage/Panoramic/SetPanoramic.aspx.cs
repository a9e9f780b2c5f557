/*
 * Requires an admin login, then reads the panoramic display settings posted by the form and turns
 * them into XML elements, one element per setting. The finished text is placed in the xmlcontent
 * control's Value. Each value is passed through SecurityElement.Escape, so characters such as < or
 * & in a posted value cannot break the element structure. Nothing is stored here; the block exists
 * only in that control.
 */
using System;
using System.Security;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using EvreTix.BLL;

public partial class manage_Panoramic_SetPanoramic : System.Web.UI.Page
{
    protected B_Admin admin = new B_Admin();
    protected void Page_Load(object sender, EventArgs e)
    {
        // The login check comes before any form value is read, so the settings are only built once
        // it has run.
        admin.CheckIsLogin("");


        // The music name is written to the ScanName element below, not to an element named after
        // music.
        string musicname = Request.Form["musicname"]; //背景音乐
        string scanpic = Request.Form["ScanPic"]; //二维码图片
        string mappic = Request.Form["MapPic"]; //平面图

        // A leading "/" is added to the top logo, bottom logo and the three button image paths;
        // for example "img/a.png" becomes "/img/a.png". A missing field concatenates as empty,
        // giving just "/".
        string toplogo = "/" + Request.Form["TopLogo"];//LOGO上部图片路径
        string defaulttoplogo = Request.Form["defaultTopLogo"]; //LOG上部图片默认路径
        string logolink = Request.Form["LoGoLink"]; //LOGO跳转路径
        string defaultlink = Request.Form["defaultlink"]; //LOGO上部LOGO路径  

        string bottomlogo = "/" + Request.Form["BottomLogo"]; //LOGO下部图片路径
        string defaultbottomlogo = Request.Form["DefaultBottomLogo"]; //LOG下部图片默认路径        
        string bottomlogolink = Request.Form["BottomLogoLink"];   //LOGO下部LOGO路径
        string defaultbottomlogolink = Request.Form["DefaultBottomLogoLink"]; //LOGO下部LOGO跳转路径


        string inputbuttonpic = "/" + Request.Form["InputButtonPic"]; //入口按钮
        string returnbuttonpic = "/" + Request.Form["ReturnButtonPic"]; //返回按钮
        string otherbuttonpic = "/" + Request.Form["OtherButtonPic"];  //其他按钮
        string automarquee = Request.Form["AutoMarquee"];  //自动漫游
        string showmap = Request.Form["ShowMap"];  //显示地图

        #region  设置配置文件项值

        // The result has no enclosing root element, only sibling elements separated by line
        // breaks, in the order appended here.
        System.Text.StringBuilder strBuilder = new System.Text.StringBuilder();
        strBuilder.AppendLine("<ScanName>" + SecurityElement.Escape(musicname) + "</ScanName>");
        strBuilder.AppendLine("<ScanPic>" + SecurityElement.Escape(scanpic) + "</ScanPic>");
        strBuilder.AppendLine("<MapPic>" + SecurityElement.Escape(mappic) + "</MapPic>");
        strBuilder.AppendLine("<TopLogo>" + SecurityElement.Escape(toplogo) + "</TopLogo>");
        strBuilder.AppendLine("<defaultTopLogo>" + SecurityElement.Escape(defaulttoplogo) + "</defaultTopLogo>");
        strBuilder.AppendLine("<LoGoLink>" + SecurityElement.Escape(logolink) + "</LoGoLink>");
        strBuilder.AppendLine("<defaultlink>" + SecurityElement.Escape(defaultlink) + "</defaultlink>");
        strBuilder.AppendLine("<BottomLogo>" + SecurityElement.Escape(bottomlogo) + "</BottomLogo>");
        strBuilder.AppendLine("<DefaultBottomLogo>" + SecurityElement.Escape(defaultbottomlogo) + "</DefaultBottomLogo>");
        strBuilder.AppendLine("<BottomLogoLink>" + SecurityElement.Escape(bottomlogolink) + "</BottomLogoLink>");
        strBuilder.AppendLine("<DefaultBottomLogoLink>" + SecurityElement.Escape(defaultbottomlogolink) + "</DefaultBottomLogoLink>");
        strBuilder.AppendLine("<InputButtonPic>" + SecurityElement.Escape(inputbuttonpic) + "</InputButtonPic>");
        strBuilder.AppendLine("<ReturnButtonPic>" + SecurityElement.Escape(returnbuttonpic) + "</ReturnButtonPic>");
        strBuilder.AppendLine("<OtherButtonPic>" + SecurityElement.Escape(otherbuttonpic) + "</OtherButtonPic>");
        strBuilder.AppendLine("<AutoMarquee>" + SecurityElement.Escape(automarquee) + "</AutoMarquee>");
        strBuilder.AppendLine("<ShowMap>" + SecurityElement.Escape(showmap) + "</ShowMap>");
        // The whole block replaces the control's previous Value on every load, posted or not.
        this.xmlcontent.Value = strBuilder.ToString();

        #endregion
    }
}
