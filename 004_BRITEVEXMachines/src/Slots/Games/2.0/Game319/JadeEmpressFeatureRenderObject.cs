/*
 * Draws a single feature scene object through this render object. Assigning FeatureObject moves
 * the given object under a new ReferenceModelSceneObject wrapper, puts the wrapper where the
 * object was in its parent, and keeps the wrapper. Each DrawSelf call then updates and draws that
 * wrapper under alpha blending. Assigning null stops the drawing.
 */
using Evtero;
using Evtero.Graphics;
using Evtero.Scene;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    internal class JadeEmpressFeatureRenderObject : SceneObject
    {
        private SceneObject _featureObject;
        /// <summary>
        /// The setter casts value.Parent to SceneObject, so the assigned object needs a parent of
        /// that type. Only the wrapper is kept, and its model position is reset to (0, 0).
        /// </summary>
        public SceneObject FeatureObject
        {
            set
            {
                if (value != null)
                {
                    var model = new ReferenceModelSceneObject(value.Game, null);
                    var parent = (SceneObject)value.Parent;
                    parent.RemoveChild(value, ComponentRemoveMode.SmoothWhenCan);
                    model.AddChild(value);
                    parent.AddChild(model);
                    _featureObject = model;
                    _featureObject.Model.Position = new Vector2D(0f, 0f);
                }
                else
                {
                    _featureObject = null;   
                }
            }
        }

        public JadeEmpressFeatureRenderObject(Game game, Evtero.Content.IContentManager manager) : base(game, manager)
        {
        }

        /// <summary>
        /// Draws nothing and returns false while no feature object is set.
        /// </summary>
        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            var result = false;
            if (_featureObject != null)
            {
                // Copies the current states with alpha blending and no effect, then pops them
                // after drawing, so the blend change does not carry over to later draws.
                var states = manager.PeekStates();
                states.BlendState = RenderSupport.BlendStatesManager.AlphaBlend;
                states.Effect = null;
                manager.PushStates(states);
                // The wrapper is updated on each draw with this object's scene and image models
                // before it is drawn.
                _featureObject.Update(time, sceneModel, imageModel, null);
                _featureObject.Draw(time, manager);
                manager.PopStates();

                // Reports the wrapper's IsInterruptBatch flag as this draw's result.
                result |= _featureObject.IsInterruptBatch;
            }
            return result;
        }
    }
}
