/*
 * Drives one tooltip through the states None → Show → Idle → Hide → None using two animation
 * channels named after its id. Show loads the content, then plays the show animation. When that
 * finishes, Idle starts a timeout on the main channel and an optional looping idle animation on
 * the second channel. The timeout ending hides the tooltip directly, or, with an idle state, after
 * the next idle loop. Every callback first checks the current state, so a Hide or Dispose that
 * happens meanwhile stops the chain.
 */
using System;
using Evtero.Actions;
using Evtero.Actions.Interval;
using Evtero.Ext;
using BRITEVEX.AnimationActions;
using BRITEVEX.AnimationPlayer.Contracts;
using BRITEVEX.Machines.Slots.Components.Tooltips.Contracts;
using BRITEVEX.Machines.Slots.Components.Tooltips.Types;

namespace BRITEVEX.Machines.Slots.Components.Tooltips.Implementations
{
    public class Tooltip : ITooltip
    {
        private readonly ITooltipContent _tooltipContent;

        private readonly string _channelId;
        /// <summary>
        /// A separate channel lets the idle loop run alongside the timeout delay on the main
        /// channel.
        /// </summary>
        private readonly string _idleChannelId;
        private IChannelControllable _animationPlayer;
        /// <summary>
        /// Set when the timeout ends; the idle loop then ends after its current pass instead of
        /// repeating.
        /// </summary>
        private bool _waitFinished;

        public Tooltip(string id, ITooltipContent tooltipContent, TooltipConfiguration configuration)
        {
            Id = id;
            Configuration = configuration;
            _tooltipContent = tooltipContent;
            _channelId = id;
            _idleChannelId = id + "idle";
            State = TooltipState.None;
        }

        public string Id { get; }
        public TooltipConfiguration Configuration { get; }
        public TooltipState State { get; private set; }

        /// <summary>
        /// Reports an empty rectangle while the tooltip is inactive.
        /// </summary>
        public Evtero.Rectangle Size => IsActive ? _tooltipContent.Size : Evtero.Rectangle.Empty;
        public bool IsActive => State != TooltipState.None;

        public void Initialize(TooltipInitializeContext initializeContext)
        {
            _animationPlayer = initializeContext.AnimationPlayer;
            _tooltipContent.Initialize(initializeContext);
        }

        /// <summary>
        /// State is set before the await, so a repeated Show during loading returns early. If Hide
        /// or Dispose changed the state meanwhile, the loaded content is not shown.
        /// </summary>
        public async void Show(ITooltipDto payload)
        {
            if (State != TooltipState.None)
            {
                return;
            }

            State = TooltipState.Show;
            await _tooltipContent.Load();

            if (State != TooltipState.Show)
            {
                return;
            }

            _tooltipContent.SetInfo(payload);
            ShowAnimation();
        }

        public void Hide()
        {
            // Hiding a tooltip that is already hiding or inactive does nothing.
            if (State == TooltipState.Hide || State == TooltipState.None)
            {
                return;
            }

            State = TooltipState.Hide;
            // Both channels are stopped before the hide animation is queued, so pending show, wait
            // or idle actions cannot continue.
            _animationPlayer.StopChannel(_channelId);
            _animationPlayer.StopChannel(_idleChannelId);

            HideAnimation();
        }

        public void Dispose()
        {
            _tooltipContent.DisposeIfNotNull();
            State = TooltipState.None;

            if (_animationPlayer != null)
            {
                _animationPlayer.StopChannel(_channelId);
                _animationPlayer.StopChannel(_idleChannelId);
            }
        }

        private AbstractIntervalAction GetShowAnimation()
        {
            return _tooltipContent.GetWaitStateAnimation(Configuration.ShowState);
        }

        private AbstractIntervalAction GetHideAnimation()
        {
            // Waits for the hide state, then returns the content to the default state.
            return new SeriesAction(_tooltipContent.GetWaitStateAnimation(Configuration.HideState),
                _tooltipContent.GetChangeStateAnimation(Configuration.DefaultState));
        }

        private AbstractIntervalAction GetIdleAnimation()
        {
            // Switches to the static state, then waits for the idle state; one call builds one
            // pass of the idle loop.
            return new SeriesAction(_tooltipContent.GetChangeStateAnimation(Configuration.StaticState),
                _tooltipContent.GetWaitStateAnimation(Configuration.IdleState));
        }

        private AbstractIntervalAction GetWaitAnimation()
        {
            return new DelayAction(Configuration.TimeOut);
        }

        private void PlayAnimationAndSubscribe(string channelId, AbstractIntervalAction animation, Action<string> action)
        {
            _animationPlayer.AddInChannel(channelId, animation);
            _animationPlayer.PlayChannel(channelId);
            _animationPlayer.RegisterOnChannelFinished(channelId, action);
        }

        private void ShowAnimation()
        {
            State = TooltipState.Show;
            _waitFinished = false;
            PlayAnimationAndSubscribe(_channelId, GetShowAnimation(), OnShowEnd);
        }

        private void OnShowEnd(string channelId)
        {
            // Ignored if the tooltip was hidden or disposed while the show animation ran.
            if (State != TooltipState.Show)
            {
                return;
            }

            State = TooltipState.Idle;
            IdleAnimation();
        }

        private void IdleAnimation()
        {
            if (Configuration.HasIdleState)
            {
                PlayAnimationAndSubscribe(_idleChannelId, GetIdleAnimation(), OnIdleRepeat);
            }
            
            PlayAnimationAndSubscribe(_channelId, GetWaitAnimation(), OnWaitEnd);
        }

        /// <summary>
        /// Repeats the idle pass. Once _waitFinished is set, the next completion goes to OnIdleEnd
        /// and hides the tooltip.
        /// </summary>
        private void OnIdleRepeat(string channelId)
        {
            if (State != TooltipState.Idle)
            {
                return;
            }

            PlayAnimationAndSubscribe(_idleChannelId, GetIdleAnimation(), _waitFinished ? OnIdleEnd : OnIdleRepeat);
        }

        private void OnIdleEnd(string channelId)
        {
            if (State != TooltipState.Idle)
            {
                return;
            }

            Hide();
        }

        private void OnWaitEnd(string channelId)
        {
            // With TimeOut at zero or below, the wait never hides the tooltip, so it stays until
            // Hide is called from outside.
            if (State != TooltipState.Idle || Configuration.TimeOut <= 0)
            {
                return;
            }

            _waitFinished = true;

            if (!Configuration.HasIdleState)
            {
                Hide();
            }
        }

        private void HideAnimation()
        {
            PlayAnimationAndSubscribe(_channelId, GetHideAnimation(), OnHideEnd);
        }

        private void OnHideEnd(string channelId)
        {
            // Returning to None is what allows Show to run again.
            State = TooltipState.None;
        }
    }
}
