// OldBootstrapperForSlots (021) imports this namespace of another version's wheel service and uses no type of it; no
// source of the first commit declares it: declared empty so that import stays valid.
namespace BRITEVEX.Shared.Wheel.Service
{
}
