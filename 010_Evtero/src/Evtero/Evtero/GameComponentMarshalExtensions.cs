/*
 * Lets a component marshal an action through ContextMarshaller using its owning Game.
 */
using System;
using System.Threading.Tasks;

namespace Evtero
{
	public static class GameComponentMarshalExtensions
	{
		public static Task MarshalAsync(this GameComponent component, Action action)
		{
			return ContextMarshaller.MarshalAsync(component.Game, action);
		}
	}
}
