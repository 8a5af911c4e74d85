namespace BRITEVEX.Machines.Models
{
}

namespace BRITEVEX.Machines.Models.AutomationTest
{
}

namespace BRITEVEX.Machines.Models.Logic
{
}

namespace BRITEVEX.Machines.Models.Logic.Collections
{
}

namespace BRITEVEX.Machines.Models.Rewards.Base
{
}

namespace BRITEVEX.Machines.Models.User
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Modifiers
{
}

namespace BRITEVEX.Machines.Icons
{
}

namespace BRITEVEX.Machines.Networking.Model.Dto
{
}

namespace BRITEVEX.Machines.Slots.Components.FakeReels.UnifiedModels
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Progressive
{
}

namespace BRITEVEX.Machines.Utils.Layout.StandardView
{
}

namespace BRITEVEX.Machines.Slots.Components.Features
{
}

namespace ReelsEngine.NewLib.Icons
{
}

namespace BRITEVEX.Machines.Slots.Components.EngineChoosers
{
}

namespace BRITEVEX.Machines.Slots.Teasers
{
}

namespace BRITEVEX.Machines.Slots.Teasers.Initializer
{
}

namespace BRITEVEX.Machines.Slots.Systems.Jackpots
{
}

namespace BRITEVEX.Machines.Logging
{
}

namespace BRITEVEX.Machines.Common
{
}

namespace BRITEVEX.Machines.Slots.Components.Common
{
}

namespace BRITEVEX.Machines.Slots.Components.ControlsComponents.Panels.Bonus
{
}

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.GiftPopups
{
}

namespace BRITEVEX.Machines.LogsFacade
{
}

namespace BRITEVEX.Machines.UI.Models
{
}

namespace EvteroExt.Engines
{
}

namespace BRITEVEX.GamePlatform.Core.CrossPlatform.Helpers
{
}

namespace BRITEVEX.GamePlatform.ScreenBase.Media.Logic
{
}

namespace BRITEVEX.Machines.Slots.StateMachines.BonusFlow
{
}

namespace BRITEVEX.Machines.Factories
{
}

namespace BRITEVEX.Machines.Networking.Api
{
}

namespace BRITEVEX.Machines.Networking.Model.Don
{
}

namespace BRITEVEX.Machines.Networking.Provider
{
}

namespace BRITEVEX.AnimationActions.Common.ReferenceSource
{
}

namespace ClassExtension
{
}

namespace BRITEVEX.Machines.Slots.Components.Balance
{
}

namespace BRITEVEX.Machines.UI.WelcomeBonus
{
}

namespace BRITEVEX.Machines.UI.Dto
{
}

namespace BRITEVEX.Machines.Contracts.BetRanges
{
}

namespace Seahawk.SDK
{
}

namespace Seahawk.SDK.CodeContracts
{
}

namespace Seahawk.SDK.Resource
{
}

namespace Seahawk.SDK.Statements.Contracts
{
}

namespace BRITEVEX.Machines.Slots.RespinsSlot.InGame
{
}

namespace BRITEVEX.Machines.Slots.Utility
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Base
{
}

namespace BRITEVEX.Machines.UI.Indicators
{
}

namespace BRITEVEX.Machines.Contracts.BetCalculating
{
}

namespace BRITEVEX.Machines.Slots.Reels.Contracts.Chips
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Extensions
{
}

namespace BRITEVEX.Machines.Networking.Extensions
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot.Info
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Data.Stop
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Data.Summer
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Interfaces
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Interval
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Interval.ActionTypes
{
}

namespace MinigamePlatform
{
}

namespace BRITEVEX.Machines.Slots.RespinsSlot.Events
{
}

namespace BRITEVEX.Machines.FeatureComponents
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Data.Update
{
}

namespace BRITEVEX.Machines.Slots.Components.FriendBonusImpulseChange
{
}

namespace BRITEVEX.Machines.Slots.Components.Blocks.Position
{
}

namespace BRITEVEX.Machines.Slots.Components.GameFieldView
{
}

namespace BRITEVEX.Machines.Slots.Components.VisibilityController
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.GameFieldView.Position
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.TimeScale
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Anticipation.Config
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.FeatureReel.Dto
{
}

namespace BRITEVEX.Machines.Slots.Components.GameNarratives
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.Popup
{
}

namespace BRITEVEX.Machines.Stuff.GameConfig
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.IconChangers
{
}

namespace BRITEVEX.Machines.Controllers.SlotEngineEvents
{
}

namespace BRITEVEX.Machines.Networking.Exceptions
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.States
{
}

namespace BRITEVEX.SlotEventDispatcher.Interfaces
{
}

namespace BRITEVEX.Machines.Slots.Components.DefaultBalanceSetter
{
}

namespace BRITEVEX.AnimationPlayer.Events.Params
{
}

namespace BRITEVEX.Machines.SlotEngine.ReactionExecutors
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.States
{
}

namespace BRITEVEX.Machines.Slots.Milestone
{
}

namespace BRITEVEX.Machines.Slots.Updater
{
}

namespace BRITEVEX.Machines.Slots.Components.Complex
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Widgets
{
}

namespace BRITEVEX.Machines.Slots.Configs
{
}

namespace BRITEVEX.Machines.Slots.Components.Popups.Entity.Model
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.DelayedActionComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.Common.BaseGame.Cheats
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.BaseGame.Dispatcher.Events
{
}

namespace BRITEVEX.Machines.Slots.Runtime
{
}

namespace BRITEVEX.Machines.MiniGames.Engine
{
}

namespace BRITEVEX.Machines.Slots.Components.Freespins
{
}

namespace BRITEVEX.Machines.Networking.Model.Response.slot.base_game
{
}

namespace BRITEVEX.Machines.Networking.Model.Response.slot.base_game.spin.win_line_multiplier
{
}

namespace BRITEVEX.Machines.Networking.Model.Response.slot.common
{
}

namespace BRITEVEX.Machines.Slots.Components.SeparateEmotions.Implementation.Main
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Wild
{
}

namespace BRITEVEX.Machines.UI.Strips
{
}

namespace BRITEVEX.Machines.Slots.V3.Components
{
}

namespace BRITEVEX.Analytics.Extensions
{
}

namespace BRITEVEX.Contracts.Components
{
}

namespace BRITEVEX.Games.API.Messages
{
}

namespace BRITEVEX.Machines.Controllers.Common.Interstitial
{
}

namespace BRITEVEX.Machines.Slots.Common.SlotEvents
{
}

namespace BRITEVEX.Machines.Controllers.Promotions.Panels
{
}

namespace BRITEVEX.Machines.Controllers.Promotions.Common
{
}

namespace BRITEVEX.Machines.Associators
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.SlotState.Reel
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Utils
{
}
