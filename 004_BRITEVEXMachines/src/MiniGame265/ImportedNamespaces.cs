namespace MinigameStates
{
}

namespace BRITEVEX.Gaming.Game.MiniGames.Round_1.Models
{
}
