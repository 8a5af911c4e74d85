/*
 * Wraps strongly typed delegates that take a component of type T plus zero, one or two arguments
 * behind the IMethodHolder interfaces, so a caller holding only a ReflectComponent can invoke
 * them. Each holder reports its arity through ParametersCount and its argument types through the
 * indexer, and offers an untyped params Invoke beside typed overloads.
 */
using System;

namespace Evtero
{
	public class MethodHolder<T> : IMethodHolder
		where T : ReflectComponent
	{
		private Action<T> action;
	
		public MethodHolder(Action<T> action)
		{
			this.action = action;
		}
		
		public int ParametersCount
		{
			get { return 0; }
		}
		
		public Type this[int index]
		{
			get
			{
				return null;
			}
		}
		
		/// <summary>
		/// The parameters are ignored; instance is cast to T, so a component of another type throws
		/// InvalidCastException.
		/// </summary>
		public void Invoke(ReflectComponent instance, params object[] parameters)
		{
			this.action((T)instance);
		}
	}
	
	public class MethodHolder1<T, P1> : IMethodHolder1<P1>
		where T : ReflectComponent
	{
		private Action<T, P1> action;
	
		public MethodHolder1(Action<T,P1> action)
		{
			this.action = action;
		}
		
		public int ParametersCount
		{
			get { return 1; }
		}
		
		public Type this[int index]
		{
			get
			{
				// Index 1 gives P1; any other index, including 0, yields null.
				switch(index)
				{
					case 1: return typeof(P1);
				}
				return null;
			}
		}
		
		public void Invoke(ReflectComponent instance, params object[] parameters)
		{
			// Only parameters[0] is read, so an empty array throws IndexOutOfRangeException and
			// extra entries are ignored; a null entry for a value-type P1 throws on the cast.
			this.action((T)instance, (P1)parameters[0]);
		}
		
		public void Invoke(ReflectComponent instance, P1 param1)
		{
			this.action((T)instance, param1);
		}
	}
	
	public class MethodHolder2<T, P1, P2> : IMethodHolder2<P1, P2>
		where T : ReflectComponent
	{
		private Action<T, P1, P2> action;
	
		public MethodHolder2(Action<T,P1,P2> action)
		{
			this.action = action;
		}
		
		public int ParametersCount
		{
			get { return 2; }
		}
		
		public Type this[int index]
		{
			get
			{
				switch(index)
				{
					case 1: return typeof(P1);
					case 2: return typeof(P2);
				}
				return null;
			}
		}
		
		public void Invoke(ReflectComponent instance, params object[] parameters)
		{
			this.action((T)instance, (P1)parameters[0], (P2)parameters[1]);
		}
		
		public void Invoke(ReflectComponent instance, P1 param1, P2 param2)
		{
			this.action((T)instance, param1, param2);
		}
	}
	
}
