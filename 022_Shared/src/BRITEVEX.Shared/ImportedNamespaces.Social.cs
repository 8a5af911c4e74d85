// Namespaces that files of the social-login and deeplink area import from other versions but use none of the types of;
// declared for their using directives.

// ProcessTriviaDeeplinkCommand (021)
namespace BRITEVEX.AutofacExtensions.Utils
{
}

// HandleFacebookDeeplinkOnFirstLoginController (022 ClicksTrackingController.cs)
namespace BRITEVEX.Shared.Models
{
}

namespace BRITEVEX.Contracts.Analytics
{
}
