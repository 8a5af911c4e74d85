// Namespaces that first-commit Arena files import from other versions although nothing they use comes from them
// (no source of the first commit declares them; PostInitConfigurationController takes only its analytics and event
// streaming): declared so those imports stay valid. (BRITEVEX.Arena.Machines.Api is not declared: a namespace under
// BRITEVEX.Arena.Machines hides BRITEVEX.Machines from the relative `using Machines.*` of MachineGameController; its
// three importers drop that using instead.) Likewise no
// BRITEVEX.Arena.Shared.UserMessages (it would hide BRITEVEX.Shared from `Shared.*` names in BRITEVEX.Arena code): the
// user actions that import it use nothing of it and drop that using. Arena.LeaderBoard (CollectAllController) and
// Arena.ClassicRoom.Help (ServicePopupContent) and Arena.Meta.UiElements (SlotoClubLinkedJackpotController)
// are imported, nothing of them used.
namespace BRITEVEX.Arena.Load.Interfaces
{
}

namespace BRITEVEX.Arena.Arena.LeaderBoard
{
}

namespace BRITEVEX.Arena.Arena.ClassicRoom.Help
{
}

namespace BRITEVEX.Arena.Arena.Meta.UiElements
{
}

namespace BRITEVEX.Arena.Services.EventParams
{
}

namespace BRITEVEX.Arena.Svc.Presenters
{
}

namespace BRITEVEX.Arena.Notifications
{
}

namespace BRITEVEX.Arena.Configs
{
}

namespace DT
{
}

namespace StarMaidLogicProxy.Objects
{
}

// HandleWelcomeScreenCommand imports it from another version; its WelcomeScreen is Login.UI's.
namespace BRITEVEX.Arena.Login.UI.WelcomeScreenBonus
{
}

// LobbyBannersController imports it from another product's version (segmentation); nothing it names comes from it.
namespace SlotoFest.Segmentation.Abstractions
{
}

// Imported by the Arena loading screens (ArenaLoadingScreenController, and ClassicRoomLoadingScreenController also
// Arena.Apollo), which use nothing of them; no file of the first commit declares them.
namespace BRITEVEX.Arena.Resources
{
}

namespace BRITEVEX.Arena.Arena.ClassicRoom.InactiveUsers
{
}

namespace BRITEVEX.Arena.Arena.Apollo
{
}

// Imported by the service (debug) popup ServicePopup from another version, which uses nothing of them; no file of
// the first commit declares them.
namespace BRITEVEX.Arena.Dev.UI.Boxes
{
}

namespace BRITEVEX.Arena.Dev.UI.Gifts
{
}

namespace BRITEVEX.UI.TournamentScreens
{
}

namespace BRITEVEX.Arena.SlotoClubLogic.Analytics
{
}

// SideMenuPresenter imports these two of another version (windows, objective progress) and takes nothing from them.
namespace BRITEVEX.Arena.windows
{
}

namespace ObjectiveProgress
{
}

// Imported by SlotoCardsBingoIconController from another version, nothing of it used there.
namespace BRITEVEX.Contracts.LevelMap.View.DependencyInjection
{
}

// ExtendGiftCardsResultController imports it, nothing of it used.
namespace BRITEVEX.PurchaseGifts.Arena.Controller.SplitPurchase.Data
{
}

// The bottom panel's bonus boosters controllers (BonusBoostersController, BonusPurchaseRecoveryController) and
// HrPowerController import a UI namespace of another version's toolkit and use none of its types: declared for their usings.
namespace TJe.UI
{
}

// TopPanelLoginController and TopPanelIdentityController import this from another version; nothing they use comes from it.
namespace BRITEVEX.Localization.API
{
}

// SplashScreenBuilder imports these of other versions (the arena's scenes, states and static assets, the first-run
// experience's views, the hero game's scenes) and takes nothing from them.
namespace BRITEVEX.Arena.Scenes
{
}

namespace BRITEVEX.Arena.States
{
}

namespace BRITEVEX.Arena.StaticAssets
{
}

namespace BRITEVEX.FRE.Views
{
}

namespace BRITEVEX.HeroGame.Core.Scenes
{
}

// UserBonusController (Gifts.Controller) imports these from another version (the money balance settings, the memory
// repository, the error popups, the events' metadata, the MFE slot's api, the scene loader, the localization, the game
// settings, the segmentation menu's stickers and navigation, the tokenized texts, the gifts' events and popups, the unlock
// feature, the analytics, the simple money settings, the Renvatra gift popup); nothing it uses comes from them.
namespace Managers.MoneyBalance.API.Settings.Model
{
}

namespace MemoryRepository.Context
{
}

namespace MemoryRepository.Repository.Abstract
{
}

namespace BRITEVEX.Alert.Popup.Errors.API
{
}

namespace BRITEVEX.EventBusExtensions.EventsMetadata
{
}

namespace BRITEVEX.EventBusExtensions.Extensions
{
}

namespace BRITEVEX.Shared.Gifts.Model.PopUps
{
}

namespace BRITEVEX.MfeSlot.Api.Commands
{
}

namespace BRITEVEX.Shared.SceneLoader
{
}

namespace BRITEVEX.Localization.Api
{
}

namespace BRITEVEX.GameSettings.API
{
}

namespace SM.Segmentation.Menu.Stickers
{
}

namespace BRITEVEX.Shared.Events.SegmentationMenu
{
}

namespace BRITEVEX.Shared.Factory.Tokenized.ReplaceTokenRules
{
}

namespace BRITEVEX.Shared.Gifts.Events
{
}

namespace BRITEVEX.Model.UnlockFeature
{
}

namespace BRITEVEX.UnlockFeature
{
}

namespace BRITEVEX.Shared.Utils.Contracts
{
}

namespace BRITEVEX.Analytic
{
}

namespace BRITEVEX.Shared.Segmentation.Navigation
{
}

namespace BRITEVEX.Shared.SimpleMoneyGivenSettings
{
}

namespace BRITEVEX.RenvatraGift.Popup
{
}

// imported by LottoBonusPremiumController (another version's bonus handlers; none stands here)
namespace BRITEVEX.Arena.Arena.LottoBonus.BonusHandler
{
}

// imported by LottoBonusPremiumController (another version's user bonus service contracts)
namespace BRITEVEX.Contracts.UserBonusService
{
}

// imported by LottoBonusPremiumController (another version's arena lotto user bonus models)
namespace BRITEVEX.UserBonuses.API.Arena.Lotto
{
}

// imported by LottoBonusController (another version's GUI canvases)
namespace BRITEVEX.Gui.Elements.Canvases
{
}

// Imported by NreFactoryController, which uses no type of them.
namespace BRITEVEX.Arena.Bootstrapping
{
}

namespace BRITEVEX.Arena.Promotion.Notibar
{
}

namespace BRITEVEX.Arena.Tournaments.Controllers
{
}

namespace BRITEVEX.Arena.Tournaments.Screens
{
}

// Imported by LoadScreenPopupsController, nothing of it used (no BRITEVEX.Arena file names an `Audio` it would hide).
namespace BRITEVEX.Arena.Audio
{
}

// SetGameSessionDataExtender imports it from another version; its GameSession is BRITEVEX.Shared.Common.Model's.
namespace BRITEVEX.Jackpot.Model.GameSession
{
}

// FaceliftModule imports its own project's namespace of another version (BRITEVEX.BindingsModule.Autofac); nothing it
// uses comes from there (RegisterBasedOnFeature is BRITEVEX.AutofacExtensions')
namespace BRITEVEX.BindingsModule.Autofac
{
}
