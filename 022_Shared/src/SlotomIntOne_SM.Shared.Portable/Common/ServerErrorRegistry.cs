/*
 * Sorts numeric server error codes into named cases by fixed sets of values; a code can fall into
 * several cases, and a code outside every set returns false from all of them.
 */
namespace BRITEVEX.Shared {
	public static class ServerErrorRegistry {
		public static bool IsBonusAlreadyCollectedError(long errorCode) {
			return (errorCode == -2L || errorCode == -3L || errorCode == -8L || errorCode == -9L);
		}
		/// <summary>
		/// Extension form of IsBonusAlreadyCollectedError, so callers can write
		/// code.IsStarDiceBonusAlreadyCollected(); same four codes.
		/// </summary>
		public static bool IsStarDiceBonusAlreadyCollected(this long errorCode) {
			return IsBonusAlreadyCollectedError(errorCode);
		}
		/// <summary>
		/// The bonus set without -8: -8 counts as collected for bonuses but not here.
		/// </summary>
		public static bool IsLuckySpinAlreadyCollectedError(long errorCode) {
			return (errorCode == -2L || errorCode == -3L || errorCode == -9L);
		}
		public static bool IsCouponAlreadyCollectedError(long errorCode) {
			return (errorCode == 1009L || errorCode == 1007L || errorCode == 1005L || errorCode == 889L);
		}
		public static bool IsCouponCollectLimitExceeded(long errorCode) {
			return errorCode == 1012L;
		}
		public static bool IsCouponSendLimitExceeded(long errorCode) {
			return errorCode == 1008L;
		}
		public static bool IsCouponExpired(long errorCode) {
			return (errorCode == 1002L || errorCode == 1003L);
		}
		public static bool IsCouponServerUnderMaintenance(long errorCode) {
			return (errorCode == 1200L || errorCode == 1004L);
		}
		public static bool IsBonusServiceUnderMaintenance(long errorCode) {
			return errorCode == -16L;
		}
		public static bool IsGiftCouldNotBeCollectedError(long errorCode) {
			return errorCode == 1001L;
		}
		public static bool IsForceUpdateError(long errorCode) {
			return errorCode == -702L;
		}
		public static bool IsMaintenanceError(long errorCode) {
			// -16 also satisfies IsBonusServiceUnderMaintenance, so a code of -16 is true for both
			// checks.
			return errorCode == -16L || errorCode == -21L;
		}
		public static bool IsBlockedRequest(long errorCode) {
			return errorCode == -23L;
		}
		// value chosen
		public static bool IsLoginRestrictedError(long errorCode) {
			// -21 and -23 belong to the maintenance and blocked-request checks, not this one.
			return errorCode == -22L;
		}
	}
}
