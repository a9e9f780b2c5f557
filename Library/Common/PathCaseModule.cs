using System;
using System.IO;
using System.Web;

namespace EvreTix.Common
{
    /// <summary>
    /// IIS ignores letter case in paths and the site relies on it; the host here does not.
    /// A request whose file or folder exists only when case is ignored is rewritten to the real-case path
    /// (a folder's to its Default.aspx).
    /// </summary>
    public class PathCaseModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.BeginRequest += OnBeginRequest;
        }

        public void Dispose()
        {
        }

        private static void OnBeginRequest(object sender, EventArgs e)
        {
            HttpContext context = ((HttpApplication)sender).Context;
            HttpRequest request = context.Request;
            string path = request.FilePath;
            if (File.Exists(request.PhysicalPath) || Directory.Exists(request.PhysicalPath))
            {
                return;
            }
            string appPath = request.ApplicationPath.TrimEnd('/');
            if (!path.StartsWith(appPath + "/", StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            string real = request.PhysicalApplicationPath;
            string result = appPath;
            foreach (string part in path.Substring(appPath.Length + 1).Split('/'))
            {
                if (part.Length == 0)
                {
                    continue;
                }
                string found = Find(real, part);
                if (found == null)
                {
                    return;
                }
                real = Path.Combine(real, found);
                result += "/" + found;
            }
            if (Directory.Exists(real))
            {
                // A folder: as Mono's server does for a real-case one, add the slash, then the default page.
                if (!path.EndsWith("/"))
                {
                    context.Response.Redirect(result + "/" + request.Url.Query);
                    return;
                }
                string page = Find(real, "Default.aspx");
                result += page == null ? "/" : "/" + page;
            }
            if (result != path)
            {
                context.RewritePath(result, false);
            }
        }

        private static string Find(string folder, string name)
        {
            if (!Directory.Exists(folder))
            {
                return null;
            }
            foreach (string entry in Directory.EnumerateFileSystemEntries(folder))
            {
                string entryName = Path.GetFileName(entry);
                if (string.Equals(entryName, name, StringComparison.OrdinalIgnoreCase))
                {
                    return entryName;
                }
            }
            return null;
        }
    }
}
