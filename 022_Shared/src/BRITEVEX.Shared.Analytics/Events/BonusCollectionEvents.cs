using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Bonuses.API.Models;
using static SYDENOR.Common.Utils.IntToStringExtensions;

namespace BRITEVEX.Shared.Analytics.Events {
    public static class BonusCollectionEvents {
        public static EventStreamEvent BonusCollectionClickEvent(BonusTypeId bonusTypeId) {
            return ES.BonusCollectionClickEvent(ToStringFast((int) bonusTypeId));
        }

        public static EventStreamEvent BonusCollectionSuccessEvent(BonusTypeId bonusTypeId) {
            return ES.BonusCollectionSuccessEvent(ToStringFast((int) bonusTypeId));
        }

        public static EventStreamEvent BonusCollectionFailEvent(BonusTypeId bonusTypeId, long errorCode) {
            return ES.BonusCollectionFailEvent(ToStringFast((int) bonusTypeId), ToStringFast(errorCode));
        }

        public static EventStreamEvent BonusCollectionGiftBackClickEvent(BonusTypeId bonusTypeId) {
            return ES.BonusCollectionGiftBackClickEvent(ToStringFast((int) bonusTypeId));
        }

        public static EventStreamEvent BonusSendGiftEvent(BonusTypeId bonusTypeId) {
            return ES.BonusSendGiftEvent(ToStringFast((int) bonusTypeId));
        }
    }
}
