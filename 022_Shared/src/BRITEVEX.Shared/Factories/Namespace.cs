namespace BRITEVEX.Shared.Factories
{
}
