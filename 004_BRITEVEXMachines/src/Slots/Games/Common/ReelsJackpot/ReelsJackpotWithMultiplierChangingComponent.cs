/*
 * Replays the "Update Set" animation of the "Reels Jackpot" feature whenever the bet multiplier
 * changes. The feature DTO comes from FeatureBuilderEvent. The multiplier handler is attached in
 * OnStart and detached in OnStop. Until a DTO arrives, multiplier changes do nothing.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    internal class ReelsJackpotWithMultiplierChangingComponent : ReelsJackpotComponent
    {
        protected readonly ActionActivator ActionActivator;
        protected FeaturesEventDto FeaturesEventDto;

        public ReelsJackpotWithMultiplierChangingComponent(BetManager betManager, IStartGameConfig startGameConfig, Evtero.Game game)
            : base(betManager, startGameConfig)
        {
            ActionActivator = new ActionActivator(game.FramePulse);
        }

        protected override bool HandleEvent(IEvent e)
        {
            if (e is FeatureBuilderEvent featureBuilderEvent)
            {
                // The event is consumed here: false is returned and the base handler never sees
                // it.
                FeaturesEventDto = featureBuilderEvent.FeaturesEventDto;
                return false;
            }

            return base.HandleEvent(e);
        }

        protected override void OnStart()
        {
            base.OnStart();
            BetManager.MultiplierChanged += OnMultiplierChanged;
        }

        protected override void OnStop()
        {
            // Detaching before base stop keeps a stopped component from reacting to later
            // multiplier changes.
            BetManager.MultiplierChanged -= OnMultiplierChanged;
            base.OnStop();
        }

        protected virtual void OnMultiplierChanged(Multiplier multiplier)
        {
            UpdateReelsJackpots();
        }

        protected void UpdateReelsJackpots()
        {
            // Without a feature DTO there is no animation to look up, so the change is ignored.
            if (FeaturesEventDto == null)
                return;

            // The current action is stopped before being replaced, so only the action looked up
            // for the latest change is started.
            ActionActivator.Stop();
            ActionActivator.Action = FeaturesEventDto.GetAnimationById("Reels Jackpot",
                "Update Set");
            ActionActivator.Start();
        }
    }
}
