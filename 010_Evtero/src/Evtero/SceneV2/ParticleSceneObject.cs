/*
 * Wraps a particle system in a scene object so that its emission, motion, size, colour and frame
 * settings can be read and written by name through shared property and method maps. Those values
 * are then drawn with a sprite frame sheet. The main constructor builds the system and renderer.
 * Named setters write straight into the current system. LoadComponentGfxContent loads the sheet
 * named by SpriteName, Update records a reference position from the custom models, and DrawSelf
 * feeds the emitter position, taken relative to that reference, to the system before rendering.
 * SpriteName must be set before content loading, or nothing is drawn.
 */
using System;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Particles;
using Evtero.Scene;
using Evtero.XmlData;
using OpenTK;

namespace Evtero.SceneV2
{
    public class ParticleSceneObject : SceneObject
    {
        /// <summary>
        /// Built once for the type and handed out by GetPropertyMap and GetMethodMap, so every
        /// instance shares the same name-to-accessor tables.
        /// </summary>
        private static readonly PropertyMap propertyMap = ReflectComponent.CreatePropertyMap<ParticleSceneObject>();
        private static readonly MethodMap methodMap = ReflectComponent.CreateMethodMap<ParticleSceneObject>();
        /// <summary>
        /// Stays null after the parameterless constructor until the ParticleSystem setter runs.
        /// Initialize and every named property accessor dereference it without a check.
        /// </summary>
        private AbstractParticleSystem _particleSystem;
        private SpriteFrameSheet _frameSheet;
        /// <summary>
        /// Starts at zero, so a draw before any Update that finds a reference model uses the
        /// object's own world position unchanged.
        /// </summary>
        private Vector2D _referencePosition = Vector2D.Zero;

        /// <summary>
        /// Leaves the particle system and renderer unassigned; both must be supplied before
        /// Initialize or drawing.
        /// </summary>
        public ParticleSceneObject()
        {
        }

        public ParticleSceneObject(Game game, IContentManager manager)
            : base(game, manager)
        {
            // The system draws on the game's shared random source and is given this object's
            // FramePulse.
            _particleSystem = new ParticleSystem(game.Random, FramePulse);
            ParticleRenderer = new ParticleRenderer();
        }

        public string SpriteName { get; set; }

        public AbstractParticleSystem ParticleSystem
        {
            get { return _particleSystem; }
            // Replacing the system restarts it with Begin and rebinds FramePulse. Values set
            // earlier through the named properties lived on the old instance and are not carried
            // over. A null value throws when FramePulse is assigned.
            set
            {
                _particleSystem = value;
                _particleSystem.FramePulse = FramePulse;
                _particleSystem.Begin();
            }
        }

        public ParticleRenderer ParticleRenderer { get; set; }

        /// <summary>
        /// Restarts emission through Begin. Unlike Initialize, this is a no-op when no system is
        /// attached.
        /// </summary>
        public void Reset()
        {
            if (ParticleSystem != null)
            {
                ParticleSystem.Begin();
            }
        }

        public override void Initialize()
        {
            // The system is started before the base initialization runs.
            _particleSystem.Begin();
            base.Initialize();
        }

        protected override PropertyMap GetPropertyMap()
        {
            return propertyMap;
        }

        protected override MethodMap GetMethodMap()
        {
            return methodMap;
        }

        protected override void RegisterMethods(MethodMap map)
        {
            // Exposes Reset as a callable method by name; the same action is also reachable as a
            // property further down.
            map.Register<ParticleSceneObject>("Reset", o => { o.Reset(); });

            base.RegisterMethods(map);
        }

        /// <summary>
        /// Each registration supplies a name, a setter, a getter and a default value. Accessors
        /// read and write the current _particleSystem directly, so the object holds no copy of
        /// these settings.
        /// </summary>
        protected override void RegisterProperties(PropertyMap map)
        {
            // The int is cast to uint on write. For example, -1 becomes 4294967295, and such a
            // value reads back as -1 through the int cast in the getter.
            map.Register<ParticleSceneObject, int>(
                "MaxCount",
                (o, v) => { o._particleSystem.MaxParticlesCount = (uint) v; },
                o => { return (int) o._particleSystem.MaxParticlesCount; },
                0);

            // The only named property kept on this object rather than the system; it matters only
            // when graphics content is loaded.
            map.Register<ParticleSceneObject, string>(
                "SpriteName",
                (o, v) => { o.SpriteName = v; },
                o => { return o.SpriteName; },
                null);

            map.Register<ParticleSceneObject, float>(
                "Duration",
                (o, v) => { o._particleSystem.Duration = v; },
                o => { return o._particleSystem.Duration; },
                -1.0f);

            map.Register<ParticleSceneObject, float>(
                "EmissionRate",
                (o, v) => { o._particleSystem.EmissionRate = v; },
                o => { return o._particleSystem.EmissionRate; },
                0.0f);

            // Stored as given. DrawSelf separately sets WorldEmitterPosition each frame from the
            // object's world position.
            map.Register<ParticleSceneObject, Vector2D>(
                "EmitPos",
                (o, v) => { o._particleSystem.EmitterPosition = v; },
                o => { return o._particleSystem.EmitterPosition; },
                default(Vector2D));

            map.Register<ParticleSceneObject, Vector2D>(
                "PosVariance",
                (o, v) => { o._particleSystem.PositionVariance = v; },
                o => { return o._particleSystem.PositionVariance; },
                default(Vector2D));

            map.Register<ParticleSceneObject, float>(
                "EmitAngle",
                (o, v) => { o._particleSystem.Angle = v; },
                o => { return o._particleSystem.Angle; },
                0.0f);
            
            map.Register<ParticleSceneObject, float>(
                "AngleVariance",
                (o, v) => { o._particleSystem.AngleVariance = v; },
                o => { return o._particleSystem.AngleVariance; },
                0.0f);
            
            map.Register<ParticleSceneObject, float>(
                "LifeTime",
                (o, v) => { o._particleSystem.LifeTime = v; },
                o => { return o._particleSystem.LifeTime; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "LifeTimeVariance",
                (o, v) => { o._particleSystem.LifeTimeVariance = v; },
                o => { return o._particleSystem.LifeTimeVariance; },
                0.0f);

            map.Register<ParticleSceneObject, Vector2D>(
                "Gravity",
                (o, v) => { o._particleSystem.Gravity = v; },
                o => { return o._particleSystem.Gravity; },
                default(Vector2D));

            map.Register<ParticleSceneObject, float>(
                "StartRotate",
                (o, v) => { o._particleSystem.StartRotate = v; },
                o => { return o._particleSystem.StartRotate; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "StartRotateVariance",
                (o, v) => { o._particleSystem.StartRotateVariance = v; },
                o => { return o._particleSystem.StartRotateVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "EndRotate",
                (o, v) => { o._particleSystem.EndRotate = v; },
                o => { return o._particleSystem.EndRotate; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "EndRotateVariance",
                (o, v) => { o._particleSystem.EndRotateVariance = v; },
                o => { return o._particleSystem.EndRotateVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "Speed",
                (o, v) => { o._particleSystem.Speed = v; },
                o => { return o._particleSystem.Speed; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "SpeedVariance",
                (o, v) => { o._particleSystem.SpeedVariance = v; },
                o => { return o._particleSystem.SpeedVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "TangentialAccel",
                (o, v) => { o._particleSystem.TangentialAccel = v; },
                o => { return o._particleSystem.TangentialAccel; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "TangentialAccelVariance",
                (o, v) => { o._particleSystem.TangentialAccelVariance = v; },
                o => { return o._particleSystem.TangentialAccelVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "RadialAccel",
                (o, v) => { o._particleSystem.RadialAccel = v; },
                o => { return o._particleSystem.RadialAccel; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "RadialAccelVariance",
                (o, v) => { o._particleSystem.RadialAccelVariance = v; },
                o => { return o._particleSystem.RadialAccelVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "StartSize",
                (o, v) => { o._particleSystem.StartSize = v; },
                o => { return o._particleSystem.StartSize; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "StartSizeVariance",
                (o, v) => { o._particleSystem.StartSizeVariance = v; },
                o => { return o._particleSystem.StartSizeVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "EndSize",
                (o, v) => { o._particleSystem.EndSize = v; },
                o => { return o._particleSystem.EndSize; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "EndSizeVariance",
                (o, v) => { o._particleSystem.EndSizeVariance = v; },
                o => { return o._particleSystem.EndSizeVariance; },
                0.0f);

            map.Register<ParticleSceneObject, ColorF>(
                "StartColor",
                (o, v) => { o._particleSystem.StartColor = v; },
                o => { return o._particleSystem.StartColor; },
                default(ColorF));

            map.Register<ParticleSceneObject, ColorF>(
                "StartColorVariance",
                (o, v) => { o._particleSystem.StartColorVariance = v; },
                o => { return o._particleSystem.StartColorVariance; },
                default(ColorF));

            map.Register<ParticleSceneObject, ColorF>(
                "EndColor",
                (o, v) => { o._particleSystem.EndColor = v; },
                o => { return o._particleSystem.EndColor; },
                default(ColorF));

            map.Register<ParticleSceneObject, ColorF>(
                "EndColorVariance",
                (o, v) => { o._particleSystem.EndColorVariance = v; },
                o => { return o._particleSystem.EndColorVariance; },
                default(ColorF));

            map.Register<ParticleSceneObject, float>(
                "StartFrame",
                (o, v) => { o._particleSystem.StartFrame = v; },
                o => { return o._particleSystem.StartFrame; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "StartFrameVariance",
                (o, v) => { o._particleSystem.StartFrameVariance = v; },
                o => { return o._particleSystem.StartFrameVariance; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "FrameSpeed",
                (o, v) => { o._particleSystem.FrameSpeed = v; },
                o => { return o._particleSystem.FrameSpeed; },
                0.0f);

            map.Register<ParticleSceneObject, float>(
                "FrameSpeedVariance",
                (o, v) => { o._particleSystem.FrameSpeedVariance = v; },
                o => { return o._particleSystem.FrameSpeedVariance; },
                0.0f);

            // Any write, true or false, restarts the system, and the getter always reports true.
            // Setting the value in data therefore acts as a trigger.
            map.Register<ParticleSceneObject, bool>(
                "Reset",
                (o, b) => { o.Reset(); },
                o => { return true; },
                false);

            base.RegisterProperties(map);
        }

        /// <summary>
        /// With a null or empty SpriteName no sheet is loaded. _frameSheet then stays null and
        /// DrawSelf skips rendering entirely.
        /// </summary>
        protected override void LoadComponentGfxContent()
        {
            if (!string.IsNullOrEmpty(SpriteName))
            {
                _frameSheet = ContentManager.Load<SpriteFrameSheet>(SpriteName);
            }

            base.LoadComponentGfxContent();
        }

        public override void Update(GameTime time, SceneObjectModel pSceneModel, ImageAdjustModel pImageModel,
                                    ModelCollection pCustomModels)
        {
            if (pCustomModels != null)
            {
                // When no reference model is present, the previous _referencePosition is kept
                // rather than reset to zero.
                var coord = pCustomModels.GetModel<SceneObjectModel>(ModelCollection.Model.ReferenceModel);
                if (coord != null)
                {
                    _referencePosition = coord.worldPosition;
                }
            }

            // The reference position is captured before base.Update, so it reflects this frame's
            // custom models.
            base.Update(time, pSceneModel, pImageModel, pCustomModels);
        }

        /// <summary>
        /// Returns false without touching the system when no sheet is loaded; otherwise it returns
        /// whatever the renderer reports.
        /// </summary>
        protected override bool DrawSelf(GameTime time, SpriteBatchManager manager)
        {
            bool ret = false;
            if (_frameSheet != null)
            {
                // The emitter position is made relative to the reference point. For a world
                // position of (100,50) and a reference of (80,40), the emitter is set to (20,10).
                // The same reference is passed to Render below.
                _particleSystem.WorldEmitterPosition = Model.worldPosition - _referencePosition;
                // The full world transform goes along too, so the system can orient emission with
                // the object.
                _particleSystem.WorldEmitterTransform = Model.worldTransform;
                // Particles are tinted by the object's world colour, wrapped as a ColorF.
                ret = ParticleRenderer.Render(_referencePosition, new ColorF(Model.worldColor), ParticleSystem,
                                              _frameSheet, manager);
            }
            return ret;
        }
    }
}
