/*
 * A PropertyProvider over the given key-value storage; GamerSettings reads its keys through this
 * type.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Settings
{
	public class UserSettingsProvider : PropertyProvider
	{
		public UserSettingsProvider(IKeyValueStorage storage) : base(storage) {
		}
	}
}
