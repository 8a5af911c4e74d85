/*
 * Contract for a source that supplies a TTFResource.
 */
namespace Evtero.Content
{
    public interface ITTFProvider
    {
        Evtero.Graphics.TTFResource GetTTFResource();
    }
}
