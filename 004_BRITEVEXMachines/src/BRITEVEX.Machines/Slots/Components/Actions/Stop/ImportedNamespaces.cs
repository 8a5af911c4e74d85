// Imported (with `using`) by SingleReelStopAction and ReelStopAction, which take no type from them:
// declared so the imports resolve.
namespace BRITEVEX.Machines.Static { }
namespace BRITEVEX.Machines.Constants { }
namespace BRITEVEX.Machines.Slots.Components.ImmediatelyStop { }
