// Imported by the arena's TopPanelController, which takes no type from it; declared for the using directive.
namespace BRITEVEX.Shared.OpenXPCapI
{
}
