/*
 * Holds the super free spins promotion state read from server responses. Initialize enables the
 * promotion only when the paytable has the named promotion icon, reading progress size and value
 * from the feature progress and taking the free spin mode id. SetResponse refreshes these from
 * each spin, records whether progress grew, and sets the multiplier only for a winning super spin.
 * A mode id of zero or more, or a full progress bar, marks the round as super spins.
 */
using Evtero.Ext;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Components.Promotions.Common;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperFreeSpins
{
    internal class SuperFreeSpinsPromotionRepository : IPromotionRepository
    {
        private const string PromotionIconName = "Super Free Spins Promo";
        private readonly IProgressReader _progressReader = new ProgressFromFeaturesReader();

        /// <summary>
        /// Both ids start at -1, meaning absent. The promotion counts as enabled while either id is
        /// zero or more.
        /// </summary>
        private int _iconId = -1;
        private int _modeId = -1;

        public bool PromoEnabled
        {
            get { return _modeId >= 0 || _iconId >= 0; }
        }

        public bool IsSuperSpins
        {
            get
            {
                // With size 10 and value 10 this is true even without a mode id. The size > 0
                // check keeps an empty bar with size 0 and value 0 from counting as full.
                return _modeId >= 0
                       || SuperSpinsProgressSize > 0 && SuperSpinsProgressValue == SuperSpinsProgressSize;
            }
        }

        public bool IsProgressIncremented { get; private set; }

        public int SuperSpinsProgressSize { get; private set; }

        public int SuperSpinsProgressValue { get; private set; }

        public int SuperSpinsMultiplier { get; private set; }

        public void Initialize(Networking.Model.StartGameResponseEx response)
        {
            var paytable = response.PayTable;
            if (paytable != null)
            {
                var icon = paytable.GetIconByName(PromotionIconName);
                if (icon != null)
                {
                    var progress = _progressReader.GetProgress(response);
                    // Without progress data the icon id stays -1, but the mode id below is still
                    // read, so a free spin mode alone can enable the promotion.
                    if (!progress.IsNullOrEmpty())
                    {
                        _iconId = icon.id;

                        SuperSpinsProgressSize = progress[0].progressiveSize;
                        SuperSpinsProgressValue = progress[0].currentProgress;

                        ProgressShouldBeMaximumWhileSuperSpins(response);
                    }

                    _modeId = response.FreeSpinModeId;
                }
            }
        }

        public void SetResponse(Networking.Model.SpinResponseEx response)
        {
            if (PromoEnabled)
            {
                var progress = _progressReader.GetProgress(response);
                if (!progress.IsNullOrEmpty())
                {
                    // Compared before the value is overwritten: previous 2 and new 3 gives true,
                    // while a reset from 5 to 0 gives false.
                    IsProgressIncremented = progress[0].currentProgress > SuperSpinsProgressValue;

                    SuperSpinsProgressSize = progress[0].progressiveSize;
                    SuperSpinsProgressValue = progress[0].currentProgress;

                    ProgressShouldBeMaximumWhileSuperSpins(response);
                }
                else
                {
                    // A spin response without progress clears the icon id, so from then on
                    // PromoEnabled depends only on the mode id.
                    _iconId = -1;
                }

                // IsSuperSpins here uses the progress just read, but the mode id from the previous
                // response, since _modeId is updated only afterwards.
                if (IsSuperSpins && response.WinLines.Count > 0 && response.FreeSpinsAmount > 0)
                {
                    SuperSpinsMultiplier = response.FreeSpinsMultiplier;
                }
                else
                {
                    SuperSpinsMultiplier = 0;
                }

                _modeId = response.FreeSpinModeId;
            }
        }

        private void ProgressShouldBeMaximumWhileSuperSpins(Networking.Model.SpinResponseEx response)
        {
            // With value 0, size 5 and TotalFreeSpins 8, the value becomes 5. The bar then reads
            // full during free spins, which also makes IsSuperSpins true.
            if (SuperSpinsProgressValue == 0 && response.TotalFreeSpins > 0)
            {
                SuperSpinsProgressValue = SuperSpinsProgressSize;
            }
        }
    }
}
