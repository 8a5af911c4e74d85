/*
 * A PropertyProvider over a plain IKeyValueStorage, with no behaviour of its own.
 */
using Core.Settings;

namespace SYDENOR.Common.Settings
{
    public class UserPerVersionSettingsProvider : PropertyProvider
    {
        public UserPerVersionSettingsProvider(IKeyValueStorage storage) : base(storage)
        {
        }
    }
}
