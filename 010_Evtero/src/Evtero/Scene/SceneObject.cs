/*
 * A scene graph node that holds a transform model and an image-adjust model, optional sprite batch
 * render states and a shader effect, touch handling, and an optional state machine driven by a
 * frame pulse. Update recomputes world parameters when this object's or the parent's dirty flags
 * are set. It then updates the leading children with negative UpdateOrder, then itself, then the
 * remaining children, and clears its flags only after all of them have run. Draw follows the same
 * split by DrawOrder and wraps the whole subtree in pushed render states when any state flag is
 * set. Events go to children from the last drawable backward and reach DispatchEvent only if no
 * filter swallowed them and no child accepted them.
 */
using System;
using Evtero.Content;
using Evtero.Dev;
using Evtero.Events;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.States;
using OpenTK;
using System.Collections.Generic;
using System.Diagnostics;

namespace Evtero.Scene
{
    using Polyline = Evtero.Graphics.Polyline;

    public partial class SceneObject : ComplexGameComponent, IEventListener
    {
        /// <summary>
        /// One bit per render state, so the values combine; a statesFlags of 0 means Draw pushes
        /// nothing.
        /// </summary>
        [FlagsAttribute]
        protected enum StatesFlags
        {
            BlendState = 1,
            SamplerState = 2,
            RasterState = 4,
            StencilState = 8,
            Effect = 16
        }

        /// <summary>
        /// Created lazily by FramePulse or replaced through ManualFramePulse. UpdateSelf adds it to
        /// Game.PulserPass on each update, and Deinitialize removes it.
        /// </summary>
        private IManualFramePulse _pulser;
        /// <summary>
        /// The setter hands the machine this object's FramePulse, so it is driven by the same
        /// pulser that UpdateSelf registers.
        /// </summary>
        private Evtero.States.StateMachine _stateMachine;

        private readonly Evtero.Content.IContentManager _contentManager;

        private Evtero.Graphics.BlendState _blendState;
        private Evtero.Graphics.SamplerState _samplerState;
        private Evtero.Graphics.RasterizerState _rasterState;
        private Evtero.Graphics.StencilState _stencilState;

        /// <summary>
        /// SendEvent checks these in list order; the first filter that returns true swallows the
        /// event for this object and its whole subtree.
        /// </summary>
        private readonly List<IEventFilter> _eventFilters;
        private Evtero.Graphics.Effect _effect;
        protected SceneObjectModel sceneModel;
        protected ImageAdjustModel imageModel;
        /// <summary>
        /// Assigned only by the four-argument Update from the parent's collection, then passed on
        /// to the children and applied to the effect in Draw.
        /// </summary>
        protected ModelCollection processedCustomModels;

        protected StatesFlags statesFlags = 0;

        /// <summary>
        /// Holds the result of the last DrawSelf; DrawInOrder resets it to false before drawing.
        /// </summary>
        protected bool interruptBatch;

        public event Action<Evtero.Graphics.Effect> EffectChanged;
        public event Action<SceneObject, AbstractTouchEvent> TouchEvent;
        public event Action<SceneObject, Touch> Touch;
        public event Action<SceneObject, Touch, Touch> TouchUp;
        /// <summary>
        /// DispatchEvent ignores touch events unless this is true.
        /// </summary>
        public bool IsTouchable;
        /// <summary>
        /// A rectangle in local, origin-relative coordinates that IsInPoint(Point) tests after
        /// mapping the world point into this object's space.
        /// </summary>
        public Rectangle TouchableArea;

        //c-tor
        public SceneObject()
        {
            // Unlike the game constructor, this one leaves the content manager null and does not
            // hook EnabledChanged, so toggling Enabled will not mark the models dirty.
            sceneModel = new SceneObjectModel();
            imageModel = new ImageAdjustModel();
            _eventFilters = new List<IEventFilter>();
        }

        public SceneObject(Game game)
            : this(game, null)
        {
        }

        public SceneObject(Game game, IContentManager manager)
            : base(game)
        {
            _contentManager = manager;

            sceneModel = new SceneObjectModel();
            imageModel = new ImageAdjustModel();
            _eventFilters = new List<IEventFilter>();
            // Toggling Enabled marks both models fully dirty, so the next update recomputes world
            // parameters.
            EnabledChanged += OnActiveChanged;
        }
        //-c-tor

        /// <summary>
        /// Get scene object parent in type-safity mode.
        /// </summary>
        public SceneObject SceneParent
        {
            get
            {
                // A direct cast: it returns null when there is no parent and throws if the parent
                // is not a SceneObject.
                return (SceneObject)Parent; 
            }
        }

        public bool InGame
        {
            get
            {
                bool inGame = false;
                // Walks up to the root and then scans the game's top-level components by
                // reference; the object counts as in game only if its root is registered there.
                var parent = (ComplexGameComponent)this;
                while (parent.Parent != null)
                {
                    parent = parent.Parent;
                }

                var components = Game.Components.All;
                for (int i = 0; i < components.Count; i++)
                {
                    if (ReferenceEquals(components[i], parent))
                    {
                        inGame = true;
                        break;
                    }
                }

                return inGame;
            }
        }

        public Evtero.Content.IContentManager ContentManager
        {
            get
            {
                return _contentManager;
            }
        }
	
        /// <summary>
        /// Gets or sets the object for SpriteBatch states (BlendState, SamplerState, RasterizeState, StencilState).
        /// </summary>
        /// <value>The sprite batch states.</value>
        public object SpriteBatchStates
        {
            set
            {
                // Sets exactly one state per assignment, chosen by runtime type. Null or any other
                // type is ignored, and the flag is never cleared here, unlike the typed properties
                // below.
                if (value is Evtero.Graphics.BlendState)
                {
                    _blendState = (value as Evtero.Graphics.BlendState);
                    statesFlags |= StatesFlags.BlendState;
                    return;
                }
                if (value is Evtero.Graphics.SamplerState)
                {
                    _samplerState = (value as Evtero.Graphics.SamplerState);
                    statesFlags |= StatesFlags.SamplerState;
                    return;
                }
                if (value is Evtero.Graphics.RasterizerState)
                {
                    _rasterState = (value as Evtero.Graphics.RasterizerState);
                    statesFlags |= StatesFlags.RasterState;
                    return;
                }
                if (value is Evtero.Graphics.StencilState)
                {
                    _stencilState = (value as Evtero.Graphics.StencilState);
                    statesFlags |= StatesFlags.StencilState;
                    return;
                }
            }
        }

        /// <summary>
        /// Gets the filters of the event.
        /// </summary>
        /// <value>The filters.</value>
        public List<IEventFilter> EventFilters
        {
            get
            {
                return _eventFilters;
            }
        }

        public Evtero.Graphics.BlendState BlendState
        {
            get
            {
                return _blendState;
            }
            set
            {
                _blendState = value;
                // A null value clears the flag, so Draw stops pushing states once every state and
                // the effect are null.
                if (value != null)
                {
                    statesFlags |= StatesFlags.BlendState;
                }
                else
                {
                    statesFlags &= ~StatesFlags.BlendState;
                }
            }
        }

        public Evtero.Graphics.SamplerState SamplerState
        {
            get
            {
                return _samplerState;
            }
            set
            {
                _samplerState = value;
                if (value != null)
                {
                    statesFlags |= StatesFlags.SamplerState;
                }
                else
                {
                    statesFlags &= ~StatesFlags.SamplerState;
                }
            }
        }

        public Evtero.Graphics.RasterizerState RasterizeState
        {
            get
            {
                return _rasterState;
            }
            set
            {
                _rasterState = value;
                if (value != null)
                {
                    statesFlags |= StatesFlags.RasterState;
                }
                else
                {
                    statesFlags &= ~StatesFlags.RasterState;
                }
            }
        }

        public Evtero.Graphics.StencilState StencilState
        {
            get
            {
                return _stencilState;
            }
            set
            {
                _stencilState = value;
                if (value != null)
                {
                    statesFlags |= StatesFlags.StencilState;
                }
                else
                {
                    statesFlags &= ~StatesFlags.StencilState;
                }
            }
        }

        public bool IsInterruptBatch
        {
            get
            {
                return interruptBatch;
            }
        }

        public Evtero.Graphics.Effect Effect
        {
            get
            {
                return _effect;
            }
            set
            {
                // Assigning the same reference again does nothing, so EffectChanged fires only on
                // a real change, including a change to null.
                if (_effect != value)
                {
                    _effect = value;
                    if (value != null)
                    {
                        statesFlags |= StatesFlags.Effect;
                    }
                    else
                    {
                        statesFlags &= ~StatesFlags.Effect;
                    }

                    if (EffectChanged != null)
                    {
                        EffectChanged.Invoke(_effect);
                    }
                }
            }
        }
        public SceneObjectModel Model
        {
            get
            {
                return sceneModel;
            }
        }

        /// <summary>
        /// Both worldState and model are aliases that return sceneModel.
        /// </summary>
        protected SceneObjectModel worldState
        {
            get { return sceneModel; }
        }

        protected SceneObjectModel model
        {
            get { return sceneModel; }
        }

        public ImageAdjustModel ImageModel
        {
            get
            {
                return imageModel;
            }
        }

        public Evtero.States.StateMachine StateMachine
        {
            get
            {
                return _stateMachine;
            }
            set
            {
                _stateMachine = value;
                
                // Reading FramePulse creates the pulser if needed, so giving an object a state
                // machine also makes UpdateSelf start registering a pulse each update.
                if (_stateMachine != null)
                {
                    _stateMachine.FramePulse = FramePulse;
                }
            }
        }

        public bool IsInPoint(Point point)
        {
            return IsInPoint(point, TouchableArea);
        }

        /// <summary>
        /// Maps the point into local space by subtracting the world position, applying the inverse
        /// world transform and adding the origin, then truncates to int and tests localRect. For
        /// example, with world position (100,50), a transform that scales by 2, and origin (0,0),
        /// the point (120,70) becomes (20,20) and then (10,10). A singular transform, for instance
        /// from a zero scale, makes the result false.
        /// </summary>
        public virtual bool IsInPoint(Point point, Rectangle localRect)
        {
            bool Result = false;

            Matrix2D wt = sceneModel.worldTransform;
            if (wt.Determinant() != 0.0f)
            {
                Vector2D p = new Vector2D(point);
                Vector2D wp = sceneModel.worldPosition;
                Vector2D.Subtract(ref p, ref wp, out p);
                Matrix2D.Invert(ref wt, out wt);
                Matrix2D.Multiply(ref wt, ref p, out p);
                p = Vector2D.Add(sceneModel.origin, p);

                Result = localRect.Contains((int)p.X, (int)p.Y);
            }
            return Result;
        }

        /// <summary>
        /// Uses the same mapping as IsInPoint. When the transform is singular, the world position
        /// is returned unchanged rather than failing.
        /// </summary>
        public Vector2D TransformWorldToLocal(Vector2D worldPos)
        {
            Matrix2D modelViewMatrix = sceneModel.worldTransform;

            if(modelViewMatrix.Determinant() != 0.0f)
            {
                worldPos = Vector2D.Subtract(worldPos, sceneModel.worldPosition);
                Matrix2D.Invert(ref modelViewMatrix, out modelViewMatrix);
                Matrix2D.Multiply(ref modelViewMatrix, ref worldPos, out worldPos);
                worldPos = Vector2D.Add(sceneModel.origin, worldPos);
            }

            return worldPos;
        }

        /// <summary>
        /// Hiding the object sets this through SetHidden; while it is true, SendEvent ignores
        /// events for the whole subtree.
        /// </summary>
        public bool BlockEvents
        {
            get;
            set;
        }

        public void SendEvent(Event e)
        {
            if (!BlockEvents)
            {
                bool sendEvent = true;
                if (_eventFilters.Count > 0)
                {
                    // i caches the filter count at loop start.
                    for (int i = _eventFilters.Count, j = 0; j < i; j++)
                    {
                        if (_eventFilters[j].FilterEvent(this, e))
                        {
                            sendEvent = false;
                            break;
                        }
                    }
                }

                if (sendEvent)
                {
                    // Walks from the last drawable child to the first, so children drawn later,
                    // which are on top, get the event first; every child must be a SceneObject for
                    // the cast to succeed.
                    var drawable = components.Drawable;
                    var len = drawable.Length;
                    for (int i = len - 1; i >= 0; i--)
                    {
                        ((SceneObject)drawable[i]).SendEvent(e);
                        if (e.IsAccepted)
                        {
                            break;
                        }
                    }

                    // The object handles the event itself only if no child accepted it.
                    if (!e.IsAccepted)
                    {
                        DispatchEvent(e);
                    }
                }
            }
        }

        /// <summary>
        /// When _acceptAllTouchEvents is set, the area test is skipped and the event is accepted
        /// after OnTouch, whatever OnTouch did; otherwise acceptance depends on OnTouch.
        /// </summary>
        public virtual void DispatchEvent(Event e)
        {
            var touchEvent = e as AbstractTouchEvent;
            if (touchEvent != null && IsTouchable && (_acceptAllTouchEvents || IsInPoint(touchEvent.Touch.Location)))
            {
                OnTouch(touchEvent);
                if (_acceptAllTouchEvents) touchEvent.Accept();
            }
        }

        public override void Initialize()
        {
            // Guards against a repeated Initialize. Marking everything dirty makes the first
            // update compute world parameters, and the state machine starts only once.
            if (!IsInitialized)
            {
                base.Initialize();
                Model.Dirty = SceneObjectModel.DirtyFlags.All;
                ImageModel.Dirty = true;

                if (StateMachine != null)
                {
                    StateMachine.Start();
                }
            }
        }

        public override void Deinitialize()
        {
            // Takes the pulser out of the pass so it stops being pulsed after the object leaves
            // the tree.
            Game.PulserPass.Remove(_pulser);
            base.Deinitialize();
        }

        public void RestartStateMachine()
        {
            // Recurses through all children, not only the updateable ones, so state machines of
            // disabled children restart too.
            if (StateMachine != null)
            {
                StateMachine.Restart();
            }

            var all = components.All;
            for (int i = 0; i < all.Count; i++)
            {
                var comp = all[i] as SceneObject;
                if (comp != null)
                {
                    comp.RestartStateMachine();
                }
            }
        }

        /// <summary>
        /// Replacing the pulser does not update a state machine that was already assigned, because
        /// that machine keeps the pulse it received in the StateMachine setter.
        /// </summary>
        protected IManualFramePulse ManualFramePulse
        {
            set
            {
                _pulser = value;
            }
        }

        public IFramePulse FramePulse
        {
            get
            {
                if (_pulser == null)
                {
                    _pulser = new ManualFramePulse();
                }
                return _pulser;
            }
        }

        #region Overrides from complex component
        protected override void SetHidden(bool hidden)
        {
            base.SetHidden(hidden);

            // Hiding also blocks events, so hidden objects receive no touches.
            BlockEvents = hidden;
        }

        protected override bool GetHidden()
        {
            // Reports hidden only while both BlockEvents and the base state say so; setting
            // BlockEvents to false directly makes the object report visible.
            return BlockEvents && base.GetHidden();
        }

        /// <summary>
        /// A TouchEvent raises Touch and an UpEvent raises TouchUp, and both are accepted. Other
        /// touch kinds are not accepted here, and every kind also raises TouchEvent.
        /// </summary>
        protected virtual void OnTouch(AbstractTouchEvent e)
        {
            if (e is Evtero.Events.TouchEvent)
            {
                DoTouch(e.Touch);
                e.Accept();
            }
            else if (e is UpEvent)
            {
                var c = e as UpEvent;
                DoTouchUp(c.Touch, c.UpTouch);
                e.Accept();
            }

            DoTouchEvent(e);
        }

        public void DoTouch(Touch touch)
        {
            if (Touch != null)
            {
                Touch(this, touch);
            }
        }

        public void DoTouchUp(Touch touch, Touch upTouch)
        {
            if (TouchUp != null)
            {
                TouchUp(this, touch, upTouch);
            }
        }

        public void DoTouchEvent(AbstractTouchEvent ev)
        {
            if (TouchEvent != null)
            {
                TouchEvent(this, ev);
            }
        }

        public void AddChild(SceneObject component)
        {
            components.Add(component);
        }

        public void RemoveChild(GameComponent component, ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            // The component is passed through V3.NodeSceneObject.HostOf before removal; by default
            // the removed child is deinitialized.
            components.Remove(V3.NodeSceneObject.HostOf(component), mode);
        }

        public void RemoveAllChildren(ComponentRemoveMode mode = ComponentRemoveMode.Deinitialize)
        {
            components.Clear(mode);
        }

        /// <summary>
        /// The entry point for a root object, which has no parent models and so calculates with
        /// null.
        /// </summary>
        public override void Update(GameTime time)
        {
            if (Model.Dirty != SceneObjectModel.DirtyFlags.None)
            {
                Model.CalculateWorldParams(null);
            }

            if (ImageModel.Dirty)
            {
                ImageModel.CalculateWorldParams(null);
            }
            
            UpdateInOrder(time);

            // Flags are cleared only after the children have updated, because each child ORs this
            // object's flags into its own dirty check.
            Model.Dirty = SceneObjectModel.DirtyFlags.None;
            ImageModel.Dirty = false;
        }

        public virtual void Update(GameTime time, SceneObjectModel pSceneModel, ImageAdjustModel pImageModel, ModelCollection pCustomModels)
        {
            // A child recomputes if it or its parent changed. For example, if the parent's
            // Position changed and the child is clean, the OR is still not None, so the child's
            // world parameters follow the parent.
            if ((pSceneModel.Dirty | sceneModel.Dirty) != SceneObjectModel.DirtyFlags.None)
            {
                sceneModel.CalculateWorldParams(pSceneModel);
            }

            if (pImageModel.Dirty | imageModel.Dirty)
            {
                imageModel.CalculateWorldParams(pImageModel);
            }

            processedCustomModels = pCustomModels;

            UpdateInOrder(time);
            
            sceneModel.Dirty = SceneObjectModel.DirtyFlags.None;
            imageModel.Dirty = false;
        }

        protected virtual void OnActiveChanged(IUpdateable component)
        {
            sceneModel.Dirty = SceneObjectModel.DirtyFlags.All;
            imageModel.Dirty = true;
        }

        protected void UpdateInOrder(GameTime time)
        {
            // Only the leading run of children with negative UpdateOrder runs before UpdateSelf.
            // Every child from the first non-negative one onward runs after it, including a
            // negative one that comes later. All children must be SceneObjects, because they
            // receive this object's models.
            var forUpdate = components.Updateable;
            var len = forUpdate.Length;
            if (len > 0)
            {
                int i = 0;
                while (i < len)
                {
                    var component = forUpdate[i] as SceneObject;
                    if (component.UpdateOrder >= 0)
                    {
                        break;
                    }
                    component.Update(time, sceneModel, imageModel, processedCustomModels);
                    i++;
                }

                UpdateSelf(time);

                for (; i < len; i++)
                {
                    ((SceneObject)forUpdate[i]).Update(time, sceneModel, imageModel, processedCustomModels);
                }
            }
            else
            {
                UpdateSelf(time);
            }
        }

        /// <summary>
        /// Registers the pulser on each update, so an override that skips base stops driving the
        /// state machine.
        /// </summary>
        protected virtual void UpdateSelf(GameTime time)
        {
            if (_pulser != null)
            {
                Game.PulserPass.Add(_pulser);
            }
        }

        public override void Draw(GameTime time, SpriteBatchManager manager)
        {
            // With no flags set, the subtree draws under the parent's states with nothing pushed
            // or popped.
            if (statesFlags != 0)
            {
                // Set current shader effect for batch
                if (_effect != null)
                {
                    // Image adjustments and any custom models are written into the effect before
                    // the states are pushed.
                    imageModel.ApplyParams(_effect);
                    if (processedCustomModels != null)
                    {
                        processedCustomModels.ApplyEffectParams(_effect);
                    }
                }

                // All five values are pushed together even if some are null; the PopStates below
                // keeps the push and pop balanced around the subtree.
                manager.PushStates(_effect, _blendState, _samplerState, _rasterState, _stencilState);

                DrawInOrder(time, manager);

                manager.PopStates();
            }
            else
            {
                DrawInOrder(time, manager); 
            }
        }

        /// <summary>
        /// Uses the same split as UpdateInOrder: leading children with negative DrawOrder draw
        /// under this object, and the rest draw over it.
        /// </summary>
        protected void DrawInOrder(GameTime time, SpriteBatchManager manager)
        {
            interruptBatch = false;
            var drawOrder = components.Drawable;
            var len = drawOrder.Length;
            if (len > 0)
            {
                int i = 0;
                while (i < len)
                {
                    var component = drawOrder[i];
                    if (component.DrawOrder >= 0)
                    {
                        break;
                    }
                    component.Draw(time, manager);
                    i++;
                }

                interruptBatch = DrawSelf(time, manager);

                for (; i < len; i++)
                {
                    drawOrder[i].Draw(time, manager);
                }
            }
            else
            {
                interruptBatch = DrawSelf(time, manager);
            }
        }

        /// <summary>
        /// The base object draws nothing itself and reports false; the return value ends up in
        /// IsInterruptBatch.
        /// </summary>
        protected virtual bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            return false;
        }

        #endregion

        #region Debug methods
        
        /// <summary>
        /// Calls to this are removed in non-DEBUG builds. It throws when a component already in the
        /// game is changed off the game thread.
        /// </summary>
        [Conditional("DEBUG")]
        private void ValidateChildrenModification()
        {
            var inGame = InGame;

            if (inGame && Game.Platform.GameThreadEnvironment.ManagedThreadID != System.Threading.Thread.CurrentThread.ManagedThreadId)
            {
                throw new InvalidOperationException("Add / Remove child must be called on ui thread for component which added in game");
            }
        }

        [Conditional("DEBUG")]
        private void DebugDraw(SpriteBatchManager manager, object obj)
        {
            if (DebugOptions.TargetObject != null)
            {
                object d = obj;
                object id = DebugOptions.TargetObject;
            }
        }


        /// <summary>
        /// Stretches a 1x1 texture over the touch area, shifted by the area's corner after that
        /// corner is transformed by the world transform.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugDrawTouchArea(SpriteBatchManager manager)
        {
            if (!TouchableArea.IsEmpty)
            {
                if (DebugOptions.DrawTouchArea)
                {
                    Texture2D t = RenderSupport.TextureManager.GetResource(new TextureDescription()
                        {
                            Color = new Color(0xff, 155, 155, 155),
                            Size = new Size(1, 1),
                            PremultipliedAlpha = true
                        });
                    RectangleF r2 = new RectangleF(Model.worldPosition.X, Model.worldPosition.Y, 
                        TouchableArea.Width, TouchableArea.Height);
                    Vector2D add = new Vector2D(TouchableArea.X, TouchableArea.Y);
                    Matrix2D.Multiply(ref Model.worldTransform, ref add, out add);
                    r2.X += add.X;
                    r2.Y += add.Y;
                    manager.Draw(t, r2, Rectangle.Empty, Model.origin, Model.worldTransform, Color.White);
                }
            }
        }

        /// <summary>
        /// Outlines the model size as a closed polyline of five points, with the last point
        /// repeating the first.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugDrawSize(SpriteBatchManager manager)
        {
            if (!Model.Size.IsZero)
            {
                if (DebugOptions.DrawSize)
                {
                    Texture2D t = RenderSupport.TextureManager.GetResource(new TextureDescription()
                    {
                        Color = new Color(0xff, 0xff, 0x00, 0x21),
                        Size = new Size(1, 1),
                        PremultipliedAlpha = true
                    });
                    PolylineData data = new PolylineData(new PolylineDataItem[]
                    {
                        new PolylineDataItem(Vector2D.Zero),
                        new PolylineDataItem(new Vector2D(0, Model.size.Height)),
                        new PolylineDataItem(new Vector2D(Model.size.Width, Model.size.Height)),
                        new PolylineDataItem(new Vector2D(Model.size.Width, 0)),
                        new PolylineDataItem(Vector2D.Zero),
                    });
                    Polyline polyline = new Polyline(data, 3, true);
                    manager.Draw(t, Model.worldPosition, polyline.Vertices, polyline.Vertices.Length, Model.origin, Model.worldTransform, Color.White);
                }
            }
        }

        /// <summary>
        /// Draws the same closed outline as DebugDrawSize, but around the bounding rectangle, using
        /// its X and Y offsets.
        /// </summary>
        [Conditional("DEBUG")]
        private void DebugDrawBounds(SpriteBatchManager manager)
        {
            if (!Model.boundingRect.IsEmpty)
            {
                if (DebugOptions.DrawBounds)
                {
                    Texture2D t = RenderSupport.TextureManager.GetResource(new TextureDescription()
                        {
                            Color = new Color(0xff, 0xff, 0x00, 0x21),
                            Size = new Size(1, 1),
                            PremultipliedAlpha = true
                        });
                    PolylineData data = new PolylineData(new PolylineDataItem[]
                        {
                            new PolylineDataItem(new Vector2D(Model.boundingRect.X, Model.boundingRect.Y)),
                            new PolylineDataItem(new Vector2D(Model.boundingRect.X, Model.boundingRect.Y + Model.boundingRect.Height)),
                            new PolylineDataItem(new Vector2D(Model.boundingRect.X + Model.boundingRect.Width, 
                                Model.boundingRect.Y + Model.boundingRect.Height)),
                            new PolylineDataItem(new Vector2D(Model.boundingRect.X + Model.boundingRect.Width, Model.boundingRect.Y)),
                            new PolylineDataItem(new Vector2D(Model.boundingRect.X, Model.boundingRect.Y)),
                        });
                    Polyline polyline = new Polyline(data, 3, true);
                    manager.Draw(t, Model.worldPosition, polyline.Vertices, polyline.Vertices.Length, Model.origin, Model.worldTransform, Color.White);
                }
            }
        }

        #endregion
    }
}
