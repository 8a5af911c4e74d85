/*
 * Holds one pick-game board: read-only board data, items and per-board summaries, plus mutable
 * client state in the active cabin counter and the click block flag. Door lookups search Items by
 * Position and change the found item in place. Callers advance the counter with ProcessNextCabin
 * or SetCurrentActiveCabin and test it with IsLastActiveCabin.
 */
using System;
using System.Linq;
using Core.Utils;
using BRITEVEX.Bundles.API.Model;
using BRITEVEX.PickGame.API.Enum;
using Array = System.Array;

namespace BRITEVEX.PickGame.API.Model
{
    public class PickGameBoardInfoModel
    {
        /// <summary>
        /// Starts at 1, so cabin numbers are 1-based.
        /// </summary>
        private int _currentActiveCabin = 1;
        /// <summary>
        /// Starts true, so clicks stay blocked until UnblockDoorsClicks runs.
        /// </summary>
        private bool _areClicksBlocked = true;

        public readonly PickGameType Type;
        public readonly PickGameItemInfoModel[] Items;
        public readonly int PickGameId;
        public readonly string AssetId;
        public readonly string FinalBundleId;
        public readonly int CurrentBoardPosition;
        public readonly int TotalBoardsAmount;
        public readonly int ExtraPicksAmount;
        public readonly BoardStatus Status;
        public readonly double CoinsRewardAmount;
        public readonly bool IsLastBoard;
        public readonly PickGameBoardShortInfoModel[] Boards;
        public readonly int CurrentBoardId;
        public readonly bool IsFirstBoard;

        public int CurrentActiveCabin => _currentActiveCabin;
        public int CurrentActiveCabinDoorsAmount => Items.Length;

        public static readonly PickGameBoardInfoModel Empty = new PickGameBoardInfoModel(
            PickGameType.Unknown, Array<PickGameItemInfoModel>.Empty, -1, string.Empty, string.Empty, 0, 0, 0,
            BoardStatus.Unknown, 0, false, Array<PickGameBoardShortInfoModel>.Empty, 0, false);

        public PickGameBoardInfoModel(PickGameType type, PickGameItemInfoModel[] items, int pickGameId, string assetId,
            string finalBundleId, int currentBoardPosition, int totalBoardsAmount, int extraPicksAmount,
            BoardStatus status, double coinsRewardAmount, bool isLastBoard,
            PickGameBoardShortInfoModel[] boards, int currentBoardId, bool isFirstBoard)
        {
            Type = type;
            Items = items;
            PickGameId = pickGameId;
            AssetId = assetId;
            FinalBundleId = finalBundleId;
            CurrentBoardPosition = currentBoardPosition;
            TotalBoardsAmount = totalBoardsAmount;
            ExtraPicksAmount = extraPicksAmount;
            Status = status;
            CoinsRewardAmount = coinsRewardAmount;
            IsLastBoard = isLastBoard;
            Boards = boards;
            CurrentBoardId = currentBoardId;
            IsFirstBoard = isFirstBoard;
        }

        public bool IsLastActiveCabin(int lastActiveCabin)
        {
            return _currentActiveCabin == lastActiveCabin;
        }

        public void ProcessNextCabin()
        {
            _currentActiveCabin++;
        }

        /// <summary>
        /// doorId must match some item's Position; otherwise FindIndex returns -1 and indexing
        /// Items with it throws. BlockDoor follows the same rule.
        /// </summary>
        public bool IsDoorBlocked(int doorId)
        {
            int resultIndex = Array.FindIndex(Items, item => doorId == item.Position);
            return Items[resultIndex].IsBlocked;
        }

        /// <summary>
        /// Matches on CurrentBoardPosition rather than CurrentBoardId, and falls back to the Empty
        /// summary when no board has that id.
        /// </summary>
        public PickGameBoardShortInfoModel CurrentBoard =>
            Boards.FirstOrDefault(b => b.Id == CurrentBoardPosition) ?? PickGameBoardShortInfoModel.Empty;

        /// <summary>
        /// Because &amp;&amp; binds before ||, this picks the first board in array order that
        /// either comes after the current position and starts a sub-cycle, or is the last board.
        /// With position 2, board 4 starting a sub-cycle and board 5 last, board 4 is returned;
        /// when nothing matches the result is null.
        /// </summary>
        public PickGameBoardShortInfoModel CurrentMilestoneBoard => Boards
            .FirstOrDefault(b => b.Id > CurrentBoardPosition && b.IsFirstBoardInSubCycle || b.IsLastBoard);

        public bool AreClicksBlocked => _areClicksBlocked;

        public void UnblockDoorsClicks()
        {
            _areClicksBlocked = false;
        }

        public void BlockAllClicks()
        {
            _areClicksBlocked = true;
        }

        public void BlockDoor(int doorId, PickGameItemType type)
        {
            int resultIndex = Array.FindIndex(Items, item => doorId == item.Position);
            Items[resultIndex].Update(type);
        }

        /// <summary>
        /// boardId is treated as 1-based and read from Boards[boardId - 1], so Boards must be in id
        /// order: boardId 3 reads index 2. An empty Boards fails the length check before Max is
        /// reached, and Max would throw on an empty sequence.
        /// </summary>
        public bool IsCabinGolden(int boardId)
        {
            int boardIndex = boardId - 1;
            if (boardIndex < 0 || boardIndex >= Boards.Length || boardId > Boards.Max(b => b.Id))
            {
                return false;
            }

            var board = Boards[boardIndex];
            // Golden only for a board that starts a sub-cycle and carries a previous sub-cycle
            // reward other than BundleModel.Empty.
            if (board.IsFirstBoardInSubCycle && board.PreviousSubCycleReward != BundleModel.Empty)
            {
                return true;
            }

            return false;
        }

        public void SetCurrentActiveCabin(int activeCabin)
        {
            _currentActiveCabin = activeCabin;
        }
    }
}
