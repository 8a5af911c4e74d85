/*
 * Runs the end-of-free-spins sequence when the slot engine drives the art: it plays an art-engine
 * animation and waits for a "FinishFSAnims" event that carries the player's sharing choice. When
 * that event arrives, Next unsubscribes, disables the bottom panel and resumes the state machine.
 * It then stores the sharing preference, shares coins if the player chose to, and shows the
 * mega-win popup on the next frame. The bottom panel is enabled again at the end. The subscription
 * and the received result are fields because the event handler and Next run at different times.
 */
using System;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Exec;
using Core;
using SYDENOR.Common.UI;
using EventBus;
using Evtero.Threading;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Contracts;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using BRITEVEX.Machines.Utils;
using SM.SoundManager.Core;
using SM.SoundManager.Core.Projects;
using Evtero.Space;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents
{
    public class EndFreespinsPopupForSlotEngineComponent : V3.EndFreespinsWithCoinsSharePopupComponent
    {
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly ArtEngineComponent ArtMainEngine;
        protected readonly AnimationPlayerComponent AnimationPlayerComponent;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        /// <summary>
        /// Created when the end-of-free-spins state is entered and disposed at the start of Next.
        /// </summary>
        private IDisposable _subscription;
        /// <summary>
        /// Written by the FinishFSAnims handler just before it calls Next, which reads it.
        /// </summary>
        private OperationResult<SharingPopupResult> _result;
        public EndFreespinsPopupForSlotEngineComponent(EndFreespinsWithCoinsSharePopupComponentHolder componentHolder,
            AnimationPlayerComponent animationPlayerComponent,
            MachinesEventAggregator machinesEventAggregator,
            IEventBusSubscriber eventBusSubscriber = null,
            ArtEngineComponent artMainEngine = null) : base(componentHolder)
        {
            _machinesEventAggregator = machinesEventAggregator;
            ArtMainEngine = artMainEngine;
            AnimationPlayerComponent = animationPlayerComponent;
            _eventBusSubscriber = eventBusSubscriber;
        }

        protected override void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // With no free spins played there is nothing to show, so the state machine continues
            // at once and nothing is subscribed.
            if (current.TotalFreeSpins == 0)
            {
                ResumeStateMachine();
                return;
            }

            SetViewContext(GameViewContext);
            // The completion callback does nothing; the sequence moves on only when the
            // FinishFSAnims event below arrives.
            AnimationPlayerComponent.PlayAnimationAndSubscribe("OnEndOfFreeSpinsEntered",
                ArtMainEngine.BuildAnimation("OnEndOfFreeSpinsEntered"), s => { });
            _subscription = _eventBusSubscriber.Subscribe<FeatureDtoEvent>("ConfigEvents", "FinishFSAnims",
                featureDtoEvent =>
                {
                    _result = featureDtoEvent.Result;
                    Next(current, previous);
                });
        }

        private async void Next(SpinResponseEx current, SpinResponseEx previous)
        {
            // Disposing first means a later FinishFSAnims event cannot start the sequence a second
            // time.
            _subscription.Dispose();
            if (StopToken.IsCancellationRequested)
                return;

            // The panel stays disabled through sharing and the mega-win popup, and is enabled
            // again after they finish.
            _machinesEventAggregator.DisableBottomPanel.Raise();
            ResumeStateMachine();
            if (!_result.IsCancelled)
            {
                // The choice is saved only when the result was not cancelled: Share stores true
                // and NotShare stores false. ShareEndFreespinPopupComponent reads this saved value
                // as the popup's initial checkbox state.
                MachinePopupSharingSettings.MachinePopupSharingEnabled.Value = _result.Result == SharingPopupResult.Share;
                if (_result.Result == SharingPopupResult.Share)
                {
                    await ShareCoinsAfterFreeSpins(current);
                }
            }
            if (StopToken.IsCancellationRequested)
                return;
            // Waits for the next frame's action pass before showing the mega-win popup.
            await SwitchContext.To(GameEnvironment.RootScene.Game.NextFrameActionPass);
            await ShowMegaWinPopup(current, GlobalViewContext);

            _machinesEventAggregator.EnableBottomPanel.Raise();
            NotifyEndFreeSpinsPopupShown();
        }

        protected override double GetFreeSpinsWinAmount(SpinResponseEx response)
        {
            // The win amount includes the initial amount, not only the sum won during the spins.
            return FreeSpinWinAmountCalculator.CalculateWithInitialAmount(response);
        }
    }
}
