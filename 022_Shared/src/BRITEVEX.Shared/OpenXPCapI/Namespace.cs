namespace BRITEVEX.Shared.OpenXPCapI
{
}
