// Imported by BalanceUpdater (022_Shared/src/Shared/Panels), which takes no type from them: its GameSession
// is the one of BRITEVEX.Shared.Common.Model. Declared for the using directives.
namespace BRITEVEX.Shared.SlotMachines.Controllers
{
}

namespace BRITEVEX.Shared.SlotMachines.Reels.Info
{
}
