/*
 * Puts a progressive-lock widget, created from LockerSettings' resource path, into a feature
 * holder node found in the root scene, and keeps its state in line with the lock. The widget is
 * added at initialization unless the next spin is a free spin. It is detached when free spins
 * start and re-attached and reset when they stop. SetProgressiveLocker sets the "default" and
 * "static" states directly, while UpdateLocker plays "hide" and "show". Both disable the touch
 * area when unlocked and enable it when locked.
 */
using Evtero.Components;
using Evtero.Ext;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Runtime;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    public class ProgressiveLockerComponent : ProgressiveLockerComponentBase
    {
        private ContainerNode _featureHolder;

        public ProgressiveLockerComponent(IBetRange betRange, BetCalculator betCalculator)
            : base(betRange, betCalculator)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _featureHolder = GameEnvironment.RootScene.BfSearch<ContainerNode>(LockerSettings.FeatureHolderId);
            ProgressiveLocker = SceneFactory.CreateAndInitializeExt<WidgetNode>(LockerSettings.LockProgressResourcePath);
            // The widget's child with id "txt" is kept as the unlock text node.
            UnlockProgressiveText = ProgressiveLocker.FindById<BitmapTextNode>("txt");

            // When the session starts inside free spins the widget is left detached; StopFreeSpins
            // attaches it later.
            if (!StartGameResponse.Spin.NextSpinWillBeFreeSpin)
            {
                _featureHolder.AddChild(ProgressiveLocker);
            }
        }

        protected override void OnDispose()
        {
            // The widget is detached with ComponentRemoveMode.Keep and then disposed explicitly
            // before the base disposal runs.
            _featureHolder.RemoveChild(ProgressiveLocker, ComponentRemoveMode.Keep);
            ProgressiveLocker.Dispose();
            base.OnDispose();
        }

        protected override void SetProgressiveLocker()
        {
            if (IsProgressiveUnlocked)
            {
                DisableProgressiveTouchArea();
                ProgressiveLocker.ToState("default");
            }
            else
            {
                EnableProgressiveTouchArea();
                ProgressiveLocker.ToState("static");
            }
        }      

        protected override void UpdateLocker()
        {
            // State transitions are skipped while the widget is not initialized.
            if (!ProgressiveLocker.IsInitialized)
            {
                return;
            }

            if (IsProgressiveUnlocked)
            {
                DisableProgressiveTouchArea();
                ProgressiveLocker.ToState("hide");
            }
            else
            {
                EnableProgressiveTouchArea();
                ProgressiveLocker.ToState("show");
            }
        }

        #region Free spins

        protected override void StartFreeSpins(SpinResponseEx response)
        {
            _featureHolder.RemoveChild(ProgressiveLocker, ComponentRemoveMode.Keep);
        }

        protected override void StopFreeSpins(SpinResponseEx response)
        {
            _featureHolder.AddChild(ProgressiveLocker);

            // The widget was off the holder during free spins, so the current lock state is
            // applied again with the direct states rather than the animated ones.
            SetProgressiveLocker();
        }

        #endregion
    }
}
