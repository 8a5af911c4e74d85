/*
 * Adds a typed read: ReadType takes a ContentReader and an instance object and returns a T.
 */
namespace Evtero.Content
{
    public interface IContentTypeReader<T> : IContentTypeReader
    {
        T ReadType(ContentReader reader, object instance);
    }
}
