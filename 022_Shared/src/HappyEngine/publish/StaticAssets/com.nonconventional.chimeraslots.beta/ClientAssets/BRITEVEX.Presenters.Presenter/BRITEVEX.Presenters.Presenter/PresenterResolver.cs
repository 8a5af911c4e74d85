/*
 * Resolves presenters from an Autofac component context. The view wrapper and any extra values are
 * supplied as TypedParameters, which Autofac matches to constructor parameters of exactly that
 * type.
 */
using System.Collections.Generic;
using Autofac;
using Autofac.Core;

namespace BRITEVEX.Presenters.Presenter
{
    public class PresenterResolver : IPresenterResolver
    {
        private readonly IComponentContext _componentContext;

        public PresenterResolver(IComponentContext componentContext)
        {
            _componentContext = componentContext;
        }

        public TPresenter Resolve<TPresenter>(PresenterParameters presenterParams)
        {
            return _componentContext.Resolve<TPresenter>(new TypedParameter(typeof(PresenterParameters), presenterParams));
        }

        public TPresenter Resolve<TPresenter, TParam>(PresenterParameters presenterParams, TParam param)
        {
            // TParam is the declared type, so a derived argument still fills a parameter declared
            // as TParam.
            return _componentContext.Resolve<TPresenter>(new TypedParameter(typeof(PresenterParameters), presenterParams),
                new TypedParameter(typeof(TParam), param));
        }

        public TPresenter ResolveWithArray<TPresenter>(PresenterParameters presenterParams, params object[]  parameters)
        {
            var typedParameters = new List<Parameter>(parameters.Length + 1);
            typedParameters.Add(new TypedParameter(typeof(PresenterParameters), presenterParams));
            foreach (var parameter in parameters)
            {
                 // Uses each argument's runtime type, so every value must be non-null and fills
                 // only a parameter of exactly that type, not one typed as a base class or an
                 // interface.
                 typedParameters.Add(new TypedParameter(parameter.GetType(), parameter));
            }

            return _componentContext.Resolve<TPresenter>(typedParameters);
        }
    }
}
