// A namespace of another version that CamelotBottomPanelComponent (004, Game42) imports although nothing it uses
// comes from it (no file of the first commit declares it): declared so that import stays valid.
namespace BRITEVEX.Shared.Storage
{
}
