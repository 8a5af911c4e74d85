/*
 * Yields rotation executors that turn scene objects to face end objects over the action duration.
 * `EndValue` evaluates to a list of target ids. Every element is paired with every target.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    internal class RotateExecuteContainer : StartEndExecuteContainer
    {
        public RotateExecuteContainer() : base(ExecuteType.RotateElementAction)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, 
            List<string> elements, MessageContext context)
        {
            var startLocation = string.IsNullOrEmpty(StartValue) 
                ? null 
                : scene.FindByUniqueId(context.EvalAsString(StartValue));

            var endLocation = context.EvalAsEnumerable<string>(EndValue);
            // Target is the outer loop, so 2 targets and 3 elements give 6 executors, ordered as
            // all elements for the first target, then all elements for the second.
            foreach (var element in endLocation)
            {
                var endSceneObject = scene.FindByUniqueId(element);

                foreach (var elementId in elements)
                {
                    var sceneObject = scene.FindByUniqueId(elementId);

                    var moveToObject = new RotateToObject(sceneObject, endSceneObject);

                    yield return
                        CreateActionExecutor(
                            moveToObject
                                .WithInterpolateFunction(Vec2DInterpolate)
                                .WithDuration((float)ActionDuration), scene);
                }
            }
        }

        /// <summary>
        /// Linear blend between two skew vectors, for example a = (0,0), b = (90,90) and c = 0.5
        /// give (45,45).
        /// </summary>
        private static Vector2D Vec2DInterpolate(Vector2D a, Vector2D b, float c)
        {
            return a + (b - a) * c;
        }
    }
}
