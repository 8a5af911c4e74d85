// Namespaces that PaymentPageController imports from another version although nothing it uses comes from them
// (no source of the first commit declares them): declared so those imports stay valid.
namespace BRITEVEX.Shared.Outer.View.Common
{
}

namespace BRITEVEX.Shared.Outer.View.Common.Balance
{
}
