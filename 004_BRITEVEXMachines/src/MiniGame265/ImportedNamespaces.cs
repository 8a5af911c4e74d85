// Namespaces of other versions that MiniGame265's rounds import although no file of the first commit declares
// them and nothing they use comes from them (PandaRound: the global MinigameStates and
// BRITEVEX.Gaming.Game.MiniGames.Round_1.Models): declared empty so those imports stay valid.
namespace MinigameStates
{
}

namespace BRITEVEX.Gaming.Game.MiniGames.Round_1.Models
{
}
