namespace BRITEVEX.Machines.Slots.Components.BottomPanelItems
{
}

namespace BRITEVEX.Machines.Controllers.Popups.BonusFinishPopups
{
}

namespace SlotMachine.Outcome.ResultActions.ReelActions
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Wheel.FeaturesDataContract
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.PlugIns
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.RepeatedWinLines
{
}

namespace BRITEVEX.Machines.Slots.Components.Contracts
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Actions.SpecialIcons
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.CommonMethods
{
}

namespace BRITEVEX.Machines.Slots.Components.Framework
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.ActionPlanBuilder
{
}

namespace BRITEVEX.Machines.Slots.Components.BetChange
{
}

namespace BRITEVEX.Machines.Slots.Games.Walking.GameFieldAnimator
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Commands.BonusRestore
{
}

namespace BRITEVEX.Machines.Slots.Content.Engine
{
}
