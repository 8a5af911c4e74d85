/*
 * Finds a content type reader, either by a runtime System.Type or by a generic type parameter.
 */
namespace Evtero.Content
{
    public interface IContentTypeReaderManager
    {
        IContentTypeReader GetReader(System.Type t);
        IContentTypeReader<T> GetReader<T>();
    }
}
