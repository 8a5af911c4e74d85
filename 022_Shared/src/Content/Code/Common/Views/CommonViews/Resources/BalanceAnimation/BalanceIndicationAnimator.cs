/*
 * Plays a balance-change sequence on a control node. The constructor wraps the node's children in
 * a FadeNode; ShowAnim fades it out, starts the money animation and coin sound, raises the
 * balance-update events partway through, then unwraps the children and closes the indication.
 * Timing comes from the configuration that the IBalanceIndication supplies, and its
 * AnimationRuning flag stops a second start from running the sequence again. When animation is off
 * for the screen or the configuration, ShowAnim raises the update events and closes at once.
 */
using System;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Evtero.Ext.Scene;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;


namespace BRITEVEX.CommonViews.BalanceAnimation {
    public class BalanceIndicationAnimator : IDisposable
    {
        public readonly BalanceIndicationConfiguration Configuration;

        private readonly BalanceIndicationSettings _settings;

        private readonly BalanceIndicationScreen _screen;

        private readonly FadeNode _fadeNode;

        private readonly ControlNode _node;

        private readonly IBalanceIndication _balanceIndication;

        private Animator _fadeOutAnimator;

        /// <summary>
        /// Subscribers receive BalanceAnimDuration; the empty default delegate allows raising the
        /// event with no null check.
        /// </summary>
        public event Action<int> RunUpdateBalance = delegate { };

        public event Action<int> RunUpdateSecondCurrency = delegate { };

        public bool AnimateSecondCurrency { get; }

        /// <summary>
        /// startFade sets the FadeNode's first fade value; with animateWithExchangingSupport false
        /// the existing children stay on the node and the FadeNode is added empty beside them.
        /// </summary>
        public BalanceIndicationAnimator(BalanceIndicationSettings settings, BalanceIndicationScreen screen, ControlNode node, IBalanceIndication balanceIndication, bool fadeEnabled = true, float startFade = 0.8f, bool animateWithExchangingSupport = true, bool animateSecondCurrency = false)
        {
            AnimateSecondCurrency = animateSecondCurrency;
            _settings = settings;
            _screen = screen;
            _node = node;
            _balanceIndication = balanceIndication;
            Configuration = _balanceIndication.GetBalanceIndicationConfiguration();
            _fadeNode = new FadeNode(_node.Game, startFade) { FadeEnabled = fadeEnabled };
            if (animateWithExchangingSupport)
            {
                // Children move into the fade node before it is attached, so the fade node is not
                // moved into itself.
                _node.MoveChildrenToNode(_fadeNode);
            }
            _node.AddChild(_fadeNode);
        }

        public void FadeEnabled(bool enabled)
        {
            _fadeNode.FadeEnabled = enabled;
        }

        public void SetFade(float fade)
        {
            _fadeNode.Fade = fade;
        }
        
        public bool IsAnimEnabled()
        {
            return _settings.IsEnabled(_screen) && Configuration.IsAnimEnabled;
        }
        
        public async Task ShowAnim()
        {
            // Checked before AnimationRuning, so a disabled animation still updates and closes
            // even while another run is flagged.
            if (!IsAnimEnabled() || !Configuration.HasFadeOutAction)
            {
                UpdateBalance();
                _balanceIndication.CloseWithResult();
                return;
            }

            if (Configuration.AnimationRuning)
            {
                return;
            }

            // Set before the first await and not cleared in this class, so later calls that see
            // the same configuration return early.
            Configuration.AnimationRuning = true;
            _balanceIndication.DisableButtons();
            _balanceIndication.FadeOutAction();
            // With a zero duration no animator is created and the fade keeps its current value.
            if (Configuration.FadeOutDuration != 0)
            {
                // Ticks on the game's frame pulse, moving Fade linearly from its current value to
                // 0.
                _fadeOutAnimator = new Animator(_fadeNode.Game.FramePulse);
                _fadeOutAnimator.LinearInterpolation(Configuration.FadeOutDuration, _fadeNode.Fade, 0f, f => { _fadeNode.Fade = f; });
            }
            _balanceIndication.MoneyAnim();
            _balanceIndication.PlayCoinsSound();
            // With the defaults, the balance events fire after 1600 and the next wait lasts 3200 -
            // 1600 = 1600 before cleanup.
            await GameTimer.Wait(Configuration.StartBalanceUpdateTime, _node.FramePulse);
            UpdateBalance();
            await GameTimer.Wait(Configuration.AnimCommonDuration - Configuration.StartBalanceUpdateTime, _node.FramePulse);
            // Reverses the constructor's wrapping: detach the fade node, hand its children back,
            // then dispose it.
            _node.RemoveChild(_fadeNode);
            _fadeNode.MoveChildrenToNode(_node);
            _fadeNode.Dispose();
            // The animator is null when FadeOutDuration was 0, hence the null-aware dispose.
            _fadeOutAnimator.DisposeIfNotNull();             
            _balanceIndication.CloseWithResult();
        }

        public void UpdateBalance()
        {
            RunUpdateBalance(Configuration.BalanceAnimDuration);
            if (AnimateSecondCurrency)
            {
                RunUpdateSecondCurrency(Configuration.BalanceAnimDuration);
            }
        }

        public void Dispose()
        {
            _fadeNode?.Dispose();
            _fadeOutAnimator?.Dispose();
        }
    }

    /// <summary>
    /// Timing values and switches for one balance sequence, all set in the constructor.
    /// </summary>
    public class BalanceIndicationConfiguration
    {
        public int FadeOutDuration;

        public int StartBalanceUpdateTime;

        public int AnimCommonDuration;

        public int BalanceAnimDuration;

        public bool AnimationRuning;

        public bool HasFadeOutAction;
        
        public bool IsAnimEnabled;
        
        public BalanceIndicationConfiguration()
        {
            StartBalanceUpdateTime = 1600;
            FadeOutDuration = 1500;
            // Computed once: 1600 + 1500 + 100 = 3200; later changes to the other two fields do
            // not update it.
            AnimCommonDuration = StartBalanceUpdateTime + FadeOutDuration + 100;
            BalanceAnimDuration = 1300;
            HasFadeOutAction = true;
            IsAnimEnabled = true;
        }
    }
}
