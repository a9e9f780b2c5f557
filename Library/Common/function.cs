using System.Web;
using System.Web.UI;

namespace EvreTix.Common
{
    public static class function
    {
        /// <summary>Writes the error page and ends the response: code after it does not run.</summary>
        public static void WriteErrMsg(string msg, string url = "")
        {
            string back = string.IsNullOrEmpty(url) ? "javascript:history.back();" : url;
            WriteMsgPage("错误提示", "danger", msg, back, "");
        }

        /// <summary>Writes the success page (leading on to url after ms milliseconds) and ends the response.</summary>
        public static void WriteSuccessMsg(string msg, string url = "", int ms = 0)
        {
            string meta = "";
            if (!string.IsNullOrEmpty(url) && ms > 0)
                meta = "<meta http-equiv=\"refresh\" content=\"" + (ms / 1000) + ";url=" + HttpUtility.HtmlAttributeEncode(url) + "\" />";
            WriteMsgPage("成功提示", "success", msg, string.IsNullOrEmpty(url) ? "javascript:history.back();" : url, meta);
        }

        private static void WriteMsgPage(string title, string kind, string msg, string url, string head)
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Clear();
            response.ContentType = "text/html";
            response.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\" /><title>" + title + "</title>" + head + "</head><body>"
                + "<div class=\"alert alert-" + kind + "\" id=\"msg\">" + msg + "</div>"
                + "<a href=\"" + HttpUtility.HtmlAttributeEncode(url) + "\">返回</a></body></html>");
            response.End();
        }

        public static void Script(Page page, string script)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), "script" + script.GetHashCode(), script, true);
        }

        public static void SetPageNoCache()
        {
            HttpResponse response = HttpContext.Current.Response;
            response.Cache.SetCacheability(HttpCacheability.NoCache);
            response.Cache.SetNoStore();
            response.Expires = 0;
        }

        /// <summary>The admin area's access rule: only a signed-in administrator may open its pages.</summary>
        public static void AccessRule()
        {
            new EvreTix.BLL.B_Admin().CheckIsLogin("");
        }
    }
}
