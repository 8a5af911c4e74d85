namespace BRITEVEX.Analytics.Facebook
{
}

namespace BRITEVEX.Messaging.Messages
{
}
