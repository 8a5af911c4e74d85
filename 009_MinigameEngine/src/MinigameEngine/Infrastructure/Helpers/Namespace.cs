// MiniGameBase imports this namespace but uses none of its types in this version (its queue is
// MinigameEngine.Core.Helpers.QueueManager); declared for the using directive.
namespace MinigameEngine.Infrastructure.Helpers
{
}
