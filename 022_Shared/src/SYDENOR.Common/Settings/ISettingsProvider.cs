/*
 * Returns typed setting properties by key, with an overload that takes a default value.
 */
namespace SYDENOR.Common.Settings
{
	public interface ISettingsProvider
	{
		SettingProperty<T> GetProperty<T>(string key);
		SettingProperty<T> GetProperty<T>(string key, T defaultValue);
	}
}
