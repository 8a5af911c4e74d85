/*
 * Shows the starting jackpot values when the component initializes and refreshes them when the bet
 * changes. Configure must supply jackpot ids and indicator names first, since OnInitialize walks
 * JackpotIds. Initialization computes a model DTO from the start-game response through a data
 * builder and writes each indicator's pool plus its bet share as text. Bet and multiplier events
 * then start the update animation built from the current feature event data, and OnDispose removes
 * the handlers that OnInitialize added.
 */
using System;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents;
using BRITEVEX.Machines.Slots.Games.Common.DataDrivenAnimationComponents.TriggerDetector;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.ReelActions;
using BRITEVEX.Machines.Slots.Games.Common.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.JackpotIndication.Obsoleted
{
    [Obsolete("use JackpotIndicationComponent instead")]
    class JackpotIndicationComponentOld : DataDrivenAnimationComponentBase
    {
        private readonly JackpotAnimationBuilder _animation;
        private readonly IStartGameConfig _startGameConfig;
        private readonly BetManager _betManager;

        /// <summary>
        /// Parallel to _indicatorsName: entry i names the indicator node of JackpotIds[i].
        /// </summary>
        protected int[] JackpotIds;
        private string[] _indicatorsName;

        public JackpotIndicationComponentOld(
            MachinesEventAggregator machinesEventAggregator,
            ReelsAnimationBuilderComponent reelsAnimationBuilderComponent, BetManager betManager, IStartGameConfig startGameConfig
            )
            : base(machinesEventAggregator, reelsAnimationBuilderComponent)
        {
            _animation = new JackpotAnimationBuilder();
            _startGameConfig = startGameConfig;
            _betManager = betManager;
        }

        public void Configure(int[] jackpotIds, string[] indicatorsName)
        {
            JackpotIds = jackpotIds;
            _indicatorsName = indicatorsName;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _betManager.BetChanged += OnBetChanged;
            _betManager.MultiplierChanged += OnMultiplierChanged;

            var featureDataBuilder = JackpotIndicationDataBuilder();
            var state = new FeatureContext(StartGameResponse, null, null, null);
            var modelDto = (JackpotIndicationModelDtoOld)featureDataBuilder.CustomCalculateModelDto(state);

            // Total bet is bet value times lines times multiplier; e.g. 2 × 10 × 1 gives 20, so a
            // pool of 1000 with a jackpot multiplier of 50 shows 1000 + 50 × 20 = 2000.
            var bet = _betManager.CurrentBet.Value*_betManager.CurrentLines*_betManager.CurrentMultiplier.Value;
            for (int i = 0; i < JackpotIds.Length; i++)
            {
                var jackpotId = JackpotIds[i];
                var x = modelDto.Jackpots[jackpotId];

                var newState = x.PrizePool + x.Multiplier*bet;

                ((AbstractNode) GameEnvironment.RootScene).BfSearch(_indicatorsName[i])
                    .ChangeText(newState.ToCommaSeparatedString());
            }
        }

        /// <summary>
        /// Virtual so a subclass can supply another builder; it is called from OnInitialize, after
        /// Configure has set JackpotIds.
        /// </summary>
        protected virtual FeatureDataBuilderBase JackpotIndicationDataBuilder()
        {
            return new JackpotIndicationDataBuilderOld(JackpotIds, _startGameConfig);
        }

        protected override void OnDispose()
        {
            _betManager.BetChanged -= OnBetChanged;
            _betManager.MultiplierChanged -= OnMultiplierChanged;

            base.OnDispose();
        }

        /// <summary>
        /// Both handlers ignore their argument and rebuild the animation from FeaturesEventDto as
        /// it currently stands.
        /// </summary>
        private void OnMultiplierChanged(Multiplier multiplier)
        {
            GameEnvironment.RootScene.StartAction(_animation.BuildUpdateBetAnimation(FeaturesEventDto));
        }

        private void OnBetChanged(Bet bet)
        {
            GameEnvironment.RootScene.StartAction(_animation.BuildUpdateBetAnimation(FeaturesEventDto));
        }
    }
}
