// Namespaces 022's SlotoClubPassExpiredPopup imports and uses nothing of (other versions' analytics and messaging
// namespaces), declared so its using directives stay valid.
namespace BRITEVEX.Analytics.Facebook
{
}

namespace BRITEVEX.Messaging.Messages
{
}
