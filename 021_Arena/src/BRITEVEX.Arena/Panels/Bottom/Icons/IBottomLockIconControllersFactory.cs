namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    using SYDENOR.Common.UI;

    using BRITEVEX.Arena.UiConfigurations.Settings;
    using BRITEVEX.AutofacExtensions.Factories;

    public interface IBottomLockIconControllersFactory
    {
        BottomIconControllerBase CreateControllerForFeature(FeatureIcon iconId, IViewContext viewContext, IControllerFactory controllerFactory, int iconGlobalPosition);
    }
}
