namespace BRITEVEX.Shared.API.Model.Common
{
}
