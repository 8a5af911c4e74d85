/*
 * Resolves presenters from the Autofac container and passes the caller's PresenterParameters, plus
 * one optional extra value, to the presenter's constructor.
 */
namespace BRITEVEX.Shared.Presenters
{
    using Autofac;
    using BRITEVEX.Presenters.Presenter;

    public class PresenterResolver : IPresenterResolver
    {
        private readonly IComponentContext _componentContext;

        public PresenterResolver(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        public TPresenter Resolve<TPresenter>(PresenterParameters presenterParams)
        {
            // Autofac's TypedParameter matches a constructor parameter by its declared type, so
            // the value reaches the presenter only through a PresenterParameters parameter.
            return _componentContext.Resolve<TPresenter>(new TypedParameter(typeof(PresenterParameters), presenterParams));
        }

        public TPresenter Resolve<TPresenter, TParam>(PresenterParameters presenterParams, TParam param)
        {
            // The extra value is matched by TParam, the compile-time type at the call site, not by
            // the runtime type of param.
            return _componentContext.Resolve<TPresenter>(
                new TypedParameter(typeof(PresenterParameters), presenterParams),
                new TypedParameter(typeof(TParam), param));
        }
    }
}
