/*
 * Single flag that tells whether Apple sign-in is available.
 */
namespace BRITEVEX.Shared.Settings
{
    public interface IAppleSignInSettings
    {
        bool IsFeatureAvailable { get; }
    }
}
