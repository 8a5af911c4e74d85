// Imported by the arena's BoostersTutorialService, which takes no type from it; declared for the using directive.
namespace BRITEVEX.Shared.Mabo
{
}
