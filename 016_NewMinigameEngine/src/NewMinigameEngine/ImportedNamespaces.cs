// Namespaces of other versions of the new mini-game engine that first-commit mini games import although no file of
// the first commit declares them and nothing they use comes from them (MiniGame26: Infra; MiniGame29: Logging; MiniGame37's
// rounds: Patterns, Reels.Rotation; MiniGame32's sub-rounds: Transformations, and Core.Orientation by an alias; MiniGame25: Util):
// declared empty so those imports stay valid.
namespace NewMinigameEngine.Infra
{
}

namespace NewMinigameEngine.Logging
{
}

namespace NewMinigameEngine.Patterns
{
}

namespace NewMinigameEngine.Reels.Rotation
{
}

namespace NewMinigameEngine.Transformations
{
}

namespace NewMinigameEngine.Core.Orientation
{
}

namespace NewMinigameEngine.Util
{
}
