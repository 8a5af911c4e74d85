// The arena's BottomPanel view imports this namespace but uses none of its types in this version
// (its sounds play through the scene's own states); declared for the using directive.
namespace BRITEVEX.Shared.Sound
{
}
