/*
 * Creates or edits a panorama record whose PanoramicViewList is an XML fragment holding a
 * musiclist, Panoramic items and an autoplay flag. In edit mode, Page_Load wraps that fragment in
 * a list root and parses it. It fills two list boxes from it: one with music entries whose values
 * are "name||url", and one with the raw markup of each Panoramic_option. Button1_Click rebuilds
 * the fragment from the list items the browser posts back in the same formats. The hidden pid
 * field carries the record id between the two. When pid is empty, the save is an insert; otherwise
 * it is an update.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvreTix.Common;
using System.Xml;
using EvreTix.BLL;
using EvreTix.Model;
using System.Text;
using System.Text.RegularExpressions;
using System.Security;
using EvreTix.Components;


//添加全景 编辑页
public partial class manage_Panoramic_AddPanoramic : CustomerPageAction
{
    protected B_DPanoramic dpll = new B_DPanoramic();
    protected B_Admin badmin = new B_Admin();
    protected void Page_Load(object sender, EventArgs e)
    {
        //当前ID
        if (Request.QueryString["menu"] != null && Request.QueryString["menu"] == "edit")
        {
            // In edit mode the record is loaded on every request, postbacks included, but the form
            // is filled only on the first one.
            int PID = DataConverter.CLng(Request.QueryString["id"]);
            M_DPanoramic model = dpll.GetSelect(PID);
            if (!IsPostBack)
            {
                PanoramicName.Text = model.PanoramicName;
                string pannel = model.PanoramicViewList;
                calllabel.Text = "{ZL:Panoramic(" + model.id + ",600,500)/}";
                // The stored value is a fragment with several top-level elements, so it is wrapped
                // in a list root to make it parse as one document.
                string xmlstr = "<?xml version=\"1.0\" encoding=\"utf-8\"?><list>" + pannel + "</list>";
                XmlDocument xmldoc = new XmlDocument();
                // With no resolver, no external DTDs or entities are fetched while parsing.
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(xmlstr);
                //获取所有音乐
                XmlNode nodeMusic = xmldoc.SelectSingleNode("//musiclist");
                for (int i = 0; i < nodeMusic.ChildNodes.Count; ++i)
                {
                    ListItem li = new ListItem();
                    li.Text = nodeMusic.ChildNodes[i].SelectSingleNode("@name").InnerText;
                    // The value joins the name and URL with "||", which is the separator
                    // Button1_Click splits on when the list is posted back.
                    li.Value = nodeMusic.ChildNodes[i].SelectSingleNode("@name").InnerText + "||" + nodeMusic.ChildNodes[i].InnerText;
                    // Each loaded item starts selected, so the browser posts it back and the save
                    // keeps it unless the user deselects it.
                    li.Selected = true;
                    PanoramicViewList_music.Items.Add(li);
                }
                //获取所有全景项
                if (xmlstr.IndexOf("<Panoramic_option>") > -1)
                {
                    // This works on the raw string, not the XML nodes, so each option's inner
                    // markup is kept verbatim as the item value. Index 0 is the text before the
                    // first option, so the loop starts at 1.
                    string[] strArray = xmlstr.Split(new string[] { "<Panoramic_option>" }, StringSplitOptions.None);
                    for (int i = 1; i < strArray.Length; i++)
                    {
                        string strArrayString = strArray[i];
                        string[] strArrayString1 = strArrayString.Split(new string[] { "</Panoramic_option>" }, StringSplitOptions.None);
                        string strItem = strArrayString1[0];
                        string[] strName = strItem.Split(new string[] { "<ScanName>" }, StringSplitOptions.None);
                        // The display text is the text between ScanName tags, for example "Hall"
                        // from "<ScanName>Hall</ScanName><x/>".
                        string[] strName2 = strName[1].Split(new string[] { "</ScanName>" }, StringSplitOptions.None);
                        ListItem li = new ListItem(strName2[0], strItem);
                        li.Selected = true;
                        PanoramicViewList_View.Items.Add(li);
                    }
                }
                string autoplay = xmldoc.SelectSingleNode("//autoplay").InnerText;
                AutoPlayMusic.Checked = autoplay == "1" ? true : false;
            }
            // Button1_Click reads this hidden id to choose between updating this record and
            // inserting a new one.
            pid.Value = PID.ToString();
            this.Title_L.Text = "修改全景";
            this.Button1.Text = "修改";
            this.PanoramicName.AutoPostBack = false;
        }
        else
        {
            // Outside edit mode, the page's hiddenlabel script runs on load.
            this.ClientScript.RegisterStartupScript(base.GetType(), "", "<script>hiddenlabel();</script>");
        }

        this.Master.SetBreadCrumb("<li><a href='" + customPath2 + "I/Main.aspx'>工作台</a></li>"
            + "<li><a href='" + customPath2 + "Plus/ADManage.aspx'>广告管理</a></li>"
            + "<li><a href='PanoramicManage.aspx'>全景管理</a></li>"
            + "<li class='active'><a href='AddPanoramic.aspx'>添加全景</a></li>");
    }
    protected void Button1_Click(object sender, EventArgs e)
    {
        M_DPanoramic model = new M_DPanoramic();
        // An existing record is reloaded so its Addtime, Istrue and OrderBy survive the save; a
        // new record gets the current time, enabled, and order 0.
        if (pid.Value != "")
        {
            int PID = DataConverter.CLng(pid.Value);
            model = dpll.GetSelect(PID);
        }
        else
        {
            model.Addtime = DateTime.Now;//添加时间
            model.Istrue = 1;//启用
            model.OrderBy = 0;
        }
        model.PanoramicName = PanoramicName.Text;//名称
        StringBuilder sb = new StringBuilder();
        // The browser posts all selected options of a multi-select joined by commas, each one in
        // the "name||url" form built on load.
        string strMusic = Request.Form["PanoramicViewList_music"];//音乐列表
        sb.AppendLine("<musiclist>");
        if (strMusic != null && strMusic != "")
        {
            string[] musicArray;
            if (strMusic.IndexOf(',') > -1)
            {
                foreach (string str in strMusic.Split(','))
                {
                    musicArray = str.Split(new string[] { "||" }, StringSplitOptions.None);
                    // The name and URL are escaped so characters such as < and & stay text inside
                    // the XML attribute and element.
                    sb.AppendLine("<music_url name=\"" + SecurityElement.Escape(musicArray[0]) + "\">" + SecurityElement.Escape(musicArray[1]) + "</music_url>");
                }
            }
            else
            {
                musicArray = strMusic.Split(new string[] { "||" }, StringSplitOptions.None);
                sb.AppendLine("<music_url name=\"" + SecurityElement.Escape(musicArray[0]) + "\">" + SecurityElement.Escape(musicArray[1]) + "</music_url>");
            }
        }
        sb.AppendLine("</musiclist>");
        string PanoramicString = Request.Form["PanoramicViewList_View"];
        // The split happens only at commas followed by <ScanName>, so commas inside an option's
        // markup are kept. For example, "<ScanName>A</ScanName><v>1,2</v>,<ScanName>B</ScanName>"
        // gives two items.
        string[] Panoramic = string.IsNullOrEmpty(PanoramicString) ? new string[0] : Regex.Split(PanoramicString, ",(?=<ScanName>)");
        for (int i = 0; i < Panoramic.Length; i++)
        {
            string[] PNameArray = Panoramic[i].Split(new string[] { "</ScanName>" }, StringSplitOptions.None);
            // For "<ScanName>Hall</ScanName>...", PNameArray[0] is "<ScanName>Hall", so PName[1]
            // is "Hall".
            string[] PName = PNameArray[0].Split(new string[] { "<ScanName>" }, StringSplitOptions.None);
            StringBuilder sbItem = new StringBuilder();
            sbItem.AppendLine("<Panoramic>");
            sbItem.AppendLine("<Panoramic_name>" + PName[1] + "</Panoramic_name>");
            // The option markup is wrapped back in Panoramic_option, which is the marker Page_Load
            // splits on when the record is edited again.
            sbItem.AppendLine("<Panoramic_option>" + Panoramic[i] + "</Panoramic_option>");
            sbItem.AppendLine("</Panoramic>");
            sb.AppendLine(sbItem.ToString());
        }
        string strAutoplay = AutoPlayMusic.Checked ? "1" : "0";//自动播放
        // Autoplay is stored as "1" or "0", the same encoding Page_Load compares against.
        sb.AppendLine("<autoplay>" + strAutoplay + "</autoplay>");
        model.PanoramicViewList = sb.ToString();
        if (pid.Value == "")
        {
            dpll.GetInsert(model);
            function.WriteSuccessMsg("添加成功!", "PanoramicManage.aspx",3000);
        }
        else
        {
            dpll.GetUpdate(model);
            function.WriteSuccessMsg("修改成功!", "PanoramicManage.aspx",3000);
        }
    }
    protected void PanoramicName_TextChanged(object sender, EventArgs e)
    {
    }
}
