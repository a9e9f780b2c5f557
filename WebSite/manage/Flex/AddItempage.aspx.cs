/*
 * Creates or edits a page record (M_MuPage) that ties a gift template, a class and a product to a
 * page number and a two-part URL. On first load, Page_Load fills the product, class and gift
 * dropdowns from B_MuProduct, B_MuClass and B_MuTemp. It preselects them from the gift named by
 * the ID query value. When editid is set, it also copies that page record into the form and keeps
 * its ID in pageid_Hid. EBtnSubmit_Click rebuilds the record from the form, updates it when a
 * pageid form value is present or inserts it otherwise, and then redirects to AddModelxml.aspx
 * with the record ID. Picking a gift posts back to U_Tid_SelectedIndexChanged, which moves the
 * class and product lists to match it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvreTix.Common;
using EvreTix.BLL;
using EvreTix.Model;

public partial class manage_Flex_AddItempage : CustomerPageAction
{
    protected DefaultProfile Profile
    {
        get { return ((DefaultProfile)Context.Profile); }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(Context.ApplicationInstance)); }
    }
    /// <summary>
    /// Business objects for page records, gift templates, products and classes, created once per
    /// page instance and shared by the handlers below.
    /// </summary>
    protected B_MuPage pll = new B_MuPage();
    protected B_MuTemp tll = new B_MuTemp();
    protected B_MuProduct pro = new B_MuProduct();
    protected B_MuClass cll = new B_MuClass();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Only on first load: the dropdowns keep their items and selections across postbacks
        // through view state, so rebinding here would reset what the user chose.
        if (!IsPostBack)
        {
            Call.SetBreadCrumb(this.Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='ProductManage.aspx'>商城管理</a></li> <li>礼品管理<a href='AddTemplate.aspx'>[添加礼品]</a></li>");
                
           // Only a positive id is later treated as a chosen gift (see the id > 0 check).
           int id = DataConverter.CLng(Request.QueryString["ID"]); //礼品ID
           int editid = DataConverter.CLng(Request.QueryString["editid"]);//如果有ID那就代表是要修改的页面
           M_MuTemp mu = tll.GetSelect(id);
            DataTable dt = pro.Select_All();
            // Sorting DefaultView orders the bound items, because binding a DataTable reads its
            // default view.
            dt.DefaultView.Sort = "p_num desc";//降序
            U_PClass.DataSource = dt;
            U_PClass.DataValueField = "p_ID";
            U_PClass.DataTextField = "p_Name";
            U_PClass.DataBind();
            // When mu is null, the product list keeps no selection and shows its placeholder.
            if (mu != null)
            {
                U_PClass.SelectedValue = mu.Mu_PClass.ToString();
            }
            DataTable dtclass = cll.Select_All();
            dtclass.DefaultView.Sort = "cl_Num desc";
            U_Class.DataSource = dtclass;
            U_Class.DataValueField = "cl_ID";
            U_Class.DataTextField = "cl_Name";
            U_Class.DataBind();
            if (mu != null)
            {
                U_Class.SelectedValue = mu.Mu_Class.ToString();
            }
            if (id > 0)
            {
                U_Tid.SelectedValue = id.ToString();//礼品ID
            }
            DataTable dtproc = tll.SelInClass();
            dtproc.DefaultView.Sort = "Mu_Num asc";
            U_Tid.DataSource = dtproc;
            U_Tid.DataValueField = "Mu_ID";
            U_Tid.DataTextField = "Mu_Title";
            U_Tid.DataBind();
            // The placeholders are inserted after DataBind, which clears existing items, so each
            // list ends with an empty-valued entry at index 0.
            U_Tid.Items.Insert(0, new ListItem("选择礼品", ""));
            U_Class.Items.Insert(0, new ListItem("选择分类", ""));
            U_PClass.Items.Insert(0, new ListItem("选择产品", ""));
            // editid 0 means a new page; the early return skips setting U_Pagenum whenever any
            // page record exists, so "0" is written only while the page table is empty.
            if (editid == 0)
            {
                if (pll.Select_All().Rows.Count > 0)
                {
                    return;
                }
                U_Pagenum.Text = "0";
            }
            else
            {

                M_MuPage mp = pll.GetSelect(editid);
                int U_class = mp.U_Class;
                int u_Pagenum = mp.U_Pagenum;
                string u_PageUrl = mp.U_PageUrl;
                int u_PClass = mp.U_PClass;
                int u_Tid = mp.U_Tid;
                string[] Urls;
                { //传过来的PageID;得到其他
                    // The stored URL is two parts joined by "|" in EBtnSubmit_Click; for example
                    // "a|b" puts "a" in U_PageUrl and "b" in U_PageUrl2.
                    Urls = u_PageUrl.Split(new string[] { "|" }, StringSplitOptions.None);
                    U_Class.SelectedValue = U_class.ToString();
                    U_Pagenum.Text = u_Pagenum.ToString();
                    this.U_PageUrl.Text = Urls[0];
                    U_PageUrl2.Text = Urls[1];
                    this.U_PClass.SelectedValue = u_PClass.ToString();
                    this.U_Tid.SelectedValue = u_Tid.ToString();
                    // The hidden field carries the edited record's ID into the submit postback.
                    pageid_Hid.Value = editid.ToString();
                }
            }
        }
    }
    protected void EBtnSubmit_Click(object sender, EventArgs e)
    {
        // ListControl.Text returns the selected value, so U_PClass.Text and U_Class.Text yield the
        // chosen IDs.
        M_MuPage pm = new M_MuPage();
        pm.U_PClass = DataConverter.CLng(U_PClass.Text);
        pm.U_Class = DataConverter.CLng(U_Class.Text);
        pm.U_Pagenum = DataConverter.CLng(U_Pagenum.Text);
        // Joins the two URL boxes with "|", the format Page_Load splits apart when editing.
        pm.U_PageUrl = U_PageUrl.Text+"|"+U_PageUrl2.Text;
        pm.U_Tid = DataConverter.CLng(U_Tid.SelectedValue);//礼品ID
        string id = "";//这个是一个判断 由其他页面携带一个id来的(代表编辑)
        if (Request.Form["pageid"] != null)
        {
            id = Request.Form["pageid"];
        }
        // A non-empty pageid means edit. pm is a fresh object, so the stored U_Xml is copied into
        // it so that the update carries the existing XML rather than an unset value.
        if (id != "")
        {
            string xml = pll.GetSelect(DataConverter.CLng(id)).U_Xml;
            pm.U_Xml = xml;
            pm.U_PageID = DataConverter.CLng(id);
            pll.UpdateByID(pm);
            Response.Redirect("AddModelxml.aspx?id=" + id);
            return;
        }
        // New record: the ID returned by insert drives the redirect to the XML step.
        int Id = pll.insert(pm);
        Response.Redirect("AddModelxml.aspx?id=" + Id.ToString());
    }
    protected void U_Tid_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Only a positive gift ID moves the other two lists, so choosing the placeholder leaves
        // them as they are.
        int t_id = DataConverter.CLng(U_Tid.SelectedValue);
        if (t_id > 0)
        {
            M_MuTemp m = tll.GetSelect(t_id);
            int p_id = m.Mu_PClass;
            U_Class.SelectedValue = m.Mu_Class.ToString();
            U_PClass.SelectedValue = p_id.ToString();
        }
    }
    protected void U_PClass_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
