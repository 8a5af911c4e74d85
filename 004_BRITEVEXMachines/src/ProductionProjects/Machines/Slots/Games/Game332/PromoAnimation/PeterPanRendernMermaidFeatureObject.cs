/*
 * Scene object that draws one borrowed object from its own DrawSelf. Setting FeatureObject removes
 * the value from its parent and puts a new ReferenceModelSceneObject there in its place. The value
 * is added under that wrapper, the wrapper's position is zeroed, and the wrapper is kept as the
 * thing to draw. Each draw updates the wrapper with this object's models and draws it with alpha
 * blending and no effect. Setting null only drops the reference; the wrapper stays in the tree.
 */
using Evtero;
using Evtero.Content;
using Evtero.Scene;
using Evtero.Graphics.Effects;
using Evtero.Graphics;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    internal class PeterPanRendernMermaidFeatureObject : SceneObject
    {
        private SceneObject _featureObject;

        public SceneObject FeatureObject
        {
            set
            {
                if (value != null)
                {
                    ReferenceModelSceneObject obj = new ReferenceModelSceneObject(value.Game, null);
                    var node = (SceneObject)value.Parent;
                    // Only an object that has a parent gets the wrapper put in its former place.
                    // An orphan is just placed under the wrapper.
                    if (node != null)
                    {
                        node.RemoveChild(value);
                        node.AddChild(obj);
                    }
                    obj.AddChild(value);
                    _featureObject = obj;
                    _featureObject.Model.Position = new Vector2D(0f, 0f);
                }
                else
                    _featureObject = null;
            }
        }


        public PeterPanRendernMermaidFeatureObject(Game game, IContentManager manager) : base(game, manager)
        {
        }

        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool result = false;
            if(_featureObject != null)
            {
                // Copies the current states and pushes them with alpha blending and no effect.
                // PopStates afterwards restores the previous states for later draws.
                var newStates = manager.PeekStates();
                newStates.BlendState = base.RenderSupport.BlendStatesManager.AlphaBlend;
                newStates.Effect = null;
                manager.PushStates(newStates);
                // Passes this object's scene and image models as the update context for the
                // wrapper before drawing it.
                _featureObject.Update(time, sceneModel, imageModel, null);
                _featureObject.Draw(time, manager);
                manager.PopStates();
                // Reports the wrapper's batch interruption, and false when there is nothing to
                // draw.
                result = result || _featureObject.IsInterruptBatch;
            }
            return result;
        }
    }
}
