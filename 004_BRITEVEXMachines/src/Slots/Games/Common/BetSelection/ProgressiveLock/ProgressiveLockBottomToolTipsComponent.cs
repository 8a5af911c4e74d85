/*
 * Shows one of two tooltips to match the progressive lock state. When UseResourceToolTip is true,
 * both tooltip nodes are looked up by id in the root scene during initialization. The component
 * subscribes to the lock's state-change event on start and unsubscribes on stop. On Unlocked the
 * increase tooltip goes to "show" and the decrease tooltip to "default"; on any other state the
 * two are swapped.
 */
using Core.Controllers.Infra.Events;
using Evtero.Actions.Interval;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    internal class ProgressiveLockBottomToolTipsComponent : SlotComponentBase
    {
        protected readonly IProgressiveLock ProgressiveLockComponent;

        /// <summary>
        /// Its ids are read in OnInitialize, so it has to be assigned before initialization
        /// whenever UseResourceToolTip is true.
        /// </summary>
        public ProgressiveLockToolTipsSettings ToolTipsSettings;

        protected ControlNode IncreaseToolTip;

        private ControlNode _decreaseToolTip;

        /// <summary>
        /// When false, OnInitialize looks up neither tooltip node; the display methods are virtual
        /// so a subclass can take over.
        /// </summary>
        public bool UseResourceToolTip = true;

        #region Constructors

        public ProgressiveLockBottomToolTipsComponent(IProgressiveLock progressiveLockComponent)
        {
            ProgressiveLockComponent = progressiveLockComponent;
        }

        #endregion

        #region Component Life Cycle

        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (UseResourceToolTip)
            {
                _decreaseToolTip = GameEnvironment.RootScene.BfSearch<ControlNode>(ToolTipsSettings.DecreaseToolTipId);
                IncreaseToolTip = GameEnvironment.RootScene.BfSearch<ControlNode>(ToolTipsSettings.IncreaseToolTipId);
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            ProgressiveLockComponent.ProgressiveStateChanged += OnProgressiveStateChange;
        }

        protected override void OnStop()
        {
            // Unsubscribing mirrors the subscription in OnStart, so no state change reaches this
            // component after it stops.
            ProgressiveLockComponent.ProgressiveStateChanged -= OnProgressiveStateChange;
            base.OnStop();
        }

        #endregion

        private void OnProgressiveStateChange(ProgressiveLockState progressiveLockState)
        {
            // Only Unlocked selects the unlocked tooltip; every other ProgressiveLockState value
            // falls through to the locked one.
            if (progressiveLockState == ProgressiveLockState.Unlocked)
            {
                ShowProgressiveUnlockedToolTip();
                return;
            }
            
            ShowProgressiveLockedToolTip();
        }

        #region ToolTips display Animation
        protected virtual void ShowProgressiveUnlockedToolTip()
        {
            IncreaseToolTip.ToState("show");
            _decreaseToolTip.ToState("default");
        }

        protected virtual void ShowProgressiveLockedToolTip()
        {
            _decreaseToolTip.ToState("show");
            IncreaseToolTip.ToState("default");
        }
        #endregion
    }
}
