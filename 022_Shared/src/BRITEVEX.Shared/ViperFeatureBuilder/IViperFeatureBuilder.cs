/*
 * Declares a disposable builder that returns a PresentationRoot from a context and a
 * disposeExisting flag.
 */
using System;

namespace BRITEVEX.Viper.Extensions.Builder
{
	public interface IViperFeatureBuilder<TRootPresenter, TContext> : IDisposable where TRootPresenter : PresenterBase
	{
		PresentationRoot BuildFeature(TContext context, bool disposeExisting);
	}
}
