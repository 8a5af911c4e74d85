/*
 * Starts free spins with an art-engine animation instead of a popup. It plays "OnStartRespins"
 * when the free-spin total grows and "OnStartFreespins" otherwise. After the animation, or at once
 * when no art engine was injected, it dispatches ShowFreeSpinsIndicator and
 * StartFreeSpinAfterClosedWelcomePopup. The state machine resumes without waiting for the
 * animation.
 */
using SYDENOR.Common.View;
using BRITEVEX.Machines.Networking.Constants;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.SeparatedFreespinsPopup;
using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
using JetBrains.Annotations;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Games.Common.Commands;
using BRITEVEX.SlotEventDispatcher;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Common.FixedFreeSpinsIndicator
{
    public class StartFixedFreespinsPopupForSlotEngineAnimationComponent : SeparatedStartFreespinsPopupComponent
    {
        /// <summary>
        /// Optional; when null, no animation plays and the events go out immediately.
        /// </summary>
        private readonly ArtEngineComponent ArtMainEngine;
        protected readonly AnimationPlayerComponent AnimationPlayerComponent;

        public StartFixedFreespinsPopupForSlotEngineAnimationComponent(IOverlayFactory loadingOverlayFactory, AnimationPlayerComponent animationPlayerComponent, [CanBeNull] ArtEngineComponent artMainEngine = null)
            : base(loadingOverlayFactory)
        {
            ArtMainEngine = artMainEngine;
            AnimationPlayerComponent = animationPlayerComponent;
        }

        protected override void OnStartFreespins(SpinResponseEx current, SpinResponseEx previous)
        {
            if (BeginFreeSpins(current, previous))
            {
                // IsAdditionalFreespins compares the current and previous free-spin totals.
                var animationName = IsAdditionalFreespins(current, previous) ? "OnStartRespins" : "OnStartFreespins";
                if (ArtMainEngine == null)
                {
                    Next();
                }
                else
                {
                    // The callback returns early when the animation player has been stopped. Next
                    // then checks this component's own tokens as well.
                    AnimationPlayerComponent.PlayAnimationAndSubscribe(animationName, ArtMainEngine.BuildAnimation(animationName), id =>
                    {
                        if (AnimationPlayerComponent.StopToken.IsCancellationRequested)
                            return;

                        Next();
                    });
                }
            }
            // Called in every case, right after the animation starts, so the spin flow goes on
            // while it plays.
            StateMachine.Resume();
        }

        private void Next()
        {
            if (DisposeToken.IsCancellationRequested || StopToken.IsCancellationRequested) return;

            new DispatchMultipleEventCommand(GameEnvironment.SlotEventDispatcher,
                new SimpleEventWithId("ShowFreeSpinsIndicator"),
                new SimpleEventWithId("StartFreeSpinAfterClosedWelcomePopup")).Execute();
        }
    }
}
