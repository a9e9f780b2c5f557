using System;
using System.IO;
using EvreTix.BLL;

namespace Controls
{
    /// <summary>A FileUpload whose SaveAs (to a path inside the site) answers false and sets ErrorMsg instead of throwing.</summary>
    public class FileUpload : System.Web.UI.WebControls.FileUpload
    {
        public string ErrorMsg { get; set; }

        public new bool SaveAs(string filename)
        {
            if (!HasFile)
            {
                ErrorMsg = "请选择要上传的文件!";
                return false;
            }
            try
            {
                SafeSC.SaveFile(filename, PostedFile);
                return true;
            }
            catch (Exception ex)
            {
                ErrorMsg = "文件保存失败:" + ex.Message;
                return false;
            }
        }
    }
}

namespace EvreTix.Common
{
    public static partial class FileSystemObject
    {
        /// <summary>Whether the folder (Folder), the file (File) or either (All) exists.</summary>
        public static bool IsExist(string path, FsoMethod method)
        {
            switch (method)
            {
                case FsoMethod.Folder:
                    return Directory.Exists(path);
                case FsoMethod.File:
                    return File.Exists(path);
                default:
                    return Directory.Exists(path) || File.Exists(path);
            }
        }

        /// <summary>Creates the folder (and its parents) inside the site.</summary>
        public static void CreateFileFolder(string path)
        {
            SafeSC.CreateDir(path);
        }
    }
}
