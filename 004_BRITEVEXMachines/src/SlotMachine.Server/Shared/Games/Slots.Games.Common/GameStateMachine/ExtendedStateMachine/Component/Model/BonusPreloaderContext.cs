/*
 * Carries the data a bonus preloader needs: the bonus id (-1 when none is given), whether this is
 * a restore, the popup sharing settings and the promotion provider. Every field except the
 * provider can still be changed after construction.
 */
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots.Components.Promotions;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Component
{
    public class BonusPreloaderContext
    {
        public int BonusId;
        public bool IsRestore;
        public MachinePopupSharingSettings MachinePopupSharingSettings;
        public readonly IPromotionEnabledProvider PromotionEnabledProvider;

        public BonusPreloaderContext(IPromotionEnabledProvider promotionEnabledProvider, MachinePopupSharingSettings machinePopupSharingSettings, int bonusId = -1, bool isRestore = false)
        {
            PromotionEnabledProvider = promotionEnabledProvider;
            MachinePopupSharingSettings = machinePopupSharingSettings;
            BonusId = bonusId;
            IsRestore = isRestore;
        }
    }
}
