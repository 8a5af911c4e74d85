// Imported by the machines' DefaultBottomPanelComponent, which takes no type from it; declared for the using directive.
namespace BRITEVEX.Shared.Components
{
}
