/*
 * Registers a factory function per resource type and builds interval actions from action resources
 * for a target component.
 */
using System;
using Evtero.SceneV2.Resource;

namespace Evtero.SceneV2
{
	public interface IActionBuilder
	{
		void RegisterFunction(Type type, Func<object, GameComponent, ActionsResource, AbstractIntervalAction> func);

		AbstractIntervalAction BuildAction(object resource, GameComponent destObject, ActionsResource actionsResource);
	}
}
