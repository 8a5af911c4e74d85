/*
 * Replays the "Update Set" animation of the "Reels Jackpot" feature whenever the bet changes. The
 * feature DTO comes from FeatureBuilderEvent. The bet handler is attached in OnStart and detached
 * in OnStop. Until a DTO arrives, bet changes do nothing.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot
{
    internal class ReelsJackpotWithBetChangingComponent : ReelsJackpotComponent
    {
        protected readonly ActionActivator ActionActivator;
        protected FeaturesEventDto FeaturesEventDto;

        public ReelsJackpotWithBetChangingComponent(BetManager betManager, IStartGameConfig startGameConfig, Evtero.Game game)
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
            BetManager.BetChanged += OnBetChanged;
        }

        protected override void OnStop()
        {
            // Detaching before base stop keeps a stopped component from reacting to later bet
            // changes.
            BetManager.BetChanged -= OnBetChanged;
            base.OnStop();
        }

        protected virtual void OnBetChanged(Bet bet)
        {
            UpdateReelsJackpots();
        }

        protected void UpdateReelsJackpots()
        {
            if (FeaturesEventDto != null)
            {
                // The current action is stopped before being replaced, so only the action looked
                // up for the latest change is started.
                ActionActivator.Stop();
                ActionActivator.Action = FeaturesEventDto.GetAnimationById("Reels Jackpot",
                    "Update Set");
                ActionActivator.Start();
            }
        }
    }
}
