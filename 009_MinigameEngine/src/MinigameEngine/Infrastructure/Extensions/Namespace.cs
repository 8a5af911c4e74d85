// MiniGameEngine imports this namespace of the mini game infrastructure but uses none of its types in this
// version (its scene helpers are in Executor.Extensions, its rounds in MinigameEngine.Core); declared for the using directive.
namespace MinigameEngine.Infrastructure.Extensions
{
}
