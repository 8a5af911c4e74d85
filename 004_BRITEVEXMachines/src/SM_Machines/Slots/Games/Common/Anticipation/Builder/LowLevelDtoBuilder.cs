/*
 * Computes low-level anticipation flags for one config on its game field. For each reel that could
 * be the latest stopped one, it builds a row with one DTO per reel, so a five-reel field yields
 * five rows of five. Rows from every geometry entry matching the config's game field are
 * concatenated. The predicates aggregator sets each DTO's flags through a context that holds the
 * spin response, the geometry list and the config.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data;
using BRITEVEX.Machines.Slots.Games.Common.Anticipation.Logic;

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Builder
{
    public class LowLevelDtoBuilder
    {
        private readonly List<GameFieldGeometryModel> _gameFieldsGeometryList;
        private readonly AnticipatorPredicatesAggregator _aggregator;

        public LowLevelDtoBuilder(List<GameFieldGeometryModel> gameFieldsGeometryList, AnticipatorPredicatesAggregator aggregator)
        {
            _gameFieldsGeometryList = gameFieldsGeometryList;
            _aggregator = aggregator;
        }

        public List<List<LowLevelDto>> GenerateAnticipationReelModel(SpinResponseEx spinContext,
                                                                    AnticipationBaseTypeConfig config)
        {
            var reelsLowLevelData = new List<List<LowLevelDto>>();

            // If more than one geometry entry has the config's game field index, each adds its own
            // rows, in list order.
            foreach (var gameField in _gameFieldsGeometryList)
            {
                if (gameField.GameFieldIndex == config.GameFieldId)
                {
                    reelsLowLevelData.AddRange(CreateReelsStates(spinContext, gameField, config));
                }
            }

            return reelsLowLevelData;
        }

        /// <summary>
        /// Row i describes every reel at the moment reel i has stopped.
        /// </summary>
        protected List<List<LowLevelDto>> CreateReelsStates(SpinResponseEx spinContext, GameFieldGeometryModel gameFieldGeometryModel, AnticipationBaseTypeConfig config)
        {
            var reelStateForReelStop = new List<List<LowLevelDto>>();
            var reelsAmount = gameFieldGeometryModel.ReelsAmount;

            for (var stoppedReelIndex = 0; stoppedReelIndex < reelsAmount; stoppedReelIndex++)
            {
                var reelState = new List<LowLevelDto>();

                for (var reelIndex = 0; reelIndex < reelsAmount; reelIndex++)
                {
                    reelState.Add(GenerateLowLevelDto(spinContext, gameFieldGeometryModel.GameFieldIndex, reelIndex, stoppedReelIndex, config));
                }

                reelStateForReelStop.Add(reelState);
            }

            return reelStateForReelStop;
        }

        /// <summary>
        /// Builds a single row, matching one iteration of the outer loop in CreateReelsStates.
        /// </summary>
        protected List<LowLevelDto> CreateReelStates(SpinResponseEx spinContext, GameFieldGeometryModel gameFieldGeometryModel, int stoppedReel, AnticipationBaseTypeConfig config)
        {
            var gameFieldIndex = gameFieldGeometryModel.GameFieldIndex;
            var reelsAmount = gameFieldGeometryModel.ReelsAmount;
            var reelState = new List<LowLevelDto>();

            for (var reelIndex = 0; reelIndex < reelsAmount; reelIndex++)
            {
                reelState.Add(GenerateLowLevelDto(spinContext, gameFieldIndex, reelIndex, stoppedReel, config));
            }

            return reelState;
        }

        protected LowLevelDto GenerateLowLevelDto(SpinResponseEx spinContext, int gameFieldIndex, int reelIndex, int stoppedReel, AnticipationBaseTypeConfig config)
        {
            var lowLevelDto = new LowLevelDto();
            lowLevelDto.ReelIndex = reelIndex;
            lowLevelDto.GameFieldIndex = gameFieldIndex;
            var context = new AnticipatorPredicatesAggregatorContext(spinContext, _gameFieldsGeometryList, config);
            // The icon count reported up to the stopped reel is added to the most winning icons
            // reported as possible from the next reel on. For example, 2 counted plus 1 possible
            // with IconsNumForWin 3 gives 3 and passes, while 2 plus 0 fails.
            var iconsIdAmountUpToReel = _aggregator.GetIconsIdAmountUpToReel(context, gameFieldIndex, stoppedReel);
            var maxWinIconsPossibleFromReel = _aggregator.GetMaxWinIconsPossibleFromReel(context, stoppedReel + 1);
            var totalNumberOfIrons = iconsIdAmountUpToReel + maxWinIconsPossibleFromReel;

            // If the field is disabled, the total falls short of IconsNumForWin, or the reel is
            // not enabled, the DTO only gets IsDeactivate.
            var condition = _aggregator.IsEnabledOnGameField(context, gameFieldIndex)
                                    && (totalNumberOfIrons >= config.IconsNumForWin)
                                    && _aggregator.IsEnableAnticipationOnCurrentReel(context, gameFieldIndex, reelIndex);

            if (condition)
            {
                // Only reels at or before stoppedReel can show the icon, and the reel that has
                // just stopped is also marked as current.
                if (stoppedReel >= reelIndex && _aggregator.HasAnticipatedIconOnReel(context, gameFieldIndex, reelIndex))
                {
                    lowLevelDto.IsIconAppeare = true;

                    if (stoppedReel == reelIndex)
                    {
                        lowLevelDto.IsIconAppeareOnCurrentReel = true;
                    }
                }

                // Every reel after the stopped one gets IsAnticipationOnRestReel, and only reel
                // stoppedReel + 1 also gets IsAnticipationOnNextReel. When stoppedReel is the last
                // reel, no reel qualifies.
                if (_aggregator.IsPossibleToActivateAnticipationOnNextReels(context, gameFieldIndex, reelIndex, iconsIdAmountUpToReel, maxWinIconsPossibleFromReel))
                {
                    if (reelIndex > stoppedReel)
                    {
                        lowLevelDto.IsAnticipationOnRestReel = true;
                    }

                    if (reelIndex == stoppedReel + 1)
                    {
                        lowLevelDto.IsAnticipationOnNextReel = true;
                    }
                }
            }
            else
            {
                lowLevelDto.IsDeactivate = true;
            }

            return lowLevelDto;
        }
    }
}
