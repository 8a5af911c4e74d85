/*
 * Picks the gift free-spin animation from how many visible reels show the scatter symbol, index 1.
 * With three or more such reels it plays the scatter line animation. That animation is wrapped
 * between instant actions that disable and then re-enable the cheat area and the bottom panel.
 * Otherwise it plays the plain free-spins line animation and leaves the panels alone.
 */
using System.Linq;
using Evtero;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Networking.Model.Events;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Shared.Common.Model;

namespace BRITEVEX.Machines.Slots.Games.Game12
{
    using Evtero.Actions;

    internal class OrientalSecretsFreespinAnimationComponent : FreespinAnimationComponent
    {
        private const int ScatterIndex = 1;
        private const int MinScattersForWin = 3;
        private readonly MachinesEventAggregator _machinesEventAggregator;

        public OrientalSecretsFreespinAnimationComponent(MachinesEventAggregator machinesEventAggregator)
        {
            this._machinesEventAggregator = machinesEventAggregator;
        }
        
        protected override AbstractIntervalAction CreateGiftFreeSpinAnimation(BaseActionPlanBuilder apb, SpinResponseEx response)
        {
            // Counts reels, not symbols. A reel holding two scatters counts once, so scatters on
            // reels 1, 1 and 3 give 2 and take the plain branch.
            var scattersCount = response.ViewReels.Count(r => r.Contains(ScatterIndex));

            if (scattersCount >= MinScattersForWin)
            {
                // The sequence makes sure the panels come back only after the scatter animation
                // has ended.
                return new SequenceAction(new FuncAction(() =>
                {
                    this._machinesEventAggregator.DisableCheatArea.OnNext(Unit.Nothing);
                    this._machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                }, true),
                apb.BuildScatterLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.GiftSpinConfig,
                    GameEnvironment.GameConfig.AnticipationConfig, GameEnvironment.FreeSpinSoundModel),
                new FuncAction(() =>
                {
                    this._machinesEventAggregator.EnableChaetArea.OnNext(Unit.Nothing);
                    this._machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
                }, true));
            }

            // Fewer than three scatter reels: no anticipation config is passed and no panels are
            // toggled.
            return apb.BuildFreeSpinsLineAnimation(response.WinLines, response.ViewReels, GameEnvironment.GameConfig.GiftSpinConfig,
                GameEnvironment.FreeSpinSoundModel);
        }
    }
}
