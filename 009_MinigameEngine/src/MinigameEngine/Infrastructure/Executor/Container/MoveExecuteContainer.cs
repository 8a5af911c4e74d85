/*
 * Creates one move executor per element id, each sliding that scene object to an end object over
 * the action duration. End targets come from evaluating `EndValue` as a list, and the list is
 * matched to `elements` by position. The start is either a shared object named by `StartValue` or
 * each element's own position. The method is an iterator, so lookups and the missing-element
 * exception happen only while it is enumerated.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using Evtero.Scene;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public class MoveExecuteContainer : StartEndExecuteContainer
    {
        public MoveExecuteContainer() : base(ExecuteType.MoveElementAction)
        {
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(SceneObject scene, 
            List<string> elements, MessageContext context)
        {
            // Created lazily on the first element and then reused, so every move object shares one
            // delegate.
            Func<float, float, float, float> timeFunction = null;
            var startLocation = string.IsNullOrEmpty(StartValue) 
                ? null : scene.FindByUniqueId(context.EvalAsString(StartValue));
            var endLocation = context.EvalAsEnumerable<string>(EndValue).ToList();

            for (var i = 0; i < elements.Count; i++)
            {
                var endElement = endLocation.GetValueByIndex(i);
                var endObject = scene.FindByUniqueId(endElement);

                var elementId = elements[i];
                var sceneObject = scene.FindByUniqueId(elementId);
                if (sceneObject == null)
                {
                    throw new ArgumentException(
                        string.Format("There are no element with id: {0}", elementId));
                }

                // With no start object, the element starts from itself, so its position is not
                // changed before moving.
                var moveToObject = new MoveFromToObject(sceneObject, startLocation ?? sceneObject, endObject)
                {
                    TimeFunction = timeFunction ?? (timeFunction = GetTimeFunction)
                };

                yield return CreateActionExecutor(moveToObject.WithInterpolateFunction(Vec2DInterpolate)
                                .WithDuration((float)ActionDuration), scene);
            }
        }

        /// <summary>
        /// Maps linear progress t to t raised to `Speed`; for example, t = 0.5 with Speed 2 gives
        /// 0.25, which makes the start slower.
        /// </summary>
        private float GetTimeFunction(float t, float min, float max)
        {
            return (float)Math.Pow(t, Speed);
        }

        /// <summary>
        /// Linear blend: a = (0,0), b = (10,4) and c = 0.5 give (5,2).
        /// </summary>
        private static Vector2D Vec2DInterpolate(Vector2D a, Vector2D b, float c)
        {
            return a + (b - a) * c;
        }
    }
}
