namespace BRITEVEX.Shared.Resources.Extensions
{
}
