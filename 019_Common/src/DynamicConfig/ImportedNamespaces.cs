// Namespaces of the config server's generated requests and DTOs that the generated API file imports
// although it uses nothing of them: declared so that import stays valid.
namespace DynamicConfig.Requests
{
}

namespace DynamicConfig.Dtos.AppConfig
{
}
