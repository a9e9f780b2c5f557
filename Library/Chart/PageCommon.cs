using System;
using System.Text;
using System.Web;

namespace EvreTix.Common
{
    /// <summary>Paging of list pages: the page number comes in the query string as CPage (from 1).</summary>
    public static class PageCommon
    {
        /// <summary>The page asked for by ?CPage=, 1 when it is missing or below 1.</summary>
        public static int GetCPage()
        {
            int cpage = DataConverter.CLng(HttpContext.Current.Request.QueryString["CPage"]);
            return cpage < 1 ? 1 : cpage;
        }

        /// <summary>How many pages count rows fill, pageSize a page.</summary>
        public static int GetPageCount(int pageSize, int count)
        {
            if (pageSize < 1 || count < 1)
            {
                return 0;
            }
            return (count + pageSize - 1) / pageSize;
        }

        /// <summary>The pager: first, previous, up to num page numbers around cpage, next, last.
        /// url: the address the page number (CPage) is added to; the current page's when empty.</summary>
        public static string CreatePageHtml(int pageCount, int cpage, int num, string url)
        {
            if (pageCount < 1)
            {
                pageCount = 1;
            }
            cpage = Math.Max(1, Math.Min(cpage, pageCount));
            if (string.IsNullOrEmpty(url))
            {
                HttpRequest req = HttpContext.Current.Request;
                url = req.Path;
                string query = "";
                foreach (string key in req.QueryString.AllKeys)
                {
                    if (key != null && !key.Equals("CPage", StringComparison.OrdinalIgnoreCase))
                    {
                        query += HttpUtility.UrlEncode(key) + "=" + HttpUtility.UrlEncode(req.QueryString[key]) + "&";
                    }
                }
                url += "?" + query;
            }
            else
            {
                url += url.Contains("?") ? "&" : "?";
            }
            int first = Math.Max(1, cpage - num / 2);
            int last = Math.Min(pageCount, first + num - 1);
            first = Math.Max(1, last - num + 1);
            StringBuilder sb = new StringBuilder("<ul class=\"pagination\">");
            sb.Append(PageLink(url, 1, "首页", cpage == 1));
            sb.Append(PageLink(url, cpage - 1, "上一页", cpage == 1));
            for (int i = first; i <= last; i++)
            {
                sb.Append(i == cpage ? "<li class=\"active\"><span>" + i + "</span></li>" : PageLink(url, i, i.ToString(), false));
            }
            sb.Append(PageLink(url, cpage + 1, "下一页", cpage == pageCount));
            sb.Append(PageLink(url, pageCount, "尾页", cpage == pageCount));
            sb.Append("<li><span>" + cpage + "/" + pageCount + "</span></li></ul>");
            return sb.ToString();
        }

        private static string PageLink(string url, int page, string text, bool disabled)
        {
            if (disabled)
            {
                return "<li class=\"disabled\"><span>" + text + "</span></li>";
            }
            return "<li><a href=\"" + HttpUtility.HtmlAttributeEncode(url + "CPage=" + page) + "\">" + text + "</a></li>";
        }
    }
}
