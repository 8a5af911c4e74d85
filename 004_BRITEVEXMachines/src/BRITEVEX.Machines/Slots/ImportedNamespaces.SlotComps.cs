// Namespaces of other versions of the machines library that machine files import although nothing they use comes
// from them (no file of the first commit declares them): declared so those imports stay valid.
// CamelotSwordIndicatorComponent (Game42):
namespace BRITEVEX.Machines.Slots.Components.BottomPanelItems
{
}

// ImmortalWinsGiftPopupsComponent (Game279):
namespace BRITEVEX.Machines.Controllers.Popups.BonusFinishPopups
{
}

// ReelsActionDataBuilderPassiveLogicComponent (ReelActions.DefaultBehavior):
namespace SlotMachine.Outcome.ResultActions.ReelActions
{
}

// FastCashWinLinesFeatureDataBuilder, FastCashWinLinesFeatureActionSource (Features.Builders.WinLines):
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Wheel.FeaturesDataContract
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.PlugIns
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.RepeatedWinLines
{
}

// MultiEngineFakeReelsIconEnumeratorComponent (FakeReels):
namespace BRITEVEX.Machines.Slots.Components.Contracts
{
}

// DefaultWinLinesFeatureActionSource (Features.Builders.WinLines):
namespace BRITEVEX.Machines.Slots.Games.Common.Actions.SpecialIcons
{
}

// ViewReelsIconTextSourceCommand (its trigger filters are BRITEVEX.Machines.Networking.Model's NreFeaturesTriggerExtensions):
namespace BRITEVEX.Machines.Slots.Games.Common.CommonMethods
{
}

// AutoClosableHandlerComponent (its IAutoClosable is SYDENOR.Common.Navigation's):
namespace BRITEVEX.Machines.Slots.Components.Framework
{
}

// SimpleFreeFallActionPlanBuilderComponent (its FreeFallActionPlanBuilder is BRITEVEX.Machines.Slots.FreeFallSlot's):
namespace BRITEVEX.Machines.Slots.Games.Common.ActionPlanBuilder
{
}

// MultiEngineGameStateMachineComponent (its bet change, game field animator and bonus restore types stand elsewhere):
namespace BRITEVEX.Machines.Slots.Components.BetChange
{
}

namespace BRITEVEX.Machines.Slots.Games.Walking.GameFieldAnimator
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.BonusRestore
{
}

// ReelsJackpotDuringWinlinesForMultiReelAnimationCommandOld (the cash slot's older reels jackpot command) imports this
// namespace (another version's content engine) and takes no type of it; declared for its using directive.
namespace BRITEVEX.Machines.Slots.Content.Engine
{
}
