using System.Configuration;

namespace EvreTix.Components
{
    /// <summary>The site's settings, from appSettings of web.config.</summary>
    public static class SiteConfig
    {
        private static string Get(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        public static class SiteOption
        {
            public static string UploadDir { get { return Get("UploadDir"); } }
        }

        public static class SiteInfo
        {
            public static string SiteUrl { get { return Get("SiteUrl"); } }
            public static string Webmaster { get { return Get("Webmaster"); } }
            public static string WebmasterEmail { get { return Get("WebmasterEmail"); } }
        }

        public static class MailConfig
        {
            /// <summary>The mailbox the site sends from.</summary>
            public static string MailServerList { get { return Get("MailServerList"); } }
            public static string MailServer { get { return Get("MailServer"); } }
            public static int Port { get { return int.Parse(Get("MailServerPort")); } }
        }
    }
}
