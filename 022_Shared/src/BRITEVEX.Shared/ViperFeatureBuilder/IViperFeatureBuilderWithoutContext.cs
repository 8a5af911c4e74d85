/*
 * Declares a disposable builder whose BuildFeature takes only a disposeExisting flag and returns a
 * PresentationRoot, with no context.
 */
using System;

namespace BRITEVEX.Viper.Extensions.Builder
{
	public interface IViperFeatureBuilderWithoutContext<TRootPresenter> : IDisposable where TRootPresenter : PresenterBase
	{
		PresentationRoot BuildFeature(bool disposeExisting);
	}
}
