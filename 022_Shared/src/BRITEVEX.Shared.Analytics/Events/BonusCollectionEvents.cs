/*
 * Turns bonus-collection actions into analytics events. Each method casts the BonusTypeId to its
 * underlying integer, converts that number to a string with ToStringFast, and returns the result
 * of the same-named ES method for it, so the numeric bonus type is passed rather than the enum
 * name.
 */
using BRITEVEX.Analytics.EventStreaming;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Bonuses.API.Models;
using static SYDENOR.Common.Utils.IntToStringExtensions;

namespace BRITEVEX.Shared.Analytics.Events {
    public static class BonusCollectionEvents {
        public static EventStreamEvent BonusCollectionClickEvent(BonusTypeId bonusTypeId) {
            return ES.BonusCollectionClickEvent(((int) bonusTypeId).ToStringFast());
        }

        public static EventStreamEvent BonusCollectionSuccessEvent(BonusTypeId bonusTypeId) {
            return ES.BonusCollectionSuccessEvent(((int) bonusTypeId).ToStringFast());
        }

        /// <summary>
        /// The failure variant also passes the numeric error code, converted to a string the same
        /// way.
        /// </summary>
        public static EventStreamEvent BonusCollectionFailEvent(BonusTypeId bonusTypeId, long errorCode) {
            return ES.BonusCollectionFailEvent(((int) bonusTypeId).ToStringFast(), errorCode.ToStringFast());
        }

        public static EventStreamEvent BonusCollectionGiftBackClickEvent(BonusTypeId bonusTypeId) {
            return ES.BonusCollectionGiftBackClickEvent(((int) bonusTypeId).ToStringFast());
        }

        public static EventStreamEvent BonusSendGiftEvent(BonusTypeId bonusTypeId) {
            return ES.BonusSendGiftEvent(((int) bonusTypeId).ToStringFast());
        }
    }
}
