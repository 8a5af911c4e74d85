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
        // the splash's first step, before any is completed (progress 0), as ApplicationSplashScreenController logs it
        StartLoading,
        // the name UnlockFeaturesLoaderExtender gives the step of the unlock features it loads
        LoadingUnlockFeatureInfo = UnlockFeaturesLoaderCompleted,
        // the newer login's name for its step: the player logged in (or was onboarded)
        LoggedInOrOnboarded = LoginControllerCompleted
    }
}
