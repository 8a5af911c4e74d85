namespace SM.API.Contract.Common.Dto.Offers
{
}

namespace SM.APIClient.ResponseContainer
{
}

namespace SM.Addressables
{
}

namespace SM.Addressables.Controllers
{
}

namespace SM.Ads
{
}

namespace SM.Ads.Installation
{
}

namespace SM.Ads.Redirects.BraheTrack
{
}

namespace SM.Ads.Rotations
{
}

namespace SM.AnimationBuilder.Contracts
{
}

namespace SM.AnimationBuilder.Contracts.ActionFactories
{
}

namespace SM.Api.Walls
{
}

namespace SM.ArcDeTriompheBonus.Registration
{
}

namespace SM.Audio
{
}

namespace SM.Base.Configuration
{
}

namespace SM.Base.GameSession
{
}

namespace SM.Base.Utility
{
}

namespace SM.Boom.UI
{
}

namespace SM.Bootstrap
{
}

namespace SM.Bootstrap.Diagnostics
{
}

namespace SM.Bootstrap.Domain.Diagnostics
{
}

namespace SM.Bootstrap.Launching
{
}

namespace SM.Bootstrap.Layers
{
}

namespace SM.Bootstrap.Logic
{
}

namespace SM.Bootstrap.Logic.Layers.Lifecycle
{
}

namespace SM.Bootstrap.Logic.Start
{
}

namespace SM.Bootstrap.Mocks
{
}

namespace SM.CashOrSmashBonus.Registration
{
}

namespace SM.Challenges.Controller
{
}

namespace SM.Challenges.Manager
{
}

namespace SM.Challenges.Model
{
}

namespace SM.ClansChallenges.API.Public.Command
{
}

namespace SM.ClansChallenges.API.Public.Model
{
}

namespace SM.Client.Common.HttpManager
{
}

namespace SM.Common.Advertisement
{
}

namespace SM.Common.Common
{
}

namespace SM.Common.Common.EventsConfigs
{
}

namespace SM.Common.Infrastructure
{
}

namespace SM.Common.Log
{
}

namespace SM.Common.Logic.ConfigVersions
{
}

namespace SM.Common.WarningOverlay
{
}

namespace SM.Common.Windows.WindowsManager
{
}

namespace SM.Configs
{
}

namespace SM.ConfirmationDialog.Api.Infra
{
}

namespace SM.Core
{
}

namespace SM.Effects
{
}

namespace SM.Effects.Arrows
{
}

namespace SM.Effects.Pages
{
}

namespace SM.Effects.Pages.NeonNights
{
}

namespace SM.Effects.Pages.Persistent
{
}

namespace SM.Effects.Particles
{
}

namespace SM.Effects.Popups
{
}

namespace SM.Effects.Premium.Machines
{
}

namespace SM.Effects.Tournaments
{
}

namespace SM.Effects.Tutorial
{
}

namespace SM.EiffelTowerBonus.Registration
{
}

namespace SM.ElevatorMiniGame.Api.Model
{
}

namespace SM.ElevatorMiniGame.Api.Parameters
{
}

namespace SM.Emotions.API.Model
{
}

namespace SM.Entities
{
}

namespace SM.Entities.Awards
{
}

namespace SM.Entities.SupportPages
{
}

namespace SM.Estimates
{
}

namespace SM.EventBus.V3
{
}

namespace SM.FOS.Sound
{
}

namespace SM.Facebook
{
}

namespace SM.Facebook.Session
{
}

namespace SM.FancyWheelsBonus.Registration
{
}

namespace SM.Features
{
}

namespace SM.Features.GameIcons.Helpers
{
}

namespace SM.Features.Notifications
{
}

namespace SM.Frames.API.Frames
{
}

namespace SM.GameSeal.API
{
}

namespace SM.GameSettings.Bootstrap
{
}

namespace SM.Gameconfig.API
{
}

namespace SM.Gems.Controllers
{
}

namespace SM.Gui.Assets
{
}

namespace SM.Gui.Core
{
}

namespace SM.Gui.Core.PromotionImages
{
}

namespace SM.Gui.Lobby
{
}

namespace SM.Gui.MenuDialog
{
}

namespace SM.Gui.MyRoom
{
}

namespace SM.Gui.Pages
{
}

namespace SM.Gui.RemoveBonus
{
}

namespace SM.HGCore
{
}

namespace SM.HeroGameCore.Api
{
}

namespace SM.HeroGameCore.Api.Parameters
{
}

namespace SM.IoC.Common
{
}

namespace SM.Load.Names
{
}

namespace SM.Logging
{
}

namespace SM.LottoBonus.Model
{
}

namespace SM.Lucky8DiceBonus.Registration
{
}

namespace SM.MAAS.Machines.Registration
{
}

namespace SM.MBus.Injection
{
}

namespace SM.Machine.SSFF
{
}

namespace SM.MachinesContent.Api.MiniGames
{
}

namespace SM.Media
{
}

namespace SM.Media.Api
{
}

namespace SM.Media.AudioManagement
{
}

namespace SM.Media.Bonus
{
}

namespace SM.Media.Effects
{
}

namespace SM.Media.Lightning
{
}

namespace SM.Media.MoneyTree
{
}

namespace SM.Media.MusicManagement
{
}

namespace SM.Media.Reel
{
}

namespace SM.Migration.Base.Bootstrapper
{
}

namespace SM.Mobile.Shared.Experiments
{
}

namespace SM.Mobile.SocialLogin.AppleSignIn.Settings
{
}

namespace SM.Monetization
{
}

namespace SM.Monetization.View
{
}

namespace SM.MoulinRougeBonus.Registration
{
}

namespace SM.Network
{
}

namespace SM.Network.Registration
{
}

namespace SM.Network.RequestConveyors
{
}

namespace SM.Network.Settings
{
}

namespace SM.NewsFeed.Registration
{
}

namespace SM.NotreDameBonus.Registration
{
}

namespace SM.Offerwall.Controller
{
}

namespace SM.PaymentPageFacelift.Command
{
}

namespace SM.PaymentPageFacelift.Model.PresentationBuilder
{
}

namespace SM.PaymentPageFacelift.Model.ValueCalculators
{
}

namespace SM.PaymentPageFacelift.Model.ValueCalculators.Mappers
{
}

namespace SM.PaymentPageFacelift.Service
{
}

namespace SM.PaymentsWebView.Common.Model
{
}

namespace SM.Platform.Utility
{
}

namespace SM.ReelsEngine.API.Components
{
}

namespace SM.RemoteResources
{
}

namespace SM.RemoteResources.Data
{
}

namespace SM.RemoteResources.Downloads
{
}

namespace SM.RestoreYourBalance.Controller
{
}

namespace SM.RestoreYourBalance.View
{
}

namespace SM.RewardedAdvertisements
{
}

namespace SM.RoyalFlipBonus.Registration
{
}

namespace SM.Scene.Common
{
}

namespace SM.SceneManagement
{
}

namespace SM.Segmentation.API.Commands
{
}

namespace SM.Segmentation.API.Components
{
}

namespace SM.Segmentation.API.Contracts
{
}

namespace SM.Segmentation.API.FeatureConfigs
{
}

namespace SM.Segmentation.API.FeatureExtension
{
}

namespace SM.Segmentation.API.Features
{
}

namespace SM.Segmentation.API.Model
{
}

namespace SM.Segmentation.Api
{
}

namespace SM.Segmentation.Common
{
}

namespace SM.Segmentation.Dto
{
}

namespace SM.Segmentation.Inbox
{
}

namespace SM.Segmentation.Model
{
}

namespace SM.SlotSnakes
{
}

namespace SM.SlotStateMachine.Machine
{
}

namespace SM.SlotStateMachine.Machine.StringEvents
{
}

namespace SM.SlotStateMachine.Machine.WaitKeyState
{
}

namespace SM.SlotStateMachine.Machine.WinBoardState
{
}

namespace SM.SlotStateMachine.Models
{
}

namespace SM.Slots
{
}

namespace SM.Slots.Business.Tournaments
{
}

namespace SM.Slots.Conversion
{
}

namespace SM.Slots.Core
{
}

namespace SM.Slots.Core.CommandProcessing
{
}

namespace SM.Slots.Core.Resoures
{
}

namespace SM.Slots.Core.Restore
{
}

namespace SM.Slots.Core.Restore.Dialogs
{
}

namespace SM.Slots.Core.Restore.GuestRestore
{
}

namespace SM.Slots.Core.Singular
{
}

namespace SM.Slots.Gui.LoadingOverview
{
}

namespace SM.Slots.Gui.Pages.AutoSpinIntro
{
}

namespace SM.Slots.Gui.Pages.Contests
{
}

namespace SM.Slots.Gui.Pages.Lucky_Screen__the_Lighthouse_Keeper_
{
}

namespace SM.Slots.Gui.Shop.PiggyBank
{
}

namespace SM.Slots.Pages
{
}

namespace SM.Slots.Pages.SlotFactory
{
}

namespace SM.Slots.Persist.Domain
{
}

namespace SM.Slots.ReelsMachines
{
}

namespace SM.Slots.ReelsMachines.FreeSpins
{
}

namespace SM.Slots.Slots.Classic
{
}

namespace SM.Slots.Slots.Classic.Room3
{
}

namespace SM.Slots.Slots.Happiness.Bonus
{
}

namespace SM.Slots.Slots.Happiness.Room3
{
}

namespace SM.Slots.Storage.Repository
{
}

namespace SM.Slots.Storage.Repository.Goods
{
}

namespace SM.Slots.UI.Popups.MegaBonus
{
}

namespace SM.Slots.Utility.Language
{
}

namespace SM.SocialNetwork
{
}

namespace SM.SocialNetwork.Core
{
}

namespace SM.SocialNetwork.Core.Tournament
{
}

namespace SM.SrcStateMachine.Commands
{
}

namespace SM.TableTennisHollywood.Pages
{
}

namespace SM.TextValueFormatter.Implementation.API
{
}

namespace SM.Tournaments.API
{
}

namespace SM.Tournaments.Icons
{
}

namespace SM.Tutorials
{
}

namespace SM.Tutorials.Concept
{
}

namespace SM.UI
{
}

namespace SM.UI.Controls
{
}

namespace SM.UI.Raffles
{
}

namespace SM.UnlockFeature.MenuButtons
{
}

namespace SM.UnlockFeature.Model.Dto
{
}

namespace SM.UnlockFeature.Utils.Model.Extensions
{
}

namespace SM.UserInfo
{
}

namespace SM.UserInfo.Api
{
}

namespace SM.UserInfo.Api.Dto
{
}

namespace SM.UserScore.Service
{
}

namespace SM.Utils
{
}

namespace SM.Utils.Extensions
{
}

namespace SM.Utils.Stream
{
}

namespace SM.Version
{
}

namespace SM.Visual
{
}

namespace SM.Wallet.Balance
{
}

namespace SM.Wallet.Balance.BalanceImpl
{
}

namespace SM.Wallet.Balance.Contracts.Types
{
}

namespace SM.WheelOfStarsV2.API.Context
{
}

namespace SM.WhoWantsToBeAMillionaire.Registration
{
}
