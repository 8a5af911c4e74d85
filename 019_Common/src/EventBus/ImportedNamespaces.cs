// Namespaces of other EventBus versions that some files import although what they use from EventBus lives
// elsewhere in this one (the proxies in EventBus.Extensions.RemoteApi, the commands in EventBus.Extensions.Commands):
// declared so those imports stay valid.
namespace EventBus.Extensions.Proxies
{
}

namespace EventBus.Base.Command
{
}

namespace EventBus.Autofac
{
}
