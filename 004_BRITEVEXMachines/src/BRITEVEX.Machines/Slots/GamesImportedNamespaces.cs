// Namespaces of other versions of the machines library that the machines' SlotComponentsNN and game files import
// although nothing they use comes from them (no file of the first commit declares them; the types those files name
// stand elsewhere): declared so those imports stay valid.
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

// SlotComponents318 names it in a using alias (FreeFallIconModelComponent) and uses nothing of it; the machines it
// replaces take BRITEVEX.Machines.Slots.Components.IconModelComponent, and SlotComponents292/298/325 and
// SlotComponentsFeatureMatrix import both that namespace and FreeFallSlot.Components, so a type of this name would
// make their IconModelComponent ambiguous. Declared so that alias resolves.
namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components.IconModelComponent
{
}
