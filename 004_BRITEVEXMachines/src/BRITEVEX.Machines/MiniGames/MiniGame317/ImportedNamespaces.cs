// MiniGame317's files import these namespaces (other versions' names: a skinning library, a presenters folder)
// but use none of their types; declared for the using directives.
namespace GSkin
{
}

namespace BRITEVEX.Machines.MiniGames.MiniGame317.Presenters
{
}
