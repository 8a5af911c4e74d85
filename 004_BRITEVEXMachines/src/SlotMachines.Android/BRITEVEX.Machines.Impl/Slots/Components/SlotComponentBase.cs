/*
 * Base for slot components: holds the environment, resource manager, start-game response, view
 * contexts, scenes and identifiers as public fields, and exposes the state machine and the current
 * and previous spin responses through GameEnvironment. Lifecycle hooks, Load and InitData are
 * empty or minimal, so derived components override only what they need. Fields are not set here,
 * so they stay null or zero until assigned.
 */
namespace BRITEVEX.Machines.Slots.Components
{
    using System.Runtime.CompilerServices;

    using Autofac;
    using Evtero;
    using Evtero.Graphics;
    using Evtero.Scene;
    using NewMinigameEngine;
    using NewMinigameEngine.Slot;

    using ReelsEngine.BaseGame.StateMachine;

    using SYDENOR.Common.Controllers;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.UI;

    using BRITEVEX.Machines.Controllers;
    using BRITEVEX.Machines.Controllers.DynamicConfig;
    using BRITEVEX.Machines.Controllers.PreloaderStrategy;
    using BRITEVEX.Machines.Controllers.SSEvents;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Resources;
    using BRITEVEX.Machines.Slots.Components.Animations;
    using BRITEVEX.Machines.Slots.Components.Infra;
    using BRITEVEX.Machines.Slots.Components.Symbols;
    using BRITEVEX.Machines.Slots.Components.UI;
    using BRITEVEX.Machines.Slots.Info;
    using BRITEVEX.Shared.Logging;
    using SM.UI.Controls;

    using XLog;

    public abstract partial class SlotComponentBase : ControllerBase, IResourceLoader
    {
        #region Static Fields

        protected static Logger Log;

        static SlotComponentBase( )
        {
            // One logger shared by every component, created with IsEnabled = false.
            Log = XLog.LogManager.Default.GetLogger( "SlotComponentBase", new LogConfig( new RenvatraLogFormatter( ) ) { IsEnabled = false } );
        }

        #endregion

        #region Fields

        internal SlotParams Params;

        public GameEnvironment GameEnvironment;
        public IResourceManager ResourceManager;
        public StartGameResponseEx StartGameResponse;
        public SYDENOR.Common.UI.IViewContext GameViewContext;
        public SYDENOR.Common.UI.IViewContext GlobalViewContext;
        public int GameId;
        public int ResourceId;
        public long ContestId;
        public SlotScenes Scenes;
        public global::BRITEVEX.Machines.UI.MachinesUIFactory MachinesUIFactory;
        /// <summary>
        /// Null while MachinesUIFactory is null.
        /// </summary>
        public global::ContentSystem.Scenes.SceneFactory SceneFactory => MachinesUIFactory?.SceneFactory;
        /// <summary>
        /// The only instance field initialized here; the others start null or zero.
        /// </summary>
        public global::BRITEVEX.Shared.GameMode.OfflineModeOptions OfflineModeOptions = new global::BRITEVEX.Shared.GameMode.OfflineModeOptions();

        #endregion

        #region Public Properties

        public GameStateMachine< SpinResponseEx > StateMachine
        {
            get
            {
                // Read on every access, so it throws NullReferenceException while GameEnvironment
                // is unset.
                return GameEnvironment.GameStateMachine;
            }
        }

        /// <summary>
        /// Both responses are read through the state machine's MakeRequest on each access rather
        /// than stored.
        /// </summary>
        public SpinResponseEx CurrentResponse => StateMachine.MakeRequest.CurrentResponse;

        public SpinResponseEx PreviousResponse => StateMachine.MakeRequest.PreviousResponse;

        public SceneObject RootScene => GameEnvironment.RootScene;

        #endregion

        #region Methods

        /// <summary>
        /// Empty, so subclasses may override these hooks without calling base.
        /// </summary>
        protected override void OnInitialize( )
        {
        }

        protected override void OnStart( )
        {
        }

        protected override void OnStop( )
        {
        }

        protected override void OnDispose( )
        {
        }

        #endregion

        /// <summary>
        /// Empty by default; resource loading is left to subclasses.
        /// </summary>
        public virtual void Load( IResourceBuilder resourceBuilder ) { }

        public System.Collections.Generic.Dictionary< string, object > ConfigData { get; private set; }

        public virtual void InitData( System.Collections.Generic.Dictionary< string, object > data )
        {
            // Keeps the caller's dictionary reference, not a copy, so later changes to it show
            // through ConfigData.
            ConfigData = data;
        }
    }
}
