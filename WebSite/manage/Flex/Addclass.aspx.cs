/*
 * Adds or edits a template category. On first load it fills the product drop-down. When the query
 * string asks for edit mode, it also loads the stored record into the form and keeps its id in a
 * hidden field. On submit, the form is packed into a new model and the hidden id picks the branch:
 * empty or zero inserts, any other value updates that record. The two-part spec value is edited as
 * two text boxes and stored joined by a pipe.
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

public partial class manage_Flex_Addclass : CustomerPageAction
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
    /// Its Select_All rows feed the product list, bound by p_ID for values and p_Name for text.
    /// </summary>
    protected B_MuProduct pll = new B_MuProduct();
    protected B_MuClass muclass = new B_MuClass();

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            DataTable dt = pll.Select_All();
            cl_PClass.DataSource = dt;
            cl_PClass.DataValueField = "p_ID";
            cl_PClass.DataTextField = "p_Name";
            cl_PClass.DataBind();
            // Inserted after DataBind so the placeholder, whose value is empty, stays at the top
            // of the bound items.
            cl_PClass.Items.Insert(0, new ListItem("选择产品", ""));
            if (Request.QueryString["menu"] != null && Request.QueryString["menu"].ToString() == "edit")
            {
                
                LblTitle.Text = "修改像册模板分类";
        
                // Copied into hiddenid so the id survives the postback; EBtnSubmit_Click reads it
                // from there, not from the query string.
                int id = DataConverter.CLng(Request.QueryString["id"]);
                hiddenid.Value = id.ToString();
                M_MuClass mumodel = muclass.GetSelect(id);
                classname.Text = mumodel.cl_Name;
                classnum.Text=mumodel.cl_Num.ToString();
                cl_PClass.SelectedValue = mumodel.cl_PClass.ToString();
                string cl_GuiGe = mumodel.cl_GuiGe.ToString();
                // The pipe check ensures Split yields at least two parts, so index 1 exists. For
                // "30|40", G1 gets "30" and G2 gets "40".
                if (cl_GuiGe!="" && cl_GuiGe.IndexOf("|")>-1)
                {
                    string[] cl_GuiGeList = cl_GuiGe.Split(new string[]{"|"},StringSplitOptions.None);
                    G1.Text = cl_GuiGeList[0];
                    G2.Text = cl_GuiGeList[1];
                }
                paiban.SelectedValue = mumodel.cl_Paiban.ToString();
            }
         
            //绑定路径导航 说明文本
            Call.SetBreadCrumb(Master, "<li>内容管理</li><li>Flex管理</li><li>添加分类</li>");

        }
        Call.SetBreadCrumb(Master, "<li><a href='" + CustomerPageAction.customPath2 + "Main.aspx'>工作台</a></li><li><a href='" + CustomerPageAction.customPath2 + "Flex/FlexTemplate.aspx'>Flex管理</a></li><li><a href='ClassManage.aspx'>Flex模板分类列表</a></li><li class='active'>添加分类</a></li>");
    }

    protected void EBtnSubmit_Click(object sender, EventArgs e)
    {
       
            int id = 0;

            if (!string.IsNullOrEmpty(hiddenid.Value))
            {
                id = DataConverter.CLng(hiddenid.Value);
            }

            M_MuClass mumodel = new M_MuClass();
           
            mumodel.cl_Name = classname.Text;
            mumodel.cl_Num = DataConverter.CLng(classnum.Text);
            // Rejoins the two trimmed halves, so " 30 " and "40" are stored as "30|40", and two
            // empty boxes store "|".
            mumodel.cl_GuiGe = G1.Text.Trim() + "|" + G2.Text.Trim();
            mumodel.cl_PClass = DataConverter.CLng(cl_PClass.SelectedValue);
            mumodel.cl_Paiban = DataConverter.CLng(paiban.SelectedValue);
            mumodel.cl_Class = cl_Class.Value;
            mumodel.cl_PClass = DataConverter.CLng(cl_PClass.SelectedValue);
           
            // Example: after loading with menu=edit&id=5, hiddenid holds "5", so this goes to the
            // update branch with cl_ID 5 and returns to ClassManage.aspx. A fresh add stays on
            // Addclass.aspx.
            if (id == 0)
            {
                muclass.GetInsert(mumodel);
                function.WriteSuccessMsg("添加成功!", "Addclass.aspx",3000);
            }
            else
            {
                mumodel.cl_ID = id;
                muclass.GetUpdate(mumodel);
                function.WriteSuccessMsg("修改成功!", "ClassManage.aspx",3000);
            }
            
    }
}
