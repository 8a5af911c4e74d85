/*
 * Holds a feature's state. It raises Started on a change from Idle to Ran and Finished on any
 * other change; setting the same state raises nothing. Both events start with empty handlers so
 * they can be invoked without null checks. They fire before the new state is stored, so handlers
 * still read the old State.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.FeatureManager.Type
{
    using System;

    public class FeatureStatus
    {
        public event Action Started = () => { };
        public event Action Finished = () => { };

        private FeatureState _state;

        public FeatureState State
        {
            get { return _state; }
            set
            {
                if (_state == value)
                {
                    return;
                }

                if (_state == FeatureState.Idle && value == FeatureState.Ran)
                {
                    Started();
                }
                else
                {
                    Finished();
                }

                _state = value;
            }
        }
    }
}
