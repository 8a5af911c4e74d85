namespace Core.Storage
{
    public enum XFileMode
    {
        /// <summary>Opens an existing file for reading.</summary>
        Read,
        /// <summary>Creates the file, or empties an existing one, for writing.</summary>
        Write,
        /// <summary>Opens the file, created if missing, for reading and writing.</summary>
        ReadWrite,
    }
}
