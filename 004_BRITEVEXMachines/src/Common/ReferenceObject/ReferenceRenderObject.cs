/*
 * Draws other scene objects at the positions held by its reference sources. For each source that
 * has a scene object, the object is moved to the source's Position, updated with this node's
 * transform as parent, and drawn. Update only stores the latest GameTime for that use.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Graphics;
using Evtero.Models;
using Evtero.Scene.V3;
using SM.AnimationActions.Common.ReferenceSource;

namespace BRITEVEX.Machines.Slots.Games.Common.ReferenceObject
{
    /// <summary>
    /// Отрикосовывает выбранный объект в позиций источника
    /// </summary>
    public class ReferenceRenderObject : ContainerNode
    {
        public GameTime _time;
        public List<ReferenceSource> ReferenceSources { get; private set; }
        protected ColorCorrectionModel imageModel;

        public ReferenceRenderObject(Game game)
            : base(game)
        {
            ReferenceSources = new List<ReferenceSource>();
        }

        public override void Draw(RenderContext renderContext)
        {
            if (ReferenceSources == null || ReferenceSources.Count == 0) return;

            foreach (var referenceSource in ReferenceSources)
            {
                var currentSceneObject = referenceSource.SourceSceneObject;

                if (currentSceneObject != null)
                {
                    // The same scene object is moved in place, so after drawing it keeps the last
                    // source's position; nothing restores its previous one.
                    currentSceneObject.TransformModel.Position = referenceSource.Position;

                    currentSceneObject.Update(_time, TransformModel, EmptyModelCollection);

                    currentSceneObject.Draw(renderContext);
                }
            }
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            _time = time;
        }
    }
}
