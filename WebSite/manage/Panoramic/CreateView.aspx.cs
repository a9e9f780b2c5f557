/*
 * A preview page whose only server-side step is calling admin.CheckIsLogin on every load.
 */
using System;
using System.Web;
using System.Web.UI;
using EvreTix.BLL;
using EvreTix.Common;
using EvreTix.Components;
using EvreTix.Model;

//生成 代码预览
public partial class manage_Panoramic_CreateView : System.Web.UI.Page
{
   
     protected B_Admin admin = new B_Admin();
   	protected void Page_Load(object sender, EventArgs e)
	{
		admin.CheckIsLogin("");
	}
}
