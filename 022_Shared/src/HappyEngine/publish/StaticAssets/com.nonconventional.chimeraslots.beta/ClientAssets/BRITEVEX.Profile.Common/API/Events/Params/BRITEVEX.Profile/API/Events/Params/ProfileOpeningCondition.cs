/*
 * Immutable implementation of IProfileOpeningCondition that exposes the OpeningCondition value
 * given to its constructor.
 */
namespace BRITEVEX.Profile.API.Events.Params
{
    public class ProfileOpeningCondition : IProfileOpeningCondition
    {
        private readonly OpeningCondition _condition;

        public OpeningCondition Condition
        {
            get { return _condition; }
        }

        public ProfileOpeningCondition(OpeningCondition condition)
        {
            _condition = condition;
        }
    }
}
