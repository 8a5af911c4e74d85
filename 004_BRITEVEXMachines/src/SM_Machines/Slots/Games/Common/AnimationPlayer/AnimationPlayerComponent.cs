/*
 * Drives one animation player for a slot game component and ties its playback to the component
 * lifecycle and to the view context lock. The player is built in the constructor on the game's
 * frame pulse. It starts playing at initialize, resumes on start, pauses on stop and is disposed
 * last. While the component is started, locking the view context pauses the player and unlocking
 * resumes it. Initialize must run before start, because start uses the context captured at
 * initialize.
 */
using System;
using Evtero;
using SYDENOR.Common.Logging;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using XLog;
using Evtero.Actions.Interval;

namespace BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer
{
    public class AnimationPlayerComponent : SlotComponentBase, IAnimationPlayerLogger
    {
        private static readonly Logger Logger = LogManager.Default.GetLogger("AnimationPlayer");

        private readonly IAnimationPlayer _animationPlayer;

        private MachinesViewContext _machinesViewContext;

        /// <summary>
        /// Field initializers run before the constructor body, so the player gets a pool of 10
        /// channels.
        /// </summary>
        private int _initialChannelPoolSize = 10;


        public AnimationPlayerComponent(Game game) 
        {
            // The component passes itself as the player's logger, so player messages go through
            // Log below at Debug level.
            _animationPlayer = new global::BRITEVEX.AnimationPlayer.Implementations.AnimationPlayer(game.FramePulse, _initialChannelPoolSize, this);
        }

        public IChannelControllable AnimationPlayer
        {
            get { return _animationPlayer; }
        }

        public void Log(string logText)
        {
            Logger.Log(LogLevel.Debug, LogCategory.Machine, logText, null);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Throws InvalidCastException if the view context is not a MachinesViewContext.
            _machinesViewContext = (MachinesViewContext) ViewContext;

            _animationPlayer.Play();
        }

        protected override void OnStart()
        {
            base.OnStart();

            // Handlers are added here and removed in OnStop, so each start needs a matching stop
            // to avoid duplicate handlers.
            _machinesViewContext.ContextLocked += MachinesViewContextOnContextLocked;
            _machinesViewContext.ContextUnlocked += MachinesViewContextOnContextUnlocked;

            _animationPlayer.Resume();
        }

        protected override void OnStop()
        {
            _machinesViewContext.ContextLocked -= MachinesViewContextOnContextLocked;
            _machinesViewContext.ContextUnlocked -= MachinesViewContextOnContextUnlocked;

            _animationPlayer.Pause();

            base.OnStop();
        }

        protected override void OnDispose()
        {
            _animationPlayer.Dispose();

            base.OnDispose();
        }

        private void MachinesViewContextOnContextUnlocked()
        {
            _animationPlayer.Resume();
        }

        private void MachinesViewContextOnContextLocked()
        {
            _animationPlayer.Pause();
        }

        /// <summary>
        /// Queues the animation on the channel, starts that channel, then registers the callback
        /// for when the channel finishes.
        /// </summary>
        public void PlayAnimationAndSubscribe(string channelId, AbstractIntervalAction animation, Action<string> action)
        {
            AnimationPlayer.AddInChannel(channelId, animation);

            AnimationPlayer.PlayChannel(channelId);
            
            AnimationPlayer.RegisterOnChannelFinished(channelId, action);
        }
    }
}
