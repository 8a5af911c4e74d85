namespace BRITEVEX.Shared.Common.Views.Labels
{
}
