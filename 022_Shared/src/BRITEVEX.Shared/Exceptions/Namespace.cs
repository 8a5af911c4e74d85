namespace BRITEVEX.Shared.Exceptions
{
}
