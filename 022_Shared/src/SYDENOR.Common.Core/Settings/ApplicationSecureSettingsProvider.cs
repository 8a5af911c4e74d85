/*
 * A PropertyProvider whose storage is an ISecureKeyValueStorage, which the base uses only through
 * IKeyValueStorage members.
 */
using Core.Settings;

namespace SYDENOR.Common.Settings
{
    public class ApplicationSecureSettingsProvider : PropertyProvider
    {
        public ApplicationSecureSettingsProvider(ISecureKeyValueStorage storage) : base(storage)
        {
        }
    }
}
