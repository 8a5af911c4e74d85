// Namespaces that PaymentPageController, BuyLuckySpinController and GiftsPopupController import from other versions although nothing
// they use comes from them (no source of the first commit declares them): declared so those imports stay valid.
namespace BRITEVEX.Shared.Outer.View.Common
{
}

namespace BRITEVEX.Shared.Outer.View.Common.Balance
{
}

namespace BRITEVEX.Shared.Payments.Event
{
}

namespace BRITEVEX.Shared.GoogleAnalytics
{
}
