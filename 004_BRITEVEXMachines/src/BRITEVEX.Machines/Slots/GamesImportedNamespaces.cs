namespace BRITEVEX.Machines.Slots.Games.Game32
{
}

namespace BRITEVEX.Machines.Slots.Games.Game48
{
}

namespace BRITEVEX.Machines.Slots.Components.Reel
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.Anticipation
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLinesSchema
{
}

namespace BRITEVEX.Machines.Slots.Components.Actions.NoWinLines.Services
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Specification
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.SlotStates
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.Components
{
}

namespace BRITEVEX.Machines.Slots.Domains
{
}

namespace BRITEVEX.Machines.Slots.Games.Common.SlotGameStateMachine
{
}

namespace BRITEVEX.Machines.Slots.Common.Model
{
}

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components.IconModelComponent
{
}
