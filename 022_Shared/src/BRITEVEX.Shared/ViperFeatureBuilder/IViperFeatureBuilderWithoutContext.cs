using System;

namespace BRITEVEX.Viper.Extensions.Builder
{
	public interface IViperFeatureBuilderWithoutContext<TRootPresenter> : IDisposable where TRootPresenter : PresenterBase
	{
		/// <summary>Builds the feature; a running one is kept, or disposed and built anew when disposeExisting.</summary>
		PresentationRoot BuildFeature(bool disposeExisting);
	}
}
