/*
 * Immutable result of MapsDataBuilder. It serves as both the feature's model DTO and its view DTO,
 * so the builder's view step only casts it back.
 */
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;

namespace BRITEVEX.Machines.Slots.Games.Common.Maps
{
    public class MapsDto : IFeatureModelDto, IFeatureViewDto
    {
        public readonly int PreviousStage;
        public readonly int NewStage;
        public readonly int PreviousMapIndex;
        public readonly int NewMapIndex;
        public readonly int PointsAmount;
        public readonly double MapWinAmount;
        public readonly double WinAmount;
        public readonly bool FinalPoint;
        public readonly bool AutoShowMap;

        /// <summary>
        /// Values are stored by parameter name, so callers must pass the map indexes and stages in
        /// this order, previous before new.
        /// </summary>
        public MapsDto(int previousMapIndex, int newMapIndex, int previousStage, int newStage,
            bool finalPoint, bool autoShowMap, double mapWinAmount, double winAmount, int pointsAmount)
        {
            PreviousStage = previousStage;
            PreviousMapIndex = previousMapIndex;
            FinalPoint = finalPoint;
            AutoShowMap = autoShowMap;
            NewStage = newStage;
            NewMapIndex = newMapIndex;
            MapWinAmount = mapWinAmount;
            WinAmount = winAmount;
            PointsAmount = pointsAmount;
        }
    }
}
