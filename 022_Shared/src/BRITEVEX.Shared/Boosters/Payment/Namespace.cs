// PaymentPagePopup imports these namespaces but uses none of their types (its BoosterScene is the one of
// BRITEVEX.Shared.Payments.View); declared for the using directives.
namespace BRITEVEX.Shared.Boosters.Payment.Scene.Views
{
}

namespace BRITEVEX.Shared.Boosters.Payment.Utils
{
}
