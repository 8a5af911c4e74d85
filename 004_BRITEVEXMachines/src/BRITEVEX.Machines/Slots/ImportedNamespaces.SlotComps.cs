// A namespace of another version of the machines library that CamelotSwordIndicatorComponent (Game42) imports
// although nothing it uses comes from it (no file of the first commit declares it): declared so that import stays valid.
namespace BRITEVEX.Machines.Slots.Components.BottomPanelItems
{
}
