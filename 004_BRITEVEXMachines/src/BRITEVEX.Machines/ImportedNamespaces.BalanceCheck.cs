// The balance check controllers of another version (BalanceCheckClassicController, BalanceCheckSeahawkController,
// BalanceCheckBestValueController, BalanceCheckOnlyPiggyController) import these; nothing they name comes from them
// (their popups are in BRITEVEX.Machines.UI.Popups.OutOfCoins).
namespace BRITEVEX.Machines.UI.Popups.OutOfCoins.Uac
{
}

namespace BRITEVEX.Machines.ConfigurationProvider.Game
{
}

namespace BRITEVEX.Machines.UI.Popups.BonusOpportunity
{
}
