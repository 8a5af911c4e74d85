/*
 * Exposes the last of the lifetime scopes injected as a collection; Last throws if that collection
 * is empty.
 */
#region using

using System.Collections.Generic;
using System.Linq;
using Autofac;

#endregion

namespace BRITEVEX.Viper.Extensions.Lifetime
{
	public class CurrentLifetimeScopeProvider : ICurrentLifetimeScopeProvider
	{
		public CurrentLifetimeScopeProvider( IEnumerable< ILifetimeScope > scopes )
		{
			CurrentScope = scopes.Last();
		}

		public ILifetimeScope CurrentScope { get; private set; }
	}
}
