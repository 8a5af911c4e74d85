/*
 * Contract for a source that hands out effect resource data as a non-generic IEnumerable.
 */
namespace Evtero.Content
{
    public interface IEffectResourceProvider
    {
        System.Collections.IEnumerable GetEffectResource();
    }
}
