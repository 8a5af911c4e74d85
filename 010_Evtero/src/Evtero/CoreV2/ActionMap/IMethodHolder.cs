/*
 * Describes an invokable method of a ReflectComponent: its parameter count, the type at each
 * position, and untyped or typed one- and two-parameter Invoke calls.
 */
using System;

namespace Evtero
{
	public interface IMethodHolder
	{
		int ParametersCount { get; }

		Type this[int index] { get; }

		void Invoke(ReflectComponent instance, params object[] parameters);
	}

	public interface IMethodHolder1<P1> : IMethodHolder
	{
		void Invoke(ReflectComponent instance, P1 param1);
	}

	public interface IMethodHolder2<P1, P2> : IMethodHolder
	{
		void Invoke(ReflectComponent instance, P1 param1, P2 param2);
	}
}
