/*
 * Customises the progress-panel popups for Game315. On recovery during autospins it detaches the
 * upcoming start-spin sound from the tickable object, shows the popups for the current response,
 * then reattaches the sound and plays it. Outside autospins it uses the base behaviour. The
 * multiplier popup is a LuckyDerbyMultiplierPopup created with the resource manager and bound to
 * the response and the scatter minigame requestor.
 */
using System.Threading.Tasks;
using Evtero.Scene;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Utils;

namespace BRITEVEX.Machines.Slots.Games.Game315
{
    internal class LuckyDerbyProgressPanelPopupsComponent : ProgressPanelPopupsComponent
    {
        public LuckyDerbyProgressPanelPopupsComponent(IOverlayFactory loadingOverlayFactory,
            MachinesUIFactory uiFactory,
            ScatterMinigameRequestorComponent minigameRequestorComponent, ProgressPanelComponent panel,
            ProgressPaneldBalanceComponent balanceComponent,
            ProgressPanelSkipBottomPanelComponent bottomPanelComponent) : base(loadingOverlayFactory,
            uiFactory, minigameRequestorComponent, panel, balanceComponent, bottomPanelComponent)
        {
        }

        protected override async void ShowPopupsOnRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            if (GameEnvironment.SlotState.IsAutospins)
            {
                var upcomingBonus = GameEnvironment.RegularSpinSoundModel.GetStartSpinSound();
                GameEnvironment.TickableObject.RemoveChild(upcomingBonus);

                // The sound is re-added only after the popups finish, so it is not a child of the
                // tickable object while they are shown; previous is passed on only in the base
                // path.
                await ShowPopups(current);

                GameEnvironment.TickableObject.AddChild(upcomingBonus);
                upcomingBonus.Play();
            }
            else
            {
                base.ShowPopupsOnRecovery(current, previous);
            }
        }

        protected override async Task<OperationResult<SpinMiniGameWinResponse>> ShowMultiplayerPopup(SpinResponseEx current)
        {
            // Returns the popup's OperationResult once CreateAndShowPopup completes, passing the
            // loading overlay factory along with the popup builder.
            return await this.CreateAndShowPopup(_loadingOverlayFactory, () =>
                    _uiFactory
                        .CreateAndInitialize<LuckyDerbyMultiplierPopup>(ResourceManager)
                        .WithParams(current, _minigameRequestorComponent));
        }
    }
}
