/*
 * A PropertyProvider over the given key-value storage, with no members of its own.
 */
using SYDENOR.Common.Env;

namespace BRITEVEX.Shared.Settings
{
	public class ApplicationSettingsProvider : PropertyProvider
	{
		public ApplicationSettingsProvider(IKeyValueStorage storage) : base(storage) {
		}
	}
}
