using System;
using System.Data;
using System.IO;
using System.Linq;

namespace EvreTix.Common
{
    public static partial class FileSystemObject
    {
        /// <summary>The folders, files or both directly in the folder path, by name: one row each with the column name. Throws when the folder is missing.</summary>
        public static DataTable GetDirectoryInfos(string path, FsoMethod method)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            DirectoryInfo dir = new DirectoryInfo(path);
            if (method != FsoMethod.File)
                foreach (DirectoryInfo d in dir.GetDirectories().OrderBy(d => d.Name, StringComparer.Ordinal))
                    dt.Rows.Add(d.Name);
            if (method != FsoMethod.Folder)
                foreach (FileInfo f in dir.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal))
                    dt.Rows.Add(f.Name);
            return dt;
        }

        /// <summary>The files directly in the folder path matching any of the patterns ("*.jpg|*.png"), by name: columns name and fullname (the physical path).</summary>
        public static DataTable SearchFiles2(string path, string patterns)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("name");
            dt.Columns.Add("fullname");
            var files = patterns.Split('|').SelectMany(p => new DirectoryInfo(path).GetFiles(p)).GroupBy(f => f.FullName).Select(g => g.First());
            foreach (FileInfo f in files.OrderBy(f => f.Name, StringComparer.Ordinal))
                dt.Rows.Add(f.Name, f.FullName);
            return dt;
        }

        /// <summary>Deletes the file, or the folder with all it holds (FsoMethod.All: whichever path is).</summary>
        public static void Delete(string path, FsoMethod method)
        {
            if (method != FsoMethod.Folder && File.Exists(path))
                File.Delete(path);
            else if (method != FsoMethod.File && Directory.Exists(path))
                Directory.Delete(path, true);
        }
    }
}
