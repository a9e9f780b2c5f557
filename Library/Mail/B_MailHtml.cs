using System;
using System.Configuration;
using System.Text.RegularExpressions;
using EvreTix.Components;

namespace EvreTix.BLL
{
    /// <summary>The system labels of a mail's content ({$SiteName/}, {$SiteUrl/}, {$Webmaster/}, {$WebmasterEmail/}, {$Title/}, {$Date/}).</summary>
    public class B_MailHtml
    {
        /// <summary>The text of one label; an unknown label gives "" so that no label is left over.</summary>
        public string SysLabelProc(string label, string title)
        {
            string name = Regex.Replace(label, @"^\{\$\s*|\s*/\}$", "");
            string value;
            switch (name.ToLowerInvariant())
            {
                case "sitename": value = ConfigurationManager.AppSettings["SiteName"]; break;
                case "siteurl": value = SiteConfig.SiteInfo.SiteUrl; break;
                case "webmaster": value = SiteConfig.SiteInfo.Webmaster; break;
                case "webmasteremail": value = SiteConfig.SiteInfo.WebmasterEmail; break;
                case "title": value = title; break;
                case "date": value = DateTime.Now.ToString("yyyy-MM-dd"); break;
                default: value = ""; break;
            }
            // a value holding a label of its own would be met again, and again
            return Regex.Replace(value ?? "", @"\{\$[\s\S]*?/\}", "");
        }
    }

    /// <summary>The path labels of generated HTML: {$InstallDir/} (the site's root) and {$UploadDir/} (its upload folder), as full addresses.</summary>
    public class B_CreateShopHtml
    {
        public string CreateShopHtml(string html)
        {
            string root = SiteConfig.SiteInfo.SiteUrl.TrimEnd('/') + "/";
            html = Regex.Replace(html, @"\{\$InstallDir/\}", root, RegexOptions.IgnoreCase);
            return Regex.Replace(html, @"\{\$UploadDir/\}", root + SiteConfig.SiteOption.UploadDir, RegexOptions.IgnoreCase);
        }
    }
}
