/*
 * Draws one owned node many times per frame, once at each position given to SetPositions. From
 * detaches a node from its parent and wraps it in a ReferenceModelNode with zero position and draw
 * order. It then puts a clone node in the node's place, with the node's original draw order.
 * Update stores the frame time that Draw later passes to the body, and initialize, deinitialize
 * and dispose calls are forwarded to the body.
 */
namespace BRITEVEX.Machines.Slots.Components.Promotions.Progressive
{
    using System;

    using Evtero;
    using Evtero.Graphics;
    using Evtero.Models;
    using Evtero.Scene.V3;

    public class DrawClonesSceneObject : AbstractNode
    {
        protected ColorCorrectionModel imageModel;
        private readonly AbstractNode _body;
        /// <summary>
        /// Kept by reference, not copied; while null, Draw draws nothing.
        /// </summary>
        private Vector2D[] _positions;

        /// <summary>
        /// Set by Update and fed to the body in Draw, so the body animates with the time from the
        /// most recent Update.
        /// </summary>
        public GameTime _time;
        public DrawClonesSceneObject(AbstractNode body)
            : base(body.Game)
        {
            if (body == null)
            {
                throw new ArgumentNullException();
            }
            if (body.Parent != null)
            {
                throw new ArgumentException("Argument \"body\" must not have parent.");
            }

            _body = body;
            imageModel = new ColorCorrectionModel();
            imageModel.CalculateWorldParams();
        }

        public void SetPositions(Vector2D[] positions)
        {
            _positions = positions;
        }
        public override void Draw(RenderContext renderContext)
        {
            if (_positions != null)
            {
                for (int i = 0; i < _positions.Length; i++)
                {
                    // The same body is moved and redrawn for each position, so after the loop it
                    // keeps the last one.
                    _body.TransformModel.Position = CalculateWorldToLocal(_positions[i]);
                    _body.Update(_time, TransformModel, EmptyModelCollection);
                    _body.Draw(renderContext);
                }
            }
        }

        public override void Update(GameTime time, TransformModel transformModel, AbstractModel[] customModels)
        {
            base.Update(time, transformModel, customModels);
            _time = time;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _body.Initialize();
        }

        protected override void OnDeinitialize()
        {
            base.OnDeinitialize();
            _body.Deinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                _body.Dispose();
            }
        }

        public static DrawClonesSceneObject From(AbstractNode body)
        {
            var parent = body.Parent;
            var drawOrder = body.DrawOrder;
            // The body must have a parent here; the new node takes its slot and its draw order.
            parent.RemoveChild(body);
            DrawClonesSceneObject result = new DrawClonesSceneObject(Wrap(body)) { DrawOrder = drawOrder };
            parent.AddChild(result);
            return result;
        }

        private static ReferenceModelNode Wrap(AbstractNode obj)
        {
            ReferenceModelNode wrapper = new ReferenceModelNode(obj.Game);
            // Zeroed so the wrapped node sits exactly at each position that Draw gives the
            // wrapper.
            obj.TransformModel.Position = Vector2D.Zero;
            obj.DrawOrder = 0;
            wrapper.AddChild(obj);
            return wrapper;
        }
    }
}
