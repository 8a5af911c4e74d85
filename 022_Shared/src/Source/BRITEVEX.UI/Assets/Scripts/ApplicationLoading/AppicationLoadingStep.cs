/*
 * Loading step kinds numbered 0 to 9 in declaration order, so StartLoading is 9.
 * LoadingUnlockFeatureInfo aliases UnlockFeaturesLoaderCompleted (5), and LoggedInOrOnboarded
 * aliases LoginControllerCompleted (4).
 */
namespace BRITEVEX.Shared.ApplicationLoading
{
    public enum ApplicationLoadingStep
    {
        BootstrapperServicesInitialized,
        BootstrapperViewsInitialized,
        BootstrapperInitialized,
        InitializeControllerCompleted,
        LoginControllerCompleted,
        UnlockFeaturesLoaderCompleted,
        LoadControllerCompleted,
        ArenaPanelInitialized,
        ArenaControllerInitialized,
        StartLoading,
        LoadingUnlockFeatureInfo = UnlockFeaturesLoaderCompleted,
        LoggedInOrOnboarded = LoginControllerCompleted
    }
}
