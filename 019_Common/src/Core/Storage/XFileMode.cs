/*
 * Access mode for opening a file: read, write, or both.
 */
namespace Core.Storage
{
    public enum XFileMode
    {
        Read,
        Write,
        ReadWrite,
    }
}
