/*
 * Switches the slot and reel backgrounds between free-spin and regular looks. OnInitialize finds
 * the "slot_bg" and "reel_bg" scene objects by breadth-first search, and either may be missing.
 * OnStart subscribes to the general free-spin start and stop events only when at least one of them
 * was found, and OnStop unsubscribes under the same test, so the two stay paired. Each handler
 * posts a named state event ("fs" or "default") to every background that exists. Subclasses
 * override the two Set methods to switch extra objects.
 */
using Evtero;
using Evtero.Events;
using Evtero.Scene;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components
{
    public class FreeSpinsBackgroundComponent : SlotComponentBase
    {
        private SceneObject _slotBgObject;
        private SceneObject _reelBgObject;

        /// <summary>
        /// Lets subclasses read or replace the slot background; replacing it after OnStart does not
        /// change whether the handlers were subscribed.
        /// </summary>
        protected SceneObject SlotBgObject
        {
            get { return _slotBgObject; }
            set { _slotBgObject = value; }
        }

        protected SceneObject ReelBgObject
        {
            get { return _reelBgObject; }
            set { _reelBgObject = value; }
        }

        /// <summary>
        /// True when at least one background was found, which is the same test that OnStart and
        /// OnStop use.
        /// </summary>
        public bool FreeSpinsBackgroundAvailable
        {
            get { return _slotBgObject != null || _reelBgObject != null; }
        }

        public bool SlotBackgroundAvailable
        {
            get { return _slotBgObject != null; }
        }

        public bool ReelsBackgroundAvailable
        {
            get { return _reelBgObject != null; }
        }

        protected override void OnInitialize()
        {
            _slotBgObject = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"slot_bg");
            _reelBgObject = GameEnvironment.RootScene.BFSearch<SceneObject>((FastString)"reel_bg");
        }

        protected override void OnStart()
        {
            // With neither background present there is nothing to switch, so the handlers are
            // never attached.
            if (_slotBgObject == null && _reelBgObject == null)
            {
                return;
            }
            GameEnvironment.SlotState.StartGeneralFreeSpins += OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += OnStopFreeSpins;
        }

        protected override void OnStop()
        {
            // Uses the same test as OnStart, so it only removes handlers that OnStart added.
            if (_slotBgObject == null && _reelBgObject == null)
            {
                return;
            }
            GameEnvironment.SlotState.StartGeneralFreeSpins -= OnStartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= OnStopFreeSpins;
        }

        protected void OnStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            SetRegularSpinBg();
        }

        protected void OnStartFreeSpins(SpinResponseEx spinResponseEx)
        {
            SetFreeSpinBg();
        }

        /// <summary>
        /// Public, so other code can force the free-spin look without a start event; null checks
        /// allow one background to be missing.
        /// </summary>
        public virtual void SetFreeSpinBg()
        {
            if (_slotBgObject != null)
            {
                _slotBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("fs")));
            }
            if (_reelBgObject != null)
            {
                _reelBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("fs")));
            }
        }

        /// <summary>
        /// Posts the "default" state to each background that exists, undoing SetFreeSpinBg.
        /// </summary>
        protected virtual void SetRegularSpinBg()
        {
            if (_slotBgObject != null)
            {
                _slotBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
            }
            if (_reelBgObject != null)
            {
                _reelBgObject.StateMachine.PostEvent(new ParamEvent<FastString>(FastString.Make("default")));
            }
        }
    }
}
