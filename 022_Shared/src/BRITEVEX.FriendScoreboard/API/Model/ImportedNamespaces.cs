// FriendScoreModel and FriendScoreboardViewModel import these namespaces (another version's events feature)
// but use none of their types; declared for their using directives.
namespace BRITEVEX.Events.API.Model
{
}

namespace BRITEVEX.Events.Contracts.Scoreboard
{
}
