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

namespace BRITEVEX.Common.Core.Utils
{
}

namespace BRITEVEX.Orchestrator.Registration.Interfaces
{
}

namespace BRITEVEX.Shared.Common.Utility
{
}

namespace BRITEVEX.Shared.WalletDomain
{
}

namespace GameServer.API
{
}

namespace BRITEVEX.Analytics.Events
{
}

namespace BRITEVEX.Gifts.API.Sharing
{
}

namespace BRITEVEX.Shared.Tournamania.Events
{
}

namespace BRITEVEX.Shared.Common.Services
{
}

namespace BRITEVEX.Shared.DataStorage
{
}

namespace BRITEVEX.Contracts.AppsFlyer.V2
{
}

namespace BRITEVEX.InApp.API.Events
{
}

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

namespace ContentSystem.Assets
{
}

namespace BRITEVEX.Analytics.RenvatraEvents
{
}

namespace BRITEVEX.Shared.TotalRewardsSocial.Model.Analytics
{
}

namespace BRITEVEX.Shared.Payment
{
}

namespace BRITEVEX.Shared.Price
{
}

namespace BRITEVEX.Features.Api.Bonus
{
}

namespace BRITEVEX.Shared.CQRS
{
}

namespace BRITEVEX.Shared.Quareno
{
}

namespace BRITEVEX.Shared.Gifts.Views
{
}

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

namespace BRITEVEX.Clans.Arena.UI
{
}

namespace PaymentPageTemplate.API.Controller.Benefits.Events
{
}

namespace BRITEVEX.WelcomeBonus.API
{
}

namespace BRITEVEX.Contracts.Promotions
{
}

namespace BRITEVEX.Promotions.Service
{
}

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

namespace BRITEVEX.Contracts.Slots.Features.PersonalJackpots
{
}

namespace BRITEVEX.Shared.Context
{
}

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

namespace BRITEVEX.Contracts.Versioning
{
}

namespace BRITEVEX.AutofacExtensions.Resources
{
}

namespace BRITEVEX.CommonViews.View
{
}

namespace BRITEVEX.Promotions.Utils
{
}

namespace BRITEVEX.EventsBus.Events.Popups
{
}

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

namespace BRITEVEX.Bakery.Commands
{
}

namespace BRITEVEX.Payments.Service
{
}

namespace BRITEVEX.RewardedVideos.API.Model.BonusModels
{
}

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

namespace BRITEVEX.Shared.Mobile
{
}

namespace BRITEVEX.Promotions.Model.Gift
{
}

namespace BRITEVEX.Shared.ScreenManagement
{
}

namespace BRITEVEX.Shared.SoundManagement
{
}

namespace BRITEVEX.Analytics.Model
{
}

namespace App.Shared.Components.Canvases
{
}

namespace BRITEVEX.UserBonuses.API.Events
{
}

namespace BRITEVEX.UserBonuses.UI.Strategy
{
}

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

namespace BRITEVEX.Analytics.StandardizedEvents.Args
{
}

namespace SocialNetwork.Facebook.Converters
{
}

namespace Cards.API
{
}

namespace EventFilters
{
}

namespace BRITEVEX.Shared.Experiments
{
}

namespace BRITEVEX.Shared.Experiments.CustomerExperience.Features.WinMoreBonus
{
}

namespace BRITEVEX.Shared.Settings.Gifts
{
}

namespace BRITEVEX.Contracts.ABTesting
{
}

namespace BRITEVEX.Contracts.Feature
{
}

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

namespace BRITEVEX.Shared.FirstStart
{
}

namespace BRITEVEX.Tutorial.UI.Popups
{
}

namespace BRITEVEX.Shared.ReactiveMessages
{
}

namespace BRITEVEX.Bonuses.Utils
{
}

namespace BRITEVEX.CommonViews.Views
{
}
