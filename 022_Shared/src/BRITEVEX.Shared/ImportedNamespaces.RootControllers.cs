// Namespaces of other versions that 021's root controllers import although nothing they use comes from them (no
// source of the first commit declares them): declared so those imports stay valid. RenvatraRootControllersInitializer
// imports Common.Controllers.UI and Login.Reconnect.TransactionsRecovery (not GameFeature.Promotions: declared,
// BRITEVEX.Shared.GameFeature would hide the GameFeature enum from BRITEVEX.Shared code, so that using is commented in
// the file); SlotCompositeRootController imports the others.
namespace BRITEVEX.Shared.Common.Controllers.UI
{
}

namespace BRITEVEX.Shared.Login.Reconnect.TransactionsRecovery
{
}

namespace BRITEVEX.Games.Schedule.Models
{
}

namespace BRITEVEX.Shared.Balance.BalanceSynchronization.Services
{
}

namespace BRITEVEX.Shared.Config
{
}
