/*
 * Placeholder feature manager that reports no running or pending feature, returns items with id 0
 * and an empty trigger, and ignores every update, add, start, finish, skip and reset call.
 * FeatureManagersProvider installs it for the bonus and minigame keys until ActivateFeature
 * replaces it. Callers can therefore query those keys without the exceptions FeatureManagersBase
 * throws on an empty queue.
 */
using System.Collections.Generic;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core
{
    public class EmptyFeatureManagers : IManageableFeature
    {
        /// <summary>
        /// The default and running items are separate instances with equal values.
        /// </summary>
        private readonly FeatureItem _defaultFeature = new FeatureItem(0, string.Empty, 0);
        private readonly FeatureItem _currentlyRunningFeature = new FeatureItem(0, string.Empty, 0);

        public bool HasNextFeature
        {
            get { return false; }
        }

        public FeatureItem GetNextFeature
        {
            get { return _defaultFeature; }
        }

        public FeatureItem GetLastFeature
        {
            get { return _defaultFeature; }
        }

        public bool IsFeatureRunning
        {
            get { return false; }
        }

        public FeatureItem CurrentlyRunningFeature
        {
            // Returns a non-null item with Id 0 even though IsFeatureRunning is false, so
            // BonusComponent's no-preloader lookup reads 0 instead of failing.
            get { return _currentlyRunningFeature; }
        }

        public void Update(SpinResponseEx spinResponse)
        {

        }

        public void UpdateByMessages(IEnumerable<NreFeaturesTrigger> messages)
        {

        }

        public void AddFeature(int id, string trigger, int triggerId)
        {

        }

        public void Start()
        {

        }

        public void Finish()
        {

        }

        public void Skip()
        {

        }

        public void Reset()
        {

        }
    }
}
