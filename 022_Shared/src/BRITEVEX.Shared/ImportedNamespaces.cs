// Namespaces that first-commit files import from other versions although nothing they use comes from them
// (no source of the first commit declares them): declared so those imports stay valid.
namespace Analytics.Model
{
}

namespace BRITEVEX.Bonuses.API.Models.SilverLion
{
}

namespace BRITEVEX.Contracts.Slots.Dto
{
}

namespace OperationCore
{
}

namespace BRITEVEX.Shared.Common.Extensions
{
}

namespace BRITEVEX.Shared.Common.Session
{
}

namespace BRITEVEX.Shared.Extensions
{
}

namespace BRITEVEX.Shared.Milestone
{
}

namespace BRITEVEX.Shared.Settings.Player
{
}

namespace BRITEVEX.Shared.Utility
{
}

namespace PaymentPageTemplate.API.Model.Catalog
{
}

namespace SM.Gems.Models
{
}

namespace BRITEVEX.Shared.Common.Controllers
{
}

namespace BRITEVEX.Shared.Controllers
{
}

namespace BRITEVEX.Shared.Events
{
}

namespace BRITEVEX.Shared.Managers
{
}

namespace BRITEVEX.Shared.Services
{
}

namespace BRITEVEX.Shared.UI
{
}

namespace BRITEVEX.Shared.Analytics.EventStreaming.Context
{
}

// ModulesOrchestrator and RestartableFeatureModuleStarterBase import these from other versions; nothing they
// name comes from them (their orchestrator interfaces are in BRITEVEX.Orchestrator.Registration).
namespace BRITEVEX.Common.Core.Utils
{
}

namespace BRITEVEX.Orchestrator.Registration.Interfaces
{
}

// The registration reminder's service, rule and API import these from other versions; nothing they name
// comes from them.
namespace BRITEVEX.Shared.Common.Utility
{
}

namespace BRITEVEX.Shared.WalletDomain
{
}

namespace GameServer.API
{
}

// In-app and feature popup controllers import this from other versions; the events they log come from
// BRITEVEX.Shared.Analytics.Events / BRITEVEX.InApp.API.Analytics.
namespace BRITEVEX.Analytics.Events
{
}

// The sharing classes of MobileApp.Arena (BRITEVEX.Shared.Gifts.Model.Sharings) import this from another version;
// their SharingBase and SharingEvent come from their own namespace.
namespace BRITEVEX.Gifts.API.Sharing
{
}

// The in-game tournamania panel (TournamaniaGamePanel) imports this from another version; the events it raises are its own.
namespace BRITEVEX.Shared.Tournamania.Events
{
}

// CoinsCollectedPopup imports these from other versions; nothing it names comes from them.
namespace BRITEVEX.Shared.Common.Services
{
}

namespace BRITEVEX.Shared.DataStorage
{
}

// UserMessagesControllerBase imports these from other versions; nothing it names comes from them.
namespace BRITEVEX.Contracts.AppsFlyer.V2
{
}

namespace BRITEVEX.InApp.API.Events
{
}

// BuyPersonalOfferV2Controller imports these from other versions; nothing it names comes from them.
namespace BRITEVEX.Orchestrator.Contracts
{
}

namespace BRITEVEX.Shared.Model
{
}

namespace BRITEVEX.SlotoCards.API.Extensions
{
}

namespace BRITEVEX.StampCards.Api.Extensions
{
}

namespace BRITEVEX.Tournamania.API.Extensions
{
}

// SetCompletePopup and ExtendedRemoteAssetsProvider import these from other versions; nothing they name comes from them.
namespace ContentSystem.Assets
{
}

namespace BRITEVEX.Analytics.RenvatraEvents
{
}

// HandleWelcomeScreenCommand imports it from another version; nothing it names comes from it.
namespace BRITEVEX.Shared.TotalRewardsSocial.Model.Analytics
{
}

// The arena's WelcomeScreen imports these from another version; nothing it names comes from them.
namespace BRITEVEX.Shared.Payment
{
}

namespace BRITEVEX.Shared.Price
{
}

namespace BRITEVEX.Features.Api.Bonus
{
}

// The arena's InAppMessageController imports these from other versions; nothing it names comes from them.
namespace BRITEVEX.Shared.CQRS
{
}

namespace BRITEVEX.Shared.Quareno
{
}

namespace BRITEVEX.Shared.Gifts.Views
{
}

// LobbyBannersController imports it from another version; nothing it names comes from it.
namespace BRITEVEX.Shared.InApp.Helpers
{
}

namespace BRITEVEX.Shared.StaticAssetsLoadingSettings
{
}

namespace BRITEVEX.Analytics.Events.SlotoClub
{
}

namespace BRITEVEX.Shared.SlotoClub.Analytics
{
}

namespace BRITEVEX.AutofacExtensions.Views
{
}

namespace BRITEVEX.SlotoCards.Command
{
}

namespace BRITEVEX.Clans.Arena.Commands.Params
{
}

// ClansIconController imports the clans' arena views namespace of another version; its ClansIconView stands in
// BRITEVEX.Arena.Panels.Bottom.Icons.Views (RegisterViewsStart registers it there)
namespace BRITEVEX.Clans.Arena.UI
{
}

// PaymentPageTemplateBenefitsHolderView imports this namespace (benefit controller events of another version)
// but uses none of its types; declared for its using directive.
namespace PaymentPageTemplate.API.Controller.Benefits.Events
{
}

// ServiceComponentsHolder (004) imports this namespace and uses none of its types; declared for its using directive.
namespace BRITEVEX.WelcomeBonus.API
{
}

// TopPanelUpdatablePromotionControllerBase and TopPanelAllPromotionsController import them from another version.
namespace BRITEVEX.Contracts.Promotions
{
}

namespace BRITEVEX.Promotions.Service
{
}

// GetAdventuresImageUrlCommand, NreSpinWithCheatRequestObject, LegacyBonus and the two purchase-source enums (PurchaseSource,
// InAppPurchaseSource) import these namespaces (other versions') but use none of their types.
namespace BRITEVEX.Adventures.API.EventBus.Responses
{
}

namespace BRITEVEX.API.Core
{
}

namespace ApiCommunication.Dto
{
}

namespace BRITEVEX.Shared.API.Model.Notification
{
}

// Imported by 004's PersonalJackpotPanelManagerComponent, which takes IAdditionalPersonalJackpotPanelInfo from
// BRITEVEX.Contracts.Slots.
namespace BRITEVEX.Contracts.Slots.Features.PersonalJackpots
{
}

// Imported by RenvatraLogConfigurator, which uses no type of it.
namespace BRITEVEX.Shared.Context
{
}

// Imported by 004's DefaultBetSelectionPopupComponent (a newer machines library's bet selection), which uses no type of
// them: its bet range, balance and popup types stand in BRITEVEX.Machines and BRITEVEX.Contracts.Balance.
namespace BRITEVEX.Shared.ApplicationContextHolder
{
}

namespace BRITEVEX.Shared.ApplicationContextHolder.Extensions.TextValueBindings
{
}

namespace BRITEVEX.Shared.Services.Applications.Anr
{
}

namespace BRITEVEX.Shared.FormatNumber.Contract
{
}

namespace BRITEVEX.Shared.LocalizationContract
{
}

namespace BRITEVEX.GameNRE.Contracts.Chips
{
}

namespace BRITEVEX.GameNRE.Contracts.Games
{
}

namespace BRITEVEX.Trs.API.Enums
{
}

namespace BRITEVEX.Trs.API.Models
{
}

namespace BRITEVEX.Trs.API.Services
{
}

namespace BRITEVEX.Trs.Core.Model.Projections
{
}

namespace BRITEVEX.SlotsTrs.MachineNameProvider
{
}

namespace BRITEVEX.SlotsTrs.TestGame
{
}

namespace BRITEVEX.SlotsTrs.Utils
{
}

namespace BRITEVEX.Sessions.Contracts.Service.Sessions
{
}

namespace BRITEVEX.LeftSideBars.Contracts.Components
{
}

namespace BRITEVEX.MachinesCommon.Model.Contracts
{
}

namespace BRITEVEX.MachinesCommon.Model.Extensions
{
}

// Imported by 004's DynamicPaytableBetSelectionPopups, which uses no type of it.
namespace BRITEVEX.Contracts.Versioning
{
}

// Imported by 004's CustomWinPopupFactory, which uses no type of it.
namespace BRITEVEX.AutofacExtensions.Resources
{
}

// Imported by 021's RegularSplashScreen (a splash view of another version), which uses no type of them.
namespace BRITEVEX.CommonViews.View
{
}

namespace BRITEVEX.Promotions.Utils
{
}

// Imported by 021's SessionsKilledPopup, which uses no type of it.
namespace BRITEVEX.EventsBus.Events.Popups
{
}

// The arena's promotion sharing controllers (TopPanelPromotionSharingController, BottomPanelPromotionSharingController)
namespace BRITEVEX.Shared.Promotion.Model
{
}

namespace BRITEVEX.Shared.Settings.Properties
{
}

namespace BRITEVEX.Shared.UIMessages
{
}

namespace BRITEVEX.Extensions.Logs
{
}

namespace BRITEVEX.Shared.Common.Controller
{
}

// Imported by 021's OpenBakeryAction, which opens the bakery by an event and uses no type of it.
namespace BRITEVEX.Bakery.Commands
{
}

// Imported by 021's SalePromotionController, whose indicators service is BRITEVEX.Shared.Payments.Service's.
namespace BRITEVEX.Payments.Service
{
}

// Imported by 021's RewardedVideosSpecialBonusController, which uses no type of it.
namespace BRITEVEX.RewardedVideos.API.Model.BonusModels
{
}

// The arena's TournamaniaIconController and GetTournamentsBundlesCommand import the tournaments API's exceptions and the
// content dependency settings of another version and take no type from them.
namespace BRITEVEX.Tournamania.API.Exceptions
{
}

namespace BRITEVEX.Contracts.Settings.ContentDependencyMechanism
{
}

namespace BRITEVEX.RemoteResourcesExtensions.Assets.Extensions
{
}

namespace BRITEVEX.CommonViews.Coins.MainIconsTable
{
	// Imported by BRITEVEX.Machines.Controllers.LoadingScreenPreloader, which uses no type of it.
}

namespace BRITEVEX.ShinyWand.Api.Communication.Request
{
}

namespace Oibs
{
}

namespace BRITEVEX.Shared.Collectibles.UI.Screens.GameBeforeShowScreen
{
}

namespace BRITEVEX.Trs.API.LikeDislike
{
}

namespace ContentSystem.Helpers
{
}

// The in-game notification controller and the image in-app controllers import this namespace (another version's UI
// helpers) and use none of its types; declared for their using directives.
namespace ContentSystem.UI
{
}

namespace BRITEVEX.ShinyWand.View.ToolTip
{
}

namespace BRITEVEX.ShinyWand.View.ToolTip.Card
{
}

namespace BRITEVEX.ShinyWand.View.Transformation
{
}

namespace BRITEVEX.Shared.Common.View.SceneNode
{
}

namespace BRITEVEX.Analytics.MultiSession
{
}

namespace BRITEVEX.Contracts.Views
{
}

// The arena's GiftPromotionController (bottom panel) imports these namespaces of another version and uses none of
// their types (its promotion data, MysteryGiftMultiplier, stands in BRITEVEX.Promotions.Model): declared for its usings.
namespace BRITEVEX.Shared.Mobile
{
}

namespace BRITEVEX.Promotions.Model.Gift
{
}

// The arena's BonusBoostersController imports the screen and sound management namespaces of another version and uses
// none of their types (its sounds come from BRITEVEX.Shared.Sound): declared for its usings.
namespace BRITEVEX.Shared.ScreenManagement
{
}

namespace BRITEVEX.Shared.SoundManagement
{
}

// HrPowerController (021) imports the analytics' model namespace of another version and takes nothing from it.
namespace BRITEVEX.Analytics.Model
{
}

// CollectGiftCoinsBonusController (the polls' gift coins bonus) imports these from another version and uses none of
// their types (its canvas is the controller's own, its bonus events come from IUserBonusService): declared for its usings.
namespace App.Shared.Components.Canvases
{
}

namespace BRITEVEX.UserBonuses.API.Events
{
}

namespace BRITEVEX.UserBonuses.UI.Strategy
{
}

// StarDiceBonusController (021) imports these from another version and uses nothing of them (its AlreadyCollectedPopup
// is BRITEVEX.Shared.Gifts.View's, its star dice models come from BRITEVEX.Bonuses.API.Models.DiceBonus): declared for its usings.
namespace BRITEVEX.Analytics.AnalyticsServices
{
}

namespace BRITEVEX.Bonuses.Models
{
}

namespace BRITEVEX.Shared.Messages.AlreadyCollectedPopup
{
}

namespace BRITEVEX.CommonViews.Contracts.Dto
{
}

// Imported by 021's ReloginExecutor (the later generation's homes of its analytics event args and of
// FacebookUserConverter, which is built in SocialNetwork.Facebook.Utils); nothing of them is used.
namespace BRITEVEX.Analytics.StandardizedEvents.Args
{
}

namespace SocialNetwork.Facebook.Converters
{
}

// AceGameView imports these namespaces of another version (its cards' API and event filters) and uses none of their
// types: its models come from BRITEVEX.SlotoCards.API.Model, EventFilterByEventName from SYDENOR.Common.
namespace Cards.API
{
}

namespace EventFilters
{
}

// GiftsIconController (021) imports these from another version and uses nothing of them (its GcpSettings stands in
// BRITEVEX.Shared.Settings, its experiments' names in SM.Mobile.Shared.Experiments): declared for its usings.
namespace BRITEVEX.Shared.Experiments
{
}

namespace BRITEVEX.Shared.Experiments.CustomerExperience.Features.WinMoreBonus
{
}

namespace BRITEVEX.Shared.Settings.Gifts
{
}

// TournamaniaWinMonitorController (021) imports these from another version and uses nothing of them (its feature
// provider is SM.Segmentation.API's): declared for its usings.
namespace BRITEVEX.Contracts.ABTesting
{
}

namespace BRITEVEX.Contracts.Feature
{
}

// Imported by NreFactoryController (021), which uses no type of them.
namespace BRITEVEX.AutofacExtensions.UI
{
}

namespace BRITEVEX.Promotions.InGame.DirectPromotion
{
}

namespace BRITEVEX.Promotions.Controllers.InGame.Notibar
{
}

namespace BRITEVEX.Promotions.Controllers.InGame.Offers
{
}

namespace BRITEVEX.Promotions.Offers
{
}

// Imported by GameModeSplashSceneFactoryProvider (021), which uses no type of it.
namespace BRITEVEX.Shared.FirstStart
{
}

// Imported by LoadScreenPopupsController (021), nothing of it used (no BRITEVEX.Tutorial file names a `UI` it would hide).
namespace BRITEVEX.Tutorial.UI.Popups
{
}

// Imported by InAppsModule (021), which uses no type of it.
namespace BRITEVEX.Shared.ReactiveMessages
{
}

// Imported by 021's SlotoTalesIconController, which uses no type of them.
namespace BRITEVEX.Bonuses.Utils
{
}

namespace BRITEVEX.CommonViews.Views
{
}
