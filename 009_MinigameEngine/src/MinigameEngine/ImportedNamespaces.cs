// Namespaces of other versions of the mini-game engine that first-commit mini games import although no file of the
// first commit declares them and nothing they use comes from them (MiniGame26: Managers; MiniGame31: Core.Interface;
// MiniGame50's FonzieGame: Infrastructure.MainObjects): declared empty so those imports stay valid.
namespace MinigameEngine.Managers
{
}

namespace MinigameEngine.Core.Interface
{
}

namespace MinigameEngine.Infrastructure.MainObjects
{
}
