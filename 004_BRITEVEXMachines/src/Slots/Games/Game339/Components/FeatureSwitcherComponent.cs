/*
 * Captures the spin response from the first Stop-state entry after each request and hands it to
 * InitializeFeature, which subclasses override to set FeatureType. Leaving MakeRequest clears the
 * latch and the stored response, so the next spin can be captured. Other components read the
 * result through the getters.
 */
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    /// Компонент, опеределяющий какую фичу играть
    /// </summary>
    public class FeatureSwitcherComponent : SlotComponentBase
    {
        /// <summary>
        /// Copied into FeatureType in OnInitialize and ResetFeatureType, so it must hold its value
        /// before initialization.
        /// </summary>
        public int NoFeatureId;
        protected int FeatureType;
        /// <summary>
        /// Latch so that repeated Stop entries between two requests call InitializeFeature only
        /// once, with the first response.
        /// </summary>
        private bool _stopEntered;
        private SpinResponseEx _currentResponse;

        /// <summary>
        /// Instance initialization.
        /// </summary>
        protected override void OnInitialize()
        {
            FeatureType = NoFeatureId;
            _currentResponse = null;
        }

        /// <summary>
        /// Starts current component.
        /// </summary>
        protected override void OnStart()
        {
            StateMachine.Stop.ParamedEntering += StopOnParamedEntering;
            StateMachine.MakeRequest.Exited += MakeRequestOnExited;
        }

        /// <summary>
        /// Stops current component.
        /// </summary>
        protected override void OnStop()
        {
            StateMachine.Stop.ParamedEntering -= StopOnParamedEntering;
            StateMachine.MakeRequest.Exited -= MakeRequestOnExited;
        }

        private void MakeRequestOnExited()
        {
            // From here until the next Stop entry, GetSpinResponse returns null.
            _stopEntered = false;
            _currentResponse = null;
        }

        private void StopOnParamedEntering(SpinResponseEx current, SpinResponseEx previous)
        {
            if (!_stopEntered)
            {
                _stopEntered = true;
                _currentResponse = current;
                InitializeFeature(current);
            }
        }

        /// <summary>
        /// The base version does nothing, so FeatureType stays NoFeatureId unless an override sets
        /// it.
        /// </summary>
        public virtual void InitializeFeature(SpinResponseEx current)
        {
        }

        public int GetFeatureType()
        {
            return FeatureType;
        }

        public void ResetFeatureType()
        {
            FeatureType = NoFeatureId;
        }

        public SpinResponseEx GetSpinResponse()
        {
            return _currentResponse;
        }
    }
}
