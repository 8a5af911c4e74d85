namespace BRITEVEX.Shared.Common.Model.Items
{
}
