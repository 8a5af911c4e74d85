/*
 * A PropertyProvider over a plain IKeyValueStorage, adding nothing to the base caching and
 * write-through.
 */
using Core.Settings;

namespace SYDENOR.Common.Settings
{
    public class ApplicationPerVersionSettingsProvider : PropertyProvider
    {
        public ApplicationPerVersionSettingsProvider(IKeyValueStorage storage) : base(storage)
        {
        }
    }
}
