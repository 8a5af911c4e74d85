/*
 * Holds the shared objects of one slot game as public members that components read: reel engine,
 * scene objects, icon and line models and renderers, activators, sound models, configs and the
 * state machine. For example, ShowLinesComponent reads the line renderer and model from here. Most
 * members are plain fields filled by whoever builds the environment, and three properties control
 * access.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Panels;
using Evtero;
using BRITEVEX.Machines.Slots.Components.Features;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.BaseGame.Integration;
using ReelsEngine.BaseGame.Places;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.Lines;
using ReelsEngine.NewLib.Icons;
using ReelsEngine.ReelsSceneObjects;
using Evtero.Scene;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.Infra
{
    public class GameEnvironment
    {
        //core
        public ReelEngine ReelEngine;

        //scene objects
        public SceneObject RootScene;
        public SceneObject Icons;
        public SceneObject Sounds;

        //models
        public IIconEnumerator IconEnumerator;
        public IReelsConfig ReelConfig;
        public IReelsIconsObject IconRenderObject;
        public IReelsIconsObject AnimIconRenderObject;
        public IIconModel IconModel;
        public IReelsLinesObject LineRenderObject;
        public ILineModel LineModel;

        /// <summary>
        /// Readable only through GetActionPlanBuilder, which casts to the requested type; asking
        /// for the wrong type throws InvalidCastException, and an unset builder yields null.
        /// </summary>
        public AbstractActionPlanBuilder ActionPlanBuilder { private get; set; }

        public T GetActionPlanBuilder<T>() where T : AbstractActionPlanBuilder
        {
            return (T)ActionPlanBuilder;
        }

        public ISlotEventDispatcher SlotEventDispatcher;

        //Anticipation
        public IReelAnimationActivator AnticipatorActivator;

        //Wild-only Anticipation
        public IReelAnimationActivator WildActivator;

        //Sound
        public IReelSoundModel RegularSpinSoundModel;
        public IReelSoundModel FreeSpinSoundModel;

        //Features
        public IReelAnimationActivator FeatureActivator;

        //config
        public IGameConfig GameConfig;

        private IList<IGameConfig> _gameConfigs;
        public IList<IGameConfig> GameConfigs
        {
            // When no list was set, each read builds a new list holding GameConfig, or an empty
            // one if that is null, so items added to the returned list are lost.
            get { return _gameConfigs ?? (GameConfig != null ? new List<IGameConfig> { GameConfig } : new List<IGameConfig>()); }
            set { _gameConfigs = value; }
        }

        //properties
        public TickableObject TickableObject;

        public GameStateMachine<SpinResponseEx> GameStateMachine;

        private IResponseHolder _responseHolder;
        public IResponseHolder ResponseHolder
        {
            // Created on first read, bound to this environment and then cached; a value set
            // beforehand is returned instead.
            get { return _responseHolder ?? (_responseHolder = new StateMachineResponseHolder(this)); }
            set { _responseHolder = value; }
        }
        public SlotStateProvider SlotState;
        public FreeSpinIndicator FreeSpinIndicator;

        public BRITEVEX.Contracts.Slots.IFreeSpinIndicator PrimaryFreeSpinIndicator;
        public BRITEVEX.Contracts.Slots.IFreeSpinIndicator SecondaryFreeSpinIndicator;
    }
}
