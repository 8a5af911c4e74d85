/*
 * Start-game variant that waits for both the game start and the start animation. The required
 * flags are StartGame plus StartPopupComplete, and StartGameAnimationCompleteEvent supplies the
 * second. Unlike the default controller, it never returns Skip when the game starts inside
 * respins.
 */
using Core.Controllers.Infra.Events;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.CommonViews.Items;

namespace BRITEVEX.Machines.Slots.Components.HigherMaxBet
{
    public class HmbConditionalStartGameController : HmbDefaultStartGameController
    {
        public HmbConditionalStartGameController(UIFactory uiFactory, CommandFactory commandFactory, IOverlayFactory loadingOverlayFactory, IRemoteAssetsHandler assetsHandler, Navigator navigator, IHmbTracker hmbTracker, HmbResourceComponent hmbResourceTracker) : base(uiFactory, commandFactory, loadingOverlayFactory, assetsHandler, navigator, hmbTracker, hmbResourceTracker)
        {
        }

        protected override Conditions CheckEventResult(IEvent e)
        {
            // Any event other than the start animation completing contributes no flags.
            var result = Conditions.Empty;

            if (e is StartGameAnimationCompleteEvent)
            {
                result |= Conditions.StartPopupComplete;
            }

            return result;
        }

        protected override Conditions GetRequiredCondition()
        {
            return Conditions.StartGame | Conditions.StartPopupComplete;
        }
    }
}
