// Imported only (PaymentPageUserActionEvent.cs's events use no type of it).
namespace BRITEVEX.Shared.API.Model.Purchase
{
}
