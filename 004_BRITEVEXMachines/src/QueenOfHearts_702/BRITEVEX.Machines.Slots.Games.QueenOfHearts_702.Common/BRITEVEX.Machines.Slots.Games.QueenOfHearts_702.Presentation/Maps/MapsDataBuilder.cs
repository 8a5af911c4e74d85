/*
 * Computes the map state after a spin from the progressive data of the active map. It yields the
 * previous and current map positions, the completed and new stage, whether the final point was
 * reached, whether there is progress at all, and the map's prize. The IMapActivity detector names
 * the active map, which is turned into a position in allMapIndexes. Stage and position then wrap
 * at the progress size or the end of the map list.
 */
using JetBrains.Annotations;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using System;
using System.Linq;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public class MapsDataBuilder : FeatureDataBuilderBase
    {
        private readonly int[] _allMapIndexes;
        private readonly IMapActivity _detector;

        public MapsDataBuilder([NotNull] int[] allMapIndexes, [NotNull] IMapActivity detector)
        {
            _allMapIndexes = allMapIndexes;
            _detector = detector;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var current = featureContext.CurrentResponse;

            // The detector's map must be an element of allMapIndexes; otherwise IndexOf returns -1
            // and the next array access throws.
            var initialMapIndex = Array.IndexOf(_allMapIndexes, _detector.GetActiveMap(current, _allMapIndexes));
            var oldProgress = current.Progressive.GetProgressState(_allMapIndexes[initialMapIndex]);
            var progressSize = current.Progressive.GetProgressSize(_allMapIndexes[initialMapIndex]);
            // A progress equal to the size wraps to stage 0; progress 4 of size 4 gives new stage
            // 0.
            var newStage = GetNewStage(oldProgress, progressSize);
            var hasProgressOnMaps = _detector.HasProgressOnMaps(current);
            var winAmount = current.WinAmount;
            var mapIndex = initialMapIndex;
            var finalPoint = IsFinalPoint(current, oldProgress, newStage);
            // One less than the progress, wrapping to the last stage: progress 0 of size 4 gives
            // -1, which becomes 3.
            var completedStage = CalculateCompletedStage(oldProgress - 1, progressSize);
            var newMapIndex = CalculateMapIndex(initialMapIndex, mapIndex, oldProgress);
            var winAmountOnMap = GetMapWinAmount(current, _allMapIndexes[newMapIndex]);

            // The position from CalculateMapIndex fills the first constructor slot
            // (PreviousMapIndex), and the active position fills NewMapIndex.
            return new MapsDto(newMapIndex, mapIndex, completedStage, newStage, finalPoint, hasProgressOnMaps, winAmountOnMap, winAmount, progressSize);
        }

        public override IFeatureViewDto CustomCalculateViewDto(IFeatureModelDto featureModelDto)
        {
            return (MapsDto) featureModelDto;
        }

        /// <summary>
        /// Virtual so a game can redefine the final point; here it is true only when progress is 0.
        /// </summary>
        protected virtual bool IsFinalPoint(SpinResponseEx current, int progress, int newStage)
        {
            return progress == 0;
        }

        protected virtual double GetMapWinAmount(SpinResponseEx current, int index)
        {
            // Takes the first prize pool value of the BonusGameIntro checkpoints, or 0 when there
            // is none.
            return current.Progressive.GetCheckpoints(index, FeaturesType.BonusGameIntro).GetPrizePoolValues().FirstOrDefault();
        }

        private static int CalculateCompletedStage([NotNull] int completedStage, [NotNull] int progressSize)
        {
            if (completedStage < 0)
            {
                completedStage = progressSize - 1;
            }

            return completedStage;
        }

        private static int GetNewStage([NotNull] int newStage, [NotNull] int progressSize)
        {
            return newStage == progressSize ? 0 : newStage;
        }

        /// <summary>
        /// At progress 0 the previous map is chosen: position 1 becomes 0, and position 0 wraps to
        /// the last one, 2 for three maps. Any other progress keeps the position.
        /// </summary>
        private int CalculateMapIndex(int mapIndex, int newMapIndex, int progress)
        {
            if (progress == 0)
            {
                mapIndex--;
                if (newMapIndex == 0)
                {
                    mapIndex = _allMapIndexes.Length - 1;
                }
            }

            return mapIndex;
        }
    }
}
