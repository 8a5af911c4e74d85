namespace EventBus.Extensions.Proxies
{
}

namespace EventBus.Base.Command
{
}

namespace EventBus.Autofac
{
}
