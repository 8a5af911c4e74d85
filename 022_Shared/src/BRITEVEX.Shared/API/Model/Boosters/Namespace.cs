namespace BRITEVEX.Shared.API.Model.Boosters
{
}
