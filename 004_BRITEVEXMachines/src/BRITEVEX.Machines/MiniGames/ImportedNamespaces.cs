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
