/*
 * Internal string constants naming event bus events. Every value equals its constant name minus
 * the Notification suffix; for example, LaunchMachineNotification holds "LaunchMachine". String
 * and string are the same System.String type, so the mixed spelling changes nothing. Since the
 * values are plain strings, changing one changes the name every user of that constant sends, while
 * renaming a constant leaves the value intact.
 */
using System;

namespace BRITEVEX.Shared.Contracts
{
    internal static class EventBusContractsEvents
    {
        public const String StartSocialLiftNotification = "StartSocialLift";

        public const String GetLoginInAppsWaitingToShowAmountNotification = "GetLoginInAppsWaitingToShowAmount";

        public const String ShowSlotResourceSelectorNotification = "ShowSlotResourceSelector";

        public const String PlayVideoByAssetsServiceNotification = "PlayVideoByAssetsService";

        public const String TryToPurchaseForOptionalCurrencyNotification = "TryToPurchaseForOptionalCurrency";

        public const String LaunchMachineNotification = "LaunchMachine";

        public const string GetPackagesInfoNotification = "GetPackagesInfo";

        public const string StartSwitchingGameNotification = "StartSwitchingGame";

        /// <summary>
        /// The started event is followed by five outcome names: success, failed, and three error
        /// kinds for low balance, feature disabled and transaction failed.
        /// </summary>
        public const string SlotoBucksPaymentStartedNotification = "SlotoBucksPaymentStarted";

        public const string SlotoBucksPaymentSuccessNotification = "SlotoBucksPaymentSuccess";

        public const string SlotoBucksPaymentFailedNotification = "SlotoBucksPaymentFailed";

        public const string SlotoBucksPaymentErrorLowBalanceNotification = "SlotoBucksPaymentErrorLowBalance";

        public const string SlotoBucksPaymentErrorFeatureDisabledNotification = "SlotoBucksPaymentErrorFeatureDisabled";

        public const string SlotoBucksPaymentErrorTransactionFailedNotification = "SlotoBucksPaymentErrorTransactionFailed";

        /// <summary>
        /// Slot game resource names, covering download error, launch, download start and cancel,
        /// update start and ready.
        /// </summary>
        public const string SlotGameResourceDownloadErrorNotification = "SlotGameResourceDownloadError";

        public const string SlotGameLaunchedNotification = "SlotGameLaunched";

        public const string SlotGameResourceDownloadStartedNotification = "SlotGameResourceDownloadStarted";

        public const string SlotGameResourceDownloadCancelledNotification = "SlotGameResourceDownloadCancelled";

        public const string SlotGameResourceUpdateStartedNotification = "SlotGameResourceUpdateStarted";

        public const string SlotGameResourceReadyNotification = "SlotGameResourceReady";
    }
}
