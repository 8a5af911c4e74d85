/*
 * Holds one async loading function set through WithFunc. A later call replaces it, and the
 * parameters count as empty until a non-null function is set.
 */
#region using

using System;
using System.Threading.Tasks;

#endregion

namespace BRITEVEX.Viper.Extensions.LoadingFlow.Loader.Parameters
{
	public class CustomLoaderParameters : ILoaderParameters
	{
		public Func< Task< bool > > LoadingFunc { get; private set; }

		public CustomLoaderParameters WithFunc( Func<Task< bool > > loadingFunc )
		{
			LoadingFunc = loadingFunc;

			return this;
		}

		public bool IsEmpty => LoadingFunc == null;
	}
}
