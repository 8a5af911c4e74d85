namespace BRITEVEX.Shared.Remote
{
}
