// Namespaces the friend scoreboard's files import although no file of the first commit that compiles declares them
// and nothing they use comes from them (ScoreboardEntryViewModelBase: BRITEVEX.Friends.API.Model;
// FriendScoreboardGiftingController: BRITEVEX.Shared.Collectibles.Controller): declared so those imports stay valid.
namespace BRITEVEX.Friends.API.Model
{
}

namespace BRITEVEX.Shared.Collectibles.Controller
{
}
