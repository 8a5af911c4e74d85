/*
 * Contract for reading an object from a ContentReader, optionally into an existing instance.
 */
namespace Evtero.Content
{
    public interface IContentTypeReader
    {
        object ReadObject(ContentReader reader, object instance);
    }
}
