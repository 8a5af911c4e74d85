/*
 * Supplies the state names "show" for starting and "default" for stopping; subclasses may override
 * either.
 */
namespace BRITEVEX.Machines.Slots.Components.ReferenceAnticipators
{
    internal class AnimationNameConvention
    {
        public virtual string GetStartStateName()
        {
            return "show";
        }


        public virtual string GetStopStateName()
        {
            return "default";
        }
    }
}
