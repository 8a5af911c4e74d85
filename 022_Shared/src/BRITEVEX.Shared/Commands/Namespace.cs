namespace BRITEVEX.Shared.Commands
{
}
