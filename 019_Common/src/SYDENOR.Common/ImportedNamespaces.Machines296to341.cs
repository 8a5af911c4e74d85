namespace SYDENOR.Shared.Sound
{
}

namespace SYDENOR.Common.Configuration
{
}
