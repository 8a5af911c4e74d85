using System;
using System.Threading.Tasks;
using Evtero.Components;

namespace Evtero
{
	public static class GameComponentMarshalExtensions
	{
		// Posts the action to the thread of the component's game (see ContextMarshaller.MarshalAsync).
		public static Task MarshalAsync(this GameComponent component, Action action)
		{
			return ContextMarshaller.MarshalAsync(component.Game, action);
		}
	}
}
