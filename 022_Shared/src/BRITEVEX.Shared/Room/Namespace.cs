namespace BRITEVEX.Shared.Room
{
}
