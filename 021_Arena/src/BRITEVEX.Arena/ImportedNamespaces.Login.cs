namespace BRITEVEX.Arena.Arena.Services
{
}

namespace BRITEVEX.Arena.Network.ResponseDTO
{
}

namespace BRITEVEX.Arena.Services.Providers
{
}

namespace BRITEVEX.Arena.Services.Structs
{
}

namespace BRITEVEX.Arena.Social
{
}

namespace BRITEVEX.Arena.SocialCommunication.EventStreaming.Services
{
}
