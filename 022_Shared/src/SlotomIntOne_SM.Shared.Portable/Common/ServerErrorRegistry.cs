namespace BRITEVEX.Shared {
	public static class ServerErrorRegistry {
		public static bool IsBonusAlreadyCollectedError(long errorCode) {
			return (errorCode == -2L || errorCode == -3L || errorCode == -8L || errorCode == -9L);
		}
		// The star dice bonus is the bonus service's (as StarDiceBonusController asks it of the error code): its
		// already-collected codes are the bonus's.
		public static bool IsStarDiceBonusAlreadyCollected(this long errorCode) {
			return IsBonusAlreadyCollectedError(errorCode);
		}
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
		// The bonus service answers a request it cannot serve with the server's maintenance code (-16) in the body:
		// our reading, no file of the sources names the bonus service's own code.
		public static bool IsBonusServiceUnderMaintenance(long errorCode) {
			return errorCode == -16L;
		}
		public static bool IsGiftCouldNotBeCollectedError(long errorCode) {
			return errorCode == 1001L;
		}
		// The login's errors. The server asks for a newer app with -702 (ForceUpdateException's code), is under
		// maintenance with -16 (ServerUnderMaintenanceException's) or -21 (MaintenanceErrorConveyorStep's), and
		// refuses a blocked request with -23 (BlockedRequestConveyorStep's).
		public static bool IsForceUpdateError(long errorCode) {
			return errorCode == -702L;
		}
		public static bool IsMaintenanceError(long errorCode) {
			return errorCode == -16L || errorCode == -21L;
		}
		public static bool IsBlockedRequest(long errorCode) {
			return errorCode == -23L;
		}
		// A login the server does not allow this user (the player is sent to support): value chosen, no file of the
		// sources gives its code.
		public static bool IsLoginRestrictedError(long errorCode) {
			return errorCode == -22L;
		}
	}
}
