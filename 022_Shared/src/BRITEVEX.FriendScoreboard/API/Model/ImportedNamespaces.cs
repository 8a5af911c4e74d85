namespace BRITEVEX.Events.API.Model
{
}

namespace BRITEVEX.Events.Contracts.Scoreboard
{
}
