// FaceliftArenaPanel (021) imports BRITEVEX.Shared.Machines.Models.GameIcon, which no file of the first commit
// declares, and uses nothing of it (its icon types come from Machines.Views.GameIcon and Logic.GameIcon):
// declared so the import stays valid.
namespace BRITEVEX.Shared.Machines.Models.GameIcon
{
}
