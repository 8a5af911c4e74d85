/*
 * Registers the tally box bonus as a single one-round scenario under the given bonus id. It wires
 * a start popup, action source, data builder, view and finish popup into that scenario.
 */
using System.Threading.Tasks;
using NewMinigameEngine.Core;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.MiniGames.Common;
using BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame;
using BRITEVEX.Machines.MiniGames.Infra;
using System;
using System.Threading;

namespace BRITEVEX.Machines.Slots.Bonus.TallyBoxBonus
{
    internal class TallyBoxBonusGameScenario : MiniGameScenarioSwitcher
    {
        private readonly int _bonusId;
        private readonly int _lastBonusStep;
        private readonly int[] _leftCoinsIndexes;

        public TallyBoxBonusGameScenario(int bonusId, int lastBonusStep, int[] leftCoinsIndexes)
        {
            _bonusId = bonusId;
            _lastBonusStep = lastBonusStep;
            _leftCoinsIndexes = leftCoinsIndexes;
        }

        protected override void InitScenarios()
        {
            // Only one scenario is registered, keyed by _bonusId.
            AddScenario(_bonusId, CreateFirstGameScenario);
        }

        private MiniGameScenarioBase CreateFirstGameScenario(Func<IEvteroEngine> getEngineFunc, Func<Processor> getProcessorFunc, Func<Task<bool>> isReplayAvailable,
            AdditionalBonusGameParams additionalBonusGameParams, CancellationTokenSource cancellationTokenSource)
        {
            var scenario = new BonusOneRoundScenarioWithAnimationPlayer(getEngineFunc, getProcessorFunc, isReplayAvailable, SetSharing, additionalBonusGameParams, cancellationTokenSource);
            
            scenario.WithStartPopup(new BonusStartPopupBuilderBase(false));
            // The action source and the data builder both receive _lastBonusStep, so they treat
            // the same box index as the final step. The left coin indexes go only to the action
            // source.
            scenario.WithActionSource(new TallyBoxBonusGameActionBuilder(_lastBonusStep, _leftCoinsIndexes));
            scenario.WithDataBuilder(new TallyBoxBonusGameDataBuilder(_lastBonusStep));
            scenario.WithView(new TallyBoxBonusGameView());
            scenario.WithFinishPopup(new BonusFinishPopupBuilderBase(false), true, 0.5f);

            return scenario;
        }
    }
}
