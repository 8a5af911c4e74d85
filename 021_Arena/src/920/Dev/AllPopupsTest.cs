/*
 * Holds fixed device label strings and GUID strings for test devices, and turns each GUID string
 * into a device id string once, when the type is first used. TestAllPopups then runs a long chain
 * of popup test methods strictly one after another. Each call is awaited before the next starts,
 * so no two popup tests overlap. The first exception thrown stops the chain and faults the
 * returned task.
 */
using System;
using System.Threading.Tasks;
using SM.Slots;
using SM.Gui.Core;
using SM.Slots.Core;
using SM.Entities;
using SM.Slots.Core.Restore;
using SM.Media.MoneyTree;
using SM.Effects;
using SM.SocialNetwork.Core.Tournament;
using BRITEVEX.Social;
using SM.Slots.Core.Restore.Dialogs;
using SM.Media.Bonus;
using SM.Effects.Popups;
using SM.Effects.Particles;
using SM.Media.Effects;
using SM.TableTennisHollywood.Pages;
using SM.Effects.Tutorial;
using SM.Slots.Core.Restore.GuestRestore;
using SM.Slots.Core.Singular;
using SM.Media;
using SM.Ads;
using SM.SocialNetwork.Core;
using SM.Slots.Core.Resoures;
using SM.Bootstrap.Logic;
using SM.Ads.Rotations;
using SM.Effects.Pages;
using SM.Slots.Slots.Classic.Room3;
using SM.SocialNetwork;
using SM.Effects.Tournaments;
using SM.Effects.Arrows;
using Autofac;
using SM.Effects.Premium.Machines;
using SM.Slots.Slots.Happiness.Bonus;
using SM.Slots.Gui.LoadingOverview;
using SM.Slots.Core.CommandProcessing;
using SM.Bootstrap.Layers;
using SM.Slots.Gui.Pages.Contests;
using SM.Gui.Pages;
using SM.Effects.Pages.Persistent;
using SM.Slots.Gui.Pages.Lucky_Screen__the_Lighthouse_Keeper_;
using SM.Effects.Pages.NeonNights;
using SM.Ads.Redirects.BraheTrack;
using SM.Gui.MenuDialog;
using SM.Slots.Pages;
using SM.Bootstrap;
using SM.Gui.Lobby;
using SM.Media.Lightning;
using SM.Slots.Slots.Happiness.Room3;
using SM.Slots.ReelsMachines.FreeSpins;
using SM.Slots.Gui.Pages.AutoSpinIntro;
using SM.Slots.Pages.SlotFactory;
using SM.Media.AudioManagement;
using SM.Estimates;
using SM.Bootstrap.Logic.Layers.Lifecycle;
using SM.Media.Api;
using SM.Bootstrap.Launching;
using Cirrious.CrossCore;
using BRITEVEX.Games;
using SM.Gui.Core.PromotionImages;
using SM.Bootstrap.Mocks;
using SM.Media.Reel;
using SM.Gui.MyRoom;
using SM.Monetization.View;
using SM.Slots.Storage.Repository.Goods;
using SM.Slots.ReelsMachines;
using SM.Slots.Slots.Classic;
using SM.Slots.Storage.Repository;
using SM.Slots.Business.Tournaments;
using SM.Media.MusicManagement;
using SM.Slots.Conversion;
using SM.Entities.Awards;
using SM.Slots.Gui.Shop.PiggyBank;
using SM.Slots.Persist.Domain;
using SM.Bootstrap.Logic.Start;
using SM.Bootstrap.Diagnostics;
using SM.Gui.RemoveBonus;
using BRITEVEX.Social.Model;
using SM.Entities.SupportPages;
using SM.Monetization;
using BRITEVEX.Machines.Diagnostics;
using SM.Ads.Installation;
using Cirrious.MvvmCross.Interfaces.Navigation;
using SM.Bootstrap.Domain.Diagnostics;

namespace BRITEVEX.Arena.Dev
{
    partial class AllPopupsTest
    {
        /// <summary>
        /// Readable device labels, kept as plain text and never parsed here. As public const values
        /// they are compiled into any code that reads them, so changing one needs that code rebuilt
        /// too.
        /// </summary>
        public const String NEWER_ANDROID_DEVICE = "BlueStacks for Android Jelly Bean 64-bit";
        public const String NEWER_ANDROID_DEVICE2 = "Jordan Blake's Android SDK built for x86";
        public const String OLDER_ANDROID_DEVICE = "BlueStacks for Android Gingerbread 32-bit";
        public const String TABLET_DEVICE = "BlueStacks for Android KitKat Tablet 4.4.2 - 32-bit";

        /// <summary>
        /// Each of these must stay in a format that the Guid(string) constructor accepts, because
        /// the static constructor parses them. A malformed value throws FormatException there, and
        /// the type then fails to initialize.
        /// </summary>
        public const String NEWER_ANDROID_DEVICE_STR = "9A97A544-516F-4F6A-A40E-CA13223E3A8C";
        public const String NEWER_ANDROID_DEVICE2_STR = "BF229BC8-B424-4086-8C54-F073FEC03BF9";
        public const String OLDER_ANDROID_DEVICE_STR = "B26579AF-2D92-4F98-AF53-4168C84EA7F6";
        public const String TABLET_DEVICE_STR = "9D7154DF-7AF3-4A42-9175-1B104C2A6549";
        public const String NEW_IOS_DEVICE2_STR = "567D005F-DB9C-447D-BC9A-6FAFE8A1680E";

        /// <summary>
        /// These iOS labels have no matching GUID constant in this class, so no derived device id
        /// field is built from them below.
        /// </summary>
        public const String TABLET_IOS_DEVICE = "iPad, 5th Gen 2x Retina, iOS-8.3 64bit";
        public const String NEW_IOS_DEVICE = "iPhone 6, iOS-8.3 64bit";
        public const String NEW_IOS_DEVICE2 = "iPhone 6 Plus, iOS-8.3 64bit";
        public const String OLD_IOS_DEVICE = "iPhone 5s, iOS-7.1 64bit";
        public const String OLDER_IOS_DEVICE = "iPhone 5, iOS 7.0 32bit";

        /// <summary>
        /// Private, unlike the other GUID strings, so only this class's own code can read it
        /// directly. Other code reaches its derived value through AMAZON_DEVICE_BASED_DEVICE_ID.
        /// </summary>
        private const string AMAZON_DEVICE_STR = "84E60B12-8EE5-44A7-B637-01BFFF9FDD03";

        /// <summary>
        /// Label string for the single-game choice in the classic room; nothing in this class reads
        /// it.
        /// </summary>
        public const String CLASSIC_ROOM_SINGLE_STRING = "Single Game";

        /// <summary>
        /// These are mutable public statics, not readonly. They stay null until the static
        /// constructor runs, and any code can overwrite them afterwards, which changes the value
        /// for every later reader.
        /// </summary>
        public static String NEWER_ANDROID_DEVICE_BASED_DEVICE_ID;
        public static String NEWER_ANDROID_DEVICE2_BASED_DEVICE_ID;
        public static String OLDER_ANDROID_DEVICE_BASED_DEVICE_ID;
        public static String TABLET_DEVICE_BASED_DEVICE_ID;
        public static String OLDER_IOS_DEVICE_BASED_DEVICE_ID;
        public static String NEW_IOS_DEVICE2_BASED_DEVICE_ID;
        public static String AMAZON_DEVICE_BASED_DEVICE_ID;

        /// <summary>
        /// The runtime runs this once, before the first access to a static member of the type or
        /// the first instance is made. Each field is set by parsing its GUID string and passing the
        /// Guid to the ToPureDeviceId extension. If any parse throws, the runtime raises
        /// TypeInitializationException, and the type stays unusable for the rest of the process.
        /// </summary>
        static AllPopupsTest()
        {
            NEWER_ANDROID_DEVICE_BASED_DEVICE_ID = new Guid(NEWER_ANDROID_DEVICE_STR).ToPureDeviceId();
            NEWER_ANDROID_DEVICE2_BASED_DEVICE_ID = new Guid(NEWER_ANDROID_DEVICE2_STR).ToPureDeviceId();
            OLDER_ANDROID_DEVICE_BASED_DEVICE_ID = new Guid(OLDER_ANDROID_DEVICE_STR).ToPureDeviceId();
            TABLET_DEVICE_BASED_DEVICE_ID = new Guid(TABLET_DEVICE_STR).ToPureDeviceId();
            OLDER_IOS_DEVICE_BASED_DEVICE_ID = new Guid(NEW_IOS_DEVICE2_STR).ToPureDeviceId();
            NEW_IOS_DEVICE2_BASED_DEVICE_ID = new Guid(NEW_IOS_DEVICE2_STR).ToPureDeviceId();
            AMAZON_DEVICE_BASED_DEVICE_ID = new Guid(AMAZON_DEVICE_STR).ToPureDeviceId();
        }

        /// <summary>
        /// The steps run in the order written, and each await resumes only after the previous
        /// test's task completes. A test that never completes stalls every test after it. Callers
        /// should await the returned task, so that a failure in any step reaches them.
        /// </summary>
        public async Task TestAllPopups()
        {
            await TestAboutPopup();
            await TestAlreadyCollectedPopup();
            await TestClassicRoom3ExitingGamesPopup();
            await TestClassicRoomIntroPopup();
            await TestGiftPopup();
            await TestLottoBonusScreen();
            await TestLottoPromoPopup();
            await TestMegaBonus();
            await TestLogoutConfirmationPopup();
            await TestSettingsPopup();
            await TestSelectorPopup();
            await TestServicePopup();
            await TestWelcomeScreen();
            await TestScatterMinigamePopup();
            await TestContestEndedPopup();
            await TestBonusRestorePopup();
            await TestEndFreeSpinPopup();
            await TestFiveInRowPopup();
            await TestFreeSpinsGiftPopup();
            await TestMachineUnlockedPopup();
            await TestMultiplyWinPopup();
            await TestNotEnoughCoinsPopup();
            await TestOutOfCoinsPopup();
            await TestPaytablePopup();
            await TestScreenLockPopup();
            await TestShareFreespinsPopup();
            await TestStartFreeSpinPopup();
            await TestStartSlotPopup();
            await TestClassicRoomAllGamesUnlockedPopup();
            // From here the calls cover the generic system popups: notifications, lost connection,
            // error, info, maintenance and update prompts. Their position in the chain decides
            // when each runs.
            await TestAllowNotificationsPopup();
            await TestConnectionLostPopup();
            await TestGenericErrorPopup();
            await TestGenericInfoPopup();
            await TestGenericPopup();
            await TestMaintenanceWithTitlePopup();
            await TestMandatoryDownloadRequiredPopup();
            await TestNotificationsConfirmationPopup();
            await TestServerUnderMaintenancePopup();
            await TestRenvatraUpdateAvailablePopup();
            await TestSmallGenericPopup();
            await TestUnderMaintenancePopup();
            // The friend and social popup tests follow. Because of the sequential awaits, each one
            // starts only after the popup before it has finished its test.
            await TestEmailReminderPopup();
            await TestBragToFriendsPopup();
            await TestFriendsLeadersPopup();
            await TestInviteYourFriendsPopup();
            await TestAddFriendsPopup();
            await TestAlreadySentPopup();
            await TestCoinsCollectedPopup();
            await TestCollectAllPopup();
            await TestCollectInStandaloneModePopup();
            await TestCollectLimitPopup();
            await TestFriendsPickerPopup();
            await TestLucyGiftIntroPopup();
            await TestBuyLuckySpinPopup();
            await TestCannotRemoveGamePopup();
            await TestItsOnTheWayPopup();
            await TestRemoveGameInfoPopup();
            await TestRemoveGamePopup();
            await TestUnlockWithFacebookPopup();
            // Purchase-related popup tests start here. They run after all the social ones, so any
            // state those leave behind is in place when these begin.
            await TestAreYouSurePopup();
            await TestBuyMachineUnlockPopup();
            await TestBuyReplayBonusPopup();
            await TestItIsYoursPopup();
            await TestPaymentResultPopup();
            await TestBuyPersonalOfferPopup();
            await TestBuyBreakPiggyBankPopup();
            await TestPiggyBankInfoPopup();
            await TestRateUsPopup();
            await TestRegistrationInfoDetailsPopup();
            // The same test is awaited on two lines in a row, so it runs twice, with the second
            // run starting only after the first completes.
            await TestStandalonePopup();
            await TestStandalonePopup();
            await TestCoinsCollectedTrsPopup();
            // This is the last step. The task returned by TestAllPopups completes only after this
            // call's task completes.
            await TestTournamentWonPopup();
        }
    }
}
