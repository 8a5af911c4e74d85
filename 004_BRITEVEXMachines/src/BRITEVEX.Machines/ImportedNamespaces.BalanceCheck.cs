namespace BRITEVEX.Machines.UI.Popups.OutOfCoins.Uac
{
}

namespace BRITEVEX.Machines.ConfigurationProvider.Game
{
}

namespace BRITEVEX.Machines.UI.Popups.BonusOpportunity
{
}
