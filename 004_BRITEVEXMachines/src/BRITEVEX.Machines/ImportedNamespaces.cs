// Namespaces of other versions of the machines library that first-commit files import although nothing they use
// comes from them (no file of the first commit declares them; the types those files name stand elsewhere):
// declared so those imports stay valid.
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
    // Imported by BRITEVEX.Machines.Slots.Games.Common.GameFieldPresenter.GameFieldModel, which uses no type of it
    // (its ReferenceSource is BRITEVEX.Machines.Slots.Games.Common.ReferenceObject's).
}

namespace ClassExtension
{
    // Imported by BRITEVEX.Machines.Slots.ConfigLoader, which uses no type of it (its extension methods come
    // from Evtero.Ext, Core and JsonParser.Implementation).
}

namespace BRITEVEX.Machines.Slots.Components.Balance
{
    // Imported by BRITEVEX.Machines.Slots.Games.Common.WinLinesExtensions, which uses no type of it; its classes
    // (BalanceDeltaCalculatorComponent ...) stand in files still out of the build.
}

namespace BRITEVEX.Machines.UI.WelcomeBonus
{
    // Imported by ServiceComponentsHolder, which uses no type of it.
}

namespace BRITEVEX.Machines.UI.Dto
{
    // Imported by IFaceliftBottomPanelPresenterFactory, which uses no type of it.
}

namespace BRITEVEX.Machines.Contracts.BetRanges
{
    // Imported by DefaultBetSelectionPopup (as Contracts.BetRanges), which uses no type of it.
}

// Seahawk.SDK: another product's name for the SDK this repository holds as BRITEVEX.Shared.Dev.Infrastructure
// (022: CodeContracts.CodeContract, Common.ISingleArgStatement). Machine files of that product import these;
// the types they use come from BRITEVEX.Shared.Dev.Infrastructure.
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

// Imported by the respins slot's feature transitions (004 Slots/RespinsSlot/Transitions), which use no type of them.
namespace BRITEVEX.Machines.Slots.RespinsSlot.InGame
{
}

namespace BRITEVEX.Machines.Slots.Utility
{
}

// Imported by the bet mode switcher and the cash slot's free-spins indicator, which use no type of them.
namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Base
{
}

namespace BRITEVEX.Machines.UI.Indicators
{
}

// Imported by DefaultBetSelectionPopupComponent (and StartFreeSpinsPopupComponent: Games.Common.Extensions), which use no
// type of them.
namespace BRITEVEX.Machines.Contracts.BetCalculating
{
}

namespace BRITEVEX.Machines.Slots.Reels.Contracts.Chips
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Extensions
{
}

// Imported by JackpotMinigameComponent, which uses no type of it.
namespace BRITEVEX.Machines.Networking.Extensions
{
}

// Imported by SegmentedMultipliersReelsJackpotModelInfoFactory, which uses no type of it (the newer home of ReelsJackpotModelInfo).
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Dto.ReelsJackpot.Info
{
}

// Imported by ReelsActionDataBuilderComponent, which uses no type of them.
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Data.Stop
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Data.Summer
{
}

// Imported by ConsecutiveAnticipatingReelsActionSourceComponent and MultiEngineAnticipatingReelsActionDataBuilderComponent, which use no type of it.
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.Interfaces
{
}

// Imported by NoBlinkReelsActionSourceComponent, which uses no type of them.
namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Interval
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.Interval.ActionTypes
{
}

// CustomCheatComponent imports this namespace (another version's mini game platform) but uses none of its types.
namespace MinigamePlatform
{
}

namespace BRITEVEX.Machines.Slots.RespinsSlot.Events
{
    // Imported by EndRespinsToScatter, which uses no type of it.
}

namespace BRITEVEX.Machines.FeatureComponents
{
    // Imported by FreeSpinsPickerGameComponent, which uses no type of it.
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

// imported by the newer bonus flow's models (StartBonusModel, EndBonusModel), which use nothing from them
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

// imported by StartBonusFreeSpinComponent, which uses nothing from it (the animation player's event parameters of another version)
namespace BRITEVEX.AnimationPlayer.Events.Params
{
}

// imported by CalaveraProgressiveDataBuilder, which uses nothing from it
namespace BRITEVEX.Machines.SlotEngine.ReactionExecutors
{
}

// imported by RouletteBonusComponent, which uses nothing from them
namespace BRITEVEX.Machines.Slots.Games.Common.States
{
}

namespace BRITEVEX.Machines.Slots.Milestone
{
}

namespace BRITEVEX.Machines.Slots.Updater
{
}

// imported by CustomPathStartFreespinsPopupComponent, which uses nothing from it
namespace BRITEVEX.Machines.Slots.Components.Complex
{
}

// imported by the QueenOfHearts maps, which use nothing from them
namespace BRITEVEX.Machines.Slots.Games.Common.Widgets
{
}

namespace BRITEVEX.Machines.Slots.Configs
{
}

// Imported by FreeFallRespinRecoveryComponent, which uses no type of them.
namespace BRITEVEX.Machines.Slots.Components.Popups.Entity.Model
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.DelayedActionComponents
{
}

namespace BRITEVEX.Machines.Slots.Components.Common.BaseGame.Cheats
{
    // Imported by SpinActivityNotificationComponent (as Common.BaseGame.Cheats), which uses no type of it.
}

namespace BRITEVEX.Machines.Slots.Games.Common.BaseGame.Dispatcher.Events
{
    // Imported by SpinActivityNotificationComponent (as Games.Common.BaseGame.Dispatcher.Events), which uses no type of it.
}

namespace BRITEVEX.Machines.Slots.Runtime
{
    // Imported by ProgressiveLockerComponent, which uses no type of it.
}

namespace BRITEVEX.Machines.MiniGames.Engine
{
    // Imported by BonusPreloaderStrategy, which uses no type of it.
}

namespace BRITEVEX.Machines.Slots.Components.Freespins
{
}

// Imported by SeparateEmotionsGameActionBuilderComponent (Slots/Components/SeparateEmotionsGameComponent.cs), which uses no
// type of them (the response model, wild and strips namespaces of another version).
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
    // Imported by SlotFactoryBase, which uses no type of it (AddExternalV3ResourceToV2RootSceneComponent, in the folder
    // of that name, stands in BRITEVEX.Machines.Slots.V3).
}

namespace BRITEVEX.Analytics.Extensions
{
    // Imported by FriendScoreboardNotificationComponent, which uses no type of it (its ApplyFunnel is the event builder's own).
}

// Imported by PetBookComponent, which uses no type of them.
namespace BRITEVEX.Contracts.Components
{
}

namespace BRITEVEX.Games.API.Messages
{
}

// Imported by MachineGamePreloaderController, which uses no type of it.
namespace BRITEVEX.Machines.Controllers.Common.Interstitial
{
}

// Imported by CashSlotBigIconRespinAnimationComponent (another version's slot events), which uses no type of it.
namespace BRITEVEX.Machines.Slots.Common.SlotEvents
{
}

// Imported by NreFactoryController (021), which uses no type of them.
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
