/*
 * Produces a deferred action that detaches one element from the scene tree and then clears its
 * resources. All lookups run when the action is invoked, not when it is built.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    internal class RemoveElementExecuteContainer : TargetExecuteContainer
    {
        public RemoveElementExecuteContainer() : base(ExecuteType.RemoveComponentAction)
        {
        }

        protected override Action GetAction(SceneObject scene, string removeElement, string targetId, MessageContext context)
        {
            return () =>
            {
                var target = scene.FindByUniqueId(targetId);

                // The element is searched under the target, so an id elsewhere in the scene is not
                // found, and a missing element ends the action silently.
                var element = target.FindByUniqueId(removeElement);
                if (element == null)
                {
                    return;
                }

                if (target.Components.All.Contains(element))
                {
                    target.RemoveSceneInUiThread(element, ComponentRemoveMode.None);
                }
                else
                {
                    // The element is nested deeper than a direct component of the target, so it is
                    // detached from its own parent.
                    var parentOfRemove = element.Parent as SceneObject;
                    if (parentOfRemove != null)
                    {
                        parentOfRemove.RemoveSceneInUiThread(element, ComponentRemoveMode.None);
                    }
                }

                // Runs after either branch, even when the parent is not a `SceneObject` and
                // nothing was detached.
                ResourceManager.Clear(element);
            };
        }
    }
}
