namespace BRITEVEX.AutofacExtensions.Commands
{
}

namespace BRITEVEX.Payments.API.Analytics.Extensions
{
}

namespace BRITEVEX.InApp.API.Contracts.UserMessage
{
}

namespace BRITEVEX.Shared.Common.Error.Analytics
{
}
