/*
 * Shows a start-free-spins popup and waits for the player to close it when free spins begin. It
 * then dispatches ShowFreeSpinsIndicator and StartFreeSpinAfterClosedWelcomePopup, which the fixed
 * indicator and background components react to. The state machine resumes afterwards. It also
 * resumes at once when the response does not begin free spins.
 */
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.Machines.Networking.Constants;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.SlotEventDispatcher;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator
{
    public class FixedStartFreeSpinsPopupComponent : SeparatedStartFreespinsPopupComponent
    {
        public FixedStartFreeSpinsPopupComponent(IOverlayFactory loadingOverlayFactory)
            : base(loadingOverlayFactory)
        {
        }

        /// <summary>
        /// async void, so the caller does not wait for the popup. Progress depends only on the
        /// StateMachine.Resume call at the end.
        /// </summary>
        protected override async void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (BeginFreeSpins(current, previous))
            {
                // The popup fades in with this component's FadeCoefficient and scales to the game
                // view's current X scale.
                await this.CreateAndShowPopup(_loadingOverlayFactory, () => CreateStartFreespinsPopup(current, previous), null,
                    ShowingBehaviorHelper.ConfigureScale(ShowingBehaviorHelper.ConfigureFade(ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior(),
                        settings =>
                        {
                            settings.FadeCoefficient = FadeCoefficient;
                        }), setting =>
                        {
                            setting.ScaleTo = GameViewContext.View.TransformModel.Scale.X;
                        }));
                // If the component was disposed or stopped while the popup was open, it returns
                // before the events are sent and before StateMachine.Resume is called.
                if (DisposeToken.IsCancellationRequested || StopToken.IsCancellationRequested)
                    return;

                new DispatchMultipleEventCommand(GameEnvironment.SlotEventDispatcher,
                    new SimpleEventWithId("ShowFreeSpinsIndicator"),
                    new SimpleEventWithId("StartFreeSpinAfterClosedWelcomePopup")).Execute();
            }
            // Reached right away when free spins are not beginning, and after the popup closes
            // when they are.
            StateMachine.Resume();
        }
    }
}
