namespace BRITEVEX.Shared.Machines.Models.GameIcon
{
}
