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

namespace BRITEVEX.Arena.Login.UI.WelcomeScreenBonus
{
}

namespace SlotoFest.Segmentation.Abstractions
{
}

namespace BRITEVEX.Arena.Resources
{
}

namespace BRITEVEX.Arena.Arena.ClassicRoom.InactiveUsers
{
}

namespace BRITEVEX.Arena.Arena.Apollo
{
}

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

namespace BRITEVEX.Arena.windows
{
}

namespace ObjectiveProgress
{
}

namespace BRITEVEX.Contracts.LevelMap.View.DependencyInjection
{
}

namespace BRITEVEX.PurchaseGifts.Arena.Controller.SplitPurchase.Data
{
}

namespace TJe.UI
{
}

namespace BRITEVEX.Localization.API
{
}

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

namespace BRITEVEX.Arena.Arena.LottoBonus.BonusHandler
{
}

namespace BRITEVEX.Contracts.UserBonusService
{
}

namespace BRITEVEX.UserBonuses.API.Arena.Lotto
{
}

namespace BRITEVEX.Gui.Elements.Canvases
{
}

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

namespace BRITEVEX.Arena.Audio
{
}

namespace BRITEVEX.Jackpot.Model.GameSession
{
}

namespace BRITEVEX.BindingsModule.Autofac
{
}
