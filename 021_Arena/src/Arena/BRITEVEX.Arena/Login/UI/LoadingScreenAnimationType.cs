/*
 * Loading screen animation variants; Regular is the default zero value.
 */
namespace BRITEVEX.Arena.Login.UI
{
    public enum LoadingScreenAnimationType
    {
        Regular,

        WithLogoAppearence,

        WithFakeProgress,
    }
}
