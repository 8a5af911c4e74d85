/*
 * Supplies the start, per-state and end animations of the progressive-states feature. Every method
 * here returns a fresh empty interval action, so nothing animates until a subclass overrides them.
 */
using Core.Utils;

using Evtero.Actions.Interval;

using ReelsEngine.BaseGame.Components.GameComponents;

using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.Actions.ActionBuilders;

namespace BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates
{
    /// <summary>
    /// Создает анимации для ProgressiveStates фичи.
    /// </summary>
    public class ProgressiveStatesFeatureActionsSourceComponent : SlotComponentBase
    {
        public virtual AbstractIntervalAction GetStartAnimation(ProgressiveStatesFeatureDto progressiveStatesFeatureDto)
        {
            return new EmptyIntervalAction();
        }
        
        /// <summary>
        /// Receives the whole feature data plus one of its entries, so an override can animate a
        /// single state in context.
        /// </summary>
        public virtual AbstractIntervalAction GetAnimation(ProgressiveStatesFeatureDto progressiveStatesFeatureDto, ProgressiveStateFeatureInfo progressiveStateFeatureInfo)
        {
            return new EmptyIntervalAction();
        }
        
        public virtual AbstractIntervalAction GetEndAnimation(ProgressiveStatesFeatureDto progressiveStatesFeatureDto)
        {
            return new EmptyIntervalAction();
        }
    }
}
