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
