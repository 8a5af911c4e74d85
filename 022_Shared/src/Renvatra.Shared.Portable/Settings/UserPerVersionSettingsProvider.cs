/*
 * A PropertyProvider over the given key-value storage that adds no behaviour of its own.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Settings
{
	public class UserPerVersionSettingsProvider : PropertyProvider
	{
		public UserPerVersionSettingsProvider(IKeyValueStorage storage) : base(storage) {
		}
	}
}
