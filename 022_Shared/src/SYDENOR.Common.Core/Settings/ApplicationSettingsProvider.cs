/*
 * A PropertyProvider over a plain IKeyValueStorage, with no behaviour of its own.
 */
using Core.Settings;

namespace SYDENOR.Common.Settings
{
    public class ApplicationSettingsProvider : PropertyProvider
    {
        public ApplicationSettingsProvider(IKeyValueStorage storage) : base(storage)
        {
        }
    }
}
