/*
 * Lets an admin add or edit a Flex product. A first load with menu=edit reads the product by the
 * query-string id into the form and keeps that id in a hidden field. On submit, a new model is
 * built from the form and either inserted or updated, depending on that hidden id.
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
using EvreTix.Common;

public partial class manage_Flex_Addproduct : CustomerPageAction
{
    protected new global::System.Web.Profile.DefaultProfile Profile
    {
        get
        {
            return ((global::System.Web.Profile.DefaultProfile)(this.Context.Profile));
        }
    }

    protected new global::ASP.global_asax ApplicationInstance
    {
        get
        {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }
    /// <summary>
    /// The business object shared by the load and submit handlers.
    /// </summary>
    protected B_MuProduct pll = new B_MuProduct();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs only on the first request, so a postback never overwrites the user's edits with
        // stored values.
        if (!IsPostBack && Request.QueryString["menu"] != null)
        {
            if (Request.QueryString["menu"].ToString() == "edit")
            {
              
                LblTitle.Text = "修改产品";

                int id = DataConverter.CLng(Request.QueryString["id"]);
                // The id is kept in the hidden field because the submit postback skips this branch
                // and still needs to know which record to update.
                hiddenid.Value = id.ToString();
                M_MuProduct mumodel = pll.GetSelect(id);
                productname.Text = mumodel.p_Name;
                p_num.Text = mumodel.p_num.ToString();
                p_Type.SelectedValue = mumodel.p_Type.ToString();
                p_IspageTemplate.SelectedValue = mumodel.p_IspageTemplate.ToString();
                p_info.Text = mumodel.p_info.ToString();
                p_DoublePage.SelectedValue = mumodel.p_DoublePage.ToString(); 
               
            }
            //绑定路径导航 说明文本
            Call.SetBreadCrumb(Master, "<li>内容管理</li><li>Flex管理</li><li>添加产品</a></li>");
        }
        // Runs on every request, postbacks included, after any breadcrumb set above.
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Flex/FlexTemplate.aspx'>Flex管理</a></li><li><a href='ProductManage.aspx'>Flex产品管理</a></li><li class='active'>添加产品</a></li>");
    }
    protected void EBtnSubmit_Click(object sender, EventArgs e)
    {
        // If the required-field validators fail, nothing is saved.
        if (Page.IsValid)
        {
            int id = 0;

            // An empty hidden field means add mode, so id stays 0.
            if (!string.IsNullOrEmpty(hiddenid.Value))
            {
                id = DataConverter.CLng(hiddenid.Value);
            }

            M_MuProduct mumodel = new M_MuProduct();
            mumodel.p_Name = productname.Text;
            mumodel.p_num = DataConverter.CLng(p_num.Text);
            mumodel.p_Type = DataConverter.CLng(p_Type.SelectedValue);
            mumodel.p_IspageTemplate = DataConverter.CLng(p_IspageTemplate.SelectedValue);
            mumodel.p_info = p_info.Text;
            mumodel.p_DoublePage = DataConverter.CLng(p_DoublePage.SelectedValue);
            // For example, a hidden value of "12" gives id 12, which sets p_ID and updates that
            // record, while 0 inserts a new one.
            if (id == 0)
            {
                pll.GetInsert(mumodel);
                function.WriteSuccessMsg("添加成功!", "Addproduct.aspx",3000);
            }
            else
            {
                mumodel.p_ID = id;
                pll.GetUpdate(mumodel);
                function.WriteSuccessMsg("修改成功!", "productManage.aspx",3000);
            }
        }

    }
}
