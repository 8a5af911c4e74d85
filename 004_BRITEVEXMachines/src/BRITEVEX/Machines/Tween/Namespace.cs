// Imported (using BRITEVEX.Machines.Tween) by MiniGame12 without using any type of it.
namespace BRITEVEX.Machines.Tween { }
