/*
 * Resolves presenters from PresenterParameters, optionally with one typed parameter or an object
 * array.
 */
namespace BRITEVEX.Presenters.Presenter
{
    public interface IPresenterResolver
    {
        TPresenter Resolve<TPresenter>(PresenterParameters presenterParams);
        TPresenter Resolve<TPresenter, TParam>(PresenterParameters presenterParams, TParam param);
        TPresenter ResolveWithArray<TPresenter>(PresenterParameters presenterParams, params object[] parameters);
    }
}
