/*
 * Builds a deferred action that loads a scene from an evaluated source file and attaches one of
 * its objects, named by the element id, under a target object in the running scene. Load reads
 * "source" after the base reads its attributes, and the base wraps each action in an execute.
 */
using System;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using Evtero;
using Evtero.Scene;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    public class AddElementExecuteContainer : TargetExecuteContainer
    {
        public string SourceFile;

        public AddElementExecuteContainer()
            : base(ExecuteType.AddComponentAction)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);

            SourceFile = element.GetAttributeAsString("source");
        }

        protected override Action GetAction(SceneObject scene, string element, string targetId, MessageContext context)
        {
            // The load and lookups run only when the returned action is invoked, so SourceFile and
            // targetId are evaluated against the context at that point.
            return () =>
            {
                var findScene = ResourceManager.LoadScene(context.EvalAsString(SourceFile), element);
                var source = findScene.FindByUniqueId(element);
                // With no object of that id, the whole loaded scene is attached instead and
                // renamed to the element id.
                if (source == null)
                {
                    source = findScene;
                    source.Id = (FastString)element;
                }

                // A target id that matches nothing falls back to the scene itself.
                var rsource = scene.FindByUniqueId(context.EvalAsString(targetId)) ?? scene;
                
                rsource.AddSceneAsChild(source);
            };
        }
    }
}
