namespace DynamicConfig.Requests
{
}

namespace DynamicConfig.Dtos.AppConfig
{
}
