namespace BRITEVEX.Machines.Static { }
namespace BRITEVEX.Machines.Constants { }
namespace BRITEVEX.Machines.Slots.Components.ImmediatelyStop { }
