/*
 * Tracks progress toward a super bonus. The promotion is on only if the start pay table holds the
 * promo icon and progress data is present. Each spin response then refreshes the progress, whether
 * it went up, and where the promo icon sits on the view reels. Only the first progressive state is
 * read.
 */
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Commands;

namespace BRITEVEX.Machines.Slots.Components.Promotions.SuperBonus
{
    internal class SuperBonusPromotionRepository : IPromotionRepository
    {
        private const string PromotionIconName = "Super Bonus Promo";
        private readonly IProgressReader _progressReader = new ProgressFromFeaturesReader();

        private int _iconId = -1;

        /// <summary>
        /// Enabled only for a positive id; -1 means the icon was not found or the promotion was
        /// switched off.
        /// </summary>
        public bool PromoEnabled => _iconId > 0;

        public int IconId => _iconId;

        /// <summary>
        /// True when the progress value equals the size exactly, for example 10 of 10.
        /// </summary>
        public bool IsSuperBonus => PromoEnabled && SuperBonusProgressValue == SuperBonusProgressSize;

        public bool IsProgressIncremented { get; private set; }

        public int SuperBonusProgressSize { get; private set; }

        public int SuperBonusProgressValue { get; private set; }

        public int[] SuperBonusIconsPositionsOnReels { get; private set; }

        public void Initialize(StartGameResponseEx response)
        {
            if (response.PayTable != null)
            {
                NrePayTable nrePayTable = response.PayTable.GetIconByName(PromotionIconName);
                if (nrePayTable != null)
                {
                    NreProgressiveState[] progressStates = _progressReader.GetProgress(response);
                    // The icon id is stored only when progress is present too, so a pay table
                    // entry alone leaves the promotion off.
                    if (!progressStates.IsNullOrEmpty())
                    {
                        _iconId = nrePayTable.id;
                        SuperBonusProgressSize = progressStates[0].progressiveSize;
                        SuperBonusProgressValue = progressStates[0].currentProgress;
                    }
                }
            }
        }

        public void SetResponse(SpinResponseEx response)
        {
            if (PromoEnabled)
            {
                NreProgressiveState[] progressStates = _progressReader.GetProgress(response);
                if (!progressStates.IsNullOrEmpty())
                {
                    // Compared with the previous value before it is overwritten: 3 then 4 gives
                    // true, and 4 then 4 gives false.
                    IsProgressIncremented = progressStates[0].currentProgress > SuperBonusProgressValue;
                    SuperBonusProgressSize = progressStates[0].progressiveSize;
                    SuperBonusProgressValue = progressStates[0].currentProgress;

                    GetIconPositionsOnViewReelsCommand getIconPositionsOnReelsCommand = new GetIconPositionsOnViewReelsCommand(new[] { 0, _iconId }, response.ViewReels);
                    getIconPositionsOnReelsCommand.Execute();
                    SuperBonusIconsPositionsOnReels = getIconPositionsOnReelsCommand.Result;
                }
                else
                {
                    // A spin response without progress switches the promotion off for all later
                    // responses.
                    _iconId = -1;
                }
            }
        }
    }
}
