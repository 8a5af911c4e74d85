/*
 * Creates an X-in-row popup component of type T from the lifetime scope when T is registered, and
 * otherwise returns null.
 */
using Autofac;
using Core.Controllers.Infra;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups
{
    public class XInRowPopupComponentFactory<T> : IXInRowPopupComponentFactory where T : XInRowPopupComponentBase
    {
        private readonly ILifetimeScope _scope;

        public XInRowPopupComponentFactory(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public XInRowPopupComponentBase Create(ComponentFactory componentFactory)
        {
            T component =
                componentFactory.IsRegistered<T>(_scope)
                ? componentFactory.Create<T>(_scope)
                : default(T);

            return component;
        }
    }
}
