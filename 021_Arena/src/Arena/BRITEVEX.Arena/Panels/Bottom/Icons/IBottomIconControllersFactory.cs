/*
 * Creates the bottom panel icon controller for a feature from the view context, a controller
 * factory and the icon's global position. The result is typed as BottomIconControllerBase, so
 * callers handle every feature's controller through that base.
 */
namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    using SYDENOR.Common.UI;

    using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Controllers;
    using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service;
    using BRITEVEX.Arena.Panels.Bottom.Icons.Controllers;
    using BRITEVEX.Arena.UiConfigurations.Settings;
    using BRITEVEX.AutofacExtensions.Factories;
    using SM.Tournaments.Icons;

    public interface IBottomIconControllersFactory
    {
        BottomIconControllerBase CreateControllerForFeature(FeatureIcon iconId, IViewContext viewContext, IControllerFactory controllerFactory, int iconGlobalPosition);
    }
}
