using System;
using System.IO;
using System.Web;

namespace EvreTix.BLL
{
    /// <summary>File operations kept inside the site's folder. A path is a virtual one ("/UploadFiles/...", "~/...") or a physical one under the site.</summary>
    public static class SafeSC
    {
        public static string PhysicalPath(string path)
        {
            HttpContext ctx = HttpContext.Current;
            string root = Path.GetFullPath(ctx.Request.PhysicalApplicationPath);
            string full = path.Replace('\\', '/');
            if (!full.StartsWith(root.Replace('\\', '/'), StringComparison.Ordinal))
                full = ctx.Server.MapPath(full.StartsWith("~") || full.StartsWith("/") ? full : "~/" + full);
            full = Path.GetFullPath(full);
            if (!full.StartsWith(root, StringComparison.Ordinal))
                throw new UnauthorizedAccessException("路径不在站点目录内: " + path);
            return full;
        }

        public static void CreateDir(string path)
        {
            Directory.CreateDirectory(PhysicalPath(path));
        }

        public static bool DelFile(string path)
        {
            string full = PhysicalPath(path);
            if (!File.Exists(full))
                return false;
            File.Delete(full);
            return true;
        }

        public static void SaveFile(string path, HttpPostedFile file)
        {
            string full = PhysicalPath(path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            file.SaveAs(full);
        }
    }
}
