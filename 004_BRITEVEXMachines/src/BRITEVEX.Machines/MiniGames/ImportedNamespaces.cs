// Namespaces of other versions of the mini games that first-commit mini games import although no file of the
// first commit declares them and nothing they use comes from them (MiniGame29: Infra.Managers; MiniGame31:
// Infra.Components; MiniGame44: Infra.Data, Infra.Model, Infra.Model.TemplRush, Parameters, Helpers; MiniGame21's
// BackgroundRound: MiniGame21.Rounds.Round2; MiniGame37: Multipliers, and its rounds MiniGame37.Reels;
// MiniGame32: the global Rox; MiniGame25's converter: Component; LucyScratchCardPromotionMiniGame: Infra.LucyScratchCard): declared empty so those imports stay valid.
namespace BRITEVEX.Machines.MiniGames.Infra.Managers
{
}

namespace BRITEVEX.Machines.MiniGames.Infra.Components
{
}

namespace BRITEVEX.Machines.MiniGames.Infra.Data
{
}

namespace BRITEVEX.Machines.MiniGames.Infra.Model
{
}

namespace BRITEVEX.Machines.MiniGames.Infra.Model.TemplRush
{
}

namespace BRITEVEX.Machines.MiniGames.Parameters
{
}

namespace BRITEVEX.Machines.MiniGames.Helpers
{
}

namespace BRITEVEX.Machines.MiniGames.MiniGame21.Rounds.Round2
{
}

namespace BRITEVEX.Machines.MiniGames.Multipliers
{
}

namespace BRITEVEX.Machines.MiniGames.MiniGame37.Reels
{
}

namespace Rox
{
}

namespace BRITEVEX.Machines.MiniGames.Component
{
}

namespace BRITEVEX.Machines.MiniGames.Infra.LucyScratchCard
{
}
