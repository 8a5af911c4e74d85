/*
 * Holds a player's progress in one pick game: its id, type, asset, extra picks, progress value,
 * finish time, guid and status.
 */
using BRITEVEX.PickGame.API.Enum;
using System;

namespace BRITEVEX.PickGame.API.Model
{
    public class PickGameProgressInfoModel
    {
        public readonly int PickGameId;
        public readonly PickGameType Type;
        public readonly string AssetId;
        public readonly int ExtraPicksAmount;
        public readonly float CurrentProgress;
        public readonly DateTime FinishTime;
        public readonly string Guid;
        public readonly ProgressStatus Status;

        /// <summary>
        /// Sentinel that uses -1 for the id, extra picks and progress. Its FinishTime is local
        /// time, captured once when the type is first initialized.
        /// </summary>
        public static readonly PickGameProgressInfoModel Empty = new PickGameProgressInfoModel(PickGameType.Unknown, -1, string.Empty, -1, DateTime.Now, string.Empty, ProgressStatus.Unknown, -1);

        /// <summary>
        /// The parameter order differs from the field order: blastGameId fills PickGameId, and
        /// currentProgress comes last.
        /// </summary>
        public PickGameProgressInfoModel(PickGameType type, int blastGameId, string assetId, int extraPicksAmount, DateTime finishTime, string guid, ProgressStatus status, float currentProgress)
        {
            Type = type;
            PickGameId = blastGameId;
            AssetId = assetId;
            ExtraPicksAmount = extraPicksAmount;
            FinishTime = finishTime;
            Guid = guid;
            Status = status;
            CurrentProgress = currentProgress;
        }

        /// <summary>
        /// Only the Completed status counts. Progress values are not checked.
        /// </summary>
        public bool IsProgressCompleted => Status == ProgressStatus.Completed;
    }
}
