namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    using SYDENOR.Common.UI;

    using BRITEVEX.Arena.UiConfigurations.Settings;
    using BRITEVEX.AutofacExtensions.Factories;

    // Makes the locked form of a bottom icon, for a feature the player has not unlocked yet
    // (BottomLockIconControllersFactory; BottomPanelIconsController asks it when the feature is locked).
    public interface IBottomLockIconControllersFactory
    {
        BottomIconControllerBase CreateControllerForFeature(FeatureIcon iconId, IViewContext viewContext, IControllerFactory controllerFactory, int iconGlobalPosition);
    }
}
