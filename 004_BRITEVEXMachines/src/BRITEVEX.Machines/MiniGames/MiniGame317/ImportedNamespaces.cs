namespace GSkin
{
}

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Presenters
{
}
