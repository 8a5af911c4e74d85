// A namespace of another version of the shared library: FreeSpinsPlayedOnPopupsSoundComponent imports it although
// nothing it uses comes from it (no file of the first commit declares it): declared so the import stays valid.
namespace BRITEVEX.Shared.GameScript.Models
{
}
