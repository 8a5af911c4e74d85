namespace BRITEVEX.Shared.API.Model.Purchase
{
}
