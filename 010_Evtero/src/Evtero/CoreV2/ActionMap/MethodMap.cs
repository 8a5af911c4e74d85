/*
 * Stores named component methods of up to two arguments in one dictionary and hands them back by
 * name. Lookups return null both for unknown names and when the stored holder's arity or argument
 * types differ from those requested, since the result is converted with as.
 */
using System;
using System.Collections.Generic;

namespace Evtero
{	
	public class MethodMap
	{
		private Dictionary<string, IMethodHolder> dictionary = new Dictionary<string, IMethodHolder>();
	
		public IMethodHolder GetMethodHolder(string name)
		{
			IMethodHolder mh;
			this.dictionary.TryGetValue(name, out mh);
			return mh;
		}

		public IMethodHolder1<P1> GetMethodHolder<P1>(string name)
		{
			IMethodHolder mh;
			this.dictionary.TryGetValue(name, out mh);
			return mh as IMethodHolder1<P1>;
		}
		
		public IMethodHolder2<P1, P2> GetMethodHolder<P1, P2>(string name)
		{
			IMethodHolder mh;
			this.dictionary.TryGetValue(name, out mh);
			return mh as IMethodHolder2<P1, P2>;
		}
		
		// register an action defined in component type T
		public void Register<T>(string name, Action<T> method) where T : ReflectComponent
		{
			// Dictionary.Add throws ArgumentException if the name is already registered, whatever
			// the arity of the earlier entry.
			this.dictionary.Add(name, new MethodHolder<T>(method) );
		}

		public void Register<T, P1>(string name, Action<T, P1> method) where T : ReflectComponent
		{
			this.dictionary.Add(name, new MethodHolder1<T, P1>(method) );
		}
		
		public void Register<T, P1, P2>(string name, Action<T, P1, P2> method) where T : ReflectComponent
		{
			this.dictionary.Add(name, new MethodHolder2<T, P1, P2>(method) );
		}
	}
}
