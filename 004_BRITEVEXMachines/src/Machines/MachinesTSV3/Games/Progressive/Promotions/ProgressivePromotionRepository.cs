/*
 * Holds progressive promotion state between server responses. Initialize reads the promotion icon
 * id and starting progress from the start-game response. SetResponse then updates progress after
 * each spin, decides which prizes were won, and records the reel cells showing the icon.
 * Initialize must have filled Info before SetResponse runs, because SetResponse reads Info.Length.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
    class ProgressivePromotionRepository : IPromotionRepository
    {
        private const string PromotionIconName = "Progressive JP Promo";
        private readonly IProgressReader _progressReader = new PromotionsProgressReader();

        public ProgressivePromotionInfo[] Info { get; private set; }
        public List<IconInfo> Icons { get; private set; }
        public ProgressivePromotionType WinResult { get; private set; }
        public double WinAmonut { get; private set; }

        private int _iconId = -1;
        /// <summary>
        /// True only once Initialize has found the icon with a positive id.
        /// </summary>
        public bool PromoEnabled => _iconId > 0;
        public int IconId => _iconId;

        public void Initialize(StartGameResponseEx response)
        {
            if (response.PayTable != null)
            {
                var icon = response.PayTable.GetIconByName(PromotionIconName);
                var progress = _progressReader.GetProgress(response);
                var enumNamesLength = Enum.GetNames(typeof (ProgressivePromotionType)).Length - 1;

                // Progress must have one entry per enum member minus one, or the promotion stays
                // disabled and Info stays null.
                if (icon != null && progress != null && progress.Length == enumNamesLength)
                {
                    _iconId = icon.id;
                    Info = new ProgressivePromotionInfo[progress.Length];
                    for (int i = 0; i < progress.Length; i++)
                    {
                        // Slots are indexed by the server id, not the loop position, so ids must
                        // be distinct and below progress.Length.
                        Info[progress[i].id] = new ProgressivePromotionInfo
                        {
                            Size = progress[i].progressiveSize,
                            CurrentProgress = progress[i].currentProgress,
                            CorrectedProgress = progress[i].currentProgress,
                            Pool = progress[i].coinsPrizePool
                        };
                    }
                }
            }
        }

        public void SetResponse(SpinResponseEx response)
        {
            WinResult = ProgressivePromotionType.None;
            WinAmonut = 0;
            var progress = _progressReader.GetProgress(response);
            if (progress != null && progress.Length == Info.Length)
            {
                for (int i = 0; i < progress.Length; i++)
                {
                    // A prize counts as won when progress reaches size, or when it drops below the
                    // last wrapped value: a stored 8 followed by a reported 2 means the counter
                    // wrapped.
                    if (progress[i].currentProgress >= progress[i].progressiveSize ||
                        Info[progress[i].id].CorrectedProgress > progress[i].currentProgress)
                    {
                        WinResult |= (ProgressivePromotionType) (1 << progress[i].id);
                        // Keeps the largest pool among won prizes, not their sum.
                        WinAmonut = Math.Max(WinAmonut, progress[i].coinsPrizePool);
                    }
                    Info[progress[i].id].Pool = progress[i].coinsPrizePool;
                    Info[progress[i].id].CurrentProgress = progress[i].currentProgress;
                    // Wraps the count by size: size 10 and progress 12 give 2. A size of 0 throws
                    // DivideByZeroException.
                    Info[progress[i].id].CorrectedProgress = progress[i].currentProgress%progress[i].progressiveSize;
                }
            }

            // A new list is created when none exists or the old one has entries, so a list
            // returned earlier is not changed; an empty list is reused.
            if (Icons == null || Icons.Count > 0)
            {
                Icons = new List<IconInfo>();
            }
            // ViewReels is read as [reel][row], matching ReelId and RowId.
            for (var i = 0; i < response.ViewReels.Count; i++)
            {
                for (var j = 0; j < response.ViewReels[i].Count; j++)
                {
                    if (response.ViewReels[i][j] == _iconId)
                    {
                        Icons.Add(new IconInfo
                        {
                            ReelId = i, RowId = j, IconId = _iconId
                        });
                    }
                }
            }
        }
    }
}
