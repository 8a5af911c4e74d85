/*
 * Fluent description of a loading flow: an ordered list of loader parameters, plus flags asking
 * for an overlay and for error handling. Each With method appends or sets a value and returns the
 * same instance, so calls chain. WithPredicatePreloader passes its function's bool through.
 * WithPreloader discards the result and reports true, so only an exception marks that step as
 * failed.
 */
#region using

using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters;

#endregion

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Common
{
	public class LoadingFlowParameters
	{
		public List< ILoaderParameters > Parameters { get; }

		public bool HasOverlay { get; private set; }

		public bool HasErrorHandling { get; private set; }

		public LoadingFlowParameters()
		{
			Parameters = new List< ILoaderParameters >();
		}

		public LoadingFlowParameters WithOverlay()
		{
			HasOverlay = true;

			return this;
		}

		public LoadingFlowParameters WithErrorHandling()
		{
			HasErrorHandling = true;

			return this;
		}

		public LoadingFlowParameters WithPredicatePreloader( Func< Task< bool > > loaderFunc )
		{
			Parameters.Add( new CustomLoaderParameters().WithFunc( async () =>
			{
				var success = await loaderFunc();

				return success;
			} ) );

			return this;
		}

		public LoadingFlowParameters WithPreloader< T >( Func< Task< T > > loaderFunc )
		{
			Parameters.Add( new CustomLoaderParameters().WithFunc( async () =>
			{
				await loaderFunc();

				return true;
			} ) );

			return this;
		}

		public LoadingFlowParameters WithStaticAssets( string tag )
		{
			// A null or empty tag is still appended; StaticAssetsLoader.CanLoad then rejects it.
			Parameters.Add( new StaticAssetsLoaderParameters().WithAssetTag( tag ) );

			return this;
		}

		public LoadingFlowParameters WithLoaderParameters( ILoaderParameters parameters )
		{
			Parameters.Add( parameters );

			return this;
		}
	}
}
