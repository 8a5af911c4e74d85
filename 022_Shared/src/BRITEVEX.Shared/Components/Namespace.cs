namespace BRITEVEX.Shared.Components
{
}
