namespace EvreTix.Common
{
    public enum FsoMethod
    {
        Folder,
        File,
        All
    }

    /// <summary>File and folder helpers; each area adds the members its pages call in a partial file.</summary>
    public static partial class FileSystemObject
    {
    }
}
