using System.IO;

namespace Evtero.Content
{
    /// <summary>
    /// A reader of one content type: reads the asset from the content reader's stream (into the instance given, when the
    /// type allows it) and returns it, or null when the stream holds none. IContentTypeReader&lt;T&gt; is its typed form.
    /// </summary>
    public interface IContentTypeReader
    {
        object ReadObject(ContentReader reader, object instance);
    }
}
