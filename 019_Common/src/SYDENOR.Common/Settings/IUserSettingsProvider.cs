/*
 * Settings provider for user settings, adding no members.
 */
namespace SYDENOR.Common.Settings
{
    public interface IUserSettingsProvider : ISettingsProvider
    {
    }
}
