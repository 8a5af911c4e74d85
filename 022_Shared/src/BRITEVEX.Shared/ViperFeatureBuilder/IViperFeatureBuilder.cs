using System;

namespace BRITEVEX.Viper.Extensions.Builder
{
	public interface IViperFeatureBuilder<TRootPresenter, TContext> : IDisposable where TRootPresenter : PresenterBase
	{
		/// <summary>Builds the feature for the context; a running one is kept, or disposed and built anew when disposeExisting.</summary>
		PresentationRoot BuildFeature(TContext context, bool disposeExisting);
	}
}
