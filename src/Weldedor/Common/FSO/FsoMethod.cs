namespace Common.FSO
{
    /// <summary>Whether FObject works on a file or a folder.</summary>
    public enum FsoMethod
    {
        Folder,
        File
    }
}
