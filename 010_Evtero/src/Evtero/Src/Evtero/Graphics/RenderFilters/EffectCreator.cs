/*
 * EffectCreator pairs a factory delegate with the interface list it serves. IsSupersetOf reports
 * whether every requested type is in that list, and CreateEffect passes the requested interfaces
 * to the factory.
 */
using System;
using System.Collections.Generic;

namespace Evtero.Graphics.RenderFilters
{
	internal class EffectCreator
	{
		private readonly Type[] _array;

		private readonly Func<Type[], Effect> _func;

		public EffectCreator(Func<Type[], Effect> func, params Type[] types)
		{
			_array = types;
			_func = func;
		}

		public Effect CreateEffect(Type[] interfaces)
		{
			return _func(interfaces);
		}

		public bool IsSupersetOf(ISet<Type> iset)
		{
			return iset.IsSubsetOf(_array);
		}
	}
}
