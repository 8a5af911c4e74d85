// A namespace the friend scoreboard's ScoreboardEntryViewModelBase imports although no file of the first commit that
// compiles declares it and nothing it uses comes from it: declared so that import stays valid.
namespace BRITEVEX.Friends.API.Model
{
}
