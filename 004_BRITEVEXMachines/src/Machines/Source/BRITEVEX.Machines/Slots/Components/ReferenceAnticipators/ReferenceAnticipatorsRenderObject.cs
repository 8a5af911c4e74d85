/*
 * Draws every anticipator that the activator has queued, placing each shared wrapper at its own
 * reel before updating and drawing it.
 */
namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators {
    using System.Collections.Generic;
    using Evtero;
    using Evtero.Content;
    using Evtero.Graphics;
    using Evtero.Scene;

    public class ReferenceAnticipatorsRenderObject: SceneObject, IReferenceAnticipatorsRender {
        public List<ReferenceAnticipator> Anticipators { get; private set; }

        public ReferenceAnticipatorsRenderObject(Game game, IContentManager manager = null): base(game, manager) {
            Anticipators = new List<ReferenceAnticipator>();
        }

        public Evtero.Scene.V3.ContainerNode GetGameComponent() {
            return this;
        }

        /// <summary>
        /// One wrapper may appear in several entries, so its model position is overwritten for each
        /// entry just before drawing, and the same object is drawn once per reel in a single pass.
        /// Returns false when nothing is queued, otherwise true if any drawn object set
        /// IsInterruptBatch.
        /// </summary>
        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager) {
            if ( Anticipators == null || Anticipators.Count == 0 ) {
                return false;
            }

            var isInterrupted = false;

            foreach ( var anticipator in Anticipators ) {
                var matrix = anticipator.Anticipator;

                if ( matrix != null ) {
                    matrix.Model.Position = anticipator.Position;
                    matrix.Update(time, sceneModel, imageModel, null);
                    matrix.Draw(time, manager);

                    isInterrupted |= matrix.IsInterruptBatch;
                }
            }

            return isInterrupted;
        }
    }
}
