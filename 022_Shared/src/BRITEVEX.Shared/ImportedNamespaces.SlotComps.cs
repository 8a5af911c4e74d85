namespace BRITEVEX.Shared.Storage
{
}
