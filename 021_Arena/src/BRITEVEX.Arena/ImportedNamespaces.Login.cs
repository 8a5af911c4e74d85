// Namespaces that LegacyLoginController imports from other versions although nothing it uses comes from them
// (no source of the first commit declares them): declared so those imports stay valid.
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
