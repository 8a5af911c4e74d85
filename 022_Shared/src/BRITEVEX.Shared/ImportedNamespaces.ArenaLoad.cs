// Namespaces that 021's user actions, deeplink commands and load extenders import from other versions although
// nothing they use comes from them: declared so those imports stay valid.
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
