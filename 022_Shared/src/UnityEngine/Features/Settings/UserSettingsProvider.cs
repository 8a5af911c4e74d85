/*
 * A PropertyProvider over IKeyValueStorage that also implements IUserSettingsProvider, adding no
 * members.
 */
using Core.Settings;

namespace SYDENOR.Common.Settings
{
    public class UserSettingsProvider : PropertyProvider, IUserSettingsProvider
    {
        public UserSettingsProvider(IKeyValueStorage storage) : base(storage)
        {
        }
    }
}
