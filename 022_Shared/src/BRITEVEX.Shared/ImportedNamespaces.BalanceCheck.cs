namespace BRITEVEX.Contracts.Boosters
{
}
